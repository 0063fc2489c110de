using UnityEngine;
using Xunit;

public class StageSelectTests
{
	static Play Open (ref int ads)
	{
		int before = AdInterstitial.Instance.Shown;
		Play p = new Play ("StageSelect", texts: () => {
			for (int i = 1; i <= 3; i++) PlayerPrefs.SetInt ("ClearStage" + i, 1);
		});
		ads = AdInterstitial.Instance.Shown - before;
		return p;
	}

	[Fact]
	public void StageSelect_OpensClearedStagesAndLoadsOne ()
	{
		int ads = 0;
		Play p = Open (ref ads);
		SelectManager m = (SelectManager)p.M;
		for (int i = 0; i < 14; i++) Assert.Equal (i < 4, m.btn_select [i].GetComponent<Collider2D> ().enabled);
		Assert.Equal (1, ads);
		Assert.Equal ("stage select", AdInterstitial.Instance.Last);
		m.BtnSelect (m.btn_select [2]);
		m.BtnSelect (m.btn_select [3]);
		p.Do ("wait 3");
		Assert.True (p.Saw ("scene: Stage03"));
		Assert.False (p.Saw ("scene: Stage04"));
		Assert.IsType<Manager03> (p.M);
	}

	[Fact]
	public void StageSelect_HomeLoadsTitle ()
	{
		int ads = 0;
		Play p = Open (ref ads);
		p.Do ("call BtnHome");
		Assert.True (p.Saw ("scene: Title"));
	}
}
