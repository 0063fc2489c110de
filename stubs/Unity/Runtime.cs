// Stand-in for Unity's Time, Screen, Application, PlayerPrefs, Debug and Input: plain, for running the
// scripts outside the engine. Time is simulated (advanced by EngineHost.Frame); PlayerPrefs live in memory, and
// last in the file that UNITY_PREFS names where it is set (read at the start, written on Save), as on a device.
// UNITY_DATA_PATH sets Application.dataPath.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Screen
	{
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
	}

	public static class Application
	{
		static string _dataPath = Environment.GetEnvironmentVariable("UNITY_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "unity-data");

		public static string dataPath
		{
			get { Directory.CreateDirectory(_dataPath); return _dataPath; }
			set { _dataPath = value; }
		}

		/// <summary>
		/// Always true here, while Unity gives false in the Editor outside Play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> store = new Dictionary<string, object>();
		static readonly string file = Environment.GetEnvironmentVariable("UNITY_PREFS");

		// One key a line: name, type letter (s, i, f) and value, tab-separated.
		static PlayerPrefs()
		{
			if (file == null || !File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] part = line.Split('\t');
				if (part.Length < 3) continue;
				string value = Uri.UnescapeDataString(part[2]);
				store[part[0]] = part[1] == "i" ? int.Parse(value) : part[1] == "f" ? float.Parse(value, System.Globalization.CultureInfo.InvariantCulture) : (object)value;
			}
		}

		public static IEnumerable<string> Keys { get { return new List<string>(store.Keys); } }

		public static string GetString(string key, string defaultValue = "")
		{
			return store.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		}
		public static int GetInt(string key, int defaultValue = 0)
		{
			return store.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return store.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		}
		public static void SetString(string key, string value) { store[key] = value ?? ""; }
		public static void SetInt(string key, int value) { store[key] = value; }
		public static void SetFloat(string key, float value) { store[key] = value; }
		public static bool HasKey(string key) { return store.ContainsKey(key); }
		public static void DeleteKey(string key) { store.Remove(key); }
		public static void DeleteAll() { store.Clear(); }
		public static void Save()
		{
			if (file == null) return;
			var lines = new List<string>();
			foreach (var kv in store)
				lines.Add(kv.Key + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t"
					+ Uri.EscapeDataString(Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture)));
			File.WriteAllLines(file, lines);
		}
	}

	public static class Debug
	{
		// Where log lines go; null (the default) drops them.
		public static Action<string> Sink;

		/// <summary>
		/// Lines go to Sink or nowhere, unlike Unity, which writes them to its console and log
		/// file.
		/// </summary>
		static void Write(string level, string text) { Sink?.Invoke(level + text); }

		public static void Log(object message) { Write("", message?.ToString() ?? "Null"); }
		public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
		public static void LogWarning(object message) { Write("Warning: ", message?.ToString() ?? "Null"); }
		public static void LogError(object message) { Write("Error: ", message?.ToString() ?? "Null"); }
		public static void LogException(Exception e) { Write("Exception: ", e?.ToString() ?? "Null"); }
	}

	public static class Input
	{
		internal static bool held, down, up;

		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Always 0 in this stub, while Unity reports the number of fingers touching the screen.
		/// </summary>
		public static int touchCount { get { return 0; } }
		/// <summary>
		/// Only the left button (0) is seen here, while Unity also reports 1 and 2 for the right
		/// and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	}
}
