/*
 * Runs one ride of a single-cart coaster. Start waits three seconds, then opens the instruction
 * panel or the play panel. After more than 150 stay calls in a LevelComplete trigger, the cart is
 * frozen, the saved level is advanced up to 15, PlayUI's TimeLeft coroutine is stopped and the
 * game is paused. A Barrier hit plays the Canvas audio and opens the fail panel, and a Turn
 * trigger at speed 15 or more takes the cart off the track, with the fail panel following two
 * seconds later. IsAdShow keeps the completion and barrier paths from running twice.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


namespace ZenFulcrum.Track {
	
public class GamePlaySingleCart : MonoBehaviour
{
		[HideInInspector]
	public GameObject InstructionPanel;
		[HideInInspector]
		public GameObject PlayPanel;
		[HideInInspector]
		public GameObject LevelCompletePanel;
		[HideInInspector]
		public GameObject LevelFailPanel;
		[HideInInspector]
		public GameObject SpeedExceedsText;
		[HideInInspector]
		public GameObject BarrierHitText;
		/// <summary>
		/// Counts stay calls in LevelComplete triggers across the whole ride and is never reset.
		/// </summary>
		int i=0;
        int j=0;
		bool OrbitCam;
		/// <summary>
		/// Must carry an AudioSource, which is played on a barrier hit.
		/// </summary>
		public GameObject Canvas;
		[Tooltip("To control speed of roller coaster and its carts")]
		public Slider SpeedSlider;
        [Tooltip("Button to switch track")]
		public GameObject SwitchButton;
		int time;
		int Speeed;
		public Text TimeText;
		public Text SpeedText;
		bool IsAdShow;


    public GamePlaySingleCart()
		{
			
		}
		void Start ()
		{
			StartCoroutine ("Wait");
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}


       
      
		void OnTriggerStay(Collider Other)
		{
			if(Other.gameObject.CompareTag("LevelComplete"))
			{
				// The 152nd stay call, with i = 151, is the first that can complete the level.
				if(i>150 && !IsAdShow)
				{
					
					Destroy(Other.gameObject);
					// Only this cart is frozen, since it is the whole train here.
					GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | 
						RigidbodyConstraints.FreezePositionZ;
					UnlockLevels();
					IsAdShow=true;
					// A PlayUI must exist in the scene, or temp is null and the next line throws.
					PlayUI temp=FindObjectOfType(typeof(PlayUI)) as PlayUI;
					temp.StopCoroutine("TimeLeft");
					LevelCompletePanel.SetActive(true);
					Time.timeScale=0;
						
					
				}
				i++;
				
			}
				

		}

		void OnCollisionEnter(Collision Col)
		{
				// After completion sets IsAdShow, barrier contacts are ignored.
				if(Col.gameObject.CompareTag("Barrier") && !IsAdShow)
			{
                Canvas.GetComponent<AudioSource>().Play();
				GameObject.Find ("Cylinder").gameObject.SetActive(false);
				LevelFailPanel.SetActive(true);
				GameObject.Find ("BarrierHitText").GetComponent<Text>().enabled=true;
				IsAdShow=true;
				Time.timeScale=0;
			}
		}


		void OnTriggerEnter(Collider Other)
		{
			if(Other.gameObject.CompareTag("Switch"))
			{
				SpeedSlider.value=0.0f;
				SwitchButton.SetActive(true);
				GameObject.Find ("TrackSwitchCam").GetComponent<Camera>().enabled=true;
				// Destroying the switch trigger makes it fire only once.
				Destroy (Other.gameObject);
				
			}
			// A separate if from the Switch test, but an object has one tag, so at most one branch
			// runs per trigger.
			if(Other.gameObject.CompareTag("Turn") && SpeedSlider.value>=15)
			{
				DetrackCart();
			}
		}



		// On Game Start
		
		IEnumerator Wait()
		{
			// One three-second wait here, where the four-cart version uses two waits and rider
			// animations.
			yield return new WaitForSeconds(3);
			if (PlayerPrefs.GetInt("Level")==1) 
			{
				InstructionPanel.SetActive(true);
			}
			else
			{
				PlayPanel.SetActive (true);
			}

		}

//      Method to Detrack roller coaster Cart
		void DetrackCart()
		{
           // Turning off TrackCart releases the cart from the track; the fail panel is raised by
           // the coroutine below.
           GetComponent<TrackCart>().enabled=false;
           StartCoroutine("WaitOnDetrack");

           
		}
//      Bring Level Fail Panel When cart is Detracked       
		IEnumerator WaitOnDetrack()
		{   
			// Counts scaled time, so the panel never appears if the game is already paused.
			yield return new WaitForSeconds(2);
			LevelFailPanel.SetActive(true);
			// Finds the object named SpeedLimitText rather than using the SpeedExceedsText field,
			// so that object must be active.
			GameObject.Find ("SpeedLimitText").GetComponent<Text>().enabled=true;
			Time.timeScale=0;
			
			
		}

//       Unlock Level When LEvel is Completed
		void UnlockLevels()
		{
			// Level n from 1 to 14 becomes n + 1 with its unlock key set to "T"; at 15 or above,
			// or with no saved level, nothing changes.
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
			


		}


}
}
