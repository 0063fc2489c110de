// Stand-in for the ad kit's AdManager (banners and the rectangle ad): plain, for running the scripts outside
// the engine. Nothing is fetched or drawn; it keeps which ads are up (Shown) for the host to print.
using System.Collections.Generic;

public class AdManager : UnityEngine.MonoBehaviour
{
	public const string Rectangle = "rectangle";

	static AdManager instance;

	public bool Initialized;
	// Banner names now shown, and Rectangle while the rectangle ad is up.
	public readonly HashSet<string> Shown = new HashSet<string>();

	public static AdManager Instance
	{
		get { return instance ? instance : null; }
	}

	void Awake()
	{
		instance = this;
	}

	public void Init()
	{
		Initialized = true;
		AdExtension.AdDebug.Log("AdManager: init");
	}

	public void BannerShow(string[] names)
	{
		foreach (string n in names) Shown.Add(n);
	}

	public void BannerHide(string[] names)
	{
		foreach (string n in names) Shown.Remove(n);
	}

	public void RectangleShow() { Shown.Add(Rectangle); }

	public void RectangleHide() { Shown.Remove(Rectangle); }
}
