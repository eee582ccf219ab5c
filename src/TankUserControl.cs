/*
 * Each physics step feeds the Vertical and Horizontal axes to the chassis.
 */
using UnityEngine;

public class TankUserControl : MonoBehaviour {
	Tank tank;

	void Start(){
		tank = GetComponent<Tank>();
	}

	void FixedUpdate(){
		tank.body.chassis.ExternalInput(Input.GetAxis("Vertical"), Input.GetAxis("Horizontal"));
	}
}
