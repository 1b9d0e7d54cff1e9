// The engine's part for one run of the game: builds each scene in code with the game's own scripts,
// feeds the player's touches and clicks, runs frames, and prints what the scripts did.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	/// <summary>
	/// One clip object serves every sound field set below: the main menu's, the horn's and the
	/// game-over screen's.
	/// </summary>
	static readonly AudioClip clip = new AudioClip ();

	static void Main ()
	{
		// The splash scene is only this object and its loadgame script; Run then gives it at most
		// 400 frames for any scene to be asked for.
		new GameObject ("Splash").AddComponent<loadgame> ();
		Run (400);
		// Two frames let the new menu's scripts run Start before the first click arrives.
		var play = MainMenuScene ();
		Run (2);
		Console.WriteLine ("Click on Play");
		// The click is put in again before each frame because Frame clears all input at its end;
		// it lands at the button's world position.
		Run (10, i => Input.Click (play.transform.position));
		Console.WriteLine ("The player picks level 1");
		// The level number is saved first and the scene name built from it, so this asks for
		// "Level1"; nothing loads until the frame run by Run (1) ends and hands the request over,
		// dropping the menu's objects.
		PlayerPrefs.SetInt ("Level", 1);
		Application.LoadLevel ("Level" + PlayerPrefs.GetInt ("Level"));
		Run (1);
		// Level1 plays up to 3000 frames; whichever scene it ends on, the game-over screen is
		// built next.
		Level1 ();
		var menu = GameOverScene ();
		// No frame of the game-over scene has run yet, so these labels hold only what the GameOver
		// script set, if anything, in Awake or OnEnable.
		Console.WriteLine ($"Game Over ({PlayerPrefs.GetString ("GameOver")}): time {Text ("Time")}, earnings {Text ("Earning")}, total{Text ("Total Earning")}");
		Console.WriteLine ("Click on menu");
		Run (10, i => Input.Click (menu.transform.position));
		MainMenuScene ();
		Run (1);
		Console.WriteLine ("Back at the main menu: the run ends");
	}

	/// <summary>Runs frames until a scene is asked for, which the caller then builds.</summary>
	static void Run (int frames, Action<int> input = null, Action<int> report = null)
	{
		// The test comes before each frame, so a Run asked for zero frames, or begun while a scene
		// is still waiting to be built, runs none.
		for (int i = 0; i < frames && Engine.loadedScene == null; i++) {
			// Input goes in before the frame that reads it, because Frame clears all input at its
			// end; report runs after, so it sees that frame's results, including a scene just
			// asked for.
			input?.Invoke (i);
			Engine.Frame ();
			report?.Invoke (i);
		}
		if (Engine.loadedScene != null)
			Console.WriteLine ($"[{Time.time:F2} s] Scene \"{Engine.loadedScene}\" loads");
		// Cleared so that the next Run is not stopped at once by the scene the caller has just
		// built.
		Engine.loadedScene = null;
	}

	static GameObject Make (string name, float x, float y, Transform parent = null, string tag = "Untagged")
	{
		var obj = new GameObject (name) { tag = tag };
		obj.transform.position = new Vector3 (x, y, 0);
		// The parent is set last and, in this engine, leaves the position as given, so children
		// are placed by world coordinates.
		obj.transform.parent = parent;
		return obj;
	}

	static GameObject Button (string name, float x, float y, string tag = "Untagged")
	{
		var button = Make (name, x, y, null, tag);
		button.AddComponent<Collider> ();
		button.AddComponent<SpriteRenderer> ();
		return button;
	}

	static T Script<T> (GameObject obj, Action<T> setFields) where T : MonoBehaviour, new ()
	{
		// The object is switched off while the script is added so that its Awake and OnEnable wait
		// until setFields has filled its fields; switching it back on sends them, and Start
		// follows on the next frame. The object ends active even if it was inactive before.
		obj.SetActive (false);
		var script = obj.AddComponent<T> ();
		setFields (script);
		obj.SetActive (true);
		return script;
	}

	/// <summary>A camera at z -10, looking along z at the objects it serves.</summary>
	static Camera Cam (string name, float x, float y, string tag = "Untagged")
	{
		var camera = Make (name, x, y, null, tag);
		// With no rotation the camera's forward is +z, so a ray cast from here reaches boxes at z
		// 0, ten units ahead.
		camera.transform.position += new Vector3 (0, 0, -10);
		return camera.AddComponent<Camera> ();
	}

	/// <summary>
	/// Only active objects are found; this throws if none has that name or the one found has no
	/// TextMesh.
	/// </summary>
	static string Text (string name) => GameObject.Find (name).GetComponent<TextMesh> ().text;

	static GameObject MainMenuScene ()
	{
		Cam ("Main Camera", 0, 0, "MainCamera");
		var dialog = Make ("Exit Dialog", 0, -5);
		dialog.AddComponent<Animation> ();
		var loading = Make ("Loading", 0, 0);
		// Inactive from the start, so GameObject.Find cannot see it until it is shown.
		loading.SetActive (false);
		var menu = Make ("Menu", 0, 0);
		menu.AddComponent<AudioSource> ();
		Script<MainMenu> (menu, m => {
			m.adio = clip;
			(m.playButton, m.moreappsButton, m.feedbackButton) = (Button ("Play", 0, 0), Button ("More Apps", 4, 0), Button ("Feedback", 8, 0));
			(m.exitDialog, m.exitDialogYesButton, m.exitDialogNoButton) = (dialog, Button ("Yes", -2, -5), Button ("No", 2, -5));
			(m.loading, m.settings) = (loading, Make ("Settings", 0, 0));
		});
		var hud = Cam ("Promotion Camera", 100, 0);
		// Three buttons tagged "1", set beside the promotion camera at x 100, away from the menu's
		// buttons near x 0.
		foreach (var (name, x) in new[] { ("Extreme Forklift", 105), ("Garbage Truck", 110), ("Snow Truck", 115) })
			Button (name, x, 5, "1");
		Script<imagehandler> (Make ("Promotion", 0, 0), h => h.hud = hud);
		// Finds the first active object named Play, the button made above.
		return GameObject.Find ("Play");
	}

	static void Level1 ()
	{
		Make ("Score", 0, 0, null, "score").AddComponent<Animation> ();
		var signals = Make ("Signals", 0, 0);
		var signal = Make ("Signal", 0, 0, signals.transform);
		// Each of the four lights has a Glow child, all under the one Signal, whose parent is the
		// transform handed to GameManager.
		for (int i = 0; i < 4; i++) {
			var light = Make ("Light " + i, 0, 0, signal.transform);
			light.AddComponent<Light> ();
			Make ("Glow", 0, 0, light.transform);
		}
		var sprites = Make ("UI Sprites", 0, 0);
		for (int i = 0; i < 3; i++)
			Make ("Sprite " + i, 0, 0, sprites.transform).AddComponent<Animation> ();
		var routes = new Transform[3];
		// Waypoint z positions per route: route 0 at 0, 25 and 50, route 1 at 75 and 100, route 2
		// at 125, each trigger one unit deep.
		var stops = new[] { new[] { 0, 25, 50 }, new[] { 75, 100 }, new[] { 125 } };
		for (int r = 0; r < 3; r++) {
			routes[r] = Make ("Route " + r, 0, 0).transform;
			foreach (var z in stops[r])
				Trigger (Make ("Waypoint", 0, 0, routes[r]), z, 1);
		}
		// The stop sign spans z 11.5 to 12.5 and the station, six deep, z 32 to 38, both across
		// the road at x 0.
		var sign = Trigger (Make ("Stop Sign", 0, 0, null, "sign"), 12, 1);
		Make ("Sign Board", 0, 0, sign.transform).AddComponent<Animation> ();
		Trigger (Make ("Station", 0, 0, null, "indi"), 35, 6);
		var platform = Make ("Platform", 3, 0);
		for (int i = 0; i < 4; i++)
			Make ("Passenger", 3, 0, platform.transform);

		var hud = Cam ("HUD Camera", 0, 50);
		// The HUD buttons sit around y 50, far above the road, so the bus never overlaps them;
		// their boxes keep the default size of 1.
		var (race, brake, horn, cam) = (Button ("Accelerator", 6, 50), Button ("Brake", -6, 50), Button ("Horn", 0, 50), Button ("Camera", 3, 54));
		var gear = Button ("Gear", 6, 56, "gear");
		Button ("pause", -6, 56);
		var xps = Make ("XP", 0, 0).AddComponent<Text> ();
		Script<GameManager> (Make ("Game Manager", 0, 0), m => (m.signals, m.UiSprites, m.controls, m.Xps) = (signals.transform, sprites.transform, new[] { race.transform, brake.transform }, xps));

		var bus = Make ("cab1", 0, 0);
		// The bus is the only object here with a Rigidbody, so only its scripts get trigger and
		// collision messages. Its box spans z -2 to 2 at the start, so it already overlaps the
		// waypoint at z 0 on the first frame.
		bus.AddComponent<Collider> ().size = new Vector3 (2, 2, 4);
		bus.AddComponent<Rigidbody> ();
		var engine = bus.AddComponent<AudioSource> ();
		var route = Script<waypoints> (bus, w => {
			(w.next0, w.next, w.next1) = (routes[0], routes[1], routes[2]);
			(w.signals, w.platformObjects) = (new[] { signal }, new[] { platform });
		});
		// These scripts are added to active objects, so their Awake and OnEnable run before Camra
		// and the other fields below are set; only their Start, on the first frame, sees those
		// fields.
		race.AddComponent<touchrace> ().Camra = hud;
		brake.AddComponent<touchbrake> ().Camra = hud;
		horn.AddComponent<AudioSource> ();
		var hornScript = horn.AddComponent<touchHorn> ();
		(hornScript.Camra, hornScript.adio) = (hud, clip);
		cam.AddComponent<touchcamera> ().Camra = hud;
		// All three gear sprites share one spot; the report tells them apart by which one is
		// active.
		var gears = new[] { Make ("Gear D", 6, 60), Make ("Gear N", 6, 60), Make ("Gear R", 6, 60) };
		var pauseDialog = Make ("Pause Dialog", 0, 0);
		pauseDialog.SetActive (false);
		var controls = Make ("Controls", 0, 0).AddComponent<touchButton> ();
		(controls.Camra, controls.mapcam, controls.gearPositions, controls.pauseDialog) = (hud, Cam ("Map Camera", 0, 0), gears, pauseDialog);

		// Undoes the HUD camera's y of 50, since ScreenPointToRay adds the camera's position back:
		// the Accelerator at (6, 50) is touched at (6, 0), giving a ray from (6, 50, -10) along +z
		// that enters its box at z -0.5.
		Vector2 At (GameObject button) => new Vector2 (button.transform.position.x, button.transform.position.y - 50);
		// stations starts at -1 so the first report prints the station count even when it is 0;
		// earning starts at 0, so nothing prints until it changes.
		int earning = 0, stations = -1;
		Run (3000, i => {
			// The accelerator is held as finger 0 for the first 500 frames: Began on frame 0, then
			// Stationary.
			if (i < 500)
				Input.AddTouch (At (race), i == 0 ? TouchPhase.Began : TouchPhase.Stationary);
			// The horn, camera and gear touches use finger 1 and come as a Began and a later Ended
			// with no touch between; the horn is held from frame 100 to frame 110.
			if (i == 100 || i == 110)
				Input.AddTouch (At (horn), i == 100 ? TouchPhase.Began : TouchPhase.Ended, 1);
			if (i == 150 || i == 151)
				Input.AddTouch (At (cam), i == 150 ? TouchPhase.Began : TouchPhase.Ended, 1);
			if (i == 200 || i == 201)
				Input.AddTouch (At (gear), i == 200 ? TouchPhase.Began : TouchPhase.Ended, 1);
		}, i => {
			// On frames 99, 199 and every 100th after, the report samples speed, engine pitch and
			// the bus's place.
			if (i % 100 == 99)
				Console.WriteLine ($"[{Time.time:F2} s] Accelerator {(i < 500 ? "held" : "released")}: speed {PlayerPrefs.GetFloat ("speed"):F2}, engine pitch {engine.pitch:F2}, bus at {bus.transform.position} heading for waypoint {route.waypoint}");
			if (i == 100 || i == 110)
				Console.WriteLine ($"Horn {(i == 100 ? "touched" : "released")}: sound playing {horn.GetComponent<AudioSource> ().isPlaying}, button alpha {horn.GetComponent<SpriteRenderer> ().color.a}");
			if (i == 151)
				Console.WriteLine ($"Camera button: view \"cam\" {PlayerPrefs.GetInt ("cam")}");
			if (i == 201)
				Console.WriteLine ($"Gear toggled: \"gearState\" {PlayerPrefs.GetInt ("gearState")}, sprite {Array.FindIndex (gears, g => g.activeSelf)} shown");
			if (PlayerPrefs.GetInt ("TotalEarning") != earning) {
				earning = PlayerPrefs.GetInt ("TotalEarning");
				Console.WriteLine ($"Stop sign passed: total earnings {earning}, {xps.text}");
			}
			if (PlayerPrefs.GetInt ("gameC") != stations) {
				stations = PlayerPrefs.GetInt ("gameC");
				Console.WriteLine ($"Station entered: view \"cam\" {PlayerPrefs.GetInt ("cam")}, station count {stations}");
			}
			// Run checks for a scene only before its next frame, so this report still runs on the
			// frame that asked for one, and prints once.
			if (Engine.loadedScene != null)
				Console.WriteLine ($"Station left with {PlayerPrefs.GetInt ("menCount")} passengers: view \"cam\" {PlayerPrefs.GetInt ("cam")}, level failed");
		});
	}

	/// <summary>A trigger across the road at z, depth units long.</summary>
	static GameObject Trigger (GameObject obj, float z, float depth)
	{
		// Only z is kept: the trigger is centred at x 0 and y 0 whatever Make was given.
		obj.transform.position = new Vector3 (0, 0, z);
		var box = obj.AddComponent<Collider> ();
		(box.size, box.isTrigger) = (new Vector3 (6, 4, depth), true);
		return obj;
	}

	static GameObject GameOverScene ()
	{
		Cam ("Main Camera", 0, 0, "MainCamera");
		var screen = Make ("Game Over", 0, 0);
		screen.AddComponent<AudioSource> ();
		// Each panel gets an Animation; the labels below get a TextMesh instead.
		GameObject Panel (string name)
		{
			var panel = Make (name, 0, 0);
			panel.AddComponent<Animation> ();
			return panel;
		}
		TextMesh Label (string name) => Make (name, 0, 0).AddComponent<TextMesh> ();
		Script<GameOver> (screen, g => {
			(g.crash, g.timeUp, g.levelComplete, g.dialog) = (Panel ("Crash"), Panel ("Time Up"), Panel ("Level Complete"), Panel ("Rate Dialog"));
			(g.timeTxt, g.earningTxt, g.totalEarningTxt) = (Label ("Time").gameObject, Label ("Earning").gameObject, Label ("Total Earning").gameObject);
			(g.restartButton, g.mainMenuButton, g.nextButton) = (Button ("Restart", -4, 0, "re"), Button ("Menu", 0, 0, "menu"), Button ("Next", 4, 0, "next"));
			(g.dialogYesButton, g.dialogNoButton, g.loading) = (Button ("Rate Yes", -2, -5), Button ("Rate No", 2, -5), Make ("Loading", 0, 0));
			(g.adio, g.gameoverclip, g.levelCompleteClip) = (clip, clip, clip);
		});
		// The main menu's "Menu" object was dropped with its scene, so this finds the button named
		// Menu made above.
		return GameObject.Find ("Menu");
	}
}
