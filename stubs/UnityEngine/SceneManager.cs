// Stand-in for the Unity engine, not the engine: the scene that is loaded and the frame loop that
// runs its scripts. The host registers a builder for each scene and runs the frames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal const BindingFlags AnyMethod = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		internal static readonly List<GameObject> roots = new List<GameObject> ();
		static string pending;
		static bool building;

		public static string sceneName { get; private set; }

		public static void Register (string name, Action build)
		{
			builders [name] = build;
		}

		// The scene is changed at the end of the frame.
		public static void LoadScene (string name)
		{
			pending = name;
		}

		public static GameObject[] GetRootGameObjects ()
		{
			return roots.ToArray ();
		}

		// One frame: Start where due, Update, LateUpdate, the coroutines, then a pending load.
		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.now += Time.deltaTime;
			StartScripts ();
			foreach (string message in new[] { "Update", "LateUpdate" })
				foreach (Component c in Components (true))
				{
					MonoBehaviour script = c as MonoBehaviour;
					if (script && script.enabled && script.started)
						Send (script, message, null);
				}
			foreach (Component c in Components (false))
			{
				MonoBehaviour script = c as MonoBehaviour;
				if (script == null)
					continue;
				foreach (Routine routine in script.routines.ToArray ())
					if (script.routines.Contains (routine) && routine.resumeAt <= Time.now + 1e-6)
						routine.Step (script);
			}
			if (pending != null)
			{
				string name = pending;
				pending = null;
				Load (name);
			}
		}

		static void Load (string name)
		{
			Action build;
			if (!builders.TryGetValue (name, out build))
			{
				Console.Error.WriteLine ("Scene '" + name + "' couldn't be loaded: it is not registered");
				return;
			}
			foreach (GameObject go in roots.ToArray ())
				Object.Destroy (go);
			sceneName = name;
			building = true;
			build ();
			building = false;
			foreach (GameObject go in roots.ToArray ())
				Wake (go);
			StartScripts ();
		}

		static void StartScripts ()
		{
			foreach (Component c in Components (true))
			{
				MonoBehaviour script = c as MonoBehaviour;
				if (script && script.enabled && script.awoken && !script.started)
				{
					script.started = true;
					Send (script, "Start", null);
				}
			}
		}

		// Awake, once, for each script of an object that has become active in a built scene.
		internal static void Wake (GameObject go)
		{
			if (building || !go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray ())
			{
				MonoBehaviour script = c as MonoBehaviour;
				if (script != null && !script.awoken)
				{
					script.awoken = true;
					Send (script, "Awake", null);
				}
			}
			foreach (Transform child in go.transform)
				Wake (child.gameObject);
		}

		// Calls a script's method, public or not; what it throws is logged and the frame goes on.
		internal static bool Send (Component c, string methodName, object value)
		{
			MethodInfo method = c.GetType ().GetMethod (methodName, AnyMethod);
			if (method == null)
				return false;
			try
			{
				method.Invoke (c, method.GetParameters ().Length == 0 ? null : new[] { value });
			}
			catch (Exception e)
			{
				Log (e is TargetInvocationException ? e.InnerException : e);
			}
			return true;
		}

		internal static void Log (Exception e)
		{
			string[] trace = (e.StackTrace ?? "").Split ('\n');
			Console.Error.WriteLine (e.GetType ().Name + ": " + e.Message + "\n" + trace [0]);
		}

		internal static List<GameObject> Objects (bool activeOnly)
		{
			List<GameObject> list = new List<GameObject> ();
			foreach (GameObject go in roots)
				Collect (go, activeOnly, list);
			return list;
		}

		static void Collect (GameObject go, bool activeOnly, List<GameObject> list)
		{
			if (activeOnly && !go.activeSelf)
				return;
			list.Add (go);
			foreach (Transform child in go.transform.children)
				Collect (child.gameObject, activeOnly, list);
		}

		internal static List<Component> Components (bool activeOnly)
		{
			List<Component> list = new List<Component> ();
			foreach (GameObject go in Objects (activeOnly))
				list.AddRange (go.components);
			return list;
		}
	}
}
