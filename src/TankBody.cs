/*
 * Links a tank's body to its turret mount and its chassis.
 */
using UnityEngine;

public class TankBody : MonoBehaviour {
	public Transform turretTForm;
	public TankChassis chassis;
}
