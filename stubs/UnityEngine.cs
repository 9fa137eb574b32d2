// A plain stand-in of the Unity engine (UnityEngine), not Unity itself: objects, components and a
// frame loop of a fixed 1/60 s step, enough for the game's scripts to run. Nothing is drawn; what a
// player would hear or see happen is printed as one line with the game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>Removes a component from its object at once; null is ignored.</summary>
		public static void Destroy (Object target)
		{
			if (target == null)
				return;
			// Unity waits until after the current frame's Update loop to destroy; here it happens
			// at once. A GameObject passed in is only flagged: it stays in GameObject.all, and
			// Find still returns it.
			target.destroyed = true;
			if (target is Component c)
				c.gameObject.components.Remove (c);
		}

		public static void DontDestroyOnLoad (Object target)
		{
			((GameObject)target).kept = true;
		}

		public static T FindObjectOfType<T> ()
		{
			foreach (GameObject g in GameObject.all)
				if (g.GetComponent<T> () is T found)
					return found;
			return default;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		public Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			all.Add (this);
		}

		public static GameObject Find (string name)
		{
			// Unlike Unity, a name with a slash is not read as a hierarchy path, so "van/door"
			// finds nothing; when names repeat, the object created first wins.
			return all.Find (g => g.name == name);
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (Type componentType)
		{
			Component c = (Component)Activator.CreateInstance (componentType);
			c.gameObject = this;
			// This is a copy taken when the component is added. In Unity a component's name is
			// always its object's, but here renaming the object later does not reach its
			// components.
			c.name = name;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default;
		}

		/// <summary>Calls the named method, private ones included, on each script of the object.</summary>
		public void SendMessage (string methodName)
		{
			// Unity's default logs an error when no script has the method; here a missing method
			// is skipped silently, because Engine.Call invokes nothing when its lookup is null.
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour && !c.destroyed)
					Engine.Call (c, methodName);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		List<KeyValuePair<double, string>> invokes = new List<KeyValuePair<double, string>> ();
		List<KeyValuePair<double, IEnumerator>> routines = new List<KeyValuePair<double, IEnumerator>> ();

		public void Invoke (string methodName, float time)
		{
			invokes.Add (new KeyValuePair<double, string> (Engine.now + time, methodName));
		}

		/// <summary>Runs the routine up to its first yield, as Unity does, then once a frame when due.</summary>
		public void StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext ())
				routines.Add (new KeyValuePair<double, IEnumerator> (Engine.now + ((routine.Current as WaitForSeconds)?.seconds ?? 0), routine));
		}

		internal void RunDue ()
		{
			foreach (var i in invokes.ToArray ())
				if (!destroyed && i.Key <= Engine.now + Engine.epsilon)
				{
					invokes.Remove (i);
					Engine.Call (this, i.Value);
				}
			foreach (var r in routines.ToArray ())
				if (!destroyed && r.Key <= Engine.now + Engine.epsilon)
				{
					routines.Remove (r);
					StartCoroutine (r.Value);
				}
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>Positions follow the parent by translation alone; scale and turn are the object's own.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 localEulerAngles;

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>Setting it keeps the world position, as in Unity.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (value == parentTransform)
					return;
				Vector3 world = position;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = world;
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild (int index)
		{
			return children[index];
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y);
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public enum ScreenOrientation
	{
		LandscapeLeft
	}

	public static class Screen
	{
		public static bool fullScreen;
		public static ScreenOrientation orientation;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void Play ()
		{
			// Nothing here ever sets isPlaying back to false, whereas Unity clears it when the
			// clip ends.
			isPlaying = true;
			Engine.Say (name + " plays");
		}
	}

	public class ParticleSystem : Component
	{
		public void Play ()
		{
			Engine.Say (name + " particles play");
		}

		public void Stop ()
		{
			Engine.Say (name + " particles stop");
		}
	}

	public class Renderer : Component
	{
		public int sortingOrder;
	}

	public class BoxCollider : Component
	{
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Engine.Say ("log: " + message);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		/// <summary>The upper bound is excluded.</summary>
		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition;
	}

	/// <summary>The screen maps one to one onto the world here.</summary>
	public class Camera
	{
		public static Camera main = new Camera ();

		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			return position;
		}
	}

	public static class Application
	{
		public static int loadedLevel;
		/// <summary>
		/// This is a fixed string; Unity reads the identifier from the build's player settings.
		/// </summary>
		public static string identifier = "com.Company.ProductName";

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel (int index)
		{
			Engine.levelToLoad = index;
		}

		public static void OpenURL (string url)
		{
			Engine.Say ("open URL " + url);
		}
	}

	/// <summary>The frame loop that the player host drives.</summary>
	public static class Engine
	{
		public const double step = 1.0 / 60;
		internal const double epsilon = 1e-4;
		internal static double now;
		internal static int? levelToLoad;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		public static void Say (string line)
		{
			Console.WriteLine ("{0,7:0.00}s {1}", now, line);
		}

		internal static void Call (object target, string methodName)
		{
			Type type = target.GetType ();
			if (!methods.TryGetValue ((type, methodName), out MethodInfo method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
					method = t.GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
				methods[(type, methodName)] = method;
			}
			method?.Invoke (target, null);
		}

		static List<MonoBehaviour> scripts ()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour> ();
			foreach (GameObject g in GameObject.all.ToArray ())
				foreach (Component c in g.components.ToArray ())
					if (c is MonoBehaviour m)
						found.Add (m);
			return found;
		}

		/// <summary>One frame: Start where due, the player's input, Update, then Invokes and coroutines.</summary>
		public static void Frame (Action input = null)
		{
			now += step;
			foreach (MonoBehaviour m in scripts ())
				if (!m.started && m.enabled && !m.destroyed)
				{
					m.started = true;
					Call (m, "Start");
				}
			input?.Invoke ();
			foreach (MonoBehaviour m in scripts ())
				if (m.started && m.enabled && !m.destroyed)
					Call (m, "Update");
			foreach (MonoBehaviour m in scripts ())
				m.RunDue ();
			if (levelToLoad is int level)
			{
				levelToLoad = null;
				foreach (GameObject g in GameObject.all.ToArray ())
					if (!g.kept)
					{
						GameObject.all.Remove (g);
						foreach (Component c in g.components)
							c.destroyed = true;
					}
				Application.loadedLevel = level;
				Player.Build (level);
			}
		}
	}
}
