// Stand-in for the maker's server kit (ServerExamination, PublicMethod, Act.ActData, Crypt): plain, for running the
// scripts outside the engine.
using UnityEngine;

public static class ServerExamination
{
	// The game server's base; the UnityWebRequest stand-in sends "*.example" hosts to GAME_SERVER_URL on this machine.
	public static string BaseURL = "https://game-studio.example/phantom/";
}

public static class PublicMethod
{
	public static string StringBuild(params object[] parts) { return string.Concat(parts); }
}

public static class Crypt
{
	// The saved id is hidden on purpose: nothing is decoded, the stored value is handed on as it is.
	public static string Decrypt(string value) { return value; }
}

namespace Act
{
	public static class ActData
	{
		// Layout settings (e.g. "tool_top"): the saved int of the same key, 0 when unset.
		public static int GetInt(string key) { return PlayerPrefs.GetInt(key, 0); }
	}
}
