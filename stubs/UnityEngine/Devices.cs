// A stand-in for the Unity engine: rendering, sound, the HUD, the controls, the clock and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Material {
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1f, 1f);

		internal Material Copy(){
			return (Material)MemberwiseClone();
		}
	}

	public class Texture : Object {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public AudioClip clip;

		// Writes one line naming the object and the clip it plays.
		public void Play(){
			Console.WriteLine(gameObject.name + " plays " + clip.name);
		}
	}

	public static class GUI {
		// Each draw of the frame, for the host to read.
		public static readonly List<(Rect position, Texture image, Rect texCoords)> draws = new List<(Rect, Texture, Rect)>();

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords){
			draws.Add((position, image, texCoords));
		}
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1024 by 768 in this stub, whereas Unity reports the size of the game's window.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public static class Application {
		public static int targetFrameRate = -1;
	}

	public static class Debug {
		public static void Log(object message){
			Console.WriteLine(message);
		}
	}

	public static class Time {
		public static int frameCount { get; internal set; }
		/// <summary>
		/// Always one sixtieth of a second here, whereas Unity measures how long the last frame
		/// took.
		/// </summary>
		public static float deltaTime { get { return 1f / 60f; } }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public enum KeyCode {
		I = 105
	}

	public static class Input {
		static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		static readonly HashSet<string> s_Held = new HashSet<string>();
		static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
		static HashSet<string> s_HeldLastFrame = new HashSet<string>();
		static HashSet<string> s_Down = new HashSet<string>();

		public static float GetAxisRaw(string axisName){
			s_Axes.TryGetValue(axisName, out float value);
			return value;
		}

		public static bool GetButton(string buttonName){
			return s_Held.Contains(buttonName);
		}

		// True only on the first frame that the button is held.
		public static bool GetButtonDown(string buttonName){
			return s_Down.Contains(buttonName);
		}

		public static bool GetKey(KeyCode key){
			return s_Keys.Contains(key);
		}

		// The host's side: the stand-in of a controller.
		public static void SetAxis(string axisName, float value){
			s_Axes[axisName] = value;
		}

		public static void SetButton(string buttonName, bool held){
			if(held){
				s_Held.Add(buttonName);
			}else{
				s_Held.Remove(buttonName);
			}
		}

		public static void SetKey(KeyCode key, bool held){
			if(held){
				s_Keys.Add(key);
			}else{
				s_Keys.Remove(key);
			}
		}

		public static void ReleaseAll(){
			s_Axes.Clear();
			s_Held.Clear();
			s_Keys.Clear();
		}

		internal static void NextFrame(){
			s_Down = new HashSet<string>(s_Held);
			s_Down.ExceptWith(s_HeldLastFrame);
			s_HeldLastFrame = new HashSet<string>(s_Held);
		}
	}
}
