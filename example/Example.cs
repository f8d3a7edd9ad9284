// The host's part for one level: builds the level's objects, as a scene would, then turns typed
// commands into the presses and moves a player makes, playing one frame after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Both the example program and the tests build the level through BuildLevel; Main then drives it
/// with commands read from standard input.
/// </summary>
public class Example
{
	/// <summary>
	/// Adds every object to the engine's shared scene without clearing it and plays no frame, so no
	/// Start has run when it returns; a caller that rebuilds must clear the scene first and then
	/// play a frame.
	/// </summary>
	public static Player_Raycast BuildLevel ()
	{
		GameObject mainCamera = new GameObject ("Main Camera") { tag = "MainCamera" };
		mainCamera.AddComponent<Camera> ();
		mainCamera.AddComponent<AudioSource> ();
		GameObject canvas = new GameObject ("Canvas_Shoot");
		GameObject crosshair = new GameObject ("Crosshair", canvas.transform);
		crosshair.AddComponent<Image> ();
		Text kills = new GameObject ("Kills", canvas.transform).AddComponent<Text> ();
		kills.text = "0";
		GameObject dialog = Inactive (new GameObject ("Objective_Dialog"));
		GameObject panel = new GameObject ("Panel", dialog.transform);
		// Title must be added before Message, because Main reads the objective text as the Panel's
		// child 1.
		new GameObject ("Title", panel.transform);
		new GameObject ("Message", panel.transform).AddComponent<Text> ();
		GameObject controller = new GameObject ("GameController");
		controller.AddComponent<GameController> ().LevelComplete_Dialouge = Inactive (new GameObject ("LevelComplete_Dialog"));
		GameObject manager = new GameObject ("VehicleManager");
		manager.AddComponent<EVP.VehicleManager> ();
		GameObject vehicles = new GameObject ("Vehicles");
		foreach (GameObject vehicle in new[] { Body ("Bus", new Vector3 (0, 0, -8), 2), Body ("Sport Coupe", new Vector3 (-8, 0, -8), 2) }) {
			vehicle.tag = "Vehicle";
			vehicle.transform.parent = vehicles.transform;
			vehicle.AddComponent<Rigidbody> ();
			vehicle.AddComponent<AudioSource> ();
			vehicle.AddComponent<VehicleSound> ();
			// A new child starts at the world origin, not at its parent, so the seat is placed in
			// world space: the Bus seat lands at (1, 0, -8).
			new GameObject ("Seat", vehicle.transform).transform.position = vehicle.transform.position + new Vector3 (1, 0, 0);
		}

		GameObject hunter = Body ("Hunter", new Vector3 (0, 0, 0), 0.5f);
		// The tests expect the aim ray to skip layer 9. Otherwise a ray from the hunter's centre
		// would hit the hunter's own sphere at 0.5, since the engine's Raycast counts the far side
		// of a sphere the ray starts in.
		hunter.layer = 9;
		hunter.AddComponent<Animator> ();
		hunter.AddComponent<Rigidbody> ();
		Player_Raycast player = hunter.AddComponent<Player_Raycast> ();
		// The gun starts at the origin like any new child. This matches the hunter only because
		// the hunter is at the origin, and later moves of the hunter carry the gun along.
		player.raycast_object = new GameObject ("Gun", hunter.transform);
		player.ray_range = 50;
		player.MuzzleFlash = Inactive (new GameObject ("MuzzleFlash", hunter.transform));
		player.MainCAmera = mainCamera;
		player.MainCamra_Edy = Inactive (new GameObject ("Vehicle Camera"));
		player.Canves_Shoot = canvas;
		player.Vehicle_Canves = Inactive (new GameObject ("Vehicle_Canvas"));
		player.Hunter = hunter;
		player.GameController = controller;
		player.Objective_Dialouge = dialog;
		player.CRosshair = crosshair;
		player.control_shift_butten = Inactive (new GameObject ("GetIn_Button"));
		player.total_objective = kills;
		player.objective_Count = new GameObject ("Objective_Count", canvas.transform).AddComponent<Text> ();
		player.Vehicles_All = vehicles;
		player.VehMngr = manager;
		player.FireSound = new AudioClip { name = "fire" };
		player.deathSound = new AudioClip { name = "death" };

		// With yaw 0 facing +z, Enemy1 lies straight ahead at 10, Enemy2 at yaw 45 and Enemy3 at
		// yaw 315.
		foreach (GameObject enemy in new[] { Body ("Enemy1", new Vector3 (0, 0, 10), 0.5f), Body ("Enemy2", new Vector3 (10, 0, 10), 0.5f), Body ("Enemy3", new Vector3 (-10, 0, 10), 0.5f) }) {
			enemy.tag = "enemy";
			enemy.AddComponent<Animator> ();
			enemy.AddComponent<hoMove> ();
			enemy.AddComponent<WalkController> ();
			// The arrow must be the enemy's first child, because the tests check that child 0 is
			// switched off after a kill.
			new GameObject ("Arrow", enemy.transform);
			new GameObject ("MiniMap_Marker", enemy.transform).AddComponent<bl_MiniMapItem> ();
		}
		// This untagged sphere lies on the yaw 90 line (+x), with its surface 9 from the hunter's
		// centre, so aiming there gives a hit that is not an enemy.
		Body ("Wall", new Vector3 (10, 0, 0), 1);
		return player;
	}

