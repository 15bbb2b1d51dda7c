// The engine host's part: builds in code the scenes that the scripts expect, with the objects named
// as the scripts look them up and the scripts' fields wired as the scene would wire them. Art is a
// blank placeholder.
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ZenFulcrum.Track;

public static class Scenes
{
	public static void Register ()
	{
		// Each builder is stored under the name that LoadScene and LoadLevel are given.
		// Registering again replaces it, so calling Open twice is harmless.
		SceneManager.Register ("MainScene", BuildMainScene);
		SceneManager.Register ("GamePlay", BuildGamePlay);
		SceneManager.Register ("SingleCart", BuildSingleCart);
	}

	/// <summary>
	/// The new object starts as a scene root and moves under parent when one is given. An object
	/// made inactive is hidden from Find, along with its subtree, and its scripts get no Awake
	/// until it is activated.
	/// </summary>
	static GameObject Make (string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.parent = parent;
		go.SetActive (active);
		return go;
	}

	static T Make<T> (string name, Transform parent = null, bool active = true) where T : Component
	{
		// These scripts get Awake from Load's pass over the finished scene, not from being added.
		return Make (name, parent, active).AddComponent<T> ();
	}

	static void BuildMainScene ()
	{
		MainMenu menu = Make<MainMenu> ("MainMenu");
		Transform canvas = Make ("Canvas").transform;
		menu.MainMenuPanel = Make ("MainMenuPanel", canvas);
		menu.sound = Make<Button> ("SoundButton", menu.MainMenuPanel.transform);
		menu.soundOn = new Sprite { name = "soundOn" };
		menu.soundOff = new Sprite { name = "soundOff" };
		// The sound button starts with the soundOn sprite, which show prints as sprite soundOn.
		menu.sound.gameObject.AddComponent<Image> ().sprite = menu.soundOn;
		menu.LoadingPanel = Make ("LoadingPanel", canvas, false);
		menu.LevelsPanel = Make ("LevelsPanel", canvas, false);
		Make<Button> ("Level1", menu.LevelsPanel.transform);
		Transform levels = Make ("LevelButtons", menu.LevelsPanel.transform).transform;
		// i from 0 to 28 gives buttons Level2 to Level30, each disabled and carrying a LockImage
		// child. Level1 sits directly in the panel, outside this array.
		menu.LevelButtons = new Button[29];
		for (int i = 0; i < 29; i++)
		{
			menu.LevelButtons [i] = Make<Button> ("Level" + (i + 2), levels);
			menu.LevelButtons [i].enabled = false;
			Make ("LockImage", menu.LevelButtons [i].transform);
		}
		menu.CoasterPanel = Make ("CoasterPanel", canvas, false);
		Make<Button> ("PlayButton", menu.CoasterPanel.transform);
		Make<Button> ("BuyButton", menu.CoasterPanel.transform);
		Make ("CoasterLockImage", menu.CoasterPanel.transform);
		menu.ShopPanel = Make ("ShopPanel", canvas, false);
		menu.Coaster1 = Make ("CoasterOne", null, false);
		menu.Coaster2 = Make ("CoasterTwo", null, false);
		menu.DollarText = Make<Text> ("DollarText", canvas);
		menu.audio = new AudioMixer { name = "AudioMixer" };
	}

	// What a level scene holds for its script to be wired to.
	class Level
	{
		public GameObject cart, canvas, instructionPanel, playPanel, completePanel, failPanel, switchButton;
		public Slider slider;
		public Text time;
	}

	// The lead cart "Cart1" and what the cart meets on the track: the barrier, the switch camera,
	// a trigger for each tag, and the level screen.
	static Level BuildLevel (string speedText)
	{
		Level level = new Level ();
		// Host's enter, stay, exit and hit commands look this object up by the name Cart1.
		level.cart = Make ("Cart1");
		level.cart.AddComponent<Rigidbody> ();
		level.cart.AddComponent<TrackCart> ();
		Make ("Cylinder").tag = "Barrier";
		Make<Camera> ("TrackSwitchCam").enabled = false;
		// There is one trigger per tag; for example, WaterTrigger is tagged Water, so enter Water
		// finds it with FindWithTag and passes its BoxCollider.
		foreach (string tag in new[] { "LevelComplete", "Water", "Switch", "Turn" })
			Make<BoxCollider> (tag + "Trigger").gameObject.tag = tag;
		level.canvas = Make ("Canvas");
		Transform canvas = level.canvas.transform;
		level.instructionPanel = Make ("InstructionPanel", canvas, false);
		level.playPanel = Make ("PlayPanel", canvas, false);
		level.completePanel = Make ("LevelCompletePanel", canvas, false);
		level.failPanel = Make ("LevelFailPanel", canvas, false);
		Make<Text> ("BarrierHitText", level.failPanel.transform).enabled = false;
		// The speed-failure text takes its name from the argument: SpeedExceedsText for GamePlay
		// and SpeedLimitText for SingleCart. Both fail texts start hidden.
		Make<Text> (speedText, level.failPanel.transform).enabled = false;
		level.slider = Make<Slider> ("SpeedSlider", canvas);
		level.switchButton = Make<Button> ("SwitchButton", canvas, false).gameObject;
		level.time = Make<Text> ("TimeText", canvas);
		// PlayUI parses this text as whole seconds and counts down from 120, so it must stay an
		// integer.
		level.time.text = "120";
		// PlayUI and the level script are given the same Text object.
		Make<PlayUI> ("PlayUI").TimeText = level.time;
		return level;
	}

