using UnityEngine;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

// Each test starts with no saved data, at time scale 1, and drives the scenes as the example does.
public abstract class SceneTest
{
	protected SceneTest ()
	{
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		PlayUI.IsNextLevelButtonClicked = false;
	}

	protected static void Run (params string[] lines)
	{
		foreach (string line in lines)
			Host.Do (line);
	}

	protected static GameObject Find (string name)
	{
		return GameObject.Find (name);
	}
}
