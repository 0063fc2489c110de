// Stand-in for NGUI's UICamera (the camera that sees the UI and passes touches on): plain, for running the scripts
// outside the engine. A release over the 2D collider that was pressed sends it OnClick.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static readonly List<UICamera> all = new List<UICamera>();
	GameObject pressed;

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

	void Update()
	{
		Collider2D col = Physics2D.OverlapPoint(GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition));
		GameObject hit = col != null ? col.gameObject : null;
		if (Input.GetMouseButtonDown(0)) pressed = hit;
		if (Input.GetMouseButtonUp(0) && pressed != null && pressed == hit) pressed.SendMessage("OnClick");
	}
}
