/*
 * Sets the SpriteRenderer on this object to the sprites entry at the given index.
 */
using UnityEngine;

/// <summary>
/// SpriteRendererの画像を番号で切り替える
/// </summary>
public class SpriteController : MonoBehaviour
{
	public Sprite[] sprites;

	public void ChangeNum (int num)
	{
		GetComponent<SpriteRenderer> ().sprite = sprites [num];
	}
}
