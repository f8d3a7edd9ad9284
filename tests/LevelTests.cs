// The scripts and the engine stand-in keep static state: the tests stay in this one class, which xunit runs in turn.
using System.Linq;
using StartApp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Clears the engine first because BuildLevel appends to the shared scene and Find returns the
	/// earliest match. Level is set before the build, and one frame is played so every Start has
	/// run.
	/// </summary>
	static Player_Raycast Level (int level)
	{
		Engine.Clear ();
		PlayerPrefs.SetInt ("Level", level);
		Player_Raycast player = Example.BuildLevel ();
		Engine.Play (Engine.step);
		return player;
	}

	static void Turn (Player_Raycast player, float degrees)
	{
		player.transform.eulerAngles = new Vector3 (0, degrees, 0);
		Engine.Play (Engine.step);
	}

	[Fact]
	public void Objective ()
	{
		// The count is preset to 5 to show that starting a level resets the static kill count to
		// 0.
		Player_Raycast.Total_enemy_Killed = 5;
		Player_Raycast player = Level (3);
		Assert.Equal ("/3", player.objective_Count.text);
		Assert.True (player.Objective_Dialouge.activeSelf);
		Assert.Equal ("Kill 3 Enemies To Complete Mission", player.Objective_Dialouge.transform.GetChild (0).GetChild (1).GetComponent<Text> ().text);
		Assert.Equal (0, Player_Raycast.Total_enemy_Killed);
	}

	[Fact]
	public void NoLevelShowsNoObjective ()
	{
		Player_Raycast player = Level (0);
		Assert.False (player.Objective_Dialouge.activeSelf);
		Assert.Equal ("", player.objective_Count.text);
	}

	[Fact]
	public void AimTurnsCrosshairRedOnEnemyWhiteElsewhere ()
	{
		// At yaw 0 the ray meets Enemy1's surface 9.5 ahead, which gives red. At yaw 90 it meets
		// the untagged Wall 9 ahead, which turns the crosshair white.
		Player_Raycast player = Level (1);
		Assert.Equal (Color.red, player.CRosshair.GetComponent<Image> ().color);
		Turn (player, 90);
		Assert.Equal (Color.white, player.CRosshair.GetComponent<Image> ().color);
	}

	[Fact]
	public void CrosshairKeepsColourOnMissAndIgnoresLayer9 ()
	{
		Player_Raycast player = Level (1);
		// At yaw 270 the ray along -x passes clear of every sphere, and a miss leaves the red from
		// the frame before.
		Turn (player, 270);
		Assert.Equal (Color.red, player.CRosshair.GetComponent<Image> ().color);
		// The level is rebuilt without Level so Enemy1 can be moved to layer 9 before the first
		// frame. Level stays 1 in PlayerPrefs, and nothing else lies along +z, so the crosshair
		// keeps its starting white.
		Engine.Clear ();
		player = Example.BuildLevel ();
		GameObject.Find ("Enemy1").layer = 9;
		Engine.Play (Engine.step);
		Assert.Equal (Color.white, player.CRosshair.GetComponent<Image> ().color);
	}

	[Fact]
	public void ShootKillsEnemyAfterHalfASecond ()
	{
		Player_Raycast player = Level (1);
		GameObject enemy = GameObject.Find ("Enemy1");
		player.ShootBtn ();
		// 0.48 s is 24 frames, and nothing may happen yet; the 25th frame, 0.5 s after the press,
		// must show the kill.
		Engine.Play (0.48f);
		Assert.False (player.MuzzleFlash.activeSelf);
		Assert.Equal ("0", player.total_objective.text);
		Engine.Play (Engine.step);
		Assert.True (player.MuzzleFlash.activeSelf);
		Assert.True (enemy.GetComponent<Animator> ().GetBool ("Death"));
		Assert.True (enemy.GetComponent<hoMove> ().paused);
		Assert.False (enemy.GetComponent<WalkController> ().enabled);
		Assert.False (enemy.transform.GetComponentInChildren<bl_MiniMapItem> ().enabled);
		Assert.False (enemy.transform.GetChild (0).gameObject.activeSelf);
		Assert.Equal ("1", player.total_objective.text);
		// Both clips play on the main camera's AudioSource, fire before death.
		Assert.Equal (new[] { "fire", "death" }, player.MainCAmera.GetComponent<AudioSource> ().played.Select (clip => clip.name));
		Assert.Equal ("Untagged", enemy.tag);
		Engine.Play (0.2f);
		Assert.False (player.MuzzleFlash.activeSelf);
		Assert.False (player.GetComponent<Animator> ().GetBool ("Shoot"));
		Assert.True (player.GetComponent<Animator> ().GetBool ("Idle"));
		Engine.Play (6f);
		Assert.False (enemy);
	}

	[Fact]
	public void SecondShotWithinHalfASecondFlashesWithoutFireSound ()
	{
		Player_Raycast player = Level (1);
		// Yaw 270 misses, so no kill interferes. The first press's flash lands 0.5 s in; the
		// second press came 0.3 s later, so its flash is due 0.8 s in, with the flash off in
		// between at 0.7 s.
		Turn (player, 270);
		player.ShootBtn ();
		Engine.Play (0.3f);
		player.ShootBtn ();
		Engine.Play (0.2f);
		Assert.True (player.MuzzleFlash.activeSelf);
		Engine.Play (0.2f);
		Assert.False (player.MuzzleFlash.activeSelf);
		Engine.Play (0.1f);
		Assert.True (player.MuzzleFlash.activeSelf);
		Assert.Single (player.MainCAmera.GetComponent<AudioSource> ().played);
	}

	[Fact]
	public void HoldFireFollowsButton ()
	{
		Player_Raycast player = Level (1);
		player.every_time_shooting (true);
		Assert.True (player.GetComponent<Animator> ().GetBool ("Shoot"));
		player.every_time_shooting (false);
		Assert.False (player.GetComponent<Animator> ().GetBool ("Shoot"));
	}

	[Fact]
	public void LevelCompletesAtObjective ()
	{
		// Level 2 needs two kills: Enemy1 straight ahead, then Enemy2 after a turn to 45, about
		// 13.6 to its surface and inside ray_range 50.
		Player_Raycast player = Level (2);
		GameObject complete = player.GameController.GetComponent<GameController> ().LevelComplete_Dialouge;
		player.ShootBtn ();
		Engine.Play (0.5f);
		Assert.False (complete.activeSelf);
		Turn (player, 45);
		player.ShootBtn ();
		Engine.Play (0.5f);
		Assert.True (complete.activeSelf);
	}

	[Fact]
	public void GetInButtonFollowsWhatPlayerTouches ()
	{
		Player_Raycast player = Level (1);
		// At (0, 0, -6) the player's 0.5 sphere overlaps the Bus (radius 2, centres 2 apart). At
		// (9, 0, 0) it touches only the Wall, and the button goes off.
		player.transform.position = new Vector3 (0, 0, -6);
		Engine.Play (Engine.step);
		Assert.True (player.control_shift_butten.activeSelf);
		player.transform.position = new Vector3 (9, 0, 0);
		Engine.Play (Engine.step);
		Assert.False (player.control_shift_butten.activeSelf);
	}

	[Fact]
	public void GetInTheBus ()
	{
		Player_Raycast player = Level (1);
		EVP.VehicleManager manager = player.VehMngr.GetComponent<EVP.VehicleManager> ();
		// The manager is disabled first so the test can see Car_Character switch it on. The Bus is
		// expected as vehicle 1, and the player is moved onto the Bus seat.
		manager.enabled = false;
		player.transform.position = new Vector3 (0, 0, -6);
		Engine.Play (Engine.step);
		player.Car_Character ();
		Assert.Equal (1, manager.drivenVehicle);
		Assert.True (manager.enabled);
		Assert.False (player.MainCAmera.activeSelf || player.Canves_Shoot.activeSelf || player.gameObject.activeSelf);
		Assert.True (player.MainCamra_Edy.activeSelf && player.Vehicle_Canves.activeSelf);
		Assert.Equal ("Bus", player.transform.parent.name);
		Assert.Equal (new Vector3 (1, 0, -8), player.transform.position);
	}

	[Fact]
	public void UnknownVehicleChangesNothing ()
	{
		Player_Raycast player = Level (1);
		// A name that matches no vehicle leaves the cameras, the canvases and the player as they
		// were.
		player.Control_shift ("Truck");
		Assert.True (player.MainCAmera.activeSelf && player.Canves_Shoot.activeSelf && player.gameObject.activeSelf);
		Assert.False (player.MainCamra_Edy.activeSelf || player.Vehicle_Canves.activeSelf);
	}

	[Fact]
	public void GetOutOfTheVehicle ()
	{
		Player_Raycast player = Level (1);
		// The vehicle is entered by name without touching it, and the vehicle canvas stays on
		// after Leave_Vehicle until the pointer is released.
		player.Control_shift ("Sport Coupe");
		player.Leave_Vehicle ();
		Assert.True (player.MainCAmera.activeSelf && player.Canves_Shoot.activeSelf && player.gameObject.activeSelf);
		Assert.False (player.MainCamra_Edy.activeSelf);
		Assert.Null (player.transform.parent);
		Assert.True (player.GetComponent<Animator> ().GetBool ("Roll_Jump"));
		Assert.False (player.VehMngr.GetComponent<EVP.VehicleManager> ().enabled);
		Assert.True (player.Vehicle_Canves.activeSelf);
		player.Leave_Vehicle_Pointer_Up ();
		Assert.False (player.Vehicle_Canves.activeSelf);
		Assert.False (player.GetComponent<Animator> ().GetBool ("Roll_Jump"));
	}

	[Fact]
	public void EnginePitchFollowsSpeed ()
	{
		Level (1);
		GameObject bus = GameObject.Find ("Bus");
		bus.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 4);
		Engine.Play (Engine.step);
		Assert.Equal (0.75f, bus.GetComponent<AudioSource> ().pitch);
		bus.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 16);
		Engine.Play (Engine.step);
		Assert.Equal (1.5f, bus.GetComponent<AudioSource> ().pitch);
	}

	[Fact]
	public void EnemyStartsWalking ()
	{
		Level (1);
		Animator animator = GameObject.Find ("Enemy2").GetComponent<Animator> ();
		Assert.Equal (0.2f, animator.GetFloat ("Speed"));
		Assert.True (animator.GetBool ("Grounded"));
		Assert.False (animator.GetBool ("Aim"));
	}

	[Fact]
	public void AdsLoadOnAndroidOnly ()
	{
		// calls and platform are static, so both are reset around each build. The platform is set
		// before Level because the ads load in the first frame's Start, and it ends on
		// LinuxPlayer, the default.
		StartAppWrapper.calls.Clear ();
		Application.platform = RuntimePlatform.Android;
		Level (1);
		Assert.Equal (new[] { "init", "loadAd" }, StartAppWrapper.calls);
		StartAppWrapper.calls.Clear ();
		Application.platform = RuntimePlatform.LinuxPlayer;
		Level (1);
		Assert.Empty (StartAppWrapper.calls);
	}
}
