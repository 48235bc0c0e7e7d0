// A stand-in for the Unity engine, written from what the scripts in src/ call, with a player loop
// that runs them as the engine does: messages, fixed frames, coroutines and scene loads.
// No physics beyond moving each body by its velocity (no gravity, drag or collisions), no rendering.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)System.Math.Sqrt (x * x + y * y + z * z); } }

		public void Normalize ()
		{
			float length = magnitude;
			this = length > 0 ? new Vector3 (x / length, y / length, z / length) : new Vector3 (0, 0, 0);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return a + -1 * b;
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator * (float d, Vector3 a)
		{
			return a * d;
		}

		public override string ToString ()
		{
			return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public class Transform
	{
		public Vector3 position;
	}

	public class Component
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine (IEnumerator routine)
		{
			PlayerLoop.StartCoroutine (routine);
		}
	}

	public class GameObject
	{
		public Transform transform = new Transform ();
		List<Component> components = new List<Component> ();

		public T GetComponent<T> () where T : Component
		{
			return (T)components.Find (c => c is T);
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			PlayerLoop.Add (component);
			return component;
		}

		// Calls the method of that name, private ones too, on every script of this object.
		public void SendMessage (string methodName, object value)
		{
			foreach (Component component in components.ToArray ()) {
				if (component is MonoBehaviour)
					PlayerLoop.Call ((MonoBehaviour)component, methodName, value);
			}
		}
	}

	public enum ForceMode { Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public Vector3 position { get { return transform.position; } }

		// Setting it, either way, stops the body; GoalCheck toggles it for that.
		public bool isKinematic { set { velocity = new Vector3 (0, 0, 0); } }

		// The mass is 1, so an impulse and a velocity change are the same.
		public void AddForce (Vector3 force, ForceMode mode)
		{
			velocity += force;
		}
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			System.Console.WriteLine (message);
		}
	}

	public static class Random
	{
		// The upper bound is excluded.
		public static int Range (int min, int max)
		{
			return System.Random.Shared.Next (min, max);
		}
	}

	public static class Input
	{
		// The phone's tilt, set by the host.
		public static Vector3 acceleration;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float realtimeSinceStartup { get; internal set; }
	}

	// The engine's part: runs the scripts of the running scene in fixed frames of 1/64 s.
	public static class PlayerLoop
	{
		const float frameLength = 1f / 64;
		static int frameCount;
		static float gameTime;
		static List<MonoBehaviour> fresh = new List<MonoBehaviour> ();
		static List<MonoBehaviour> live = new List<MonoBehaviour> ();
		static List<Rigidbody> bodies = new List<Rigidbody> ();
		static List<Routine> routines = new List<Routine> ();

		class Routine
		{
			public IEnumerator body;
			public int frame;
			public float due;
		}

		public static void Run (float seconds)
		{
			for (int i = (int)System.Math.Round (seconds / frameLength); i > 0; i--)
				Frame ();
		}

		static void Frame ()
		{
			frameCount++;
			MonoBehaviour[] started = fresh.ToArray ();
			fresh.Clear ();
			live.AddRange (started);
			Send (started, "Awake");
			Send (started, "Start");
			if (Time.timeScale > 0) {
				Send (live.ToArray (), "FixedUpdate");
				foreach (Rigidbody body in bodies)
					body.transform.position += body.velocity * frameLength;
			}
			Send (live.ToArray (), "LateUpdate");
			Time.realtimeSinceStartup += frameLength;
			gameTime += frameLength * Time.timeScale;
			foreach (Routine routine in routines.ToArray ()) {
				if (routines.Contains (routine) && frameCount >= routine.frame && gameTime >= routine.due)
					Resume (routine);
			}
		}

		static void Send (MonoBehaviour[] scripts, string message)
		{
			foreach (MonoBehaviour script in scripts) {
				if (live.Contains (script))
					Call (script, message, null);
			}
		}

		internal static void Call (MonoBehaviour script, string message, object value)
		{
			MethodInfo method = script.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke (script, method.GetParameters ().Length == 0 ? null : new object[] { value });
		}

		// A routine runs at once up to its first yield; it goes on the next frame, or once
		// WaitForSeconds has passed in game time.
		internal static void StartCoroutine (IEnumerator body)
		{
			Routine routine = new Routine { body = body };
			routines.Add (routine);
			Resume (routine);
		}

		static void Resume (Routine routine)
		{
			if (!routine.body.MoveNext ()) {
				routines.Remove (routine);
				return;
			}
			routine.frame = frameCount + 1;
			routine.due = gameTime + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
		}

		internal static void Add (Component component)
		{
			if (component is MonoBehaviour)
				fresh.Add ((MonoBehaviour)component);
			if (component is Rigidbody)
				bodies.Add ((Rigidbody)component);
		}

		// Ends the running scene: its scripts get no more messages and its coroutines stop.
		internal static void Clear ()
		{
			fresh.Clear ();
			live.Clear ();
			bodies.Clear ();
			routines.Clear ();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// The scene last asked for, which the host builds.
		public static string requestedScene;

		public static void LoadScene (string sceneName)
		{
			requestedScene = sceneName;
			PlayerLoop.Clear ();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class InputField : Component
	{
		public string text;
	}
}
