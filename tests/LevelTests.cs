using UnityEngine;
using UnityEngine.UI;
using ZenFulcrum.Track;
using Xunit;

// The level scenes "GamePlay" (four carts, riders, award) and "SingleCart" (one cart).
public class LevelTests : SceneTest
{
	/// <summary>
	/// The order matters: rider n-1 belongs on seat "Coaster{n}Target", which the seat loop in the
	/// first test relies on.
	/// </summary>
	static readonly string[] Riders = { "Male", "Boy", "Female", "Girl", "Boy2", "Female2", "Male2" };

	/// <summary>
	/// Both prefs are written before Host.Open so the scene's scripts see them when it opens;
	/// coaster defaults to 1.
	/// </summary>
	static void Open (string scene, int level, int coaster = 1)
	{
		PlayerPrefs.SetInt ("Level", level);
		PlayerPrefs.SetInt ("Coaster", coaster);
		Host.Open (scene);
	}

	/// <summary>
	/// Also gives false for a name that exists nowhere, so a typo reads as inactive rather than
	/// throwing.
	/// </summary>
	static bool Active (string name)
	{
		return Find (name) != null;
	}

	static string TimeLeft ()
	{
		return Find ("TimeText").GetComponent<Text> ().text;
	}

	[Fact]
	public void RidersWalkToTheirSeatsThenTheInstructionPanelOpensOnLevelOne ()
	{
		Open ("GamePlay", 1);
		// 1.98 s plus 0.02 s places the check on either side of the two-second mark when riders
		// start walking.
		Run ("wait 1.98");
		Assert.False (Find ("Male").GetComponent<Animator> ().GetBool ("Walk"));
		Run ("wait 0.02");
		foreach (string rider in Riders)
			Assert.True (Find (rider).GetComponent<Animator> ().GetBool ("Walk"));
		// The instruction panel follows two seconds later, at four seconds in total, and only on
		// level 1.
		Run ("wait 1.98");
		Assert.False (Active ("InstructionPanel"));
		Run ("wait 0.02");
		Assert.True (Active ("InstructionPanel"));
		Assert.False (Active ("PlayPanel"));
		// Each rider must end up parented to its seat at the seat's position, with the coaster 1
		// flag ReachAtStop2 set and ReachAtStop clear.
		for (int n = 1; n <= 7; n++)
		{
			Transform seat = Find ("Coaster" + n + "Target").transform;
			Transform rider = seat.FindChild (Riders [n - 1]);
			Assert.Equal (seat.position, rider.position);
			Assert.True (rider.GetComponent<Animator> ().GetBool ("ReachAtStop2"));
			Assert.False (rider.GetComponent<Animator> ().GetBool ("ReachAtStop"));
		}
	}

	[Fact]
	public void OnCoasterTwoRidersSitWithReachAtStopAndLaterLevelsOpenThePlayPanel ()
	{
		// Coaster 2 swaps the flags, and level 2 shows PlayPanel instead of the instruction panel.
		Open ("GamePlay", 2, 2);
		Run ("wait 4");
		Assert.True (Active ("PlayPanel"));
		Assert.False (Active ("InstructionPanel"));
		Animator male = Find ("Coaster1Target").transform.FindChild ("Male").GetComponent<Animator> ();
		Assert.True (male.GetBool ("ReachAtStop"));
		Assert.False (male.GetBool ("ReachAtStop2"));
	}

	[Fact]
	public void SingleCartOpensItsPanelAfterThreeSeconds ()
	{
		Open ("SingleCart", 1);
		Run ("wait 2.98");
		Assert.False (Active ("InstructionPanel"));
		Run ("wait 0.02");
		Assert.True (Active ("InstructionPanel"));
		// Reopening at level 2 checks that the same three-second panel becomes PlayPanel.
		Open ("SingleCart", 2);
		Run ("wait 3");
		Assert.True (Active ("PlayPanel"));
		Assert.False (Active ("InstructionPanel"));
	}

	[Fact]
	public void TimeTextCountsDownEachSecond ()
	{
		Open ("GamePlay", 2);
		// The text reads 120 for the whole first second, 119 at 1 s and 118 at 2 s.
		Run ("wait 0.98");
		Assert.Equal ("120", TimeLeft ());
		Run ("wait 0.02");
		Assert.Equal ("119", TimeLeft ());
		Run ("wait 1");
		Assert.Equal ("118", TimeLeft ());
	}

