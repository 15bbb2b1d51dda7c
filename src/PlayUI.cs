using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// The level screen: counts the level's time down and takes the next-level button back to the
/// menu, which then opens the level list.
/// </summary>
public class PlayUI : MonoBehaviour
{
	// Read and cleared by MainMenu.Awake.
	public static bool IsNextLevelButtonClicked;
	// The seconds left, the same text that GamePlay.time shows.
	public Text TimeText;

	void Start()
	{
		StartCoroutine ("TimeLeft");
	}

	// Stopped by name when the level ends, so the time left stays on the screen.
	IEnumerator TimeLeft()
	{
		int seconds = int.Parse (TimeText.text);
		while (seconds > 0)
		{
			yield return new WaitForSeconds (1);
			seconds--;
			TimeText.text = seconds.ToString ();
		}
	}

	public void OnNextLevelClick()
	{
		IsNextLevelButtonClicked = true;
		Application.LoadLevel ("MainScene");
	}
}
