/*
 * Records the name of the last collider to enter, and clears it only when a collider of that same
 * name exits.
 */
using UnityEngine;

/// <summary>
/// トリガーの中にあるものの名前（空なら""）
/// </summary>
public class UnityPhysicsTrigger : MonoBehaviour
{
	public string object_name = string.Empty;

	void OnTriggerEnter (Collider other)
	{
		object_name = other.name;
	}

	void OnTriggerExit (Collider other)
	{
		if (other.name == object_name) object_name = string.Empty;
	}
}
