// Stand-in for the Unity engine, which cannot run here; it is not Unity. It holds only the types and
// members that the game's scripts and the example call, and Engine.Frame runs one frame as Unity's
// player loop would: Awake, Start, Update, Invoke timers on scaled time, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Advertisements { }
namespace UnityEngine.SceneManagement { }

namespace UnityEngine
{
	public class GameObject
	{
		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string name;
		/// <summary>
		/// Any string is taken as a tag here, whereas Unity throws when a tag not defined in the
		/// project is set or searched for.
		/// </summary>
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			all.Add (this);
			transform = AddComponent<Transform> ();
			activeSelf = true;
		}

		public GameObject gameObject { get { return this; } }
		public bool active { get { return activeSelf; } set { SetActive (value); } }

		public void SetActive (bool value)
		{
			activeSelf = value;
			foreach (Component c in components.ToArray ())
				(c as MonoBehaviour)?.Wake ();
		}

		public T GetComponent<T> () where T : class
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return null;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			(c as MonoBehaviour)?.Wake ();
			return c;
		}

		/// <summary>
		/// A message that no component handles is ignored here, whereas Unity's SendMessage
		/// requires a receiver by default and logs an error.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (Component c in components.ToArray ())
				(c as MonoBehaviour)?.Call (methodName, value);
		}

		/// <summary>The active components of type T in the scene, in the order they were made.</summary>
		public static T[] FindObjectsOfType<T> () where T : Component
		{
			List<T> found = new List<T> ();
			foreach (GameObject g in all)
				foreach (Component c in g.components)
					if (g.activeSelf && c is T t)
						found.Add (t);
			return found.ToArray ();
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return all.Find (g => g.activeSelf && g.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return all.FindAll (g => g.activeSelf && g.tag == tag).ToArray ();
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : class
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
		bool awake;
		internal bool started;

		internal void Wake ()
		{
			if (!awake && gameObject.activeSelf) {
				awake = true;
				Call ("Awake");
			}
		}

		// Unity finds its messages (Start, Update, OnTriggerEnter, ...) by name, private ones too.
		internal void Call (string method, object value = null)
		{
			MethodInfo m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke (this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : new [] { value }, null);
		}

		public void Invoke (string methodName, float time)
		{
			InvokeRepeating (methodName, time, -1f);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.timers.Add (new Engine.Timer { owner = this, method = methodName, due = Engine.now + time, repeat = repeatRate });
		}

		public void CancelInvoke ()
		{
			Engine.timers.RemoveAll (t => t.owner == this);
		}

		/// <summary>
		/// Whatever a coroutine yields, its first step runs here and each later step runs on the
		/// next frame. Unity would wait out a WaitForSeconds, and its StartCoroutine returns a
		/// Coroutine.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext ())
				Engine.routines.Add (routine);
		}
	}

	/// <summary>
	/// The player loop: the example and the tests call Frame as Unity would call it each frame.
	/// </summary>
	public static class Engine
	{
		internal class Timer { public MonoBehaviour owner; public string method; public float due, repeat; }
		internal static List<Timer> timers = new List<Timer> ();
		internal static List<IEnumerator> routines = new List<IEnumerator> ();
		internal static float now;

		/// <summary>Drops the scene's objects, timers and coroutines, as loading another scene does.</summary>
		public static void NewScene ()
		{
			Application.levelAskedFor = null;
			GameObject.all.Clear ();
			timers.Clear ();
			routines.Clear ();
			now = 0f;
			Time.timeScale = 1f;
		}

		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			now += Time.deltaTime;
			Each (b => {
				if (!b.started) {
					b.started = true;
					b.Call ("Start");
				}
			});
			Each (b => {
				if (b.started)
					b.Call ("Update");
			});
			foreach (Timer t in timers.ToArray ()) {
				if (t.due > now || !timers.Contains (t))
					continue;
				if (t.repeat < 0f)
					timers.Remove (t);
				else
					t.due += t.repeat;
				t.owner.Call (t.method);
			}
			foreach (IEnumerator r in routines.ToArray ())
				if (!r.MoveNext ())
					routines.Remove (r);
		}

		static void Each (Action<MonoBehaviour> message)
		{
			foreach (GameObject g in GameObject.all.ToArray ())
				foreach (Component c in g.components.ToArray ())
					if (c is MonoBehaviour b && b.enabled && g.activeSelf)
						message (b);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);
		public Vector3 localEulerAngles { get { return rotation.eulerAngles; } }
	}

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8 }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		/// <summary>
		/// Velocity is only stored here. Nothing moves the transform by it, as Unity's physics
		/// would.
		/// </summary>
		public Vector3 velocity;

		public void AddRelativeForce (Vector3 force)
		{
			// The force goes straight into velocity, turned by the rotation, whereas Unity scales
			// a force by mass and the physics step.
			if (!isKinematic)
				velocity = velocity + transform.rotation * force;
		}
	}

	public class Collider : Component { }

	public class Collision
	{
		public readonly GameObject gameObject;

		public Collision (GameObject other)
		{
			gameObject = other;
		}
	}

	public class Animator : Behaviour { }

	public class Animation : Behaviour
	{
		public string played;

		/// <summary>
		/// Play only records the name and returns true, whereas Unity returns false for a clip the
		/// component does not have.
		/// </summary>
		public bool Play (string animation)
		{
			played = animation;
			return true;
		}
	}

	public class WaitForEndOfFrame { }

	public class RangeAttribute : Attribute
	{
		public RangeAttribute (float min, float max) { }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		Vector3 (System.Numerics.Vector3 v) : this (v.X, v.Y, v.Z) { }
		internal System.Numerics.Vector3 N { get { return new System.Numerics.Vector3 (x, y, z); } }

		public static Vector3 forward { get { return new Vector3 (0f, 0f, 1f); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.N + b.N); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.N - b.N); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.N * d); }
		public static Vector3 operator * (Quaternion q, Vector3 v) { return new Vector3 (System.Numerics.Vector3.Transform (v.N, q.N)); }

		public static float Distance (Vector3 a, Vector3 b)
		{
			return System.Numerics.Vector3.Distance (a.N, b.N);
		}
	}

	public struct Quaternion
	{
		const float Deg = (float)(180.0 / Math.PI);
		public float x, y, z, w;

		Quaternion (System.Numerics.Quaternion q)
		{
			x = q.X;
			y = q.Y;
			z = q.Z;
			w = q.W;
		}

		internal System.Numerics.Quaternion N { get { return new System.Numerics.Quaternion (x, y, z, w); } }

		public static Quaternion identity { get { return new Quaternion (System.Numerics.Quaternion.Identity); } }

		// Unity turns about Z, then X, then Y, which is the order of yaw, pitch and roll here.
		public static Quaternion Euler (Vector3 euler)
		{
			return new Quaternion (System.Numerics.Quaternion.CreateFromYawPitchRoll (euler.y / Deg, euler.x / Deg, euler.z / Deg));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			return new Quaternion (System.Numerics.Quaternion.Slerp (a.N, b.N, Math.Clamp (t, 0f, 1f)));
		}

		public Vector3 eulerAngles {
			get {
				float ex = (float)Math.Asin (Math.Clamp (2f * (w * x - y * z), -1f, 1f));
				float ey = (float)Math.Atan2 (2f * (w * y + x * z), 1f - 2f * (x * x + y * y));
				float ez = (float)Math.Atan2 (2f * (w * z + x * y), 1f - 2f * (x * x + z * z));
				return new Vector3 (Angle (ex * Deg), Angle (ey * Deg), Angle (ez * Deg));
			}
		}

		static float Angle (float degrees)
		{
			return (degrees % 360f + 360f) % 360f;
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

		public static Color yellow { get { return new Color (1f, 0.92f, 0.016f, 1f); } }
		public static Color green { get { return new Color (0f, 1f, 0f, 1f); } }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	/// <summary>Kept in memory for the run, not on disk.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> saved = new Dictionary<string, object> ();

		public static int GetInt (string key)
		{
			return saved.TryGetValue (key, out object v) && v is int i ? i : 0;
		}

		public static string GetString (string key)
		{
			return saved.TryGetValue (key, out object v) && v is string s ? s : "";
		}

		public static void SetInt (string key, int value) { saved [key] = value; }
		public static void SetString (string key, string value) { saved [key] = value; }
		public static bool HasKey (string key) { return saved.ContainsKey (key); }
		public static void DeleteAll () { saved.Clear (); }
	}

	/// <summary>Scenes are not written: LoadLevel only records the scene asked for.</summary>
	public static class Application
	{
		public static int loadedLevel;
		public static string levelAskedFor;

		public static void LoadLevel (string name) { levelAskedFor = name; }
		public static void LoadLevel (int index) { levelAskedFor = "" + index; }
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color;
	}

	public class Image : Behaviour
	{
		float fill = 1f;
		public float fillAmount { get { return fill; } set { fill = Math.Clamp (value, 0f, 1f); } }
	}

	public class Button : Behaviour { }
}
