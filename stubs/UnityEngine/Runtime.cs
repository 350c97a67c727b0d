// Stand-in for Unity's runtime services (UnityEngine): Time, Application, Screen, Input, Handheld, Debug,
// PlayerPrefs (kept in a file under Engine.DataFolder), and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup => Engine.realTime;
		public static int frameCount => Engine.frameCount;
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		/// <summary>
		/// Always Android, and version is always "1.0", unlike Unity, which reports the running
		/// platform and the version from the player settings.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static int targetFrameRate { get; set; }
		public static string version => "1.0";
		public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);
		public static void Quit() { Console.WriteLine("Application.Quit"); Engine.RaiseQuit(); }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1080 by 1920 screen at 320 dpi, unlike Unity, which reports the real display.
		/// </summary>
		public static float dpi => 320f;
		public static int width => 1080;
		public static int height => 1920;
	}

	public static class Handheld
	{
		public static void Vibrate() => Console.WriteLine("Handheld.Vibrate");
	}

	public enum KeyCode { None = 0, Escape = 27, Space = 32, Return = 13 }

	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
		// Host only: the key is down during the next frame.
		public static void PressKey(KeyCode key) => next.Add(key);
		internal static void BeginFrame() { down.Clear(); down.UnionWith(next); next.Clear(); }
		internal static void EndFrame() => down.Clear();
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		/// <summary>
		/// True only in the one frame after PressKey, the same as GetKeyDown, unlike Unity, where
		/// GetKey stays true for every frame the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) => down.Contains(key);
		/// <summary>
		/// Ignores the axis name and always gives 0, unlike Unity, which reads the axis from the
		/// input settings.
		/// </summary>
		public static float GetAxis(string axisName) => 0f;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.Error.WriteLine(message);
		/// <summary>
		/// Writes to standard output like Log, unlike Unity, which logs it as an error.
		/// </summary>
		public static void LogError(object message) => Console.WriteLine(message);
		public static void LogException(Exception e) => Console.Error.WriteLine(e);
	}

	// Kept in Engine.DataFolder/PlayerPrefs.txt, one "type<TAB>key<TAB>value" line a key, written at the end of a
	// frame that changed it, and by Save().
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		static bool dirty;
		static string FilePath => Path.Combine(Engine.DataFolder, "PlayerPrefs.txt");

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (var line in File.ReadAllLines(FilePath))
					{
						var p = line.Split('\t');
						if (p.Length < 3) continue;
						string key = Unescape(p[1]), v = Unescape(p[2]);
						prefs[key] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
					}
				return prefs;
			}
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
		static string Unescape(string s) => s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");

		static void Set(string key, object value) { Prefs[key] = value; dirty = true; }
		static T Get<T>(string key, T defaultValue) => Prefs.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static void DeleteKey(string key) { if (Prefs.Remove(key)) dirty = true; }
		public static void DeleteAll() { Prefs.Clear(); dirty = true; }

		public static void Save()
		{
			dirty = false;
			Directory.CreateDirectory(Engine.DataFolder);
			File.WriteAllLines(FilePath, Prefs.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Escape(p.Key) + "\t"
				+ Escape(p.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : p.Value.ToString()))); 
		}

		internal static void Flush() { if (dirty) Save(); }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8f) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { public MultilineAttribute(int lines = 3) { } }
}
