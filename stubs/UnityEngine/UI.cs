// Stand-in for the Unity engine's UI, audio mixer and event system, not the engine: only the
// members that the game's scripts and the example host call.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public Image image { get { return GetComponent<Image> (); } }
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> values = new Dictionary<string, float> ();

		public bool SetFloat (string name, float value)
		{
			values [name] = value;
			return true;
		}

		public bool GetFloat (string name, out float value)
		{
			return values.TryGetValue (name, out value);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current = new EventSystem ();
		// The pointer ids that the host marks as over the UI.
		public readonly HashSet<int> pointersOverUI = new HashSet<int> ();

		public bool IsPointerOverGameObject (int pointerId)
		{
			return pointersOverUI.Contains (pointerId);
		}
	}
}
