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

	//当たりを切られた置き場所（置かれたまま）は名前を残す
	void OnTriggerExit (Collider other)
	{
		if (other.name == object_name && GetComponent<Collider> ().enabled) object_name = string.Empty;
	}
}