	static void BuildGamePlay ()
	{
		Level level = BuildLevel ("SpeedExceedsText");
		// Cart1 and the next two carts get a FixedJoint; Cart4, the last, gets none because of i <
		// 3.
		level.cart.AddComponent<FixedJoint> ();
		Make ("WaterSprinkleEffects", level.cart.transform, false);
		GameObject[] carts = { level.cart, Make ("Cart2"), Make ("Cart3"), Make ("Cart4") };
		for (int i = 1; i < 4; i++)
		{
			// The trailing carts sit 2 units apart behind Cart1, which is at the origin: z = -2,
			// -4 and -6.
			carts [i].transform.position = new Vector3 (0, 0, -2 * i);
			carts [i].AddComponent<Rigidbody> ();
			carts [i].AddComponent<TrackCart> ();
			if (i < 3)
				carts [i].AddComponent<FixedJoint> ();
			carts [i].AddComponent<BoxCollider> ().enabled = false;
		}
		// Two seats a cart; each rider stands a few units beside its seat, its script disabled
		// until GamePlay.Wait enables it.
		string[] riders = { "Male", "Boy", "Female", "Girl", "Boy2", "Female2", "Male2" };
		// For n = 1 the cart index is 0 and side is -1, so the seat is at (-0.5, 0.5, 0) on Cart1
		// and Male stands at (-3, 0, 0). n = 7 uses cart index 3, so Cart4 holds only one seat.
		for (int n = 1; n <= 7; n++)
		{
			Transform cart = carts [(n - 1) / 2].transform;
			float side = n % 2 == 1 ? -1 : 1;
			Transform seat = Make ("Coaster" + n + "Target", cart).transform;
			seat.position = cart.position + new Vector3 (side * 0.5f, 0.5f, 0);
			GameObject rider = Make (riders [n - 1]);
			rider.transform.position = seat.position + new Vector3 (side * 2.5f, -0.5f, 0);
			// The next line finds the script by name in MainMenu's assembly, so
			// MoveTowardsCoaster1 to MoveTowardsCoaster7 must all exist there.
			rider.AddComponent<Animator> ();
			((Behaviour)rider.AddComponent (typeof (MainMenu).Assembly.GetType ("MoveTowardsCoaster" + n))).enabled = false;
		}
		Make<AudioSource> ("Directional light");
		OrbitCam orbit = Make<OrbitCam> ("Main Camera");
		orbit.gameObject.AddComponent<Camera> ();
		orbit.target = level.cart.transform;
		// GamePlay goes on Cart1 itself so that trigger and collision messages sent to Cart1 reach
		// it, since SendMessage calls every script on the object.
		GamePlay play = level.cart.AddComponent<GamePlay> ();
		play.InstructionPanel = level.instructionPanel;
		play.PlayPanel = level.playPanel;
		play.LevelCompletePanel = level.completePanel;
		play.LevelFailPanel = level.failPanel;
		play.SpeedSlider = level.slider;
		play.SwitchButton = level.switchButton;
		play.time = level.time;
		play.CashText = Make<Text> ("CashText", level.completePanel.transform);
		Make<Button> ("NextLevelButton", level.completePanel.transform);
	}

	static void BuildSingleCart ()
	{
		Level level = BuildLevel ("SpeedLimitText");
		// The single-cart level has no trailing carts or riders, and its AudioSource hangs on the
		// canvas.
		level.canvas.AddComponent<AudioSource> ();
		GamePlaySingleCart play = level.cart.AddComponent<GamePlaySingleCart> ();
		play.InstructionPanel = level.instructionPanel;
		play.PlayPanel = level.playPanel;
		play.LevelCompletePanel = level.completePanel;
		play.LevelFailPanel = level.failPanel;
		play.Canvas = level.canvas;
		play.SpeedSlider = level.slider;
		play.SwitchButton = level.switchButton;
		play.TimeText = level.time;
	}
}
