// The engine host's part: opens the menu scene, reads a player's commands from standard input, one
// a line, and ends each with one frame, as the engine would deliver taps, touches and physics.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Seconds each frame adds to scaled time. Every accepted command ends with one frame of this
	/// length, and wait uses it to turn seconds into frames.
	/// </summary>
	public const float FrameLength = 0.02f;

	public static void Main ()
	{
		// LoadScene inside Open only marks the scene as pending. The zero-length frame then builds
		// it, runs Awake on its active scripts and Start on the enabled ones, and scaled time does
		// not move.
		Open ("MainScene");
		string line;
		while ((line = Console.ReadLine ()) != null)
			Do (line);
	}

	// Registers the scenes and loads one, in a frame of no length.
	public static void Open (string scene)
	{
		Scenes.Register ();
		SceneManager.LoadScene (scene);
		SceneManager.Frame (0);
	}

	public static void Do (string line)
	{
		string[] words = line.Split (new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # are skipped. They run no frame and leave the
		// touches as they were.
		if (words.Length == 0 || words [0].StartsWith ("#"))
			return;
		string problem;
		try
		{
			// A missing word raises IndexOutOfRangeException and a bad or out-of-range number
			// raises a format or overflow error. Any of these becomes the printed problem, while
			// exceptions thrown by scripts are logged by SceneManager.Send.
			problem = Command (words);
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is OverflowException)
		{
			problem = e.Message;
		}
		// A rejected line runs no frame, but the touches and UI pointers are still cleared below.
		if (problem != null)
			Console.WriteLine ("cannot read '" + line.Trim () + "': " + problem);
		else
			SceneManager.Frame (FrameLength);
		// A touch lasts one frame.
		Input.touches = new Touch[0];
		EventSystem.current.pointersOverUI.Clear ();
	}

	static float Number (string word)
	{
		// Invariant culture, so 0.5 parses the same whatever the machine's locale.
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	static string Command (string[] words)
	{
		switch (words [0])
		{
		case "click":
			// Usage is click <object> <method> [int]. Only an active object is found, and a fourth
			// word is passed to the method as an int.
			GameObject target = GameObject.Find (words [1]);
			if (!target)
				return "no active object " + words [1];
			if (words.Length > 3)
				target.SendMessage (words [2], int.Parse (words [3]));
			else
				target.SendMessage (words [2]);
			return null;
		case "wait":
			// The loop runs one frame fewer than the count because Do adds a frame afterwards. For
			// wait 1, round(1 / 0.02) = 50, so 49 frames run here and 50 in all; wait 0 still gets
			// Do's single frame.
			for (int frames = (int)Math.Round (Number (words [1]) / FrameLength); frames > 1; frames--)
				SceneManager.Frame (FrameLength);
			return null;
		case "load":
			// This only marks the load. The old scene is replaced at the end of the frame that Do
			// runs next.
			Application.LoadLevel (words [1]);
			return null;
		case "show":
			Console.WriteLine ("scene " + SceneManager.sceneName);
			foreach (GameObject go in SceneManager.GetRootGameObjects ())
				Show (go, "  ");
			// Ad names are sorted so the line does not depend on the order in which the ads were
			// shown.
			Console.WriteLine ("ads showing: " + string.Join (", ", admob.Admob.Instance ().showing.OrderBy (name => name)));
			return null;
		case "slider":
			GameObject slider = GameObject.Find ("SpeedSlider");
			if (!slider)
				return "no speed slider in this scene";
			slider.GetComponent<Slider> ().value = Number (words [1]);
			return null;
		case "enter":
		case "stay":
		case "exit":
		case "hit":
			// Scenes builds Cart1 with the level script on it. The other object is the first
			// active one that carries the tag.
			GameObject cart = GameObject.Find ("Cart1");
			GameObject other = GameObject.FindWithTag (words [1]);
			if (!cart || !other)
				return "no lead cart or no active object tagged " + words [1];
			if (words [0] == "hit")
				cart.SendMessage ("OnCollisionEnter", new Collision { gameObject = other });
			else if (words [0] != "stay")
				cart.SendMessage (words [0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", other.GetComponent<Collider> ());
			// One OnTriggerStay a physics step, for as long as the trigger is there.
			for (int steps = words.Length > 2 ? int.Parse (words [2]) : 1; words [0] == "stay" && steps > 0 && other; steps--)
			{
				cart.SendMessage ("OnTriggerStay", other.GetComponent<Collider> ());
				// For stay Water 3 the order is send, frame, send, frame, send, then Do's own
				// frame, so each call falls in its own frame. The loop also ends early once the
				// tagged object is destroyed.
				if (steps > 1)
					SceneManager.Frame (FrameLength);
			}
			return null;
		case "touch":
			// For touch 5 0 hold ui, finger 0 moves by (5, 0), finger 1 rests, and pointer 1 is
			// marked as over the UI.
			List<Touch> touches = new List<Touch> { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2 (Number (words [1]), Number (words [2])) } };
			// "hold" rests one more finger on the screen; "ui" puts the finger before it over the UI.
			for (int word = 3; word < words.Length; word++)
			{
				if (words [word] == "hold")
					touches.Add (new Touch { fingerId = touches.Count, phase = TouchPhase.Stationary });
				else if (words [word] == "ui")
					EventSystem.current.pointersOverUI.Add (touches.Count - 1);
			}
			Input.touches = touches.ToArray ();
			return null;
		default:
			return "unknown command";
		}
	}

	static void Show (GameObject go, string indent)
	{
		// An inactive object and everything under it are left out.
		if (!go.activeSelf)
			return;
		List<string> shows = new List<string> ();
		Text text = go.GetComponent<Text> ();
		if (text)
			shows.Add (text.enabled ? "\"" + text.text + "\"" : "text hidden");
		Button button = go.GetComponent<Button> ();
		if (button && !button.enabled)
			shows.Add ("disabled");
		if (button && !button.interactable)
			shows.Add ("not interactable");
		Slider slider = go.GetComponent<Slider> ();
		if (slider)
			shows.Add ("value " + slider.value.ToString (CultureInfo.InvariantCulture));
		Image image = go.GetComponent<Image> ();
		if (image && image.sprite)
			shows.Add ("sprite " + image.sprite.name);
		Animator animator = go.GetComponent<Animator> ();
		if (animator)
			shows.AddRange (animator.bools.Where (b => b.Value).Select (b => b.Key));
		Camera camera = go.GetComponent<Camera> ();
		if (camera && camera.enabled)
			shows.Add ("camera at " + go.transform.position + " angles " + go.transform.eulerAngles);
		AudioSource audio = go.GetComponent<AudioSource> ();
		if (audio && audio.isPlaying)
			shows.Add ("playing");
		Console.WriteLine (indent + go.name + (shows.Count > 0 ? ": " + string.Join (", ", shows) : ""));
		foreach (Transform child in go.transform)
			Show (child.gameObject, indent + "  ");
	}
}
