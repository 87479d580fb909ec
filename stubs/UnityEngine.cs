// Plain stand-in for the Unity engine: Unity 4's members as the scripts of src/ call them, and a
// frame loop (Engine) that the host runs. It is not Unity: no physics, no renderer, no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object tests false, as in Unity
		public static implicit operator bool (Object o) { return (object)o != null && !o.destroyed; }

		// Gone at the end of the frame
		public static void Destroy (Object o) { Engine.doomed.Add(o); }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.live.Add(this);
		}

		/// <summary>
		/// Awake here waits for the next Engine.Frame, unlike Unity, which calls it inside
		/// AddComponent on an active object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public static GameObject Find (string name) { return Engine.live.FirstOrDefault(g => g.name == name); }

		// Calls the method, private or public, on each script of this object that has it
		public void SendMessage (string methodName, object value = null)
		{
			// A method that no script has is skipped here without notice; in Unity, SendMessage
			// with its default options logs an error when nothing receives it.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(b, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// No rotation here: moves by v
		public void Translate (Vector3 v) { position = position + v; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine (string methodName) { StartCoroutine((IEnumerator)Engine.Call(this, methodName)); }

		public void StartCoroutine (IEnumerator routine) { Engine.Step(new Engine.Routine { owner = this, body = routine }); }

		public static void print (object message) { Console.WriteLine(message); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Material
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
	}

	public class Texture : Object { }

	// A blank placeholder
	public class Texture2D : Texture { }

	// The host sets the velocity
	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class AudioClip : Object { }

	// A device stand-in: it records that the clip is playing
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		public void Play () { isPlaying = true; }
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public override string ToString () { return $"({x:0.##}, {y:0.##})"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		/// <summary>
		/// Prints up to two decimals and drops trailing zeros, unlike Unity 4, which prints one
		/// fixed decimal.
		/// </summary>
		public override string ToString () { return $"({x:0.##}, {y:0.##}, {z:0.##})"; }
	}

	public struct Color
	{
		public float r, g, b, a;
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	// The stand-in's screen is standard output: a label is written when what it shows changes
	public static class GUI
	{
		internal static string shown;

		public static void Label (Rect position, string text)
		{
			string line = "label at (" + position.x + ", " + position.y + "): " + text;
			if (line != shown)
				Console.WriteLine(shown = line);
		}
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.now; } }
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// The last frame's step, unsmoothed, unlike Unity, which smooths it over frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
	}

	public enum KeyCode
	{
		Escape = 27,
		Joystick1Button0 = 350, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4,
		Joystick1Button5, Joystick1Button6, Joystick1Button7, Joystick1Button8, Joystick1Button9,
		Joystick1Button10, Joystick1Button11, Joystick1Button12, Joystick1Button13, Joystick1Button14,
		Joystick1Button15, Joystick1Button16, Joystick1Button17, Joystick1Button18, Joystick1Button19
	}

	// Reads what the host presses
	public static class Input
	{
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		// The input settings' axes, each with where it stands now
		public static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKey (KeyCode key) { return keys.Contains(key); }

		public static float GetAxis (string axisName)
		{
			if (!axes.ContainsKey(axisName))
				throw new ArgumentException("Input Axis " + axisName + " is not setup.");
			return axes[axisName];
		}
	}

	// Kept in memory
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt (string key) { int value; ints.TryGetValue(key, out value); return value; }

		public static void SetInt (string key, int value) { ints[key] = value; }
	}

	public static class Application
	{
		// The build's levels in order, and the host's builder of a loaded level's objects
		public static string[] levels = new string[0];
		public static Action<string> onLevelLoaded;

		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get; private set; }

		public static void LoadLevel (int index) { LoadLevel(index, index.ToString()); }

		public static void LoadLevel (string name) { LoadLevel(Array.IndexOf(levels, name), name); }

		static void LoadLevel (int index, string level)
		{
			if (index < 0 || index >= levels.Length)
			{
				Console.Error.WriteLine("Level '" + level + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject g in Engine.live.ToList())
				Engine.Kill(g);
			loadedLevel = index;
			loadedLevelName = levels[index];
			if (onLevelLoaded != null)
				onLevelLoaded(loadedLevelName);
		}
	}

	// The host's side: live objects, the frame loop and coroutines
	public static class Engine
	{
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public double at; public int frame; }

		internal static List<GameObject> live = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		static List<Routine> routines = new List<Routine>();
		internal static double now;
		static int frame;

		// One frame of dt seconds
		public static void Frame (float dt)
		{
			frame++;
			now += dt;
			Time.deltaTime = dt;
			foreach (MonoBehaviour b in Scripts().Where(b => !b.awoken))
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			foreach (MonoBehaviour b in Scripts().Where(b => b.enabled && !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in Scripts().Where(b => b.enabled))
				Call(b, "Update");
			foreach (Routine r in routines.ToList().Where(r => r.frame < frame && now >= r.at))
			{
				routines.Remove(r);
				Step(r);
			}
			foreach (MonoBehaviour b in Scripts().Where(b => b.enabled))
				Call(b, "OnGUI");
			foreach (Object o in doomed.ToList())
				Kill(o);
			doomed.Clear();
		}

		// A new run: no objects, time 0, nothing pressed, shown or saved
		public static void Reset ()
		{
			live.Clear();
			doomed.Clear();
			routines.Clear();
			now = 0;
			frame = 0;
			Input.keys.Clear();
			Input.axes.Clear();
			PlayerPrefs.ints.Clear();
			GUI.shown = null;
			Application.levels = new string[0];
			Application.onLevelLoaded = null;
		}

		static List<MonoBehaviour> Scripts () { return live.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList(); }

		internal static object Call (object target, string method, object value = null)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return null;
			return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
		}

		// Runs a coroutine to its next yield and keeps it until it is due again
		internal static void Step (Routine r)
		{
			if (!r.owner || !r.body.MoveNext())
				return;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.at = now + (wait == null ? 0 : wait.seconds);
			r.frame = frame;
			routines.Add(r);
		}

		internal static void Kill (Object o)
		{
			o.destroyed = true;
			GameObject g = o as GameObject;
			Component c = o as Component;
			if (g != null)
			{
				live.Remove(g);
				g.components.ForEach(x => x.destroyed = true);
			}
			else if (c != null)
				c.gameObject.components.Remove(c);
		}
	}
}
