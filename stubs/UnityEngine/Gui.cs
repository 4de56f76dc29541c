// Stand-in for Unity's immediate GUI (UnityEngine): no renderer; the repaint's calls are recorded
// as a list of draws, and the first touch makes the mouse events, as touches did on the iPhone.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
			for (int n = 0; n < pixels.Length; n++) pixels[n] = Color.white;
		}

		public Color[] GetPixels() { return (Color[])pixels.Clone(); }

		public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }

		public void Apply() { }

		/// <summary>What a draw of it shows: its name, or for a made texture its first pixel.</summary>
		internal string Describe() { return name != "" ? name : "texture " + width + "x" + height + " " + pixels[0]; }
	}

	public class Font : Object { }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
	}

	public enum EventType { MouseDown, MouseUp, MouseDrag, Repaint }

	public sealed class Event
	{
		public EventType type;
		public Vector2 mousePosition;

		public static Event current { get; internal set; }
	}

	public static class GUI
	{
		public static int depth;
		public static Color color = Color.white;
		static Vector2 lastMouse;

		/// <summary>Each frame: the first touch's mouse event, then the repaint, each to every OnGUI.</summary>
		internal static void RunOnGUI(List<MonoBehaviour> behaviours)
		{
			List<Event> events = new List<Event>();
			if (Engine.touches.Length > 0)
			{
				iPhoneTouch touch = Engine.touches[0];
				lastMouse = new Vector2(touch.position.x, Screen.height - touch.position.y);
				if (touch.phase == iPhoneTouchPhase.Began) events.Add(new Event { type = EventType.MouseDown, mousePosition = lastMouse });
				if (touch.phase == iPhoneTouchPhase.Moved) events.Add(new Event { type = EventType.MouseDrag, mousePosition = lastMouse });
				if (touch.phase == iPhoneTouchPhase.Ended) events.Add(new Event { type = EventType.MouseUp, mousePosition = lastMouse });
			}
			events.Add(new Event { type = EventType.Repaint, mousePosition = lastMouse });
			Engine.draws.Clear();
			foreach (Event e in events)
			{
				Event.current = e;
				foreach (MonoBehaviour b in behaviours)
				{
					if (!b) continue;
					depth = 0;
					color = Color.white;
					Engine.Call(b, "OnGUI", null);
				}
			}
		}

		static void Record(string kind, Rect rect, string text)
		{
			if (Event.current != null && Event.current.type == EventType.Repaint)
				Engine.draws.Add(new GUIDraw { depth = depth, color = color, rect = rect, kind = kind, text = text });
		}

		static bool Released(Rect rect)
		{
			return Event.current != null && Event.current.type == EventType.MouseUp && rect.Contains(Event.current.mousePosition);
		}

		public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill, true); }

		/// <summary>
		/// Scale mode and alpha blending are ignored in this stub, unlike Unity, where scaleMode
		/// decides whether the image is stretched, cropped or fitted to the rect.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend)
		{
			Texture2D texture = image as Texture2D;
			Record("texture", position, texture ? texture.Describe() : image ? image.name : "(none)");
		}

		public static void Label(Rect position, string text) { Record("label", position, text); }

		/// <summary>
		/// The style is ignored in this stub, unlike Unity, where its alignment, font and text
		/// colour change how the label is drawn.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Record("label", position, text); }

		public static void Box(Rect position, string text) { Record("box", position, text); }

		/// <summary>True on the frame a touch is released inside it.</summary>
		public static bool Button(Rect position, string text)
		{
			Record("button", position, text);
			// Any release inside the rect counts in this stub, while Unity also needs the press to
			// have started on the same button.
			return Released(position);
		}

		public static bool Toggle(Rect position, bool value, string text)
		{
			Record("toggle", position, (value ? "[x] " : "[ ] ") + text);
			return Released(position) ? !value : value;
		}
	}
}
