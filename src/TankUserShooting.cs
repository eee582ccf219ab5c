/*
 * Each physics step fires the tank's gun while Fire1 is held and the gun is loaded.
 */
using UnityEngine;

public class TankUserShooting : MonoBehaviour {
	Tank tank;

	void Start(){
		tank = GetComponent<Tank>();
	}

	void FixedUpdate(){
		if (Input.GetButton("Fire1") && tank.turret.gun.Ready){
			tank.turret.gun.Shot();
		}
	}
}
