/*
 * Two Transform helpers: a 2D turn about z, and a search of the direct children for a component.
 */
using UnityEngine;
using System.Collections.Generic;

public static class TransformExtensions
{
	//z軸だけ回してupをtargetへ向ける（ワールドの向き）
	public static void LookAt2D (this Transform self, Transform target, Vector2 up)
	{
		Vector3 dir = target.position - self.position;
		// Example: with the target straight above, up (0,1) gives 0° and up (1,0) gives 90°.
		float angle = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg - Mathf.Atan2 (up.y, up.x) * Mathf.Rad2Deg;
		self.eulerAngles = new Vector3 (0f, 0f, angle);
	}

	//子だけ（孫は含まない）のコンポーネント
	public static List<T> GetChildrenWithoutGrandchildren<T> (this Transform self) where T : Component
	{
		List<T> list = new List<T> ();
		// Enumerating a Transform visits only its direct children, which is why grandchildren are
		// left out.
		foreach (Transform child in self) {
			T component = child.GetComponent<T> ();
			if (component != null) list.Add (component);
		}
		return list;
	}
}
