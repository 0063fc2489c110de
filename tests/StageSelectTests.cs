/*
 * Marks stages 1 to 3 as cleared, opens the stage-select scene through Play, and checks which
 * stage buttons can be tapped, the interstitial shown on entry, and which scene a stage tap or the
 * home button loads.
 */
using UnityEngine;
using Xunit;

public class StageSelectTests
{
	static Play Open ()
	{
		return new Play ("StageSelect", texts: () => {
			for (int i = 1; i <= 3; i++) PlayerPrefs.SetInt ("ClearStage" + i, 1);
		});
	}

	[Fact]
	public void StageSelect_OpensClearedStagesAndLoadsOne ()
	{
		Play p = Open ();
		SelectManager m = (SelectManager)p.M;
		// Index i is stage i+1, so the first four colliders are enabled and indices 4 to 13 are
		// disabled.
		for (int i = 0; i < 14; i++) Assert.Equal (i < 4, m.btn_select [i].GetComponent<Collider2D> ().enabled);
		Assert.Equal (1, AdInterstitial.Instance.Shown);
		Assert.Equal ("stage select", AdInterstitial.Instance.Last);
		Assert.True (p.Saw ("stages open: 1 2 3 4"));
		p.Do ("tap BtnSelect_03");
		// BtnSelect_04 is open, yet after BtnSelect_03 was tapped it can no longer be tapped.
		Assert.Contains ("no BtnSelect_04 to tap here", p.Player.Do ("tap BtnSelect_04"));
		p.Do ("wait 3");
		Assert.True (p.Saw ("scene: Stage03"));
		Assert.False (p.Saw ("scene: Stage04"));
		Assert.IsType<Manager03> (p.M);
	}

	[Fact]
	public void StageSelect_HomeLoadsTitle ()
	{
		Play p = Open ();
		p.Do ("tap Btn_Home");
		Assert.True (p.Saw ("scene: Title"));
	}
}