	[Fact]
	public void FinishAfterMoreThan150StepsUnlocksTheNextLevelAndAwardsCash ()
	{
		PlayerPrefs.SetInt ("Cash", 100);
		Open ("GamePlay", 3);
		int interstitials = admob.Admob.Instance ().interstitialsShown;
		// 151 frames inside LevelComplete are not enough; the next single stay is the 152nd and
		// finishes the level.
		Run ("wait 5", "stay LevelComplete 151");
		Assert.False (Active ("LevelCompletePanel"));
		Run ("stay LevelComplete");
		Assert.True (Active ("LevelCompletePanel"));
		foreach (string cart in new[] { "Cart1", "Cart2", "Cart3", "Cart4" })
			Assert.Equal (RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ,
			              Find (cart).GetComponent<Rigidbody> ().constraints);
		// Level 3 moves on to 4 and saves its unlock flag.
		Assert.Equal (4, PlayerPrefs.GetInt ("Level"));
		Assert.Equal ("T", PlayerPrefs.GetString ("LevelFourUnlock"));
		// The countdown has dropped from 120 to 112, eight seconds.
		Assert.Equal ("112", TimeLeft ());
		Assert.Equal ("336", Find ("CashText").GetComponent<Text> ().text);
		// The panel shows the award of 336, and saved cash becomes 100 + 336 = 436.
		Assert.Equal (436, PlayerPrefs.GetInt ("Cash"));
		Assert.Equal (interstitials + 1, admob.Admob.Instance ().interstitialsShown);
		Assert.Contains ("BannerBottomLeft", admob.Admob.Instance ().showing);
		Assert.Equal (0, Time.timeScale);
		// The countdown itself is stopped, not only held by the time scale.
		Time.timeScale = 1;
		Run ("wait 2");
		Assert.Equal ("112", TimeLeft ());
	}

