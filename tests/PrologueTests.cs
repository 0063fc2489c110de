/*
 * Drives the prologue scene with a two-line stubbed script, stepping through its text until the
 * game loads Stage01 with a Manager01.
 */
using Xunit;

public class PrologueTests
{
	[Fact]
	public void Prologue_PlaysFromStartToStage01 ()
	{
		Play p = new Play ("Prologue", texts: () => { Play.Text ("Prologue_01", "Satoru: one", "Satoru: two", "-"); });
		Assert.True (p.Saw ("text: (Prologue_01 #0) サトル: one"));
		p.Do ("press tap");
		Assert.True (p.Saw ("text: (Prologue_01 #1) サトル: two"));
		p.Do ("press back");
		Assert.True (p.Saw ("scene: Stage01"));
		Assert.IsType<Manager01> (p.M);
	}
}
