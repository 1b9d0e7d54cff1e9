/*
 * Checks the touch controls, meaning gear, pause, horn, brake, camera and accelerator, by feeding
 * touches at each button's x and y through the hud camera. Most tests read the results back from
 * PlayerPrefs keys such as index, gearState, cam and speed, or from the engine AudioSource on the
 * object named cab1.
 */
using System;
using UnityEngine;
using Xunit;

public class ControlTests : EngineTest
{
	readonly Camera hud;

	/// <summary>
	/// This runs after EngineTest's constructor has cleared the scene, so the camera survives into
	/// each test.
	/// </summary>
	public ControlTests () => hud = Cam ();

	[Fact]
	public void GearStepsThroughItsThreePositionsAndPauseShowsTheDialog ()
	{
		var gear = Button ("Gear", 5, 0, "gear");
		var pause = Button ("pause", -5, 0);
		var gears = new[] { Make ("Gear 0"), Make ("Gear 1"), Make ("Gear 2") };
		var controls = Make ("Controls").AddComponent<touchButton> ();
		(controls.Camra, controls.mapcam, controls.gearPositions, controls.pauseDialog) = (hud, Make ("Map Camera").AddComponent<Camera> (), gears, Make ("Pause Dialog"));
		controls.pauseDialog.SetActive (false);
		// Each press steps the gear one place and wraps after 2, and exactly the matching Gear
		// object is expected to be active.
		foreach (var expected in new[] { 1, 2, 0 }) {
			Press (gear);
			Assert.Equal (expected, PlayerPrefs.GetInt ("index"));
			Assert.Equal (expected, PlayerPrefs.GetInt ("gearState"));
			Assert.Equal (new[] { expected == 0, expected == 1, expected == 2 }, Array.ConvertAll (gears, g => g.activeSelf));
		}
		Press (pause);
		Assert.True (controls.pauseDialog.activeSelf);
	}

	[Fact]
	public void HornDimsAndSoundsWhileTouched ()
	{
		var horn = Button ("Horn", 0, 0);
		var sound = horn.AddComponent<AudioSource> ();
		var script = horn.AddComponent<touchHorn> ();
		(script.Camra, script.adio) = (hud, new AudioClip ());
		Frames (1, () => Touch (horn, TouchPhase.Began));
		Assert.Equal (0.3f, horn.GetComponent<SpriteRenderer> ().color.a);
		Assert.True (sound.isPlaying);
		Assert.Same (script.adio, sound.oneShot);
		Frames (1, () => Touch (horn, TouchPhase.Ended));
		Assert.Equal (1, horn.GetComponent<SpriteRenderer> ().color.a);
		Assert.False (sound.isPlaying);
	}

	[Fact]
	public void HornStopsOnlyWhenItsOwnFingerLifts ()
	{
		var horn = Button ("Horn", 0, 0);
		var other = Button ("Accelerator", 5, 0);
		var sound = horn.AddComponent<AudioSource> ();
		var script = horn.AddComponent<touchHorn> ();
		(script.Camra, script.adio) = (hud, new AudioClip ());
		// Finger 0 is on another button and finger 1 is on the horn; only finger 1 lifting should
		// stop the sound, whatever finger 0 does.
		Frames (1, () => Touch (other, TouchPhase.Began, 0));
		Frames (1, () => { Touch (other, TouchPhase.Stationary, 0); Touch (horn, TouchPhase.Began, 1); });
		Frames (1, () => { Touch (other, TouchPhase.Ended, 0); Touch (horn, TouchPhase.Stationary, 1); });
		Assert.True (sound.isPlaying);
		Frames (1, () => { Touch (other, TouchPhase.Began, 0); Touch (horn, TouchPhase.Stationary, 1); });
		Frames (1, () => { Touch (other, TouchPhase.Stationary, 0); Touch (horn, TouchPhase.Ended, 1); });
		Assert.False (sound.isPlaying);
		Assert.Equal (1, horn.GetComponent<SpriteRenderer> ().color.a);
	}

	[Fact]
	public void BrakeHeldLowersSpeedToRestAndPitchToIdle ()
	{
		var engine = Make ("cab1").AddComponent<AudioSource> ();
		var brake = Button ("Brake", 0, 0);
		brake.AddComponent<touchbrake> ().Camra = hud;
		Frames (1);
		engine.pitch = 0.5f;
		PlayerPrefs.SetFloat ("speed", 1);
		// The pitch starts at 0.5 and should settle near 0.2 while speed reaches exactly 0 after
		// 40 held frames.
		Frames (40, () => Touch (brake, TouchPhase.Stationary));
		Assert.Equal (0, PlayerPrefs.GetFloat ("speed"));
		Assert.InRange (engine.pitch, 0.189f, 0.2001f);
	}

	[Fact]
	public void CameraButtonStepsTheViewsButLeavesTheBusView ()
	{
		var button = Button ("Camera", 0, 0);
		button.AddComponent<touchcamera> ().Camra = hud;
		// Six presses cycle cam through 1 to 5 and back to 0.
		foreach (var expected in new[] { 1, 2, 3, 4, 5, 0 }) {
			Press (button);
			Assert.Equal (expected, PlayerPrefs.GetInt ("cam"));
		}
		// A value outside that cycle, such as 8, is left untouched by a press.
		PlayerPrefs.SetInt ("cam", 8);
		Press (button);
		Assert.Equal (8, PlayerPrefs.GetInt ("cam"));
	}

	[Fact]
	public void ReleasingAnotherFingerAfterACameraTapLeavesTheView ()
	{
		var button = Button ("Camera", 0, 0);
		var other = Button ("Accelerator", 5, 0);
		button.AddComponent<touchcamera> ().Camra = hud;
		Frames (1, () => Touch (other, TouchPhase.Began, 0));
		Frames (1, () => { Touch (other, TouchPhase.Stationary, 0); Touch (button, TouchPhase.Began, 1); });
		// The camera tap ends here, and the later release of finger 0 must not count as a second
		// press, so cam stays at 1.
		Frames (1, () => { Touch (other, TouchPhase.Stationary, 0); Touch (button, TouchPhase.Ended, 1); });
		Frames (1, () => Touch (other, TouchPhase.Ended, 0));
		Assert.Equal (1, PlayerPrefs.GetInt ("cam"));
	}

	[Fact]
	public void AcceleratorHeldRaisesSpeedAndPitchAndAStallEndsInACrash ()
	{
		var engine = Make ("cab1").AddComponent<AudioSource> ();
		engine.pitch = 0.2f;
		var race = Button ("Accelerator", 0, 0);
		race.AddComponent<touchrace> ().Camra = hud;
		// With walk at 1, holding for 100 frames should bring speed to about 1 and pitch from 0.2
		// to about 0.3 without ending the level.
		PlayerPrefs.SetInt ("walk", 1);
		Frames (100, () => Touch (race, TouchPhase.Stationary));
		Assert.InRange (PlayerPrefs.GetFloat ("speed"), 0.99f, 1.01f);
		Assert.InRange (engine.pitch, 0.299f, 0.301f);
		Assert.Null (Engine.loadedScene);
		// Walk 0 with speed 0 is the stall case, and one frame later it should load the crash
		// screen.
		PlayerPrefs.SetInt ("walk", 0);
		PlayerPrefs.SetFloat ("speed", 0);
		Frames (1);
		Assert.Equal ("Crash", PlayerPrefs.GetString ("GameOver"));
		Assert.Equal ("Game Over", Engine.loadedScene);
	}
}
