/*
 * Aims the player's crosshair, fires shots, counts kills toward a per-level kill objective, and
 * switches the player into and out of vehicles. Each physics step casts a ray forward from
 * raycast_object, tints the crosshair, and stores the hit in Hitt. A shot reads Hitt half a second
 * after the button press to decide whether an enemy dies. Collisions with objects tagged "Vehicle"
 * record the vehicle's name, which Car_Character later passes to Control_shift to swap cameras and
 * canvases and attach Hunter to that vehicle. Kill and objective counts are static, so Start
 * resets the kill count for each scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;
using Random = UnityEngine.Random;

public class Player_Raycast : MonoBehaviour
{

	/// <summary>
	/// Maximum distance of the forward ray, used both for hit detection and the debug lines.
	/// </summary>
	public float ray_range;
	public GameObject raycast_object;
	public GameObject Bulet;
	public float Bulet_Forward_Force;
	/// <summary>
	/// Latest result of the forward raycast, written each FixedUpdate and read by ShootAction when
	/// the delayed shot resolves.
	/// </summary>
	RaycastHit Hitt;
	public GameObject MainCAmera;
	public GameObject MainCamra_Edy;
	public GameObject Canves_Shoot;
	public GameObject Vehicle_Canves;
	public GameObject Hunter;
	public GameObject Text_;
	public GameObject GameController;
	public GameObject Objective_Dialouge;
	public GameObject CRosshair;
	public GameObject control_shift_butten;
	/// <summary>
	/// Static, so one value is shared by every instance of this script; SetObjective sets it from
	/// the saved level.
	/// </summary>
	public static int objective_enemy_count;
	/// <summary>
	/// Static kill counter compared against objective_enemy_count; Start sets it to zero.
	/// </summary>
	public static int Total_enemy_Killed;
	public Text objective_Count;
	public Text total_objective;
	/// <summary>
	/// Index sent to the vehicle manager; Control_shift sets it from the vehicle's name.
	/// </summary>
	public static int Vehicleno=0;

	public GameObject Vehicles_All;
	public GameObject VehMngr;
	/// <summary>
	/// Starts as the bit for layer 9; Start inverts it, so the ray then hits every layer except 9.
	/// </summary>
	int layerMask = 1 << 9;
	
	public GameObject MuzzleFlash;
	public GameObject Tracer;

	public AudioClip deathSound;
	public AudioClip FireSound;
	/// <summary>
	/// Gate for the fire sound: it is cleared when the sound plays and set again by SoundDelay.
	/// </summary>
	bool IsPlaySound = true;
	/// <summary>
	/// Name of the last "Vehicle"-tagged object touched; leaving that vehicle's collider does not
	/// clear it.
	/// </summary>
	string Name_Value;

	void Start ()
	{
		// Inversion must happen before the first FixedUpdate raycast, or the ray would hit only
		// layer 9.
		layerMask = (~layerMask);
		SetObjective ();
		// Runs after SetObjective, so the objective text is set before the kill count is reset for
		// the new scene.
		Total_enemy_Killed=0;
	}
	
	void FixedUpdate ()
	{
		// Raycasting in the physics step keeps Hitt current at the rate collisions are resolved.
		Raycat_hit ();
		Debug.DrawRay (raycast_object.transform.position, raycast_object.transform.TransformDirection (Vector3.forward) * ray_range, Color.yellow);
	}

	public void Raycat_hit ()
	{
		Vector3 forward = raycast_object.transform.TransformDirection (Vector3.forward);
		// Crosshair colour only changes when something is hit; on a miss it keeps whatever colour
		// the last hit gave it.
		if (Physics.Raycast (raycast_object.transform.position, forward, out Hitt, ray_range,layerMask)) {
			
				if (Hitt.collider.tag == "enemy") {
						CRosshair.GetComponent<Image> ().color = Color.red;		
				} else {
					CRosshair.GetComponent<Image> ().color = Color.white;		
				}
				
		}
		Debug.DrawRay (raycast_object.transform.position, forward * ray_range, Color.red);
	} 
	
	/// <summary>
	/// Re-enables the fire sound after the given delay, limiting it to one play per half second at
	/// the current call.
	/// </summary>
	IEnumerator SoundDelay(float time_){
		yield return new WaitForSeconds (time_);
		IsPlaySound = true;
	}
	
	/// <summary>
	/// Ends the visual shot: hides the flash and swaps the animator from "Shoot" back to "Idle".
	/// </summary>
	IEnumerator MuzzleOff(float time_) {
		yield return new WaitForSeconds (time_);
		MuzzleFlash.SetActive (false);
		gameObject.GetComponent<Animator> ().SetBool ("Shoot", false);
		gameObject.GetComponent<Animator> ().SetBool ("Idle", true);
	}
	
	
	public void ShootBtn(){
		// The shot is not resolved here; ShootAction waits 0.5 seconds first, so the target is
		// whatever the ray hits at that later moment.
		StartCoroutine (ShootAction (.5f));
	}
	
	IEnumerator ShootAction (float time_) {
		yield return new WaitForSeconds (time_);
		
		// A second press within the 0.5 second window still fires and can kill, but plays no
		// sound.
		if (IsPlaySound) {
			Camera.main.GetComponent<AudioSource> ().PlayOneShot (FireSound);
			IsPlaySound = false;
			StartCoroutine(SoundDelay(.5f));
		}
		
		MuzzleFlash.SetActive (true);
		StartCoroutine(MuzzleOff(.2f));
		// Hitt.collider is only the enemy the ray was on at the last physics step, not necessarily
		// the one under the crosshair at press time.
		if (Hitt.collider) {
			if (Hitt.collider.tag == "enemy") {
				Debug.Log (Hitt.collider.name+"enmy");
				// Death sequence: start the death animation, pause its path movement and walking,
				// and hide its minimap marker.
				Hitt.collider.GetComponent<Animator>().SetBool("Death",true);
				Hitt.collider.GetComponent<hoMove>().Pause();
				Hitt.collider.GetComponent<WalkController>().enabled=false;
				Total_enemy_Killed++;
				Hitt.collider.GetComponentInChildren<bl_MiniMapItem>().enabled=false;
				// Only direct children are checked, so an "Arrow" object nested deeper stays
				// visible.
				foreach(Transform t in Hitt.collider.gameObject.transform)
				{
					if(t.gameObject.name.Equals("Arrow")){
						t.gameObject.SetActive(false);
					}
					Debug.Log("nam----"+t.gameObject.name);
				}
				Camera.main.GetComponent<AudioSource>().PlayOneShot(deathSound);
				// Checks the objective after the counter increments, so the final kill immediately
				// triggers completion.
				Check_LevelComplition ();
				// The body stays six seconds for the death animation before removal.
				Destroy(Hitt.collider.gameObject,6f);
				// Retagging means later shots during those six seconds fail the "enemy" check and
				// cannot count the same body again.
				Hitt.collider.tag="Untagged";
			}
		}
	}
	
	/// <summary>
	/// Sets the "Shoot" animator flag directly; MuzzleOff clears it 0.2 seconds after each resolved
	/// shot.
	/// </summary>
	public void every_time_shooting(bool isshoot){
		gameObject.GetComponent<Animator> ().SetBool ("Shoot", isshoot);
	}
	
	public void Car_Character ()
	{
		// Name_Value comes from OnCollisionStay; if no vehicle was touched it is null and the
		// switch falls to default, doing nothing.
		Control_shift (Name_Value);
	}
	
	/// <summary>
	/// Each case sends its index to the vehicle manager, hides the on-foot camera and shooting UI,
	/// shows the vehicle camera and UI, hides Hunter, and reparents it to the child of Vehicles_All
	/// with the same name. An unmatched name does nothing.
	/// </summary>
	public void Control_shift (string namee)
	{
		switch (namee) {
		case "Sport Coupe":
			Vehicleno = 0;
			VehMngr.GetComponent<EVP.VehicleManager> ().SendMessage ("CurrentVehicle", Vehicleno);
			MainCAmera.SetActive (false);
			Canves_Shoot.SetActive (false);
			Vehicle_Canves.SetActive (true);
			MainCamra_Edy.SetActive (true);
			Hunter.SetActive (false);
			foreach (Transform t in Vehicles_All.transform) {
				if (t.gameObject.name.Equals (namee)) {
					Hunter.transform.parent = t.gameObject.transform;
					// Child 0 of the vehicle marks where Hunter is placed, so every vehicle under
					// Vehicles_All needs at least one child.
					Hunter.transform.position = t.gameObject.transform.GetChild (0).transform.position;
				}
			}
		break;
		case "Bus":
		Vehicleno = 1;
			VehMngr.GetComponent<EVP.VehicleManager> ().SendMessage ("CurrentVehicle", Vehicleno);
			MainCAmera.SetActive (false);
			Canves_Shoot.SetActive (false);
			Vehicle_Canves.SetActive (true);
			MainCamra_Edy.SetActive (true);
			Hunter.SetActive (false);
			foreach (Transform t in Vehicles_All.transform) {
				if (t.gameObject.name.Equals (namee)) {
				Debug.Log("anderaagya");
					Hunter.transform.parent = t.gameObject.transform;
					Hunter.transform.position = t.gameObject.transform.GetChild (0).transform.position;
				}
			}
			break;
		case "L200-Blue":
		Vehicleno = 2;
			VehMngr.GetComponent<EVP.VehicleManager> ().SendMessage ("CurrentVehicle", Vehicleno);
			MainCAmera.SetActive (false);
			Canves_Shoot.SetActive (false);
			Vehicle_Canves.SetActive (true);
			MainCamra_Edy.SetActive (true);
			MainCamra_Edy.SetActive (true);
			Hunter.SetActive (false);
			foreach (Transform t in Vehicles_All.transform) {
				if (t.gameObject.name.Equals (namee)) {
					Hunter.transform.parent = t.gameObject.transform;
					Hunter.transform.position = t.gameObject.transform.GetChild (0).transform.position;
				}
			}
			break;
		case "L200-Red":
			Vehicleno = 34;
			VehMngr.GetComponent<EVP.VehicleManager> ().SendMessage ("CurrentVehicle", Vehicleno);
			MainCAmera.SetActive (false);
			Canves_Shoot.SetActive (false);
			Vehicle_Canves.SetActive (true);
			MainCamra_Edy.SetActive (true);
			Hunter.SetActive (false);
			foreach (Transform t in Vehicles_All.transform) {
				if (t.gameObject.name.Equals (namee)) {
					Hunter.transform.parent = t.gameObject.transform;
					Hunter.transform.position = t.gameObject.transform.GetChild (0).transform.position;
				}
			}
			break;
		case "Red_Coupe":
			Vehicleno = 4;
			VehMngr.GetComponent<EVP.VehicleManager> ().SendMessage ("CurrentVehicle", Vehicleno);
			Canves_Shoot.SetActive (false);
			MainCAmera.SetActive (false);
			Vehicle_Canves.SetActive (true);
			MainCamra_Edy.SetActive (true);
			Hunter.SetActive (false);
			foreach (Transform t in Vehicles_All.transform) {
				if (t.gameObject.name.Equals (namee)) {
					Hunter.transform.parent = t.gameObject.transform;
					Hunter.transform.position = t.gameObject.transform.GetChild (0).transform.position;
				}
			}
		
			break;
		case "Supersport":
			Vehicleno = 5;
			VehMngr.GetComponent<EVP.VehicleManager> ().SendMessage ("CurrentVehicle", Vehicleno);
			MainCAmera.SetActive (false);
			Canves_Shoot.SetActive (false);
			Vehicle_Canves.SetActive (true);
			MainCamra_Edy.SetActive (true);
			Hunter.SetActive (false);
			foreach (Transform t in Vehicles_All.transform) {
				if (t.gameObject.name.Equals (namee)) {
					Hunter.transform.parent = t.gameObject.transform;
					Hunter.transform.position = t.gameObject.transform.GetChild (0).transform.position;
				}
			}
			break;
		case "Supersport_1A":
			Vehicleno = 3;
			VehMngr.GetComponent<EVP.VehicleManager> ().SendMessage ("CurrentVehicle", Vehicleno);
			MainCAmera.SetActive (false);
			Canves_Shoot.SetActive (false);
			Vehicle_Canves.SetActive (true);
			MainCamra_Edy.SetActive (true);
			Hunter.SetActive (false);
			foreach (Transform t in Vehicles_All.transform) {
				if (t.gameObject.name.Equals (namee)) {
					Hunter.transform.parent = t.gameObject.transform;
					Hunter.transform.position = t.gameObject.transform.GetChild (0).transform.position;
				}
			}
			break;
		case "Coupe_1B":
			Vehicleno = 7;
			VehMngr.GetComponent<EVP.VehicleManager> ().SendMessage ("CurrentVehicle", Vehicleno);
			MainCAmera.SetActive (false);
			Canves_Shoot.SetActive (false);
			Vehicle_Canves.SetActive (true);
			MainCamra_Edy.SetActive (true);
			Hunter.SetActive (false);
			foreach (Transform t in Vehicles_All.transform) {
				if (t.gameObject.name.Equals (namee)) {
					Hunter.transform.parent = t.gameObject.transform;
					Hunter.transform.position = t.gameObject.transform.GetChild (0).transform.position;
				}
			}
			break;

		default:
			break;
			
	}
}
	
	/// <summary>
	/// Runs every frame while touching something, so the enter-vehicle button is visible only while
	/// the current contact is tagged "Vehicle".
	/// </summary>
	void OnCollisionStay (Collision stay)
	{
			// Any contact without the "Vehicle" tag, such as the ground, hides the button, so with
			// several contacts the last one reported decides.
			if (stay.collider.tag == "Vehicle") {
				control_shift_butten.SetActive (true);
				Name_Value = stay.gameObject.name.ToString ();
				Debug.Log ("------------------------------" + Name_Value);
			} else {
				control_shift_butten.SetActive (false);
			}
		
	}
	
	/// <summary>
	/// Reverses Control_shift: it restores the on-foot camera and shooting UI, shows Hunter and
	/// detaches it from the vehicle, and disables the vehicle manager.
	/// </summary>
	public void Leave_Vehicle(){
			
			MainCAmera.SetActive(true);
			Canves_Shoot.SetActive(true);
			MainCamra_Edy.SetActive(false);
			Hunter.SetActive(true);
			Hunter.transform.parent=null;
			// "Roll_Jump" stays set until Leave_Vehicle_Pointer_Up clears it, so the two calls
			// work as a press/release pair.
			gameObject.GetComponent<Animator> ().SetBool ("Roll_Jump", true);
			VehMngr.GetComponent<EVP.VehicleManager> ().enabled= false;
	}
	public void Leave_Vehicle_Pointer_Up(){
			// The vehicle UI is hidden here on release rather than in Leave_Vehicle.
			Vehicle_Canves.SetActive (false);
			gameObject.GetComponent<Animator> ().SetBool ("Roll_Jump", false);
	}


	
	
	//---------------------------set objective
	void SetObjective(){

		// Reads the saved level: levels 1 to 10 require that many kills, for example level 3 sets
		// the target to 3 and shows "/3". Any other value leaves the static target unchanged and
		// the dialogue hidden, and from its initial 0 the first kill completes the level.
		switch (PlayerPrefs.GetInt("Level")) {
		case 1:
			objective_enemy_count=1;
			objective_Count.text="/"+objective_enemy_count.ToString();
			Objective_Dialouge.SetActive(true);
			Objective_Dialouge.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text="Kill 1 Enemies To Complete Mission";
			break;
			
		case 2:
			objective_enemy_count=2;
			objective_Count.text="/"+objective_enemy_count.ToString();
			Objective_Dialouge.SetActive(true);
			Objective_Dialouge.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text="Kill 2 Enemies To Complete Mission";
			break;
		case 3:
			objective_enemy_count=3;
			objective_Count.text="/"+objective_enemy_count.ToString();
			Objective_Dialouge.SetActive(true);
			Objective_Dialouge.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text="Kill 3 Enemies To Complete Mission";
			break;
		case 4:
			objective_enemy_count=4;
			objective_Count.text="/"+objective_enemy_count.ToString();
			Objective_Dialouge.SetActive(true);
			Objective_Dialouge.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text="Kill 4 Enemies To Complete Mission";
			break;
		case 5:
			objective_enemy_count=5;
			objective_Count.text="/"+objective_enemy_count.ToString();
			Objective_Dialouge.SetActive(true);
			Objective_Dialouge.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text="Kill 5 Enemies To Complete Mission";
			break;
		case 6:
			objective_enemy_count=6;
			objective_Count.text="/"+objective_enemy_count.ToString();
			Objective_Dialouge.SetActive(true);
			Objective_Dialouge.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text="Kill 6 Enemies To Complete Mission";
			break;
		case 7:
			objective_enemy_count=7;
			objective_Count.text="/"+objective_enemy_count.ToString();
			Objective_Dialouge.SetActive(true);
			Objective_Dialouge.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text="Kill 7 Enemies To Complete Mission";
			break;
		case 8:
			objective_enemy_count=8;
			objective_Count.text="/"+objective_enemy_count.ToString();
			Objective_Dialouge.SetActive(true);
			Objective_Dialouge.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text="Kill 8 Enemies To Complete Mission";
			break;
		case 9:
			objective_enemy_count=9;
			objective_Count.text="/"+objective_enemy_count.ToString();
			Objective_Dialouge.SetActive(true);
			Objective_Dialouge.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text="Kill 9 Enemies To Complete Mission";
			break;
		case 10:
			objective_enemy_count=10;
			objective_Count.text="/"+objective_enemy_count.ToString();
			Objective_Dialouge.SetActive(true);
			Objective_Dialouge.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text="Kill 10 Enemies To Complete Mission";
			break;
			
		default:
			break;
			
		}
	}
	
	/// <summary>
	/// Updates the kill display and notifies the game controller once kills reach the target. For
	/// example, with a target of 2, the first kill shows "1" and the second shows "2" and sends
	/// "LevelCompleted".
	/// </summary>
	void Check_LevelComplition(){
		total_objective.text=Total_enemy_Killed.ToString ();
		// ">=" means every kill after the target also sends "LevelCompleted" again.
		if (Total_enemy_Killed >= objective_enemy_count) {
			GameController.GetComponent<GameController>().SendMessage ("LevelCompleted");
		}
	}
}
