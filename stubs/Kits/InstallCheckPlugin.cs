// Stand-in for the device plugin InstallCheckPlugin (is an app installed?): plain, for running the scripts outside
// the engine. The device has only the packages the host puts in Installed (none by default).
using System.Collections.Generic;
using UnityEngine;

public class InstallCheckPlugin : MonoBehaviour
{
	public static readonly HashSet<string> Installed = new HashSet<string>();

	public bool isInstalled(string package) { return Installed.Contains(package); }
}