	static GameObject Body (string name, Vector3 position, float radius)
	{
		GameObject body = new GameObject (name);
		body.transform.position = position;
		body.AddComponent<SphereCollider> ().radius = radius;
		return body;
	}

	static GameObject Inactive (GameObject g)
	{
		g.SetActive (false);
		return g;
	}

	static string OnOff (GameObject g)
	{
		return g.activeSelf ? "on" : "off";
	}

	static void Main (string[] args)
	{
		// Invariant culture makes float.Parse accept, and ToString print, a dot as the decimal
		// separator whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// A missing or non-numeric first argument leaves Level unset, which GetInt reads as 0; the
		// tests show that level 0 opens no objective dialog.
		if (args.Length > 0 && int.TryParse (args [0], out int level)) {
			PlayerPrefs.SetInt ("Level", level);
		}
		// This is set before the first frame, because GameController's Start runs in that frame
		// and loads the ad networks, which the tests show happens only on Android.
		Application.platform = args.Contains ("android") ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		Player_Raycast player = BuildLevel ();
		// One frame runs every Start, so the objective dialog is settled before it is printed.
		Engine.Play (Engine.step);
		Transform dialog = player.Objective_Dialouge.transform;
		Console.WriteLine ("objective: " + (dialog.gameObject.activeSelf ? dialog.GetChild (0).GetChild (1).GetComponent<Text> ().text : "none"));
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			// A missing argument reads as 0. A word that is not a number makes float.Parse throw
			// FormatException, which nothing here catches.
			float Arg (int i) => i < words.Length ? float.Parse (words [i]) : 0f;
			Transform vehicle = player.transform.parent;
			switch (words.FirstOrDefault ()) {
			case "wait":
				Engine.Play (Arg (1));
				break;
			case "turn":
				// Sets an absolute yaw rather than turning by the amount, so turn 45 faces Enemy2
				// whatever the previous heading was.
				player.transform.eulerAngles = new Vector3 (0, Arg (1), 0);
				break;
			case "walk":
				player.transform.position = new Vector3 (Arg (1), 0, Arg (2));
				break;
			case "shoot":
				player.ShootBtn ();
				break;
			case "hold":
			case "release":
				player.every_time_shooting (words [0] == "hold");
				break;
			case "enter":
				player.Car_Character ();
				break;
			case "leave":
				player.Leave_Vehicle ();
				break;
			case "up":
				player.Leave_Vehicle_Pointer_Up ();
				break;
			case "drive":
				if (vehicle) {
					vehicle.GetComponent<Rigidbody> ().velocity = vehicle.TransformDirection (Vector3.forward) * Arg (1);
				}
				break;
			default:
				Console.WriteLine ("commands: wait S, turn DEG, walk X Z, shoot, hold, release, enter, leave, up, drive SPEED");
				// Skips the frame and the status line, so an unknown command costs no game time.
				continue;
			}
			// Every command is followed by one 0.02 s frame, so wait 1 advances 1.02 s in all.
			Engine.Play (Engine.step);
			vehicle = player.transform.parent;
			string bools = string.Join (",", new[] { "Shoot", "Idle", "Roll_Jump" }.Where (b => player.GetComponent<Animator> ().GetBool (b)));
			Console.WriteLine ("t=" + Engine.time.ToString ("0.00") + " crosshair=" + (player.CRosshair.GetComponent<Image> ().color.Equals (Color.red) ? "red" : "white")
				+ " kills=" + player.total_objective.text + player.objective_Count.text + " flash=" + OnOff (player.MuzzleFlash)
				+ " animator=" + (bools == "" ? "-" : bools) + " button=" + OnOff (player.control_shift_butten)
				+ " vehicle=" + (vehicle ? vehicle.name + "#" + Player_Raycast.Vehicleno : "-") + " pitch=" + (vehicle ? vehicle.GetComponent<AudioSource> ().pitch.ToString () : "-")
				+ " complete=" + OnOff (player.GameController.GetComponent<GameController> ().LevelComplete_Dialouge));
		}
	}
}
