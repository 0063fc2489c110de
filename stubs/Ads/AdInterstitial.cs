// Stand-in for the ad kit's AdInterstitial (full-screen ads): plain, for running the scripts outside the
// engine. Nothing is shown; it counts the ads that would be (Shown) and keeps the last kind (Last).
public class AdInterstitial : AdExtension.Singleton<AdInterstitial>
{
	public int Shown;
	public string Last;

	public void InterstitialShow() { Record("interstitial"); }

	public void StageSelectAdShow() { Record("stage select"); }

	void Record(string kind)
	{
		Shown++;
		Last = kind;
		AdExtension.AdDebug.Log("AdInterstitial: " + kind);
	}
}
