// Stand-in for the path-walker asset's hoMove, which walks an enemy along its path: Pause stops it.
using UnityEngine;

public class hoMove : MonoBehaviour
{
	public bool paused;

	public void Pause ()
	{
		paused = true;
	}
}
