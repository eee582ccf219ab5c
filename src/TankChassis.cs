using UnityEngine;

/// <summary>
/// Drives the tank's Rigidbody: throttle and turn each from -1 to 1, scaled by the top speed and by
/// the turn rate in degrees a second.
/// </summary>
public class TankChassis : MonoBehaviour {
	public float maxSpeed = 5f;
	public float turnRate = 45f;

	public void ExternalInput(float throttle, float turn){
		Rigidbody rb = GetComponentInParent<Rigidbody>();
		rb.transform.rotation = rb.transform.rotation * Quaternion.Euler(0f, turn * turnRate * Time.fixedDeltaTime, 0f);
		rb.velocity = rb.transform.forward * (throttle * maxSpeed);
	}
}
