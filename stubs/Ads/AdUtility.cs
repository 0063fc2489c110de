// Stand-in for the ad kit's AdUtility: plain, for running the scripts outside the engine.
public static class AdUtility
{
	// Ads are on in the free game; the host may turn them off.
	public static bool IsAd = true;
}
