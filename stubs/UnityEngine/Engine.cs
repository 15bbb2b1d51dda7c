// Stand-in for the Unity engine, not the engine: time, scene loading, saved settings, the screen,
// the log and touch input, with only the members that the game's scripts and the example host call.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		// Scaled seconds since the start, which WaitForSeconds counts in.
		internal static double now;
	}

	public static class Application
	{
		public static void LoadLevel (string name)
		{
			SceneManager.LoadScene (name);
		}

		// There is no browser here: the URL is printed.
		public static void OpenURL (string url)
		{
			Console.WriteLine ("OpenURL " + url);
		}
	}

	// Kept in memory for the process.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key)
		{
			object value;
			return values.TryGetValue (key, out value) && value is int ? (int)value : 0;
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value;
		}

		public static string GetString (string key)
		{
			object value;
			return values.TryGetValue (key, out value) && value is string ? (string)value : "";
		}

		public static void SetString (string key, string value)
		{
			values [key] = value;
		}

		public static void DeleteAll ()
		{
			values.Clear ();
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	// The touches are what the host set for the frame.
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch (int index)
		{
			return touches [index];
		}
	}

	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value)
		{
			bools [name] = value;
		}

		public bool GetBool (string name)
		{
			bool value;
			return bools.TryGetValue (name, out value) && value;
		}
	}

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
	}

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8 }

	public class Collider : Behaviour { }

	public class BoxCollider : Collider { }

	public class Collision
	{
		public GameObject gameObject;
	}

	public class FixedJoint : Component { }

	public class Camera : Behaviour { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
		}
	}

	public class Sprite : Object { }

	public class HideInInspector : Attribute { }

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute (string tooltip) { }
	}
}
