// The start: dotnet run --project example -- <scene>
// Builds the scene, then reads one command a line and prints what the player sees after each.
using System;
using UnityEngine;

public static class Program
{
	public static int Main (string[] args)
	{
		string scene = args.Length > 0 ? args [0] : "Stage00";
		if (Array.IndexOf (SceneBuilder.SceneNames, scene) < 0) {
			Console.WriteLine ("scenes: " + string.Join (", ", SceneBuilder.SceneNames));
			return 2;
		}
		Player player = new Player (scene);
		Console.WriteLine ("scene: " + scene);
		foreach (string puzzle in SceneBuilder.Puzzles) Console.WriteLine ("puzzle " + puzzle);
		Print (player.Do ("look"));
		string line;
		while ((line = Console.ReadLine ()) != null && line.Trim () != "quit") {
			Console.WriteLine ("> " + line.Trim ());
			Print (player.Do (line));
		}
		PlayerPrefs.Save ();
		return 0;
	}

	static void Print (System.Collections.Generic.List<string> lines)
	{
		foreach (string line in lines) Console.WriteLine ("  " + line);
	}
}