	/// <summary>
	/// Level 30 of GamePlay and level 15 of SingleCart stay put, while SingleCart 14 moves to 15.
	/// Joining both unlock keys lets one assertion cover either key: the result is "T" only where
	/// something was unlocked.
	/// </summary>
	[Theory]
	[InlineData ("GamePlay", 30, 30, "")]
	[InlineData ("SingleCart", 14, 15, "T")]
	[InlineData ("SingleCart", 15, 15, "")]
	public void FinishMovesTheLevelOnOnlyWhereANextLevelIsUnlocked (string scene, int level, int next, string unlocked)
	{
		Open (scene, level);
		Run ("stay LevelComplete 152");
		Assert.True (Active ("LevelCompletePanel"));
		Assert.Equal (next, PlayerPrefs.GetInt ("Level"));
		Assert.Equal (unlocked, PlayerPrefs.GetString ("LevelFifteenUnlock") + PlayerPrefs.GetString ("LevelSixteenUnlock"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void SingleCartFinishFreezesTheCartAndGivesNoAward ()
	{
		Open ("SingleCart", 2);
		Run ("stay LevelComplete 152");
		Assert.Equal (RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ,
		              Find ("Cart1").GetComponent<Rigidbody> ().constraints);
		// DeleteAll in the base constructor left cash at 0, so any award would show here.
		Assert.Equal (0, PlayerPrefs.GetInt ("Cash"));
		Time.timeScale = 1;
		// The countdown is checked for a stop as well as the time scale, since the scale is back
		// at 1.
		string left = TimeLeft ();
		Run ("wait 2");
		Assert.Equal (left, TimeLeft ());
	}

	[Theory]
	[InlineData ("GamePlay", "Directional light")]
	[InlineData ("SingleCart", "Canvas")]
	public void BarrierHitFailsTheLevelOnlyAsTheFirstResult (string scene, string sound)
	{
		Open (scene, 2);
		// A barrier hit plays a sound whose source differs by scene: the light in GamePlay, the
		// canvas in SingleCart.
		Run ("hit Barrier");
		Assert.True (Find (sound).GetComponent<AudioSource> ().isPlaying);
		Assert.False (Active ("Cylinder"));
		Assert.True (Active ("LevelFailPanel"));
		Assert.True (Find ("BarrierHitText").GetComponent<Text> ().enabled);
		Assert.Equal (0, Time.timeScale);
		// Back through the menu, which sets the time going again.
		Time.timeScale = 1;
		Open (scene, 2);
		// After a finish the same hit changes nothing: Cylinder stays active and no fail panel
		// opens.
		Run ("stay LevelComplete 152", "hit Barrier");
		Assert.True (Active ("Cylinder"));
		Assert.False (Active ("LevelFailPanel"));
	}

	[Theory]
	[InlineData ("GamePlay")]
	[InlineData ("SingleCart")]
	public void SwitchStopsTheRideAndHandsOverToTheSwitchControls (string scene)
	{
		Open (scene, 2);
		// Entering a switch at speed 7 drops the speed slider to 0, and the Switch-tagged object
		// can no longer be found.
		Run ("slider 7", "enter Switch");
		Assert.Equal (0, Find ("SpeedSlider").GetComponent<Slider> ().value);
		Assert.True (Active ("SwitchButton"));
		Assert.True (Find ("TrackSwitchCam").GetComponent<Camera> ().enabled);
		Assert.Null (GameObject.FindWithTag ("Switch"));
	}

	[Theory]
	[InlineData ("GamePlay", "SpeedExceedsText")]
	[InlineData ("SingleCart", "SpeedLimitText")]
	public void TurnAt15OrMoreDerailsAndFailsTwoSecondsLater (string scene, string speedText)
	{
		Open (scene, 2);
		// 14.9 leaves the cart on the track even two seconds later, and 15 takes it off at once.
		Run ("slider 14.9", "enter Turn", "wait 2");
		Assert.True (Find ("Cart1").GetComponent<TrackCart> ().enabled);
		Assert.False (Active ("LevelFailPanel"));
		Run ("slider 15", "enter Turn");
		Assert.False (Find ("Cart1").GetComponent<TrackCart> ().enabled);
		// 1.96 plus 0.02 keeps the first check just short of the two-second delay before the fail
		// panel.
		Run ("wait 1.96");
		Assert.False (Active ("LevelFailPanel"));
		Run ("wait 0.02");
		Assert.True (Active ("LevelFailPanel"));
		Assert.True (Find (speedText).GetComponent<Text> ().enabled);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void DerailFreesEveryCartOfTheTrain ()
	{
		Open ("GamePlay", 2);
		Run ("slider 20", "enter Turn");
		// Besides the lead cart, Cart2 to Cart4 leave the track with their box colliders on, and
		// Cart1 to Cart3 lose their fixed joints; Cart4 is not checked for a joint.
		foreach (string cart in new[] { "Cart2", "Cart3", "Cart4" })
		{
			Assert.False (Find (cart).GetComponent<TrackCart> ().enabled);
			Assert.True (Find (cart).GetComponent<BoxCollider> ().enabled);
		}
		foreach (string cart in new[] { "Cart1", "Cart2", "Cart3" })
			Assert.Null (Find (cart).GetComponent<FixedJoint> ());
	}

	[Fact]
	public void WaterSprayShowsFromSpeed3AndGoesOnLeaving ()
	{
		Open ("GamePlay", 2);
		// The spray shows at speed 3 or more, hides below it, and hides on leaving the water even
		// at speed 3.
		Run ("slider 3", "stay Water");
		Assert.True (Active ("WaterSprinkleEffects"));
		Run ("slider 2.9", "stay Water");
		Assert.False (Active ("WaterSprinkleEffects"));
		Run ("slider 3", "stay Water", "exit Water");
		Assert.False (Active ("WaterSprinkleEffects"));
	}

	[Fact]
	public void NextLevelButtonOpensTheMenusLevelListWithTheNewLevel ()
	{
		Open ("GamePlay", 1);
		// Finishing level 1 saves level 2, so the menu opens on its level list with the Level2
		// button enabled and its lock hidden.
		Run ("stay LevelComplete 152", "click PlayUI OnNextLevelClick");
		Assert.Equal ("MainScene", UnityEngine.SceneManagement.SceneManager.sceneName);
		Assert.True (Active ("LevelsPanel"));
		Assert.False (Active ("MainMenuPanel"));
		Assert.True (Find ("Level2").GetComponent<Button> ().enabled);
		Assert.False (Find ("Level2").transform.FindChild ("LockImage").gameObject.activeSelf);
	}

	[Fact]
	public void DragOrbitsTheCameraAroundTheLeadCartExceptOverTheUI ()
	{
		Open ("GamePlay", 2);
		Transform camera = Find ("Main Camera").transform;
		// A 10-unit drag sideways turns the camera to yaw 50. The offset from Cart1 is then about
		// (-10 sin 50°, -10 cos 50°), a circle of radius 10; the last argument is the number of
		// decimal places compared.
		Run ("touch 10 0");
		Assert.Equal (50, camera.eulerAngles.y, 3);
		Vector3 offset = camera.position - Find ("Cart1").transform.position;
		Assert.Equal (-7.66, offset.x, 2);
		Assert.Equal (-6.43, offset.z, 2);
		Run ("touch 0 -100");
		Assert.Equal (80, camera.eulerAngles.x, 3);
		Run ("touch 0 100");
		// Euler angles come back in 0 to 360, so 340 stands for a pitch of -20.
		Assert.Equal (340, camera.eulerAngles.x, 3);
		// The "ui" flag marks the touch as over the UI, so the yaw stays at 50.
		Run ("touch 10 0 ui");
		Assert.Equal (50, camera.eulerAngles.y, 3);
	}
}
