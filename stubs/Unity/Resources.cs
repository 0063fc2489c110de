// Stand-in for Unity's Resources: plain, for running the scripts outside the engine. Assets are what the host or
// a test registered; a path with nothing registered gives a blank asset of the asked type (content that is not in
// the first commit is a blank placeholder), the same one on each load. Where UNITY_RESOURCES names a folder, a
// ScriptableObject whose <path>.json is there is read from it: its public fields by name, enums by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<(string, Type), Object> blanks = new Dictionary<(string, Type), Object>();
		static readonly string folder = Environment.GetEnvironmentVariable("UNITY_RESOURCES");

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
			if (typeof(ScriptableObject).IsAssignableFrom(type))
			{
				blank = ScriptableObject.CreateInstance(type);
				string file = folder == null ? null : Path.Combine(folder, path + ".json");
				if (File.Exists(file))
					using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file))) Fill(blank, doc.RootElement);
			}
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
	
		// The JSON object's members into the fields of the same name.
		static void Fill(object target, JsonElement json)
		{
			foreach (JsonProperty member in json.EnumerateObject())
			{
				FieldInfo field = target.GetType().GetField(member.Name, BindingFlags.Instance | BindingFlags.Public);
				if (field != null) field.SetValue(target, Value(field.FieldType, member.Value));
			}
		}

		static object Value(Type type, JsonElement json)
		{
			if (type == typeof(string)) return json.GetString();
			if (type.IsEnum) return Enum.Parse(type, json.GetString());
			if (type == typeof(bool)) return json.GetBoolean();
			if (type.IsPrimitive) return Convert.ChangeType(json.GetDouble(), type);
			Type element = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : null;
			if (element != null)
			{
				IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
				foreach (JsonElement item in json.EnumerateArray()) list.Add(Value(element, item));
				if (!type.IsArray) return list;
				Array array = Array.CreateInstance(element, list.Count);
				list.CopyTo(array, 0);
				return array;
			}
			// As Unity's serializer: what the JSON leaves out keeps its default ("" for a string, an empty list).
			object value = Activator.CreateInstance(type);
			Serialization.FillDefaults(value);
			Fill(value, json);
			return value;
		}
	}
}
