// Stand-in for NGUI's UICamera (the camera that sees the UI): plain, for running the scripts outside the engine.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static readonly List<UICamera> all = new List<UICamera>();

	// The Camera on the first active UICamera object; Camera.main when there is none.
	public static Camera mainCamera
	{
		get
		{
			all.RemoveAll(c => !c);
			foreach (UICamera c in all)
			{
				Camera cam = c.isActiveAndEnabled ? c.GetComponent<Camera>() : null;
				if (cam != null) return cam;
			}
			return Camera.main;
		}
	}

	void Awake()
	{
		all.Add(this);
	}
}
