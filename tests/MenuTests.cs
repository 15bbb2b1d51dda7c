/*
 * Drives the menu scene through the host and checks the MainMenu script's panels, buttons and
 * mixer, together with the prefs it reads and writes: Sound, Cash, Level, Coaster and the unlock
 * and purchase flags. Sound 1 means muted, with the mixer's Music at -80, and 2 means on, at 0.
 * Click lines name the script and method, optionally with an int argument, and waits let its
 * delayed panel and scene changes run. The coaster tests follow one path: LoadLevel, a two-second
 * wait for the coaster panel, then SelectCoaster and the buy or play buttons.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
	/// <summary>
	/// It is looked up on each use rather than kept, so after a second Host.Open it refers to the
	/// newly opened menu.
	/// </summary>
	static MainMenu Menu
	{
		get { return UnityEngine.Object.FindObjectOfType (typeof (MainMenu)) as MainMenu; }
	}

	static float Music ()
	{
		float music;
		Assert.True (Menu.audio.GetFloat ("Music", out music));
		return music;
	}

	[Fact]
	public void OpeningRestoresMutedSoundCashAndTheLevelListAfterNextLevel ()
	{
		PlayerPrefs.SetInt ("Sound", 1);
		PlayerPrefs.SetInt ("Cash", 700);
		// The flag set by the next-level button must open the level list directly and be cleared
		// once used.
		PlayUI.IsNextLevelButtonClicked = true;
		Host.Open ("MainScene");
		Assert.Equal (-80, Music ());
		Assert.Equal ("soundOff", Menu.sound.image.sprite.name);
		Assert.Equal ("700", Menu.DollarText.text);
		Assert.True (Menu.LevelsPanel.activeSelf);
		Assert.False (Menu.MainMenuPanel.activeSelf);
		Assert.False (PlayUI.IsNextLevelButtonClicked);
	}

	[Fact]
	public void OpeningWithSoundOnShowsTheMainPanel ()
	{
		PlayerPrefs.SetInt ("Sound", 2);
		Host.Open ("MainScene");
		Assert.Equal (0, Music ());
		Assert.True (Menu.MainMenuPanel.activeSelf);
		Assert.False (Menu.LevelsPanel.activeSelf);
	}

	[Fact]
	public void SoundButtonTogglesMuteAndSavesIt ()
	{
		Host.Open ("MainScene");
		Run ("click MainMenu musicOnff");
		Assert.Equal (1, PlayerPrefs.GetInt ("Sound"));
		Assert.Equal (-80, Music ());
		Assert.Equal ("soundOff", Menu.sound.image.sprite.name);
		Run ("click MainMenu musicOnff");
		Assert.Equal (2, PlayerPrefs.GetInt ("Sound"));
		Assert.Equal (0, Music ());
		Assert.Equal ("soundOn", Menu.sound.image.sprite.name);
	}

	[Fact]
	public void LevelListOpensOnlyUnlockedLevels ()
	{
		// With only level three's flag saved, button 1 opens and loses its lock while button 0
		// stays disabled behind its lock.
		PlayerPrefs.SetString ("LevelThreeUnlock", "T");
		Host.Open ("MainScene");
		Run ("click MainMenu OnPlayClick");
		Assert.False (Menu.MainMenuPanel.activeSelf);
		Assert.True (Menu.LevelsPanel.activeSelf);
		Assert.True (Menu.LevelButtons [1].enabled);
		Assert.False (Menu.LevelButtons [1].transform.FindChild ("LockImage").gameObject.activeSelf);
		Assert.False (Menu.LevelButtons [0].enabled);
		Assert.True (Menu.LevelButtons [0].transform.FindChild ("LockImage").gameObject.activeSelf);
	}

	[Fact]
	public void ChoosingALevelLoadsTheCoasterPanelTwoSecondsLater ()
	{
		Host.Open ("MainScene");
		// Choosing a level saves it at once and shows the loading panel; the coaster panel
		// replaces it at two seconds.
		Run ("click MainMenu OnPlayClick", "click MainMenu LoadLevel 3");
		Assert.Equal (3, PlayerPrefs.GetInt ("Level"));
		Assert.True (Menu.LoadingPanel.activeSelf);
		Run ("wait 1.96");
		Assert.False (Menu.CoasterPanel.activeSelf);
		Run ("wait 0.02");
		Assert.False (Menu.LoadingPanel.activeSelf);
		Assert.True (Menu.CoasterPanel.activeSelf);
		Assert.True (Menu.Coaster1.activeSelf);
		Assert.True (Find ("PlayButton").GetComponent<Button> ().interactable);
		Assert.NotNull (Find ("CoasterLockImage"));
	}

	[Fact]
	public void BuyingCoasterTwoTakes1500AndUnlocksIt ()
	{
		PlayerPrefs.SetInt ("Cash", 2000);
		Host.Open ("MainScene");
		// Coaster 2 starts locked, so showing it disables Play, and going back to coaster 1
		// enables Play again.
		Run ("click MainMenu LoadLevel 1", "wait 2", "click MainMenu SelectCoaster 2");
		Assert.True (Menu.Coaster2.activeSelf);
		Assert.False (Menu.Coaster1.activeSelf);
		Assert.False (Find ("PlayButton").GetComponent<Button> ().interactable);
		Run ("click MainMenu SelectCoaster 1");
		Assert.True (Menu.Coaster1.activeSelf);
		Assert.False (Menu.Coaster2.activeSelf);
		Assert.True (Find ("PlayButton").GetComponent<Button> ().interactable);
		// Buying takes 1500 from 2000, leaving 500 in both the prefs and the text, saves
		// CoasterBuy as "T" and removes the lock and the Buy button.
		Run ("click MainMenu SelectCoaster 2", "click MainMenu OnBuyClick");
		Assert.Equal (500, PlayerPrefs.GetInt ("Cash"));
		Assert.Equal ("500", Menu.DollarText.text);
		Assert.Equal ("T", PlayerPrefs.GetString ("CoasterBuy"));
		Assert.Null (Find ("CoasterLockImage"));
		Assert.Null (Find ("BuyButton"));
		Run ("click MainMenu SelectCoaster 1", "click MainMenu SelectCoaster 2");
		Assert.True (Find ("PlayButton").GetComponent<Button> ().interactable);
		// On the next visit to the menu the bought coaster's lock and Buy button stay hidden.
		Host.Open ("MainScene");
		Run ("click MainMenu LoadLevel 1", "wait 2");
		Assert.True (Menu.CoasterPanel.activeSelf);
		Assert.Null (Find ("CoasterLockImage"));
		Assert.Null (Find ("BuyButton"));
	}

	[Fact]
	public void BuyingWithTooLittleCashChangesNothing ()
	{
		// 1499 is one short of the price, so nothing changes and Play stays disabled.
		PlayerPrefs.SetInt ("Cash", 1499);
		Host.Open ("MainScene");
		Run ("click MainMenu LoadLevel 1", "wait 2", "click MainMenu SelectCoaster 2", "click MainMenu OnBuyClick");
		Assert.Equal (1499, PlayerPrefs.GetInt ("Cash"));
		Assert.Equal ("1499", Menu.DollarText.text);
		Assert.Equal ("", PlayerPrefs.GetString ("CoasterBuy"));
		Assert.NotNull (Find ("CoasterLockImage"));
		Assert.False (Find ("PlayButton").GetComponent<Button> ().interactable);
	}

	[Fact]
	public void BackLeavesEachPanelAndTheShopOpensAndCloses ()
	{
		Host.Open ("MainScene");
		// OnBackClick's argument picks the panel to leave: 0 goes from levels to the main menu, 1
		// from the coaster panel back to levels, and 2 closes the shop.
		Run ("click MainMenu OnPlayClick", "click MainMenu OnBackClick 0");
		Assert.True (Menu.MainMenuPanel.activeSelf);
		Assert.False (Menu.LevelsPanel.activeSelf);
		Run ("click MainMenu LoadLevel 1", "wait 2", "click MainMenu OnBackClick 1");
		Assert.False (Menu.CoasterPanel.activeSelf);
		Assert.False (Menu.Coaster1.activeSelf);
		Assert.False (Menu.Coaster2.activeSelf);
		Assert.True (Menu.LevelsPanel.activeSelf);
		Run ("click MainMenu OnShopClick");
		Assert.True (Menu.ShopPanel.activeSelf);
		Run ("click MainMenu OnBackClick 2");
		Assert.False (Menu.ShopPanel.activeSelf);
	}

	[Fact]
	public void RateUsOpensTheStorePage ()
	{
		Host.Open ("MainScene");
		// The host prints OpenURL calls to the console, so output is captured, and the finally
		// block restores it even when the click throws.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try
		{
			Run ("click MainMenu OnRateUsClick");
		}
		finally
		{
			Console.SetOut (console);
		}
		Assert.Contains ("OpenURL market://details?id=com.example.themepark.ridegame", output.ToString ());
	}

	[Fact]
	public void PlaySavesTheVisibleCoasterAndLoadsTheLevelThreeSecondsLater ()
	{
		// Exactly the price, so the purchase succeeds and leaves 0.
		PlayerPrefs.SetInt ("Cash", 1500);
		Host.Open ("MainScene");
		int interstitials = admob.Admob.Instance ().interstitialsShown;
		Run ("click MainMenu LoadLevel 1", "wait 2", "click MainMenu SelectCoaster 2", "click MainMenu OnBuyClick", "click MainMenu OnCoasterPanelPlayClick");
		// Exactly 1500 buys coaster 2.
		Assert.Equal (0, PlayerPrefs.GetInt ("Cash"));
		Assert.Equal (2, PlayerPrefs.GetInt ("Coaster"));
		Assert.True (Menu.LoadingPanel.activeSelf);
		// The game scene loads at three seconds, and one interstitial is shown along the way.
		Run ("wait 2.96");
		Assert.Equal ("MainScene", UnityEngine.SceneManagement.SceneManager.sceneName);
		Run ("wait 0.02");
		Assert.Equal ("GamePlay", UnityEngine.SceneManagement.SceneManager.sceneName);
		Assert.Equal (interstitials + 1, admob.Admob.Instance ().interstitialsShown);
	}
}
