// Stand-in for the ad kit's AdExtension namespace (Singleton, AdExtensions, AdDebug): plain, for running the
// scripts outside the engine. AdDebug writes through UnityEngine.Debug.
using System;

namespace AdExtension
{
	// One lazily made plain instance of T.
	public class Singleton<T> where T : class, new()
	{
		static T instance;

		public static T Instance
		{
			get { return instance ?? (instance = new T()); }
		}
	}

	public static class AdExtensions
	{
		public static string StringBuild(params object[] parts) { return string.Concat(parts); }
	}

	public static class AdDebug
	{
		public static void Log(object message) { UnityEngine.Debug.Log(message); }
		public static void LogWarning(object message) { UnityEngine.Debug.LogWarning(message); }
		public static void LogError(object message) { UnityEngine.Debug.LogError(message); }
		public static void LogFormat(string format, params object[] args) { UnityEngine.Debug.LogFormat(format, args); }
		public static void LogException(Exception e) { UnityEngine.Debug.LogException(e); }
	}
}
