// Stand-in for the Unity engine, not the engine: the scene's objects and scripts, with only the
// members that the game's scripts and the example host call, doing for those calls what the
// engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// False for null or a destroyed object, as `if (obj)` reads in the engine.
		public static implicit operator bool (Object obj)
		{
			return obj != null && !obj.destroyed;
		}

		/// <summary>
		/// In this stub, removal and the destroyed mark happen at once, while Unity defers
		/// destruction to the end of the current frame.
		/// </summary>
		public static void Destroy (Object obj)
		{
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null)
			{
				if (go.transform.parent != null)
					go.transform.parent.children.Remove (go.transform);
				else
					SceneManager.roots.Remove (go);
				go.Kill ();
			}
			else if (component != null)
			{
				component.gameObject.components.Remove (component);
				component.destroyed = true;
			}
		}

		public static Object FindObjectOfType (Type type)
		{
			foreach (Component c in SceneManager.Components (true))
				if (type.IsInstanceOfType (c))
					return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		public readonly Transform transform;
		public string tag = "Untagged";
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			SceneManager.roots.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			active = value;
			SceneManager.Wake (this);
		}

		public bool CompareTag (string tag)
		{
			return this.tag == tag;
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof (T));
		}

		/// <summary>
		/// This stub calls no Awake here, even on an active object, while Unity calls Awake and
		/// OnEnable as soon as a script is added to an active object.
		/// </summary>
		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components)
				if (c is T)
					return (T)c;
			return null;
		}

		// Calls the method, public or not, on each script of this object.
		public void SendMessage (string methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour && SceneManager.Send (c, methodName, value))
					received = true;
			if (!received)
				Console.Error.WriteLine ("SendMessage " + methodName + " has no receiver!");
		}

		// Only objects active in the hierarchy are found.
		public static GameObject Find (string name)
		{
			// A name containing / is matched whole in this stub, while Unity reads it as a path
			// through the hierarchy.
			foreach (GameObject go in SceneManager.Objects (true))
				if (go.name == name)
					return go;
			return null;
		}

		public static GameObject FindWithTag (string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			foreach (GameObject go in SceneManager.Objects (true))
				if (go.tag == tag)
					return go;
			return null;
		}

		internal void Kill ()
		{
			destroyed = true;
			foreach (Component c in components)
				c.destroyed = true;
			foreach (Transform child in transform.children)
				child.gameObject.Kill ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field, so changing it calls no OnEnable or OnDisable, which Unity does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal readonly List<Routine> routines = new List<Routine> ();

		public void StartCoroutine (string methodName)
		{
			MethodInfo method = GetType ().GetMethod (methodName, SceneManager.AnyMethod);
			Run (new Routine (methodName, (IEnumerator)method.Invoke (this, null)));
		}

		public void StartCoroutine (IEnumerator routine)
		{
			Run (new Routine (null, routine));
		}

		public void StopCoroutine (string methodName)
		{
			routines.RemoveAll (r => r.name == methodName);
		}

		void Run (Routine routine)
		{
			routines.Add (routine);
			routine.Step (this);
		}
	}

	// A running coroutine: it goes on once scaled time reaches resumeAt.
	class Routine
	{
		internal readonly string name;
		readonly IEnumerator body;
		internal double resumeAt;

		internal Routine (string name, IEnumerator body)
		{
			this.name = name;
			this.body = body;
		}

		internal void Step (MonoBehaviour owner)
		{
			try
			{
				if (body.MoveNext ())
				{
					WaitForSeconds wait = body.Current as WaitForSeconds;
					resumeAt = Time.now + (wait != null ? wait.seconds : 0);
					return;
				}
			}
			catch (Exception e)
			{
				SceneManager.Log (e);
			}
			owner.routines.Remove (this);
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

	// Positions and rotations are kept in world space: nothing here moves a parent.
	public sealed class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				else
					SceneManager.roots.Remove (gameObject);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				else
					SceneManager.roots.Add (gameObject);
			}
		}

		// Read from the rotation: yaw about y, then pitch about x, then roll about z, in 0..360.
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 forward = rotation * new Vector3 (0, 0, 1);
				double pitch = Math.Asin (Mathf.Clamp (-forward.y, -1, 1));
				double yaw = Math.Atan2 (forward.x, forward.z);
				double roll = Math.Atan2 ((rotation * new Vector3 (1, 0, 0)).y, (rotation * new Vector3 (0, 1, 0)).y);
				return new Vector3 (Degrees (pitch), Degrees (yaw), Degrees (roll));
			}
		}

		static float Degrees (double radians)
		{
			return (float)((radians * Mathf.Rad2Deg + 360) % 360);
		}

		// A direct child by name, active or not.
		public Transform FindChild (string name)
		{
			foreach (Transform child in children)
				if (child.gameObject.name == name)
					return child;
			return null;
		}

		public void LookAt (Transform target)
		{
			Vector3 d = target.position - position;
			double flat = Math.Sqrt (d.x * d.x + d.z * d.z);
			if (flat == 0 && d.y == 0)
				return;
			rotation = Quaternion.Euler ((float)(-Math.Atan2 (d.y, flat) * Mathf.Rad2Deg), (float)(Math.Atan2 (d.x, d.z) * Mathf.Rad2Deg), 0);
		}

		public IEnumerator GetEnumerator ()
		{
			return children.ToArray ().GetEnumerator ();
		}
	}
}
