// Stand-in for the Unity engine: the state-only parts (bodies, colliders, animation, audio,
// renderers) and the engine services (time, input, saved prefs, screen, log, web requests).
// No physics, renderer, audio or animation system runs behind them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum RigidbodyConstraints2D { None = 0, FreezeRotation = 4 }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;
		public float gravityScale = 1f;
		public RigidbodyConstraints2D constraints;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class PolygonCollider2D : Collider2D
	{
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public static class Physics2D
	{
		/// <summary>The first active box collider on a layer of the mask that comes within radius of point.</summary>
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			// Only box colliders are tested, as axis-aligned rectangles at the transform's
			// position, ignoring rotation, scale and other shapes; Unity's OverlapCircle considers
			// every 2D collider.
			foreach (var box in Object.FindObjectsOfType<BoxCollider2D>())
			{
				if ((layerMask & (1 << box.gameObject.layer)) == 0) continue;
				var centre = box.transform.position;
				float dx = Math.Max(Math.Abs(point.x - centre.x) - box.size.x / 2, 0);
				float dy = Math.Max(Math.Abs(point.y - centre.y) - box.size.y / 2, 0);
				if (dx * dx + dy * dy <= radius * radius) return box;
			}
			return null;
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && (bool)v; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out var v) ? (float)v : 0f; }
	}

	public class Animation : Behaviour
	{
		string playing;

		/// <summary>
		/// Any name counts as playing and true is returned; Unity returns false when the component
		/// has no such clip.
		/// </summary>
		public bool Play(string animation) { playing = animation; return true; }
		public void Stop() { playing = null; }
		public void Stop(string name) { if (playing == name) playing = null; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public class AudioSource : Behaviour
	{
		bool paused;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; paused = false; }
		public void Stop() { isPlaying = false; paused = false; }
		public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
		public void UnPause() { if (paused) { isPlaying = true; paused = false; } }
	}

	/// <summary>A blank placeholder picture with a name.</summary>
	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Material
	{
		public Vector2 mainTextureOffset;
	}

	public class MeshRenderer : Component
	{
		public Material material = new Material();
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		/// <summary>Scaled time since the start.</summary>
		public static float fixedTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public enum KeyCode { Space, Return, Escape, Mouse0 }

	public static class Input
	{
		internal static List<KeyCode> down = new List<KeyCode>(), up = new List<KeyCode>(), held = new List<KeyCode>();

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		/// <summary>
		/// Only "Cancel", read from Escape, can be true; Unity maps every button name through the
		/// Input Manager.
		/// </summary>
		public static bool GetButtonDown(string buttonName) { return buttonName == "Cancel" && GetKeyDown(KeyCode.Escape); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && GetKeyDown(KeyCode.Mouse0); }
	}

	/// <summary>Saved values, kept in memory for the process.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { return values.TryGetValue(key, out var v) && v is int i ? i : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static float GetFloat(string key) { return values.TryGetValue(key, out var v) && v is float f ? f : 0f; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Screen
	{
		/// <summary>
		/// Does nothing; Unity changes the display resolution.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { }
	}

	public enum RuntimePlatform { Android }

	public static class Application
	{
		/// <summary>The stand-in plays the Android player.</summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static void Quit() { Engine.quitRequested = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>A real HTTP GET (the standard proxy settings apply); error is null on success.
	/// Dispose releases its client and ends a request still under way.</summary>
	public class WWW : IDisposable
	{
		HttpClient client = new HttpClient();
		Task<string> request;

		public WWW(string url) { request = Get(url); }

		public bool isDone { get { return request.IsCompleted; } }
		public string error { get { return request.IsCompleted ? request.Result : null; } }

		public void Dispose() { client.Dispose(); }

		async Task<string> Get(string url)
		{
			try
			{
				using (var response = await client.GetAsync(url))
					return response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				return e.Message;
			}
		}
	}
}
