// Stand-in for the engine's runtime services: time, input, screen, levels, saved settings, resources and the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return (float)Engine.clock; } }
		public static float deltaTime { get { return Engine.FrameTime; } }
		/// <summary>
		/// The fixed step is the frame time in this stub, unlike Unity, where the fixed step is set
		/// apart from the frame rate.
		/// </summary>
		public static float fixedDeltaTime { get { return Engine.FrameTime; } }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal bool done;
	}

	public sealed class AsyncOperation : YieldInstruction
	{
		internal readonly int level;

		internal AsyncOperation(int level) { this.level = level; }

		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public enum KeyCode { Comma, Period }

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	/// <summary>The engine's input, set by the host: keys go down for one frame, axes hold until changed.</summary>
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly List<Touch> touchList = new List<Touch>();

		public static Vector3 mousePosition = Vector3.zero;

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }

		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void PressKey(KeyCode key) { keysDown.Add(key); }

		/// <summary>Holds these touches until the host sets others.</summary>
		public static void SetTouches(params Touch[] touches)
		{
			touchList.Clear();
			touchList.AddRange(touches);
		}

		internal static void EndFrame() { keysDown.Clear(); }

		internal static void Clear()
		{
			axes.Clear();
			keysDown.Clear();
			touchList.Clear();
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
		public static bool lockCursor;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static bool isPlaying { get { return true; } }

		public static void LoadLevel(int index) { Engine.RequestLevel(index); }
		public static AsyncOperation LoadLevelAsync(int index) { return Engine.RequestLevelAsync(index); }
	}

	/// <summary>
	/// Saved settings, kept in memory. Where the setting PLAYERPREFS_FILE names a file, they are
	/// read from it at start and written to it on Save, one "type key=value" line each
	/// (type int, float or string).
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"); } }

		internal static void Load()
		{
			values.Clear();
			string path = FilePath;
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				int space = line.IndexOf(' '), equals = line.IndexOf('=');
				if (space < 0 || equals < space)
					continue;
				string type = line.Substring(0, space), key = line.Substring(space + 1, equals - space - 1), text = line.Substring(equals + 1);
				if (type == "int")
					values[key] = int.Parse(text, CultureInfo.InvariantCulture);
				else if (type == "float")
					values[key] = float.Parse(text, CultureInfo.InvariantCulture);
				else
					values[key] = text;
			}
		}

		public static void Save()
		{
			string path = FilePath;
			if (string.IsNullOrEmpty(path))
				return;
			File.WriteAllLines(path, values.Select(pair =>
				(pair.Value is int ? "int " : pair.Value is float ? "float " : "string ") + pair.Key + "=" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
		}

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, string.Empty); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
	}

	/// <summary>Returns what the game's start registered under a path; an unknown path gives null.</summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object asset;
			return assets.TryGetValue(path, out asset) ? asset : null;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = Load(path);
			return asset != null && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		/// <summary>
		/// Does nothing in this stub, whereas Unity unloads the asset from memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log.WriteLine(message); }
		public static void LogWarning(object message) { Engine.Log.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Engine.Log.WriteLine("Error: " + message); }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				using (var sha = System.Security.Cryptography.SHA1.Create())
					return BitConverter.ToString(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).Replace("-", string.Empty).ToLowerInvariant();
			}
		}
	}
}
