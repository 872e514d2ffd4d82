// Stand-in for the Unity engine (UnityEngine): objects, components and the scene's hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Clones a GameObject with its children and components; public fields are copied, and those
		// that point inside the original point inside the copy, as Unity does.
		public static Object Instantiate (Object original)
		{
			var map = new Dictionary<object, object> ();
			var copy = ((GameObject)original).Copy (map);
			copy.name += "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform))
					foreach (var field in c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
						var value = field.GetValue (c);
						field.SetValue (pair.Value, value != null && map.TryGetValue (value, out var inner) ? inner : value);
					}
			foreach (var c in map.Values.OfType<Component> ())
				PlayerLoop.Awake (c);
			return copy;
		}

		// The object goes at the end of the frame.
		public static void Destroy (Object obj)
		{
			// The cast makes this stub throw for a component, unlike Unity, which destroys a
			// component alone.
			if (obj != null)
				PlayerLoop.destroyed.Add ((GameObject)obj);
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool active = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			PlayerLoop.roots.Add (this);
		}

		internal bool inScene {
			get {
				var root = transform;
				while (root.parent != null)
					root = root.parent;
				return PlayerLoop.roots.Contains (root.gameObject);
			}
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			PlayerLoop.Awake (component);
			return component;
		}

		public Component GetComponent (Type type)
		{
			return components.FirstOrDefault (type.IsInstanceOfType);
		}

		public T GetComponent<T> () where T : Component
		{
			return (T)GetComponent (typeof (T));
		}

		public void SendMessage (string methodName)
		{
			foreach (var component in components.ToArray ())
				PlayerLoop.Send (component, methodName);
		}

		public static GameObject Find (string name)
		{
			return PlayerLoop.Active ().FirstOrDefault (g => g.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return PlayerLoop.Active ().Where (g => g.tag == tag).ToArray ();
		}

		internal GameObject Copy (Dictionary<object, object> map)
		{
			var copy = new GameObject (name) { tag = tag, layer = layer, active = active };
			map [this] = copy;
			map [transform] = copy.transform;
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			copy.transform.localScale = transform.localScale;
			foreach (var component in components.Skip (1)) {
				var twin = (Component)Activator.CreateInstance (component.GetType ());
				twin.gameObject = copy;
				copy.components.Add (twin);
				map [component] = twin;
			}
			foreach (var child in transform.children)
				child.gameObject.Copy (map).transform.parent = copy.transform;
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public AudioSource audio => gameObject.GetComponent<AudioSource> ();
	}

	public sealed class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		// A root object belongs to the scene; a child is reached through its parent.
		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				else
					PlayerLoop.roots.Remove (gameObject);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				else
					PlayerLoop.roots.Add (gameObject);
			}
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		// Runs the routine at once up to its first yield; the player loop resumes it.
		public void StartCoroutine (System.Collections.IEnumerator routine)
		{
			PlayerLoop.Step (this, routine);
		}
	}
}
