// Stand-in for the Unity engine's runtime classes that the game's scripts call: the clock,
// random numbers, maths, colours, assets (blank named placeholders), audio, animators, the
// camera, the application, PlayerPrefs, JsonUtility and logging.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		// A simulated clock, advanced only by Engine.RunFrame.
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random();
		public static int Range(int minInclusive, int maxExclusive) { return maxExclusive <= minInclusive ? minInclusive : source.Next(minInclusive, maxExclusive); }
		public static float Range(float minInclusive, float maxInclusive) { return minInclusive + (float)source.NextDouble() * (maxInclusive - minInclusive); }
	}

	public static class Mathf
	{
		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Max(float a, float b) { return a > b ? a : b; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public enum SystemLanguage { English, Korean, ChineseSimplified, ChineseTraditional }

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void Log(object message, Object context) { Console.Error.WriteLine(message + " (" + context?.name + ")"); }
	}

	// Blank named placeholders: no art, sound or font data ships.
	public class Sprite : Object { public Sprite(string name) { this.name = name; } }
	public class Font : Object { public Font(string name) { this.name = name; } }
	public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// In this stub a clip plays until Stop is called, however long it is. In Unity a
		/// non-looping clip stops at its end.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}

	public class Animator : Behaviour
	{
		// The last trigger set, kept so that it can be shown.
		public string lastTrigger { get; private set; }
		/// <summary>
		/// Only the trigger's name is kept. Unlike Unity's Animator, no state machine or animation
		/// runs.
		/// </summary>
		public void SetTrigger(string name) { lastTrigger = name; }
	}

	public class Camera : Behaviour
	{
		public float aspect = 16f / 9f;
		/// <summary>
		/// Unity returns the first enabled camera tagged MainCamera. This stub ignores tags and
		/// takes the first enabled camera on an active object.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (var g in Engine.AllObjects())
				{
					var cam = g.GetComponent<Camera>();
					if (cam != null && g.activeInHierarchy && cam.enabled) return cam;
				}
				return null;
			}
		}
	}

	public static class Application
	{
		static string dataPath;

		// The engine makes this folder before any script runs: here, once, when the path is set.
		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null) persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CounselGame");
				return dataPath;
			}
			set { Directory.CreateDirectory(value); dataPath = value; }
		}

		public static event Action quitting;
		/// <summary>
		/// This only raises quitting. Unlike a Unity player, the process keeps running.
		/// </summary>
		public static void Quit() { quitting?.Invoke(); }

		public static SystemLanguage systemLanguage
		{
			get
			{
				var culture = CultureInfo.CurrentUICulture;
				if (culture.TwoLetterISOLanguageName == "ko") return SystemLanguage.Korean;
				if (culture.TwoLetterISOLanguageName != "zh") return SystemLanguage.English;
				return culture.Name.Contains("Hant") || culture.Name.EndsWith("TW") || culture.Name.EndsWith("HK")
					? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
			}
		}
	}

	public static class PlayerPrefs
	{
		class Store { public Dictionary<string, int> ints { get; set; } = new(); public Dictionary<string, string> strings { get; set; } = new(); }

		static Store store;
		static string loadedFrom;
		static string File_ { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		// Read on first use, and again whenever persistentDataPath points at another folder.
		static Store Data
		{
			get
			{
				if (store == null || loadedFrom != Application.persistentDataPath)
				{
					loadedFrom = Application.persistentDataPath;
					store = File.Exists(File_) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(File_)) : new Store();
				}
				return store;
			}
		}

		public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key); }
		public static int GetInt(string key) { return Data.ints.TryGetValue(key, out var v) ? v : 0; }
		public static void SetInt(string key, int value) { Data.strings.Remove(key); Data.ints[key] = value; }
		public static string GetString(string key, string defaultValue) { return Data.strings.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Data.ints.Remove(key); Data.strings[key] = value; }
		public static void DeleteKey(string key) { Data.ints.Remove(key); Data.strings.Remove(key); }

		public static void Save()
		{
			File.WriteAllText(File_, JsonSerializer.Serialize(Data));
		}
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		/// <summary>
		/// Unity's JsonUtility writes public and [SerializeField] fields. This writes public fields
		/// and properties and skips private fields.
		/// </summary>
		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }

		public static T FromJson<T>(string json)
		{
			try { return JsonSerializer.Deserialize<T>(json, options); }
			catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
		}
	}
}
