// Stand-in for Audio Toolkit's AudioController: plain, for running the scripts outside the engine.
// A device stand-in: nothing sounds; it keeps what plays (Playing, Music, Paused, CategoryVolume) and a Log
// of every call for the host to print. As with the kit, calls do nothing while no AudioController is live.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class AudioController : MonoBehaviour
{
	static AudioController instance;

	public static readonly List<string> Playing = new List<string>();
	public static string Music;
	public static bool Paused;
	public static readonly Dictionary<string, float> CategoryVolume = new Dictionary<string, float>();
	public static readonly List<string> Log = new List<string>();

	public static AudioController Instance
	{
		get { return instance ? instance : null; }
	}

	void Awake()
	{
		instance = this;
	}

	// Host only: forget every state and log line.
	public static void Clear()
	{
		Playing.Clear();
		Music = null;
		Paused = false;
		CategoryVolume.Clear();
		Log.Clear();
	}

	// A sound effect: kept in Playing until stopped.
	public static void Play(string id)
	{
		if (!Live("play " + id)) return;
		if (!Playing.Contains(id)) Playing.Add(id);
	}

	public static void Stop(string id) { Stop(id, 0f); }

	public static void Stop(string id, float fadeOut)
	{
		if (!Live("stop " + id)) return;
		Playing.Remove(id);
		if (Music == id) Music = null;
	}

	public static void PlayMusic(string id)
	{
		if (!Live("music " + id)) return;
		if (Music != null) Playing.Remove(Music);
		Music = id;
		if (!Playing.Contains(id)) Playing.Add(id);
	}

	public static void StopMusic() { StopMusic(0f); }

	public static void StopMusic(float fadeOut)
	{
		if (!Live("stop music")) return;
		if (Music != null) Playing.Remove(Music);
		Music = null;
	}

	public static void SetCategoryVolume(string category, float volume)
	{
		if (!Live("volume " + category + " " + volume.ToString(CultureInfo.InvariantCulture))) return;
		CategoryVolume[category] = volume;
	}

	public static float GetCategoryVolume(string category)
	{
		float v;
		return CategoryVolume.TryGetValue(category, out v) ? v : 1f;
	}

	public static void PauseAll(float fadeOut)
	{
		if (Live("pause")) Paused = true;
	}

	public static void UnpauseAll(float fadeIn)
	{
		if (Live("unpause")) Paused = false;
	}

	// Logs the call when a controller is live; otherwise the call is dropped with a warning.
	static bool Live(string call)
	{
		if (Instance == null)
		{
			Debug.LogWarning("AudioController: no instance, dropped: " + call);
			return false;
		}
		Log.Add(call);
		return true;
	}
}
