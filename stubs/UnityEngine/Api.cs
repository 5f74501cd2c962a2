// Stand-in for the Unity engine: time, input, storage, resources, textures, components, web requests and the application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using BigGustave;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1, deltaTime;
		public static int renderedFrameCount;
	}

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch {
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static Vector2 mousePosition;
		public static bool mouseHeld;
		internal static bool wasHeld;
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
		/// <summary>
		/// These three queries ignore the button index, unlike Unity, which tracks each mouse
		/// button separately.
		/// </summary>
		public static bool GetMouseButton(int button) => mouseHeld;
		public static bool GetMouseButtonDown(int button) => mouseHeld && !wasHeld;
		public static bool GetMouseButtonUp(int button) => !mouseHeld && wasHeld;
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory and are lost when the process ends, unlike Unity, which
		/// persists them between runs.
		/// </summary>
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static int GetInt(string key) => values.TryGetValue(key, out var v) ? v : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine(message);
	}

	public static class Application {
		public static void LoadLevel(int index) => SceneManager.LoadScene(index);
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
	}

	public static class Resources {
		/// <summary>
		/// Returns a new Sprite for any path and type, unlike Unity, which returns null when no
		/// asset matches.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance) => new Sprite { name = path };
	}

	public class Sprite : Object {
		public Texture2D texture;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Object {
		public readonly int width, height;
		public Texture2D(int width, int height, TextureFormat textureFormat = TextureFormat.RGB24, bool mipChain = false) { this.width = width; this.height = height; }
		/// <summary>
		/// Copies nothing here, so EncodeToPNG always yields a blank image of the texture's size.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public byte[] EncodeToPNG() => PngBuilder.Create(width, height, false).Save();
	}

	public class RenderTexture : Object {
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth) { }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class WWW {
		readonly byte[] bytes;
		public WWW(string url) => bytes = url.StartsWith("file:") ? File.ReadAllBytes(new Uri(url).LocalPath) : new HttpClient().GetByteArrayAsync(url).Result;
		public string text => Encoding.UTF8.GetString(bytes);
		public Texture2D texture { get { var png = Png.Open(bytes); return new Texture2D(png.Width, png.Height); } }
	}

	public class TooltipAttribute : Attribute {
		public TooltipAttribute(string tooltip) { }
	}

	public class Collider : Component { }

	public class Collision {
		public Collider collider;
	}

	public class CharacterController : Collider {
		public bool isGrounded;
		public void Move(Vector3 motion) {
			var p = transform.position + motion;
			// The only obstacle is the ground plane at y 0; Unity also collides with other
			// colliders.
			isGrounded = p.y <= 0;
			if (isGrounded) p.y = 0;
			transform.position = p;
		}
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;
		public void Play() => isPlaying = true;
	}

	public class Camera : Behaviour {
		public RenderTexture targetTexture;
		public void Render() { }
	}

	public class Canvas : Behaviour { }

	public class RectTransform : Component {
		public Rect rect;
	}

	public static class RectTransformUtility {
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam) => rect.rect.Contains(screenPoint);
	}
}
