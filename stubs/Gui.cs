// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI, input, screen, application, time
// and PlayerPrefs. The GUI draws nothing: each call is recorded in Engine.Drawn, and a button reports
// the click of the frame the mouse button goes up inside it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static GUISkin skin = new GUISkin();
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		static bool clickUsed;

		internal static Vector2 offset { get { return groups.Count == 0 ? new Vector2() : groups.Peek(); } }

		internal static void Begin()
		{
			groups.Clear();
			clickUsed = false;
		}

		static Rect Record(string kind, string text, Rect rect)
		{
			rect.x += offset.x;
			rect.y += offset.y;
			Engine.Drawn.Add(new Engine.Drawing { kind = kind, text = text, rect = rect });
			return rect;
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Record("Label", text, position);
		}

		/// <summary>
		/// True for the first button drawn under the mouse on the frame its button goes up. One with
		/// no text is recorded by its style's background.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Texture2D background = style.normal.background;
			Rect onScreen = Record("Button", text == "" && background != null ? background.name : text, position);
			if (clickUsed || !Input.mouseUp || !onScreen.Contains(Input.mouse))
				return false;
			clickUsed = true;
			return true;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Record("Texture", image == null ? "" : image.name, position);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			DrawTexture(position, image);
		}

		public static void Box(Rect position, GUIContent content)
		{
			Record("Box", content.text, position);
		}

		/// <summary>Calls func at once, inside the window's rectangle.</summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Record("Window", text, clientRect);
			BeginGroup(clientRect);
			func(id);
			EndGroup();
			return clientRect;
		}

		public static void BeginGroup(Rect position)
		{
			groups.Push(new Vector2(offset.x + position.x, offset.y + position.y));
		}

		public static void EndGroup()
		{
			groups.Pop();
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
	}

	public class GUISkin
	{
		public GUIStyle box = new GUIStyle();
	}

	[Serializable]
	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	[Serializable]
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState();
		public TextAnchor alignment;
		public int fontSize;
		public FontStyle fontStyle;
		public Font font;
		public bool wordWrap, stretchWidth = true, stretchHeight;

		public static GUIStyle none { get { return new GUIStyle(); } }

		/// <summary>A plain estimate: half the font size a character, 1.2 font sizes high.</summary>
		public Vector2 CalcSize(GUIContent content)
		{
			int size = fontSize > 0 ? fontSize : 12;
			return new Vector2(content.text.Length * size * 0.5f, size * 1.2f);
		}
	}

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
		public static GUIContent none { get { return new GUIContent(""); } }
	}

	public enum TextAnchor { UpperLeft, MiddleLeft, MiddleCenter, MiddleRight }

	public enum FontStyle { Normal, Bold }

	public enum ScaleMode { StretchToFill }

	public class Event
	{
		public static Event current = new Event();
		/// <summary>From the top left, relative to the group being drawn.</summary>
		public Vector2 mousePosition { get { return new Vector2(Input.mouse.x - GUI.offset.x, Input.mouse.y - GUI.offset.y); } }
	}

	public enum KeyCode { A, L, R, U, Escape }

	public static class Input
	{
		internal static Vector2 mouse;
		internal static bool mouseDown, mouseUp;
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		/// <summary>In screen pixels from the bottom left.</summary>
		public static Vector3 mousePosition { get { return new Vector3(mouse.x, Screen.height - mouse.y, 0); } }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return mouseDown; }
		public static bool GetMouseButtonUp(int button) { return mouseUp; }

		internal static void EndFrame()
		{
			mouseDown = mouseUp = false;
			down.Clear();
			up.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			mouse = new Vector2();
		}
	}

	public static class Screen
	{
		public static int width = 640, height = 480;
		public static bool showCursor = true;
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, WP8Player }

	public static class Application
	{
		public static RuntimePlatform platform;
		public static string dataPath, persistentDataPath;

		/// <summary>Carried out at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		/// <summary>Carried out at the end of the frame.</summary>
		public static void Quit() { Engine.pendingQuit = true; }

		public static void OpenURL(string url) { Engine.Write("open " + url); }
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.now; } }
		public static float deltaTime { get { return 1f / 60; } }
	}

	/// <summary>Kept in a file in persistentDataPath: read at first use, written at quit.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> values;

		static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = System.IO.File.Exists(File)
						? System.IO.File.ReadAllLines(File).Select(l => l.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p[1])
						: new Dictionary<string, string>();
				return values;
			}
		}

		static string Get(string key)
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : null;
		}

		public static string GetString(string key) { return Get(key) ?? ""; }
		public static int GetInt(string key) { return int.Parse(Get(key) ?? "0"); }
		public static float GetFloat(string key, float defaultValue = 0) { string value = Get(key); return value == null ? defaultValue : float.Parse(value, System.Globalization.CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static void SetFloat(string key, float value) { Values[key] = value.ToString(System.Globalization.CultureInfo.InvariantCulture); }

		internal static void Write()
		{
			System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "=" + p.Value));
		}
	}
}
