// Stand-in for the billing kit's IAPExtention (owned in-app items): plain, for running the scripts outside the
// engine. Nothing was bought here, so every item answers unpaid. Only a test's own call to
// SetItemFlugForTest marks an item owned; no start, setting or file does.
using System.Collections.Generic;

public static class IAPExtention
{
	static readonly HashSet<string> owned = new HashSet<string>();

	public static bool GetItemFlug(string name) { return owned.Contains(name); }

	public static bool GetRemoveAdsFlug() { return GetItemFlug("remove_ads"); }

	// Tests only.
	public static void SetItemFlugForTest(string name, bool isOwned)
	{
		if (isOwned) owned.Add(name);
		else owned.Remove(name);
	}
}
