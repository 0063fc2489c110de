// Stand-in for Unity's Resources: plain, for running the scripts outside the engine. Assets are what the host or
// a test registered; a path with nothing registered gives a blank asset of the asked type (content that is not in
// the first commit is a blank placeholder), the same one on each load.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<(string, Type), Object> blanks = new Dictionary<(string, Type), Object>();

		public static void Register(string path, Object asset) { assets[path] = asset; }

		public static void Clear()
		{
			assets.Clear();
			blanks.Clear();
		}

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type type)
		{
			if (assets.TryGetValue(path, out var asset)) return type.IsInstanceOfType(asset) ? asset : null;
			// Prefabs (GameObject, components) are not content placeholders: nothing is made for them.
			if (type.IsAbstract || typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type)) return null;
			var key = (path.ToLowerInvariant(), type);
			if (blanks.TryGetValue(key, out var blank)) return blank;
			if (typeof(ScriptableObject).IsAssignableFrom(type)) blank = ScriptableObject.CreateInstance(type);
			else
			{
				blank = (Object)Activator.CreateInstance(type, true);
				Serialization.FillDefaults(blank);
			}
			int slash = path.LastIndexOf('/');
			blank.name = slash < 0 ? path : path.Substring(slash + 1);
			blanks[key] = blank;
			return blank;
		}
	}
}
