/*
 * Runs the bus scene frame by frame and checks what happens on its route, at stop signs, at
 * stations and near obstacles. BuildBus lays out the objects that GameManager and waypoints are
 * given, and attaches those scripts through Script so their fields are set before they wake. Each
 * test then adds one trigger or obstacle, sets the PlayerPrefs values the scripts read, such as
 * speed and menCount, and asserts on positions, preferences and the loaded scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BusTests : EngineTest
{
	/// <summary>
	/// The one signal BuildBus makes; Lit reads its four lights by child index.
	/// </summary>
	GameObject signal;
	Transform[] controls;

	/// <summary>
	/// Adds a cube trigger collider with the given edge length and sets the tag the scripts under
	/// test match on.
	/// </summary>
	static GameObject Trigger (GameObject obj, float size, string tag = "Untagged")
	{
		obj.tag = tag;
		var box = obj.AddComponent<Collider> ();
		(box.size, box.isTrigger) = (new Vector3 (size, size, size), true);
		return obj;
	}

	/// <summary>
	/// Each point becomes a Waypoint child with a 2-unit trigger, in argument order, so child index
	/// follows that order.
	/// </summary>
	static Transform Route (params Vector3[] points)
	{
		var route = Make ("Route").transform;
		foreach (var point in points)
			Trigger (Make ("Waypoint", point.x, point.y, point.z, parent: route), 2);
		return route;
	}

	/// <summary>The bus at the first waypoint of three routes, with the level's GameManager.</summary>
	waypoints BuildBus ()
	{
		Make ("Score", tag: "score").AddComponent<Animation> ();
		var signals = Make ("Signals");
		signal = Make ("Signal", parent: signals.transform);
		for (int i = 0; i < 4; i++) {
			var light = Make ("Light", parent: signal.transform);
			light.AddComponent<Light> ();
			Make ("Glow", parent: light.transform);
		}
		var sprites = Make ("Sprites");
		for (int i = 0; i < 3; i++)
			Make ("Sprite", parent: sprites.transform).AddComponent<Animation> ();
		controls = new[] { Make ("Accelerator").transform, Make ("Brake").transform };
		foreach (var control in controls)
			control.gameObject.SetActive (false);
		Script<GameManager> (Make ("Game Manager"), manager =>
			(manager.signals, manager.UiSprites, manager.controls, manager.Xps) = (signals.transform, sprites.transform, controls, Make ("XP").AddComponent<Text> ()));
		var platform = Make ("Platform");
		for (int i = 0; i < 4; i++)
			Make ("Passenger", parent: platform.transform).SetActive (false);
		var bus = Make ("cab1");
		bus.AddComponent<Collider> ().size = new Vector3 (2, 2, 2);
		bus.AddComponent<Rigidbody> ();
		// next0 runs from the origin to z=10, next starts at (10,0,20) and next1 at (0,0,30), so
		// the bus at the origin already overlaps the first waypoint.
		return Script<waypoints> (bus, route => {
			(route.next0, route.next, route.next1) = (Route (new Vector3 (0, 0, 0), new Vector3 (0, 0, 10)), Route (new Vector3 (10, 0, 20)), Route (new Vector3 (0, 0, 30)));
			(route.signals, route.platformObjects) = (new[] { signal }, new[] { platform });
		});
	}

	bool Lit (int light) => signal.transform.GetChild (light).GetComponent<Light> ().enabled;

	[Fact]
	public void BusFollowsItsWaypointsToTheNextRouteAndAStopSignPays ()
	{
		var bus = BuildBus ();
		Trigger (Make ("Stop Sign", 0, 0, 5), 2, "sign");
		Make ("Sign Board", parent: GameObject.Find ("Stop Sign").transform).AddComponent<Animation> ();
		Frames (1);
		// One frame is enough to move the target to index 1, because the bus starts inside the
		// first waypoint's trigger.
		Assert.Equal (1, bus.waypoint);
		PlayerPrefs.SetFloat ("speed", 10);
		Frames (25);
		// The stop sign sits at z=5, between the first two waypoints, and the bus is expected to
		// be held there.
		Assert.InRange (bus.transform.position.z, 4.9f, 5.1f);
		Frames (35);
		Assert.Equal (0, bus.waypoint);
		// With x>1, z>11 and the index back at 0, the bus has passed z=10 and is heading for the
		// next route's waypoint at (10,0,20).
		Assert.True (bus.transform.position.x > 1 && bus.transform.position.z > 11);
		Assert.Equal (200, PlayerPrefs.GetInt ("TotalEarning"));
		Assert.Equal ("200 XP's", GameManager.instance.Xps.text);
	}

	[Fact]
	public void AnObstacleAheadStopsTheBus ()
	{
		var bus = BuildBus ();
		Make ("Car", 0, 0, 8, "Traffic").AddComponent<Collider> ();
		PlayerPrefs.SetFloat ("speed", 10);
		Frames (20);
		Assert.Equal (0, bus.transform.position.z);
		Assert.Equal (5, bus.GetComponent<Rigidbody> ().drag);
	}

	[Fact]
	public void LeavingAStationWithoutFourPassengersFailsTheLevel ()
	{
		var bus = BuildBus ();
		Trigger (Make ("Station"), 4, "indi");
		Frames (1);
		Assert.Equal (3, PlayerPrefs.GetInt ("cam"));
		// Three passengers is one short of four; moving the bus to z=-50 takes it out of the
		// 4-unit station trigger.
		PlayerPrefs.SetInt ("menCount", 3);
		bus.transform.position = new Vector3 (0, 0, -50);
		Frames (1);
		Assert.Equal (0, PlayerPrefs.GetInt ("menCount"));
		Assert.Equal ("Crash", PlayerPrefs.GetString ("GameOver"));
		Assert.Equal ("Game Over", Engine.loadedScene);
	}

	[Fact]
	public void FourPassengersSwitchTheSignalsAndTheBusLeavesSafely ()
	{
		var bus = BuildBus ();
		Trigger (Make ("Station"), 4, "indi");
		Frames (1);
		Assert.True (Lit (0) && Lit (1) && !Lit (2) && !Lit (3));
		PlayerPrefs.SetInt ("menCount", 4);
		Frames (1);
		Assert.True (!Lit (0) && !Lit (1) && Lit (2) && Lit (3));
		Assert.All (controls, control => Assert.True (control.gameObject.activeSelf));
		bus.transform.position = new Vector3 (0, 0, -50);
		Frames (1);
		Assert.Null (Engine.loadedScene);
		Assert.Equal (0, PlayerPrefs.GetInt ("walk"));
		Assert.Equal (0, PlayerPrefs.GetInt ("menCount"));
		// Child 3 is the fourth passenger, and it is expected to stay visible on the platform
		// after the bus leaves.
		Assert.True (GameObject.Find ("Platform").transform.GetChild (3).gameObject.activeSelf);
	}

	[Fact]
	public void HittingAStopSignAsksForAnAdAndFailsTheLevel ()
	{
		BuildBus ();
		Make ("Stop Sign Post", 0, 0, 0, "stopSign").AddComponent<Collider> ();
		PlayerPrefs.SetInt ("menCount", 2);
		Frames (1);
		Assert.Contains ("interstitial", log.ToString ());
		Assert.Equal (0, PlayerPrefs.GetInt ("menCount"));
		Assert.Equal ("Game Over", Engine.loadedScene);
	}
}
