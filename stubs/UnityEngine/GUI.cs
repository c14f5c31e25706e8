// A stand-in for the Unity engine (no engine here): the immediate-mode GUI, with no renderer. What a pass draws is kept in Engine.Drawn.
using System;

namespace UnityEngine {

	public enum ScaleMode { StretchToFill }

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public int fontSize;
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
	}

	/// <summary>One thing an OnGUI pass drew: text or a texture, and where (y from the top).</summary>
	public struct GUIDrawn {
		public string kind;
		public Rect rect;
		public string text;
		public Texture texture;
	}

	public static class GUI {
		internal static bool inPass;

		public static Color color = Color.white;

		static void Draw(string kind, Rect rect, string text, Texture texture) {
			if (!inPass) {
				throw new ArgumentException("You can only call GUI functions from inside OnGUI.");
			}
			Engine.Drawn.Add(new GUIDrawn { kind = kind, rect = rect, text = text, texture = texture });
		}

		public static void Label(Rect position, string text) { Draw("Label", position, text, null); }
		public static void Label(Rect position, string text, GUIStyle style) { Draw("Label", position, text, null); }
		public static void Label(Rect position, Texture image) { Draw("Label", position, null, image); }

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { Draw("DrawTexture", position, null, image); }

		/// <summary>True when touch 0 lies inside the button.</summary>
		public static bool Button(Rect position, Texture image) {
			Draw("Button", position, null, image);
			if (Input.touchCount == 0) {
				return false;
			}
			Vector2 touch = Input.GetTouch(0).position;
			return position.Contains(new Vector2(touch.x, Screen.height - touch.y));
		}
	}
}
