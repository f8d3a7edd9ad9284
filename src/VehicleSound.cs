/*
 * Each frame, sets the audio pitch from the rigidbody's speed, rising linearly from 0.5 at rest to
 * 1.0 at speed 8.
 */
using UnityEngine;

public class VehicleSound : MonoBehaviour
{
	private float pitchModifier;
	private float currentSpeed;
	private float minPitch = 0.5f;
	private float maxPitch = 1.0f;
	private float maxSpeed = 8f;
	
	void Update ()
	{
		currentSpeed = GetComponent<Rigidbody>().velocity.magnitude;

		pitchModifier = maxPitch - minPitch;
		
		// At speed 4 this gives 0.5 + (4/8)*0.5 = 0.75, and faster speeds push pitch above 1.0.
		GetComponent<AudioSource>().pitch = (minPitch + ((currentSpeed / maxSpeed) * pitchModifier));
	}
}
