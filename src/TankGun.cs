using UnityEngine;

/// <summary>
/// Fires a ray from the muzzle, scattered by BMT, and damages the tank it hits. ReloadingProgress
/// is 1 just after a shot and falls to 0 when loaded.
/// </summary>
public class TankGun : MonoBehaviour {
	public Transform bulletPosition;
	public GameObject explosion;
	public float reloadTime = 2f;
	public float scatter = 2f;
	public float range = 200f;
	public int damage = 20;
	float reloadTimer;

	public bool Ready {
		get { return reloadTimer <= 0f; }
	}

	public float ReloadingProgress {
		get { return reloadTimer / reloadTime; }
	}

	void FixedUpdate(){
		reloadTimer = Mathf.Clamp(reloadTimer - Time.fixedDeltaTime, 0f, reloadTime);
	}

	public void Shot(){
		if (!Ready){
			return;
		}
		reloadTimer = reloadTime;
		Vector2 spread = BMT.BoxMullerTransform();
		Vector3 direction = bulletPosition.rotation * Quaternion.Euler(spread.y * scatter, spread.x * scatter, 0f) * Vector3.forward;
		RaycastHit hit;
		if (Physics.Raycast(new Ray(bulletPosition.position, direction), out hit, range, ShootableLayers.LayerMask)){
			Instantiate(explosion, hit.point, Quaternion.identity);
			Tank target = hit.collider.GetComponentInParent<Tank>();
			if (target != null){
				target.Damage(damage);
			}
		}
	}
}
