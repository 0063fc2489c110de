// Test helpers: a scene played through the start's own builder and commands, and text assets.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class Play
{
	public readonly Player Player;
	public readonly List<string> Output = new List<string> ();

	// texts: registers the scene's text assets before it starts.
	public Play (string scene, System.Action texts = null, int seed = 1)
	{
		PlayerPrefs.DeleteAll ();
		Resources.Clear ();
		if (texts != null) texts ();
		IAPExtention.SetItemFlugForTest ("remove_ads", false);
		AdInterstitial.Instance.Shown = 0;
		AdInterstitial.Instance.Last = null;
		Random.InitState (seed);
		Player = new Player (scene);
		Do ("look");
	}

	public GameManager M { get { return Player.Manager; } }

	// Runs the commands in turn; each must be taken (no "not shown", "no …" or error answer).
	public List<string> Do (params string[] commands)
	{
		List<string> all = new List<string> ();
		foreach (string command in commands) {
			List<string> lines = Player.Do (command);
			Assert.DoesNotContain (lines, l => l.StartsWith ("error") || l.StartsWith ("no ") || l.EndsWith ("not shown"));
			all.AddRange (lines);
		}
		Output.AddRange (all);
		return all;
	}

	public bool Saw (string line)
	{
		return Output.Contains (line);
	}

	// A text asset: "-" is a Null separator, "Jin: words" a line, "words {Tag}" gives the line a gimmick tag.
	public static void Text (string name, params string[] entries)
	{
		TextEvent ev = ScriptableObject.CreateInstance<TextEvent> ();
		ev.event_name = name;
		ev.name = name;
		foreach (string entry in entries) {
			TextParameter p = new TextParameter ();
			if (entry != "-") {
				string words = entry;
				int tag = words.IndexOf (" {");
				if (tag >= 0) {
					p.tags.Add (new TextParameter.Tag { target = "", tag_code = words.Substring (tag + 2).TrimEnd ('}') });
					words = words.Substring (0, tag);
				}
				int colon = words.IndexOf (": ");
				p.character = colon > 0 ? (TextParameter.Character)System.Enum.Parse (typeof (TextParameter.Character), words.Substring (0, colon)) : TextParameter.Character.Satoru;
				p.text = colon > 0 ? words.Substring (colon + 2) : words;
			}
			ev.parameters.Add (p);
		}
		Resources.Register (name, ev);
	}
}
