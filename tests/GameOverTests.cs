/*
 * Checks the end-of-level screen: the chosen panel, level unlocking, the labels, the ad counter
 * and the rate dialog. BuildGameOver writes the reason and levels into PlayerPrefs before
 * attaching GameOver through Script, so the script reads them and sees every field set when it
 * wakes.
 */
using UnityEngine;
using Xunit;

public class GameOverTests : EngineTest
{
	/// <summary>
	/// Buttons carry the tags re, menu and next, and the panels get an Animation so the tests can
	/// check which one plays.
	/// </summary>
	static GameOver BuildGameOver (string reason, int level, int unlockedLevel)
	{
		PlayerPrefs.SetString ("GameOver", reason);
		PlayerPrefs.SetInt ("Level", level);
		PlayerPrefs.SetInt ("UnlockedLevel", unlockedLevel);
		Cam ("MainCamera");
		var obj = Make ("Game Over");
		obj.AddComponent<AudioSource> ();
		GameObject Panel (string name)
		{
			var panel = Make (name);
			panel.AddComponent<Animation> ();
			return panel;
		}
		GameObject Label (string name) => Make (name).AddComponent<TextMesh> ().gameObject;
		return Script<GameOver> (obj, screen => {
			(screen.crash, screen.timeUp, screen.levelComplete, screen.dialog) = (Panel ("Crash"), Panel ("Time Up"), Panel ("Level Complete"), Panel ("Rate Dialog"));
			(screen.timeTxt, screen.earningTxt, screen.totalEarningTxt) = (Label ("Time"), Label ("Earning"), Label ("Total Earning"));
			(screen.restartButton, screen.mainMenuButton, screen.nextButton) = (Button ("Restart", -4, 0, "re"), Button ("Menu", 0, 0, "menu"), Button ("Next", 4, 0, "next"));
			(screen.dialogYesButton, screen.dialogNoButton, screen.loading) = (Button ("Yes", -2, -5), Button ("No", 2, -5), Make ("Loading"));
		});
	}

	static string Text (GameObject label) => label.GetComponent<TextMesh> ().text;

	[Fact]
	public void CompletedLevelUnlocksTheNextShowsTimeAndEarningsAndNextLoadsIt ()
	{
		PlayerPrefs.SetInt ("Timeee", 42);
		PlayerPrefs.SetInt ("TotalEarning", 600);
		PlayerPrefs.SetInt ("Earning", 150);
		var screen = BuildGameOver ("LevelComplete", 3, 3);
		Assert.Equal (4, PlayerPrefs.GetInt ("UnlockedLevel"));
		Assert.True (screen.levelComplete.GetComponent<Animation> ().isPlaying);
		Assert.Equal ("42sec", Text (screen.timeTxt));
		Assert.Equal ("150", Text (screen.earningTxt));
		// The total shown is 600 + 150 = 750, so the earning is added to the stored total.
		Assert.Equal (" $ 750", Text (screen.totalEarningTxt));
		Click (screen.nextButton);
		Assert.Equal (4, PlayerPrefs.GetInt ("Level"));
		Assert.Equal ("Level4", Engine.loadedScene);
	}

	[Fact]
	public void ReplayedLevelUnlocksNothingAndTheThirdCompletionResetsTheAdCounter ()
	{
		// A counter of 2 rising to 3 on this completion is expected to reset to 0.
		PlayerPrefs.SetInt ("CBGO", 2);
		BuildGameOver ("LevelComplete", 3, 5);
		Assert.Equal (5, PlayerPrefs.GetInt ("UnlockedLevel"));
		Assert.Equal (0, PlayerPrefs.GetInt ("CBGO"));
	}

	[Fact]
	public void NextOnTheLastLevelDoesNothing ()
	{
		// 20 is treated as the last level, so Next leaves Level at 20 and loads no scene.
		var screen = BuildGameOver ("LevelComplete", 20, 20);
		Assert.True (screen.levelComplete.activeSelf);
		Click (screen.nextButton);
		Assert.Equal (20, PlayerPrefs.GetInt ("Level"));
		Assert.Null (Engine.loadedScene);
	}

	[Fact]
	public void RateYesOpensTheStoreAndTheDialogDoesNotShowAgain ()
	{
		var screen = BuildGameOver ("LevelComplete", 1, 1);
		Assert.True (screen.dialog.GetComponent<Animation> ().isPlaying);
		Click (screen.dialogYesButton);
		Assert.Equal (1, PlayerPrefs.GetInt ("RateUs"));
		Assert.Equal ("market://details?id=com.example.speedtrainsimulator3d", Application.openedURL);
		// Only the scene is cleared here, not PlayerPrefs, so the RateUs flag set by Yes carries
		// into the second screen and its dialog stays still.
		Engine.Clear ();
		Assert.False (BuildGameOver ("LevelComplete", 2, 2).dialog.GetComponent<Animation> ().isPlaying);
	}
}
