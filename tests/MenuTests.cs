/*
 * Checks the splash loader, both main menus, sharing and the promotion banner. Menus are built
 * from plain objects and buttons, then driven by clicks, re-enables or direct calls to public
 * methods. The tests assert on opened URLs, loaded scene names, PlayerPrefs and captured log
 * output, for example the word interstitial when an ad is requested.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
	/// <summary>
	/// Both the rate link and the shared text are expected to be exactly this link.
	/// </summary>
	const string StoreLink = "https://play.google.com/store/apps/details?id=com.example.trainrush";

	[Fact]
	public void SplashMutesClearsAdCountersAndLoadsTheMenuAfterFourSeconds ()
	{
		var counters = new[] { "AdColShowed", "CB2ndTime", "CBGO", "ACGO" };
		PlayerPrefs.SetInt ("volume", 1);
		foreach (var key in counters)
			PlayerPrefs.SetInt (key, 5);
		Make ("Splash").AddComponent<loadgame> ();
		// After 200 frames the splash has muted audio and zeroed the counters but not left; by
		// frame 210 the menu must be loaded.
		Frames (200);
		Assert.Equal (0, AudioListener.volume);
		Assert.All (counters, key => Assert.Equal (0, PlayerPrefs.GetInt (key)));
		Assert.Null (Engine.loadedScene);
		Frames (10);
		Assert.Equal ("Main Menu", Engine.loadedScene);
	}

	static MainMenu BuildMainMenu ()
	{
		Cam ("MainCamera");
		var obj = Make ("Menu");
		obj.AddComponent<AudioSource> ();
		var menu = obj.AddComponent<MainMenu> ();
		(menu.playButton, menu.moreappsButton, menu.feedbackButton) = (Button ("Play", 0, 0), Button ("More Apps", 3, 0), Button ("Feedback", 6, 0));
		(menu.exitDialog, menu.exitDialogYesButton, menu.exitDialogNoButton) = (Make ("Exit Dialog", 0, -5), Button ("Yes", -3, -5), Button ("No", 3, -5));
		(menu.loading, menu.settings) = (Make ("Loading"), Make ("Settings"));
		// Loading starts hidden so the Play test can see it turn on.
		menu.loading.SetActive (false);
		return menu;
	}

	[Fact]
	public void MainMenuNoSlidesTheExitDialogAwayAndPlayLoadsLevelSelection ()
	{
		var menu = BuildMainMenu ();
		Click (menu.exitDialogNoButton);
		// After 60 frames the slide has finished, leaving the dialog at y=-20.
		Frames (60);
		Assert.Equal (-20, menu.exitDialog.transform.position.y);
		Click (menu.playButton);
		Assert.True (menu.loading.activeSelf);
		Assert.Equal (0, menu.playButton.GetComponent<SpriteRenderer> ().color.a);
		Assert.Equal ("Level Selection", Engine.loadedScene);
	}

	[Fact]
	public void FeedbackMailOpensAMailLink ()
	{
		BuildMainMenu ().SendFeedbackMail ();
		Assert.Equal ("mailto:YOUR_EMAIL?subject=Feedback", Application.openedURL);
	}

	/// <summary>
	/// Script sets the fields before the first enable, and that activation counts as the menu's
	/// first enable.
	/// </summary>
	static MainMenuNew BuildMainMenuNew () => Script<MainMenuNew> (Make ("Menu"), menu => {
		menu.gameObject.AddComponent<AudioSource> ();
		(menu.Loading, menu.exitdialoge, menu.RateUsDialog) = (Make ("Loading"), Make ("Exit Dialog"), Make ("Rate Dialog"));
		(menu.loadingbar, menu.loadintext) = (Make ("Bar").AddComponent<Slider> (), Make ("Percent").AddComponent<Text> ());
		menu.Loading.SetActive (false);
		menu.RateUsDialog.SetActive (false);
	});

	[Fact]
	public void UiMenuShowsTheRateDialogOnTheThirdEnableAndPlayFillsTheLoadingBar ()
	{
		var menu = BuildMainMenuNew ();
		// With the activation in Script, this is the second enable and the next is the third, the
		// one expected to show the dialog.
		Reenable (menu.gameObject);
		Assert.False (menu.RateUsDialog.activeSelf);
		Reenable (menu.gameObject);
		Assert.True (menu.RateUsDialog.activeSelf);
		menu.Play ();
		Assert.Contains ("interstitial", log.ToString ());
		Assert.True (menu.Loading.activeSelf);
		Frames (10);
		Assert.Equal ("Level Selection", Engine.loadedScene);
		Assert.True (menu.loadingbar.value > 0);
		// The percent label is the bar value rounded to a whole number, for example 37.6 shows as
		// 38%.
		Assert.Equal (Mathf.RoundToInt (menu.loadingbar.value) + "%", menu.loadintext.text);
	}

	[Fact]
	public void UiMenuNeverShowsTheRateDialogOnceRated ()
	{
		var menu = BuildMainMenuNew ();
		menu.RateUsLink ();
		Assert.Equal (StoreLink, Application.openedURL);
		for (int i = 0; i < 3; i++) {
			Reenable (menu.gameObject);
			Assert.False (menu.RateUsDialog.activeSelf);
		}
	}

	[Fact]
	public void AndroidShareReachesTheDeviceAsAChooserOverASendIntent ()
	{
		Make ("Share").AddComponent<ShareAndRate> ().OnAndroidTextSharingClick ();
		Frames (1);
		// The test reads back what was passed through the values dictionaries, which are keyed by
		// call or extra name.
		var chooser = (AndroidJavaObject)AndroidJavaClass.currentActivity.values["startActivity"];
		Assert.Equal ("Share Via", chooser.values["title"]);
		var intent = (AndroidJavaObject)chooser.values["createChooser"];
		Assert.Equal ("ACTION_SEND", intent.values["setAction"]);
		Assert.Equal ("text/plain", intent.values["setType"]);
		Assert.Equal ("Train Rush Simulator 2018", intent.values["EXTRA_SUBJECT"]);
		Assert.Equal (StoreLink, intent.values["EXTRA_TEXT"]);
	}

	[Fact]
	public void IosShareOpensAMailLinkWithTheSubjectAndBodyEscaped ()
	{
		Make ("Share").AddComponent<ShareAndRate> ().OniOSTextSharingClick ();
		// Spaces become %20, and the colon, slashes, question mark and equals sign of the body
		// link are percent-escaped.
		Assert.Equal ("mailto:?subject=Train%20Rush%20Simulator%202018&body=https%3A%2F%2Fplay.google.com%2Fstore%2Fapps%2Fdetails%3Fid%3Dcom.example.trainrush", Application.openedURL);
	}

	[Fact]
	public void PromotionKeepsOneImageAndAClickOnItOpensItsStorePage ()
	{
		var hud = Cam ();
		var images = new[] { Button ("Extreme Forklift", 5, 0, "1"), Button ("Garbage Truck", 10, 0, "1"), Button ("Snow Truck", 15, 0, "1") };
		Make ("Promotion").AddComponent<imagehandler> ().hud = hud;
		Frames (1);
		// Exactly one of the three images tagged 1 remains active after the first frame.
		var shown = Assert.Single (images, image => image.activeSelf);
		Click (shown);
		var pages = new Dictionary<string, string> { ["Extreme Forklift"] = "forklift-game", ["Garbage Truck"] = "garbage-truck-game", ["Snow Truck"] = "snow-truck-game" };
		Assert.Equal ("https://store.example/app/" + pages[shown.name], Application.openedURL);
		// Clicking the image opens its store page and removes the Promotion object.
		Assert.Null (GameObject.Find ("Promotion"));
	}
}
