/*
 * Snaps the GameObject found by name onto this object's x and y, keeping its own z; an unknown
 * name does nothing.
 */
using UnityEngine;

/// <summary>
/// 置き場所に入ったものを引き寄せる
/// </summary>
public class DragMagnet : MonoBehaviour
{
	public void OnMagnet (string name)
	{
		GameObject target = GameObject.Find (name);
		if (target == null) return;
		target.transform.position = new Vector3 (transform.position.x, transform.position.y, target.transform.position.z);
	}
}
