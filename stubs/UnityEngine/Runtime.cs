// Stand-in for UnityEngine's runtime services: Time, Random, Debug, Application, Screen, Input, PlayerPrefs, Resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now, unscaled;
		internal static float frameDelta;
		internal static bool inFixed;
		static float scale = 1f;

		public static float deltaTime { get { return inFixed ? fixedDeltaTime : frameDelta; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float time { get { return (float)now; } }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
		public static int frameCount { get; internal set; }

		internal static void Reset()
		{
			now = unscaled = 0; frameDelta = 0f; inFixed = false; scale = 1f; fixedDeltaTime = 0.02f; frameCount = 0;
		}
	}

	public static class Random
	{
		static System.Random rng;
		static Random() { Reseed(); }
		internal static void Reseed()
		{
			int seed;
			rng = new System.Random(int.TryParse(Environment.GetEnvironmentVariable("UNITY_SEED"), out seed) ? seed : 0);
		}
		public static float value { get { return (float)rng.NextDouble(); } }
		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static int Range(int min, int max) { return min < max ? rng.Next(min, max) : min > max ? rng.Next(max + 1, min + 1) : min; }
		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					float x = Range(-1f, 1f), y = Range(-1f, 1f), z = Range(-1f, 1f);
					if (x * x + y * y + z * z <= 1f) return new Vector3(x, y, z);
				}
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

	public enum SystemLanguage { English = 10, Korean = 23 }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string bundleIdentifier { get { return "com.example.roomshooter"; } }
		public static SystemLanguage systemLanguage
		{
			get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ko") ? SystemLanguage.Korean : SystemLanguage.English; }
		}
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
	}

	public static class Input
	{
		static Touch[] current = new Touch[0];
		public static int touchCount { get { return current.Length; } }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		internal static void SetTouches(params Vector2[] positions)
		{
			current = new Touch[positions.Length];
			for (int i = 0; i < positions.Length; i++) current[i] = new Touch { position = positions[i] };
		}
	}

	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, KeyValuePair<string, string>> prefs = new SortedDictionary<string, KeyValuePair<string, string>>(StringComparer.Ordinal);
		static PlayerPrefs() { Load(); }
		static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; } }

		internal static void Load()
		{
			prefs.Clear();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] p = line.Split('\t');
				if (p.Length == 3) prefs[p[0]] = new KeyValuePair<string, string>(p[1], p[2]);
			}
		}
		static void Save()
		{
			var sb = new StringBuilder();
			foreach (var e in prefs) sb.Append(e.Key).Append('\t').Append(e.Value.Key).Append('\t').Append(e.Value.Value).Append('\n');
			File.WriteAllText(FilePath, sb.ToString());
		}
		static void Set(string key, string type, string value) { prefs[key] = new KeyValuePair<string, string>(type, value); Save(); }
		static string Get(string key, string type)
		{
			KeyValuePair<string, string> v;
			return prefs.TryGetValue(key, out v) && v.Key == type ? v.Value : null;
		}

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); Save(); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v = Get(key, "int"); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { string v = Get(key, "float"); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset(Path.GetFileName(path), File.ReadAllText(file)) : null;
		}
	}
}
