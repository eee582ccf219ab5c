/*
 * Destroys its game object once lifeTimer seconds of physics time have run out.
 */
using UnityEngine;

public class Explosion : MonoBehaviour
{
	public float lifeTimer;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	void FixedUpdate () {
		if (lifeTimer > 0){
			lifeTimer -= Time.fixedDeltaTime;
		}else{
			Destroy(gameObject);
		}
	}
}
