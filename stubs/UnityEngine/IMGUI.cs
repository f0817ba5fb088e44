// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin, GUIContent), not the
// real engine: no-ops that return the value passed in, as if nothing were typed. Windows run their
// function at once; a button returns true once when drawn with the text the host pressed; a text
// field under a label that the host typed in returns the typed text in that frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public GUIStyle() { }
		/// <summary>
		/// Only name and fontSize are copied here, while Unity's copy constructor copies every
		/// setting of the style, so wordWrap, richText and alignment start at their defaults in the
		/// copy.
		/// </summary>
		public GUIStyle(GUIStyle other) { if (other != null) { name = other.name; fontSize = other.fontSize; } }
		public string name { get; set; } = "";
		public int fontSize { get; set; }
		public bool wordWrap { get; set; }
		public bool richText { get; set; }
		public TextAnchor alignment { get; set; }
		/// <summary>
		/// A string becomes a new style that carries only that name, whereas Unity looks the name
		/// up among the current skin's styles.
		/// </summary>
		public static implicit operator GUIStyle(string str) { return new GUIStyle { name = str }; }
	}

	public class GUISkin : ScriptableObject
	{
		public GUIStyle box { get; set; } = new GUIStyle();
		public GUIStyle label { get; set; } = new GUIStyle();
		public GUIStyle button { get; set; } = new GUIStyle();
		public GUIStyle textField { get; set; } = new GUIStyle();
		public GUIStyle window { get; set; } = new GUIStyle();
	}

	public class GUIContent
	{
		public string text, tooltip;
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
		public static GUIContent none { get { return new GUIContent(""); } }
	}

	public sealed class GUILayoutOption { }

	public class GUI
	{
		public delegate void WindowFunction(int id);
		static GUISkin _skin;
		internal static string _pressed;
		internal static bool Pressed(string text)
		{
			if (_pressed == null || _pressed != text) return false;
			_pressed = null;
			return true;
		}
		internal static readonly Dictionary<string, string> _typed = new Dictionary<string, string>();
		static string _label;
		internal static void Labeled(string text) { _label = text; }
		// The text typed under the last label drawn, for the first field after it.
		internal static string Typed(string text)
		{
			string typed;
			if (_label == null || !_typed.TryGetValue(_label, out typed)) typed = text;
			_label = null;
			return typed;
		}
		internal static void EndFrame() { _typed.Clear(); _label = null; }
		/// <summary>
		/// The default skin here is an empty GUISkin whose styles are blank, not Unity's built-in
		/// skin.
		/// </summary>
		public static GUISkin skin { get { return _skin ?? (_skin = new GUISkin()); } set { _skin = value; } }
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static bool changed { get; set; }
		public static int depth { get; set; }
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { func(id); return clientRect; }
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) { func(id); return clientRect; }
		public static Rect Window(int id, Rect clientRect, WindowFunction func, GUIContent content) { func(id); return clientRect; }
		public static void DragWindow(Rect position) { }
		public static void DragWindow() { }
		public static void BringWindowToFront(int windowID) { }
		public static void FocusWindow(int windowID) { }
		public static void Label(Rect position, string text) { Labeled(text); }
		public static void Label(Rect position, string text, GUIStyle style) { Labeled(text); }
		public static void Box(Rect position, string text) { }
		public static void DrawTexture(Rect position, Texture image) { }
		public static bool Button(Rect position, string text) { return Pressed(text); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Pressed(text); }
		public static string TextField(Rect position, string text) { return Typed(text); }
		public static bool Toggle(Rect position, bool value, string text) { return value; }
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
		public static void EndScrollView() { }
	}

	public class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static GUILayoutOption MinWidth(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption MaxWidth(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption MinHeight(float height) { return new GUILayoutOption(); }
		public static GUILayoutOption MaxHeight(float height) { return new GUILayoutOption(); }
		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(); }
		public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption(); }

		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Pressed(text); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Pressed(text); }
		public static bool Button(Texture image, params GUILayoutOption[] options) { return false; }
		/// <summary>
		/// Always false here, even for the text the host pressed, while Unity returns true for
		/// every frame the button is held down.
		/// </summary>
		public static bool RepeatButton(string text, params GUILayoutOption[] options) { return false; }
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Labeled(text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Labeled(text); }
		public static void Label(Texture image, params GUILayoutOption[] options) { }
		public static void Box(string text, params GUILayoutOption[] options) { }
		public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) { }
		public static string TextField(string text, params GUILayoutOption[] options) { return GUI.Typed(text); }
		public static string TextField(string text, int maxLength, params GUILayoutOption[] options) { return GUI.Typed(text); }
		public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Typed(text); }
		public static string TextArea(string text, params GUILayoutOption[] options) { return GUI.Typed(text); }
		public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Typed(text); }
		public static string PasswordField(string password, char maskChar, params GUILayoutOption[] options) { return GUI.Typed(password); }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return value; }
		public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) { return value; }
		public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options) { return selected; }
		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options) { return selected; }
		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) { return value; }
		public static float VerticalSlider(float value, float topValue, float bottomValue, params GUILayoutOption[] options) { return value; }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void BeginHorizontal(string text, GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void BeginVertical(string text, GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
	}

	// Only what GUI.matrix needs: a TRS matrix.
	public struct Matrix4x4
	{
		public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;
		public static Matrix4x4 identity { get { return new Matrix4x4 { m00 = 1, m11 = 1, m22 = 1, m33 = 1 }; } }
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Vector3 x = q * new Vector3(s.x, 0, 0), y = q * new Vector3(0, s.y, 0), z = q * new Vector3(0, 0, s.z);
			return new Matrix4x4
			{
				m00 = x.x, m10 = x.y, m20 = x.z, m01 = y.x, m11 = y.y, m21 = y.z,
				m02 = z.x, m12 = z.y, m22 = z.z, m03 = pos.x, m13 = pos.y, m23 = pos.z, m33 = 1
			};
		}
		public Vector3 MultiplyPoint3x4(Vector3 p)
		{
			return new Vector3(m00 * p.x + m01 * p.y + m02 * p.z + m03, m10 * p.x + m11 * p.y + m12 * p.z + m13, m20 * p.x + m21 * p.y + m22 * p.z + m23);
		}
	}
}
