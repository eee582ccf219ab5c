/*
 * Drives an AI tank toward and at the nearest living tank in enemies. Each physics step,
 * FixedUpdate picks that target, GetPos steers along a NavMesh path rebuilt every nmpResetTime
 * seconds through Move, and TryShoot aims and fires when a raycast hits tank armor near the
 * target's direction.
 */
using UnityEngine;

public class EnemyTankAI : MonoBehaviour
{
	public enum EnemyCase{
		wait, attack, defendPoint, defendWay
	};
	public EnemyCase _enemyCase;
	public Transform target;
	public float nmpResetTime = 1f;
	public float stopRadius = 2f;
	public float nextPointRadius = 10f;
	public float brakeRadius = 8f;

	NavMeshPath nmp;
	/// <summary>
	/// Counts down to the next path rebuild; starting at zero, it goes negative in the first step,
	/// so the first GetPos call computes a path.
	/// </summary>
	float timer;
	bool moveBack;
	float moveBackTimer;
	public Tank[] enemies;
	Tank targetEnemie;
	public Tank tank;
	public float attackShootingDistance;
	public float defendShootingDistance;
	
	void Awake(){
		_enemyCase = EnemyCase.attack;
	}
	// Use this for initialization
	void Start ()
	{
		GameObject go = new GameObject();
		target = go.transform;
		tank = gameObject.GetComponent<Tank>();
		nmp = new NavMeshPath();
	}
	
	void FixedUpdate ()
	{
		if (timer >= 0){
			timer -= Time.fixedDeltaTime;
		}
		// Every entry gets the Destroyed check. With no living enemy there is no target.
		Tank closest = null;
		float dist = float.MaxValue;
		for (int i = 0; i < enemies.Length; i++) {
			if (enemies[i].Destroyed) {
				continue;
			}
			float newDist = Vector3.Distance(transform.position, enemies[i].transform.position);
			if (newDist < dist) {
				dist = newDist;
				closest = enemies[i];
			}
		}
		this.targetEnemie = closest;
		GetPos();
		// dist, the distance to the chosen target, serves both as the turret's range test and as
		// the raycast length.
		TryShoot(this.attackShootingDistance, dist);

		for (int i = 0; i < nmp.corners.Length - 1; i++){
			Debug.DrawLine(nmp.corners[i], nmp.corners[i+1], Color.red);
		}
	}

	void TryShoot(float maxPlayerDistance, float playerDistance) {
        if (targetEnemie != null) {
			if (playerDistance < maxPlayerDistance) {
				// Aiming waits until the target is within maxPlayerDistance, but the firing check
				// below does not test that range.
				tank.turret.LookAtPoint(targetEnemie.body.turretTForm.position, Time.fixedDeltaTime);
			}
		}
        if (targetEnemie != null) {
			if (tank.turret.gun.Ready) {
				Ray ray = new Ray(tank.turret.gun.bulletPosition.position, tank.turret.gun.bulletPosition.forward);
            	int mask = ShootableLayers.LayerMask;
            	RaycastHit hit = new RaycastHit();
            	// Reach is 1.5 times the target distance, e.g. 30 units for a target 20 away, so
            	// the target's armor lies within it.
            	bool isHit = Physics.Raycast(ray, out hit, playerDistance * 1.5f, mask);
            	if (isHit) {
                	if (hit.collider.gameObject.layer == ShootableLayers.TankArmorLayer) {
						float angleDif = Vector3.Angle(targetEnemie.body.turretTForm.position - tank.turret.gunTForm.position, tank.turret.gun.bulletPosition.forward);
						// A shot needs both an armor hit and the barrel within 5 degrees of the
						// line from the gun to the target's turret.
						if (angleDif < 5f) {
							tank.turret.gun.Shot();
						}
                	}
            	}
        	}
        }
    }

	void GetAttackPos(){
		Debug.Log("000");
		if (this.targetEnemie == null){
			return;
		}
		if (timer < 0){
			NavMesh.CalculatePath(transform.position, targetEnemie.body.turretTForm.position, NavMesh.AllAreas, nmp);
			timer = nmpResetTime;
		}
		Vector3 point = targetEnemie.body.turretTForm.position;
        
		bool contin = false;
		for (int i = 1; i < nmp.corners.Length; i++){
			Debug.Log("ggg");
			float distance = Vector3.Distance(nmp.corners[i], transform.position);
			point = nmp.corners[i];
			contin = true;
			if (distance > nextPointRadius){
				float pointDistance = Vector3.Distance(nmp.corners[i], nmp.corners[i - 1]);
				point = Vector3.Lerp(nmp.corners[i], nmp.corners[i - 1], (distance - nextPointRadius) / pointDistance);
				break;
			}
		}
		if (contin){
			Move(point);
		}else{
			tank.body.chassis.ExternalInput(0f, 0f);
			nmp.ClearCorners();
		}
	}
	void GetPos(){
		if (this.targetEnemie == null){
			return;
		}
		if (timer < 0){
			NavMesh.CalculatePath(transform.position, targetEnemie.transform.position, NavMesh.AllAreas, nmp);
			timer = nmpResetTime;
		}
		Vector3 point = targetEnemie.body.turretTForm.position;
		bool contin = false;
		// point becomes the first corner farther than nextPointRadius, pulled back toward the
		// previous corner, or else the last corner; e.g. a corner 25 away with radius 10 on a
		// 20-long segment gives t 0.75.
		for (int i = 1; i < nmp.corners.Length; i++){
			float distance = Vector3.Distance(nmp.corners[i], transform.position);
			point = nmp.corners[i];
			contin = true;
			if (distance > nextPointRadius){
				float pointDistance = Vector3.Distance(nmp.corners[i], nmp.corners[i - 1]);
				point = Vector3.Lerp(nmp.corners[i], nmp.corners[i - 1], (distance - nextPointRadius) / pointDistance);
				break;
			}
		}
		// With fewer than two corners, the tank stops and the path is cleared.
		if (contin){
			Move(point);
		}else{
			tank.body.chassis.ExternalInput(0f, 0f);
			nmp.ClearCorners();
		}
	}
	public void OnDestroying(){
		tank.body.chassis.ExternalInput(0f, 0f);
		Battle.Instance.RemoveTank(false);
		Destroy(this);
	}
	void Move(Vector3 point){
		Vector3 local = transform.InverseTransformPoint(point);
		Vector2 xz = new Vector2(local.x, local.z).normalized;
		float ang = Vector2.Angle(xz, Vector2.up);
		float speed = 1;
		// Steering saturates at 30 degrees: a point 15 degrees off gives 0.5, beyond 30 gives 1,
		// and the sign follows the point's side.
		float rot = Mathf.Clamp(ang, 0f, 30f) / 30f * Mathf.Sign(local.x);
		if (moveBack){
			tank.body.chassis.ExternalInput(-speed, -rot);
		}else{
			tank.body.chassis.ExternalInput(speed, rot);
		}
	}
}
