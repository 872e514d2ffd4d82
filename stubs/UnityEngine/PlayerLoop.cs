// Stand-in for the Unity engine (UnityEngine): the player loop, time, levels, prefabs, input and log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// The engine's part that the host drives: one call of Frame runs one frame.
	public static class PlayerLoop
	{
		internal static readonly List<GameObject> roots = new List<GameObject> ();
		internal static readonly List<GameObject> destroyed = new List<GameObject> ();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame, float until)> waiting = new List<(MonoBehaviour, IEnumerator, int, float)> ();
		static int frame;
		internal static string pendingLevel;
		public static bool quit;
		// The host's builder of each level, by name.
		public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action> ();

		// Active objects of the scene, children after their parent.
		public static IEnumerable<GameObject> Active ()
		{
			return Active (roots.ToArray ());
		}

		static IEnumerable<GameObject> Active (IEnumerable<GameObject> objects)
		{
			foreach (var g in objects.Where (g => g.active))
				foreach (var found in Active (g.transform.children.Select (t => t.gameObject).ToArray ()).Prepend (g))
					yield return found;
		}

		public static void Frame (float step)
		{
			frame++;
			Time.deltaTime = step;
			Time.time += step;
			var behaviours = Active ().SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (var b in behaviours.Where (b => !b.started)) {
				b.started = true;
				if (Send (b, "Start") is IEnumerator routine)
					b.StartCoroutine (routine);
			}
			foreach (var b in behaviours)
				Send (b, "Update");
			foreach (var w in waiting.ToArray ())
				if (!w.owner.gameObject.inScene)
					waiting.Remove (w);
				else if (w.frame < frame && Time.time >= w.until) {
					waiting.Remove (w);
					Step (w.owner, w.routine);
				}
			foreach (var g in destroyed)
				if (g.transform.parent != null)
					g.transform.parent.children.Remove (g.transform);
				else
					roots.Remove (g);
			destroyed.Clear ();
			Input.tap = null;
			Input.key = null;
			if (pendingLevel != null) {
				Application.loadedLevelName = pendingLevel;
				pendingLevel = null;
				roots.Clear ();
				Console.WriteLine ("level loaded: " + Application.loadedLevelName);
				if (levels.TryGetValue (Application.loadedLevelName, out var build))
					build ();
			}
		}

		// Runs a routine to its next yield and keeps it until what it waits for is over: seconds, or
		// one frame for null and for a WWW, whose file is read at once.
		internal static void Step (MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext ())
				waiting.Add ((owner, routine, frame, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		internal static void Awake (Component component)
		{
			if (component.gameObject.inScene)
				Send (component, "Awake");
		}

		// Unity's messages are methods of any access, found by name.
		internal static object Send (Component component, string method)
		{
			return component.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke (component, null);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public enum RuntimePlatform { WindowsEditor, Android }

	public static class Application
	{
		// The host sets it: the game ships for Android.
		public static RuntimePlatform platform;
		public static string loadedLevelName;

		public static NetworkReachability internetReachability => WWW.folder != null ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

		// The level changes at the end of the frame.
		public static void LoadLevel (string name)
		{
			PlayerLoop.pendingLevel = name;
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("URL opened: " + url);
		}

		public static void Quit ()
		{
			Console.WriteLine ("quit");
			PlayerLoop.quit = true;
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();

		public static Object Load (string path)
		{
			return prefabs.GetValueOrDefault (path);
		}

		// For the host: a new prefab under that name, outside the scene.
		public static GameObject Add (string path)
		{
			var prefab = new GameObject (path);
			PlayerLoop.roots.Remove (prefab);
			return prefabs [path] = prefab;
		}
	}

	public enum KeyCode { Escape }

	// The host sets a tap or a key; it holds for the next frame only.
	public static class Input
	{
		public static Vector3? tap;
		public static KeyCode? key;

		public static Vector3 mousePosition => tap ?? new Vector3 ();

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && tap != null;
		}

		public static bool GetKeyDown (KeyCode code)
		{
			return key == code;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}
}
