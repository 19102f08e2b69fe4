// Stand-in for the Unity engine: the host side that the start and the tests drive. It keeps the
// loaded scene's objects, runs the frame loop (Start, Update, coroutines, destroys, scene loads)
// the way the engine calls the scripts, and takes the keys that are held.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		static List<(Object obj, float at)> doomed = new List<(Object, float)>();
		static List<(string name, Action build)> scenes = new List<(string, Action)>();
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int pendingLoad = -1;
		internal static int frame;

		/// <summary>Set by Application.Quit: the host ends its run.</summary>
		public static bool quitRequested;
		/// <summary>The name of the loaded scene.</summary>
		public static string sceneName;
		public static event Action<string> SceneLoaded;

		static Engine()
		{
			// The engine's players format numbers the same on every device ("n0" gives 1,234).
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		}

		public static void RegisterScene(string name, Action build) { scenes.Add((name, build)); }

		/// <summary>Holds (true) or releases (false) a key from the next frame on.</summary>
		public static void SetKey(KeyCode key, bool down)
		{
			if (down) held.Add(key); else held.Remove(key);
		}

		/// <summary>Marks an object and its children as a prefab: outside the scene, neither updated nor found.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.prefab = true;
			return go;
		}

		/// <summary>Clears the scene, time, input, the ads state and the quit request (PlayerPrefs stay).</summary>
		public static void Reset()
		{
			Unload();
			held.Clear();
			before.Clear();
			pendingLoad = -1;
			quitRequested = false;
			Time.timeScale = 1;
			Time.fixedTime = 0;
			Advertisement.isInitialized = false;
		}

		/// <summary>Runs one frame of dt seconds: Start, Update, coroutines, then destroys and a pending scene load.</summary>
		public static void Frame(float dt)
		{
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.fixedTime += Time.deltaTime;
			Input.down = held.Except(before).ToList();
			Input.up = before.Except(held).ToList();
			Input.held = held.ToList();
			before = new HashSet<KeyCode>(held);

			var live = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (var b in live)
			{
				if (b.started || !Runs(b)) continue;
				b.started = true;
				if (Call(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
			}
			foreach (var b in live)
				if (Runs(b)) Call(b, "Update");
			foreach (var c in routines.ToArray())
			{
				if (c.done || c.frame == frame) continue;
				if (!c.owner.gameObject.Live) { c.done = true; continue; }
				bool ready = c.wait is WaitForSeconds ? Time.fixedTime >= c.until : !(c.wait is WWW w) || w.isDone;
				if (ready) c.Step();
			}
			routines.RemoveAll(c => c.done);

			foreach (var d in doomed.Where(d => d.at <= Time.fixedTime).ToList())
			{
				doomed.Remove(d);
				if (d.obj is GameObject go) go.Remove(); else if (d.obj is Component co) co.gameObject.components.Remove(co);
			}
			if (pendingLoad >= 0) Load();
		}

		internal static void LoadScene(string name) { pendingLoad = scenes.FindIndex(s => s.name == name); }
		internal static void LoadScene(int index) { pendingLoad = index; }

		static void Load()
		{
			var scene = scenes[pendingLoad];
			pendingLoad = -1;
			Unload();
			sceneName = scene.name;
			scene.build();
			foreach (var go in objects.ToList())
				if (go.transform.parent == null && go.InScene && go.activeSelf) go.Enable();
			SceneLoaded?.Invoke(sceneName);
		}

		static void Unload()
		{
			foreach (var go in objects) go.destroyed = true;
			objects.Clear();
			routines.Clear();
			doomed.Clear();
		}

		internal static void Destroy(Object obj, float t) { doomed.Add((obj, Time.fixedTime + t)); }

		static bool Runs(MonoBehaviour b) { return b.enabled && b.gameObject.Live; }

		/// <summary>Calls a behaviour's method by name, as the engine does; an exception is logged and the frame goes on.</summary>
		internal static object Call(Component b, string name, params object[] args)
		{
			var key = (b.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return null;
			try
			{
				return m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException);
				return null;
			}
		}
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;

		internal void Step()
		{
			frame = Engine.frame;
			if (!routine.MoveNext()) { done = true; return; }
			wait = routine.Current;
			if (wait is WaitForSeconds w) until = Time.fixedTime + w.seconds;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
