// Stand-in for the web view kits (WebViewObject, UniWebView, UniWebViewEdgeInsets): plain, for running the
// scripts outside the engine. Nothing is loaded or drawn; WebViewObject keeps what it was told for the host.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public bool Visible;
	public int[] Margins = new int[4]; // left, top, right, bottom
	public string Url;
	Action<string> callback;

	public void Init(Action<string> cb) { callback = cb; }

	public void SetVisibility(bool visible) { Visible = visible; }

	public void SetMargins(int left, int top, int right, int bottom) { Margins = new[] { left, top, right, bottom }; }

	public void LoadURLWithData(string url) { Url = url; }
}

public class UniWebView : MonoBehaviour
{
}

public class UniWebViewEdgeInsets
{
}
