using UnityEngine;

public class TankTurret : MonoBehaviour {
	public TankGun gun;
	public Transform gunTForm;
	public float turnRate = 60f;
	float angle;

	/// <summary>
	/// Turns about the vertical toward the point, at most turnRate times deltaTime degrees.
	/// </summary>
	public void LookAtPoint(Vector3 point, float deltaTime){
		Vector3 local = transform.parent.InverseTransformPoint(point);
		angle = Mathf.MoveTowardsAngle(angle, Mathf.Atan2(local.x, local.z) * Mathf.Rad2Deg, turnRate * deltaTime);
		transform.localRotation = Quaternion.Euler(0f, angle, 0f);
	}
}
