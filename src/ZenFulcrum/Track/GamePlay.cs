/*
 * Runs one ride of a four-cart coaster. Start launches a timed intro that walks the riders to the
 * coaster and then opens either the instruction panel or the play panel. Unity's physics callbacks
 * then end the ride. Staying in a LevelComplete trigger long enough freezes every cart, advances
 * the saved level, banks cash from the timer text and pauses the game. Hitting a Barrier, or
 * entering a Turn trigger at speed 15 or more, opens the fail panel and pauses instead. Progress
 * and cash live in PlayerPrefs under "Level", "Cash" and one unlock key per level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


namespace ZenFulcrum.Track {
	
public class GamePlay : MonoBehaviour {
		
		/// <summary>
		/// Each panel is only switched on here, by Wait or by an end-of-ride path, so each must be
		/// non-null by the time that path runs.
		/// </summary>
		[HideInInspector]
		public GameObject InstructionPanel;
		[HideInInspector]
		public GameObject PlayPanel;
		[HideInInspector]
		public GameObject LevelCompletePanel;
		[HideInInspector]
		public GameObject LevelFailPanel;
		/// <summary>
		/// Counts OnTriggerStay calls made inside LevelComplete triggers; it is never reset, so
		/// calls from every such trigger add up.
		/// </summary>
		int i=0;
		int j=0;
		[Tooltip("To control speed of roller coaster and its carts")]
		public Slider SpeedSlider;
		[Tooltip("Button to switch track")]
		public GameObject SwitchButton;
		/// <summary>
		/// Set by the completion and barrier paths; while true, neither of those paths runs again,
		/// so a ride cannot both complete and fail by barrier.
		/// </summary>
		bool IsAdShow;
		public Text CashText;
		public Text time;
		/// <summary>
		/// Holds the timer value parsed in SetCash, before the times-three multiplier.
		/// </summary>
		int Cash;


    public GamePlay()
		{
			
		}
		void Start ()
		{
			AdsScript.ShowTopLeftNativeAd();
			// Started by string name, so the string must match the coroutine method's name
			// exactly.
			StartCoroutine ("Wait");
			// The screen stays on during the ride.
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}



		/// <summary>
		/// Unity calls this once per physics step for each trigger the cart is still inside.
		/// </summary>
		void OnTriggerStay(Collider Other)
		{

			if(Other.gameObject.CompareTag("LevelComplete"))
			{
				// The check runs before the increment, so on the first 151 stay calls i is 0 to
				// 150; the 152nd call sees i = 151 and is the first that can complete the level.
				if(i>150 && !IsAdShow)
				{
					// Destroying the trigger stops further stay calls from it.
					Destroy(Other.gameObject);
					// Freezing position on this cart and on Cart2 to Cart4 halts the whole train;
					// GameObject.Find only returns active objects, so all three carts must be
					// active.
					GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | 
														RigidbodyConstraints.FreezePositionZ;
					GameObject.Find ("Cart2").GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | 
														RigidbodyConstraints.FreezePositionZ;
					GameObject.Find ("Cart3").GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | 
														RigidbodyConstraints.FreezePositionZ;
					GameObject.Find ("Cart4").GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | 
														RigidbodyConstraints.FreezePositionZ;
					UnlockLevels();
					IsAdShow=true;
					// FindObjectOfType gives null when no PlayUI exists, and the next line would
					// then throw; stopping by name only stops a coroutine that PlayUI started with
					// the string "TimeLeft".
					PlayUI temp=FindObjectOfType(typeof(PlayUI)) as PlayUI;
	                temp.StopCoroutine("TimeLeft");
	                LevelCompletePanel.SetActive(true);
					AdsScript.ShowAdOnLevelCompleteOrPause();
					AdsScript.ShowBottomLeftBanner();
	                // Runs after the timer coroutine is stopped, so it reads the time text as it
	                // was when the cart arrived.
	                SetCash();
	                // A time scale of 0 pauses physics and every scaled-time wait; nothing in this
	                // class restores it.
	                Time.timeScale=0;
					
				}
				i++;
			    
			}
			if(Other.gameObject.CompareTag("Water"))
			{
				// Re-checked on every stay call, so slowing below 3 while in the water turns the
				// effect off again.
				if(SpeedSlider.value>=3)
				{
					transform.FindChild("WaterSprinkleEffects").gameObject.SetActive(true);
					Debug.Log("Waterr");
				}
				else
				{
					transform.FindChild("WaterSprinkleEffects").gameObject.SetActive(false);
				}
			        
			}

		}

		void OnTriggerExit(Collider Other)
		{
			// Leaving the water hides the effect whatever the speed.
			if(Other.gameObject.CompareTag("Water"))
				transform.FindChild("WaterSprinkleEffects").gameObject.SetActive(false);
		}


		void OnCollisionEnter(Collision Col)
		{
				// Once IsAdShow is set, a later barrier contact does nothing.
				if(Col.gameObject.CompareTag("Barrier") && !IsAdShow)
				{
				GameObject.Find ("Directional light").gameObject.GetComponent<AudioSource>().Play();
				GameObject.Find ("Cylinder").gameObject.SetActive(false);
				LevelFailPanel.SetActive(true);
					AdsScript.ShowAdOnLevelFail();
					AdsScript.ShowBottomLeftBanner();
				GameObject.Find ("BarrierHitText").GetComponent<Text>().enabled=true;
				IsAdShow=true;
				Time.timeScale=0;
				}
		}

		void OnTriggerEnter(Collider Other)
		{
			if(Other.gameObject.CompareTag("Switch"))
			{
				// The train is stopped and the switch camera enabled; destroying the trigger makes
				// the switch fire only once.
				SpeedSlider.value=0.0f;
				SwitchButton.SetActive(true);
				GameObject.Find ("TrackSwitchCam").GetComponent<Camera>().enabled=true;
				Destroy (Other.gameObject);
				
			}
			else 
				if(Other.gameObject.CompareTag("Turn") && SpeedSlider.value>=15)
			{
				// Reached only for a Turn trigger with the slider at 15 or more; at 14.9 the cart
				// stays on the track.
				DetrackCarts();
			}
		}



		/// <summary>
		/// Disabling TrackCart on all four carts releases them from the track, enabling the
		/// trailing carts' box colliders lets them collide on their own, and destroying the fixed
		/// joints on this cart, Cart2 and Cart3 splits the chain. The fail panel is shown only
		/// after the WaitOnDetrack delay.
		/// </summary>
		void DetrackCarts()
		{
			
			GetComponent<TrackCart>().enabled=false;
			GameObject.Find ("Cart2").GetComponent<TrackCart>().enabled=false;
			GameObject.Find ("Cart3").GetComponent<TrackCart>().enabled=false;
			GameObject.Find ("Cart4").GetComponent<TrackCart>().enabled=false;
			GameObject.Find ("Cart2").GetComponent<BoxCollider>().enabled=true;
			GameObject.Find ("Cart3").GetComponent<BoxCollider>().enabled=true;
			GameObject.Find ("Cart4").GetComponent<BoxCollider>().enabled=true;
			

			Destroy(GetComponent<FixedJoint>());
			Destroy(GameObject.Find ("Cart2").GetComponent<FixedJoint>());
			Destroy(GameObject.Find ("Cart3").GetComponent<FixedJoint>());

			StartCoroutine("WaitOnDetrack");
		}
		// Call Level Fail Panel on Detrack of Carts
		IEnumerator WaitOnDetrack()
		{
			// WaitForSeconds counts scaled time, so this delay stalls if the game is already
			// paused.
			yield return new WaitForSeconds(2);
			LevelFailPanel.SetActive(true);
			GameObject.Find ("SpeedExceedsText").GetComponent<Text>().enabled=true;
			AdsScript.ShowBottomLeftBanner();
			AdsScript.ShowAdOnLevelFail();
			Time.timeScale=0;
		}

       
		// On Game Start
		IEnumerator Wait()
		{
			yield return new WaitForSeconds(2);
			// Each rider object is found by name, so all seven must be active when this line runs.
			GameObject.Find ("Male").GetComponent<Animator>().SetBool("Walk", true);
			GameObject.Find ("Male2").GetComponent<Animator>().SetBool("Walk", true);
			GameObject.Find ("Female").GetComponent<Animator>().SetBool("Walk", true);
			GameObject.Find ("Female2").GetComponent<Animator>().SetBool("Walk", true);
			GameObject.Find ("Boy").GetComponent<Animator>().SetBool("Walk", true);
			GameObject.Find ("Boy2").GetComponent<Animator>().SetBool("Walk", true);
			GameObject.Find ("Girl").GetComponent<Animator>().SetBool("Walk", true);

			// Each rider is paired with its own numbered MoveTowardsCoaster script, and the
			// pairing must match the component on that object.
			GameObject.Find ("Male").GetComponent<MoveTowardsCoaster1>().enabled=true;
			GameObject.Find ("Male2").GetComponent<MoveTowardsCoaster7>().enabled=true;
			GameObject.Find ("Female").GetComponent<MoveTowardsCoaster3>().enabled=true;
			GameObject.Find ("Female2").GetComponent<MoveTowardsCoaster6>().enabled=true;
			GameObject.Find ("Boy").GetComponent<MoveTowardsCoaster2>().enabled=true;
			GameObject.Find ("Boy2").GetComponent<MoveTowardsCoaster5>().enabled=true;
			GameObject.Find ("Girl").GetComponent<MoveTowardsCoaster4>().enabled=true;
			yield return new WaitForSeconds(2);



			// GetInt returns 0 when the key is missing, so any value except 1, including no saved
			// level, shows the play panel.
			if (PlayerPrefs.GetInt("Level")==1) 
			{
				 InstructionPanel.SetActive(true);
			}
			else
			{
				 PlayPanel.SetActive (true);
			}

		}



//      Set Cash on Level Complete
		public void SetCash()
		{
			// int.Parse throws a FormatException unless the timer text is a plain integer. For
			// example, "40" gives Cash 40 and CashText "120"; with 100 already saved, "Cash"
			// becomes 220.
			Cash=int.Parse(time.text);

			CashText.text=(Cash*3).ToString();
		
			// Get Previous Cash values
			int temp=PlayerPrefs.GetInt("Cash");
			// Re-parses the text just written, which equals Cash * 3.
			int sum=int.Parse(CashText.text) + temp;
	
			PlayerPrefs.SetInt("Cash", sum);
		
		
		}
		
		/// <summary>
		/// Requests a 280 by 250 native banner anchored at the bottom left through the ad plugin's
		/// singleton.
		/// </summary>
		void ShowNativeAd()
		{
			admob.Admob.Instance ().showNativeBannerRelative (new admob.AdSize(280,250),
			                                                  admob.AdPosition.BOTTOM_LEFT, 0,"ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX","NativeBottomLeft");
		}
		// Unlock the next level when the level is completed
		void UnlockLevels()
		{
			// Level n from 1 to 29 becomes n + 1, and that level's unlock key is set to "T"; for
			// example, 7 becomes 8 and sets LevelEightUnlock. At 30, or at any other value,
			// nothing is written.
			if(PlayerPrefs.GetInt("Level")==1)
			{
				PlayerPrefs.SetInt("Level",2);
                PlayerPrefs.SetString("LevelTwoUnlock","T");
			}
			else if(PlayerPrefs.GetInt("Level")==2)
			{
				PlayerPrefs.SetInt("Level",3);
				PlayerPrefs.SetString("LevelThreeUnlock","T");
			}
			else if(PlayerPrefs.GetInt("Level")==3)
			{
				PlayerPrefs.SetInt("Level",4);
				PlayerPrefs.SetString("LevelFourUnlock","T");
			}
			else if(PlayerPrefs.GetInt("Level")==4)
			{
				PlayerPrefs.SetInt("Level",5);
				PlayerPrefs.SetString("LevelFiveUnlock","T");
			}
			else if(PlayerPrefs.GetInt("Level")==5)
			{
				PlayerPrefs.SetInt("Level",6);
				PlayerPrefs.SetString("LevelSixUnlock","T");
			}
			else if(PlayerPrefs.GetInt("Level")==6)
			{
				PlayerPrefs.SetInt("Level",7);
				PlayerPrefs.SetString("LevelSevenUnlock","T");
			}
			else if(PlayerPrefs.GetInt("Level")==7)
			{
				PlayerPrefs.SetInt("Level",8);
				PlayerPrefs.SetString("LevelEightUnlock","T");
			}
			else if(PlayerPrefs.GetInt("Level")==8)
			{
				PlayerPrefs.SetInt("Level",9);
				PlayerPrefs.SetString("LevelNineUnlock","T");
			}
			
			else if(PlayerPrefs.GetInt("Level")==9)
			{
				PlayerPrefs.SetInt("Level",10);
				PlayerPrefs.SetString("LevelTenUnlock","T");
			}
			else if(PlayerPrefs.GetInt("Level")==10)
			{
				PlayerPrefs.SetInt("Level",11);
				PlayerPrefs.SetString("LevelElevenUnlock","T");
			}
			else if(PlayerPrefs.GetInt("Level")==11)
			{
				PlayerPrefs.SetInt("Level",12);
				PlayerPrefs.SetString("LevelTwelveUnlock","T");
			}
			else if(PlayerPrefs.GetInt("Level")==12)
			{
				PlayerPrefs.SetInt("Level",13);
				PlayerPrefs.SetString("LevelThirteenUnlock","T");
			}
			else if(PlayerPrefs.GetInt("Level")==13)
			{
				PlayerPrefs.SetInt("Level",14);
				PlayerPrefs.SetString("LevelFourteenUnlock","T");
			}
			
			else if(PlayerPrefs.GetInt("Level")==14)
			{
				PlayerPrefs.SetInt("Level",15);
				PlayerPrefs.SetString("LevelFifteenUnlock","T");
			}
			else if(PlayerPrefs.GetInt("Level")==15)
			{
				PlayerPrefs.SetInt("Level",16);
				PlayerPrefs.SetString("LevelSixteenUnlock","T");
			}
			else if(PlayerPrefs.GetInt("Level")==16)
			{
				PlayerPrefs.SetInt("Level",17);
				PlayerPrefs.SetString("LevelSeventeenUnlock","T");
			}
			else if(PlayerPrefs.GetInt("Level")==17)
			{
				PlayerPrefs.SetInt("Level",18);
				PlayerPrefs.SetString("LevelEighteenUnlock","T");
			}
			else if(PlayerPrefs.GetInt("Level")==18)
			{
				PlayerPrefs.SetInt("Level",19);
				PlayerPrefs.SetString("LevelNineteenUnlock","T");
			}
			else if(PlayerPrefs.GetInt("Level")==19)
			{
				PlayerPrefs.SetInt("Level",20);
				PlayerPrefs.SetString("LevelTwentyUnlock","T");
			}
			
			else if(PlayerPrefs.GetInt("Level")==20)
			{
				PlayerPrefs.SetInt("Level",21);
				PlayerPrefs.SetString("LevelTwentyOneUnlock","T");
			}
			else if(PlayerPrefs.GetInt("Level")==21)
			{
				PlayerPrefs.SetInt("Level",22);
				PlayerPrefs.SetString("LevelTwentyTwoUnlock","T");
			}
			else if(PlayerPrefs.GetInt("Level")==22)
			{
				PlayerPrefs.SetInt("Level",23);
				PlayerPrefs.SetString("LevelTwentyThreeUnlock","T");
			}
			else if(PlayerPrefs.GetInt("Level")==23)
			{
				PlayerPrefs.SetInt("Level",24);
				PlayerPrefs.SetString("LevelTwentyFourUnlock","T");
			}
			else if(PlayerPrefs.GetInt("Level")==24)
			{
				PlayerPrefs.SetInt("Level",25);
				PlayerPrefs.SetString("LevelTwentyFiveUnlock","T");
			}
			
			else if(PlayerPrefs.GetInt("Level")==25)
			{
				PlayerPrefs.SetInt("Level",26);
				PlayerPrefs.SetString("LevelTwentySixUnlock","T");
			}
			else if(PlayerPrefs.GetInt("Level")==26)
			{
				PlayerPrefs.SetInt("Level",27);
				PlayerPrefs.SetString("LevelTwentySevenUnlock","T");
			}
			else if(PlayerPrefs.GetInt("Level")==27)
			{
				PlayerPrefs.SetInt("Level",28);
				PlayerPrefs.SetString("LevelTwentyEightUnlock","T");
			}
			else if(PlayerPrefs.GetInt("Level")==28)
			{
				PlayerPrefs.SetInt("Level",29);
				PlayerPrefs.SetString("LevelTwentyNineUnlock","T");
			}
			else if(PlayerPrefs.GetInt("Level")==29)
			{
				PlayerPrefs.SetInt("Level",30);
				PlayerPrefs.SetString("LevelThirtyUnlock","T");
			}



		}


}
}
