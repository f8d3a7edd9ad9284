/*
 * Loads ad networks at start; LevelCompleted shows the level-complete dialog.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
	public GameObject LevelComplete_Dialouge;

	void Start ()
	{
		AdNetworkID_Android.LoadAdNetworks ();
	}

	void LevelCompleted ()
	{
		LevelComplete_Dialouge.SetActive (true);
	}
}
