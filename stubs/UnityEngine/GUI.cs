// Stand-in for the engine's immediate GUI: OnGUI draws nothing; the host clicks buttons and types into fields by name.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { MiddleCenter }

	public class GUIStyle
	{
		public string name = string.Empty;
		public TextAnchor alignment;
	}

	public class GUISkin
	{
		public GUIStyle textField = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();

		static string pendingClick;
		static readonly Dictionary<string, string> typed = new Dictionary<string, string>();
		static List<string> drawing = new List<string>();

		/// <summary>What the last frame drew, a line a control.</summary>
		public static List<string> Drawn { get; private set; } = new List<string>();

		/// <summary>The button of this text returns true once, the next time a frame draws it.</summary>
		public static void Click(string text) { pendingClick = text; }

		/// <summary>The field of this name returns the text once, the next time a frame draws it.</summary>
		public static void Type(string fieldName, string text) { typed[fieldName] = text; }

		public static bool Button(Rect position, string text)
		{
			drawing.Add("button \"" + text + "\"");
			if (pendingClick != text)
				return false;
			pendingClick = null;
			return true;
		}

		public static string TextField(Rect position, string text) { return TextField(position, text, int.MaxValue); }

		public static string TextField(Rect position, string text, int maxLength)
		{
			string name = skin.textField.name, entered;
			if (typed.TryGetValue(name, out entered))
			{
				typed.Remove(name);
				text = entered.Length > maxLength ? entered.Substring(0, maxLength) : entered;
			}
			drawing.Add("field " + name + " \"" + text + "\"");
			return text;
		}

		public static void Label(Rect position, string text) { drawing.Add("label \"" + text + "\""); }

		internal static void BeginFrame() { drawing = new List<string>(); }

		internal static void EndFrame()
		{
			Drawn = drawing;
			pendingClick = null;
		}

		internal static void Clear()
		{
			skin = new GUISkin();
			pendingClick = null;
			typed.Clear();
			drawing = new List<string>();
			Drawn = new List<string>();
		}
	}
}
