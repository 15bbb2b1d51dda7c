/*
 * Runs the main menu scene, switching between the main, level-select, coaster-select and shop
 * panels and calling AdsScript at each switch. Progress lives in PlayerPrefs: "Sound" (1 muted, 2
 * on), "Cash", per-level "…Unlock" strings set to "T", and "CoasterBuy". The play path is fixed:
 * LoadLevel saves "Level" and starts LoadInterstitial, which opens the coaster panel after 2
 * seconds. SelectCoaster swaps previews and gates the Play button. OnCoasterPanelPlayClick saves
 * "Coaster" and runs Loadding, which loads the GamePlay scene 3 seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Audio;

public class MainMenu : MonoBehaviour 
{
	//Panels In MainScene
	public GameObject MainMenuPanel;
	public GameObject LoadingPanel;
	public GameObject LevelsPanel;
	public GameObject CoasterPanel;
	public GameObject ShopPanel;
	/// <summary>
	/// Start treats LevelButtons[0] as level two and LevelButtons[28] as level thirty, so the array
	/// needs at least 29 entries, each with a child named "LockImage".
	/// </summary>
	public Button[] LevelButtons ;

	//SoundButton
	public Sprite soundOn;
	public Sprite soundOff;
	public Button sound;
	public AudioMixer audio;
	/// <summary>
	/// Tracks the mixer state so musicOnff knows which way to toggle; Awake overwrites it from the
	/// saved "Sound" value.
	/// </summary>
	bool isSoundOn = true; 

	//Coasters
	public GameObject Coaster1;
	public GameObject Coaster2;

	//GetCashForUnLockCoasters And UnLockTracks
	int CurrentCash;
	/// <summary>
	/// NewCash holds the cash loaded in Awake and is the balance that OnBuyClick checks, debits and
	/// saves back.
	/// </summary>
	int NewCash;
	int UnlockLevelsCount;
	public Text DollarText;

	//CallSomething
	void Awake()
	{
		// The coroutines below wait on scaled time, so with a timeScale of 0 their WaitForSeconds
		// delays would never end.
		Time.timeScale = 1;


		// Clearing the static PlayUI flag makes only this load open straight at the level panel;
		// later loads show the main menu unless the flag is set again.
		if (PlayUI.IsNextLevelButtonClicked) 
		{
			PlayUI.IsNextLevelButtonClicked = false;
			MainMenuPanel.SetActive (false);
			LevelsPanel.SetActive (true);
			AdsScript.ShowTopLeftNativeAd ();
		} 
		else 
		{
			AdsScript.RemoveBottomLeftBanner();
			AdsScript.ShowTopLeftNativeAd();
		}

		//SoundOnOff
		if (PlayerPrefs.GetInt ("Sound") == 1) 
		{
			audio.SetFloat ("Music", -80);
			sound.image.sprite = soundOff;
			isSoundOn = false;
		}
		else if (PlayerPrefs.GetInt("Sound")== 2)
		{
			audio.SetFloat ("Music", 0);
			sound.image.sprite = soundOn;
			isSoundOn = true;
		}

		// An unset "Cash" key reads as 0.
		NewCash = PlayerPrefs.GetInt ("Cash");
		DollarText.text = NewCash.ToString ();
	}
	void Start()
	{
		Time.timeScale = 1;
		// Each level's key must equal exactly "T" (case-sensitive) to enable its button and hide
		// its lock; the button index is the level number minus two, e.g. "LevelTwoUnlock" maps to
		// LevelButtons[0].
		if (PlayerPrefs.GetString ("LevelTwoUnlock").Equals ("T")) {
			LevelButtons [0].enabled = true;
			LevelButtons [0].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}

		if (PlayerPrefs.GetString ("LevelThreeUnlock").Equals ("T")) 
		{
			LevelButtons [1].enabled = true;
			LevelButtons [1].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetString ("LevelFourUnlock").Equals ("T")) 
		{
			LevelButtons [2].enabled = true;
			LevelButtons [2].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetString ("LevelFiveUnlock").Equals ("T")) 
		{
			LevelButtons [3].enabled = true;
			LevelButtons [3].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetString ("LevelSixUnlock").Equals ("T")) 
		{
			LevelButtons [4].enabled = true;
			LevelButtons [4].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetString ("LevelSevenUnlock").Equals ("T")) 
		{
			LevelButtons [5].enabled = true;
			LevelButtons [5].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetString ("LevelEightUnlock").Equals ("T")) 
		{
			LevelButtons [6].enabled = true;
			LevelButtons [6].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetString ("LevelNineUnlock").Equals ("T")) 
		{
			LevelButtons [7].enabled = true;
			LevelButtons [7].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetString ("LevelTenUnlock").Equals ("T")) 
		{
			LevelButtons [8].enabled = true;
			LevelButtons [8].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetString ("LevelElevenUnlock").Equals ("T")) 
		{
			LevelButtons [9].enabled = true;
			LevelButtons [9].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetString ("LevelTwelveUnlock").Equals ("T")) 
		{
			LevelButtons [10].enabled = true;
			LevelButtons [10].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetString ("LevelThirteenUnlock").Equals ("T")) 
		{
			LevelButtons [11].enabled = true;
			LevelButtons [11].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetString ("LevelFourteenUnlock").Equals ("T")) 
		{
			LevelButtons [12].enabled = true;
			LevelButtons [12].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetString ("LevelFifteenUnlock").Equals ("T")) 
		{
			LevelButtons [13].enabled = true;
			LevelButtons [13].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetString ("LevelSixteenUnlock").Equals ("T")) 
		{
			LevelButtons [14].enabled = true;
			LevelButtons [14].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetString ("LevelSeventeenUnlock").Equals ("T")) 
		{
			LevelButtons [15].enabled = true;
			LevelButtons [15].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetString ("LevelEighteenUnlock").Equals ("T")) 
		{
			LevelButtons [16].enabled = true;
			LevelButtons [16].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetString ("LevelNineteenUnlock").Equals ("T")) 
		{
			LevelButtons [17].enabled = true;
			LevelButtons [17].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetString ("LevelTwentyUnlock").Equals ("T")) 
		{
			LevelButtons [18].enabled = true;
			LevelButtons [18].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetString ("LevelTwentyOneUnlock").Equals ("T")) 
		{
			LevelButtons [19].enabled = true;
			LevelButtons [19].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetString ("LevelTwentyTwoUnlock").Equals ("T")) 
		{
			LevelButtons [20].enabled = true;
			LevelButtons [20].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetString ("LevelTwentyThreeUnlock").Equals ("T")) 
		{
			LevelButtons [21].enabled = true;
			LevelButtons [21].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetString ("LevelTwentyFourUnlock").Equals ("T")) 
		{
			LevelButtons [22].enabled = true;
			LevelButtons [22].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetString ("LevelTwentyFiveUnlock").Equals ("T")) 
		{
			LevelButtons [23].enabled = true;
			LevelButtons [23].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetString ("LevelTwentySixUnlock").Equals ("T")) 
		{
			LevelButtons [24].enabled = true;
			LevelButtons [24].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetString ("LevelTwentySevenUnlock").Equals ("T")) 
		{
			LevelButtons [25].enabled = true;
			LevelButtons [25].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetString ("LevelTwentyEightUnlock").Equals ("T")) 
		{
			LevelButtons [26].enabled = true;
			LevelButtons [26].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetString ("LevelTwentyNineUnlock").Equals ("T")) 
		{
			LevelButtons [27].enabled = true;
			LevelButtons [27].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetString ("LevelThirtyUnlock").Equals ("T")) 
		{
			LevelButtons [28].enabled = true;
			LevelButtons [28].transform.FindChild ("LockImage").gameObject.SetActive (false);

		}

	}

	//Load Track From MainMenu
	public void LoadLevel(int a)
	{
		// The level is saved before loading so the next scene can read "Level"; the coroutine is
		// started by name.
		LevelsPanel.SetActive (false);
		LoadingPanel.SetActive (true);
		PlayerPrefs.SetInt ("Level", a);
		StartCoroutine ("LoadInterstitial");
	}

	public void SelectCoaster(int c)
	{
		// Only 1 and 2 do anything. Coaster 1 can always be played, while coaster 2 enables Play
		// only once "CoasterBuy" is "T". GameObject.Find sees only active objects, so "PlayButton"
		// must be active.
		if (c == 1)
		{
			Coaster1.SetActive (true);
			GameObject.Find ("PlayButton").GetComponent<Button> ().interactable = true;
			Coaster2.SetActive (false);
		} 
		else if (c == 2) 
		{
			Coaster2.SetActive (true);
			if (PlayerPrefs.GetString ("CoasterBuy").Equals ("T")) 
			{
				GameObject.Find ("PlayButton").GetComponent<Button> ().interactable = true;
			} 
			else 
			{
				GameObject.Find ("PlayButton").GetComponent<Button> ().interactable = false;
			}

			Coaster1.SetActive (false);
		}
	}


	IEnumerator LoadInterstitial()
	{

		// Swaps the native ad for a centre banner for 2 seconds, then opens the coaster panel with
		// coaster 1 previewed and Play enabled as the default choice.
		AdsScript.RemoveTopLeftNativeAd ();
		AdsScript.ShowCenterBanner ();
		yield return new WaitForSeconds (2);
		AdsScript.RemoveCenterBanner ();
		AdsScript.ShowTopLeftBanner ();
		LoadingPanel.SetActive (false);
		CoasterPanel.SetActive (true);
		Coaster1.SetActive (true);
		GameObject.Find ("PlayButton").GetComponent<Button> ().interactable = true;
		// Once hidden, these objects can no longer be found by name, so a later visit skips them.
		if (PlayerPrefs.GetString ("CoasterBuy").Equals ("T") && GameObject.Find ("CoasterLockImage"))
		{
			GameObject.Find ("CoasterLockImage").SetActive(false);
			GameObject.Find ("BuyButton").SetActive(false);
		} 

	}

	//OnPlayButtonPress 
	IEnumerator Loadding()
	{

		// Waits 1 second with the centre native ad, calls ShowAdmob, waits 2 more seconds, then
		// loads "GamePlay", 3 seconds of scaled time in all.
		AdsScript.RemoveBothBottomNativeAds ();
		AdsScript.RemoveTopLeftNativeAd ();
		AdsScript.ShowCenterNativeAd();
		yield return new WaitForSeconds (1);
		AdsScript.ShowAdmob();
		yield return new WaitForSeconds (2);
		AdsScript.RemoveCenterNativeAd ();
		Application.LoadLevel ("GamePlay");
	}

	//ButtonsEvents

	public void OnPlayClick()
	{
		MainMenuPanel.SetActive (false);
		LevelsPanel.SetActive (true);
		AdsScript.RemoveBottomLeftBanner ();
	}

	public void OnCoasterPanelPlayClick()
	{
		// The choice is read from which preview is active: an active "CoasterOne" wins, otherwise
		// an active "CoasterTwo". If neither is found, "Coaster" keeps its earlier saved value and
		// loading still goes ahead.
		if (GameObject.Find ("CoasterOne")) {
			PlayerPrefs.SetInt ("Coaster", 1);
			Coaster1.SetActive (false);
		} else if (GameObject.Find ("CoasterTwo")) {
			PlayerPrefs.SetInt ("Coaster", 2);
			Coaster2.SetActive (false);
		}
		LoadingPanel.SetActive(true);
		StartCoroutine (Loadding ());
	}

	public void OnBuyClick()
	{
		// The price is 1500; with 2000 cash the balance becomes 500 and is saved with "CoasterBuy"
		// = "T", while with 1499 nothing changes. The lock image and buy button must still be
		// active for Find to reach them.
		if (NewCash >= 1500) 
		{
			GameObject.Find ("CoasterLockImage").SetActive (false);
			GameObject.Find ("BuyButton").SetActive (false);
			GameObject.Find ("PlayButton").GetComponent<Button> ().interactable = true;
			NewCash = NewCash - 1500;
			PlayerPrefs.SetInt ("Cash", NewCash);
			PlayerPrefs.SetString ("CoasterBuy", "T");
			DollarText.text = NewCash.ToString ();
		}
	}

	public void OnShopClick()
	{
		ShopPanel.SetActive (true);
	}

	/// <summary>
	/// 0 goes from levels back to the main menu, 1 goes from the coaster panel back to levels and
	/// hides both previews, 2 closes the shop, which OnShopClick opens on top without hiding
	/// anything; other values are ignored.
	/// </summary>
	public void OnBackClick(int i)
	{
		if (i == 0) 
		{
			LevelsPanel.SetActive (false);
			MainMenuPanel.SetActive (true);
			AdsScript.ShowTopLeftNativeAd ();
			AdsScript.ShowBottomLeftNativeAd ();
		} 
		else if (i==1)
		{
			CoasterPanel.SetActive (false);
			Coaster1.SetActive (false);
			Coaster2.SetActive (false);
			LevelsPanel.SetActive (true);
		}
		else if (i==2)
		{
			ShopPanel.SetActive (false);
		}
	}

	public void OnRateUsClick()
	{
		Application.OpenURL ("market://details?id=" + "com.example.themepark.ridegame");
	}

	/// <summary>
	/// Writes the same 1/2 codes that Awake reads, so the setting carries over to the next launch.
	/// </summary>
	public void musicOnff()
	{
		if (isSoundOn) 
		{
			audio.SetFloat ("Music", -80);
			sound.image.sprite = soundOff;
			isSoundOn = false;
			PlayerPrefs.SetInt("Sound", 1);

		}
		else
		{
			audio.SetFloat ("Music", 0);
			sound.image.sprite = soundOn;
			isSoundOn = true;
			PlayerPrefs.SetInt("Sound", 2);
		}
	}
}
