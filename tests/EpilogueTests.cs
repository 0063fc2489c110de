using UnityEngine;
using Xunit;

public class EpilogueTests
{
	[Fact]
	public void Epilogue_PlaysFromStartToClear ()
	{
		Play p = new Play ("Epilogue");
		Epilogue m = (Epilogue)p.M;
		Assert.True (p.Saw ("text: (Epilogue #0) "));
		p.Do ("press back");
		Assert.True (p.Saw ("text: (Epilogue #17) "));
		Assert.False (PlayerPrefs.HasKey ("all_clear"));
		Assert.False (m.result_frame.activeSelf);
		// The credits: the toolbar goes, the staff roll plays on the stage screen, then the frame.
		p.Do ("press back");
		Assert.False (m.ui.tool.top.obj.activeInHierarchy);
		Assert.True (m.result_base.activeSelf);
		Assert.True (m.result_frame.activeSelf);
		Assert.True (p.Saw ("screen: 17 Stage"));
		Assert.True (p.Saw ("saved all_clear: true"));
		Assert.Equal ("true", PlayerPrefs.GetString ("all_clear"));
	}
}
