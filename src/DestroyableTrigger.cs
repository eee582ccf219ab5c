/*
 * Breaks an object as soon as any collider enters its trigger, spawning particles and a thud as
 * DestroyableObject does, and slows the entering rigidbody. The slowdown subtracts
 * maxDecreaseImpuls from the body's momentum (mass times speed), floors the result at zero and
 * converts it back to a speed, keeping the direction.
 */
using UnityEngine;

public class DestroyableTrigger : MonoBehaviour {
	public GameObject destroingParticle;
	public Transform[] particlePoints;
	public float maxDecreaseImpuls;

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter(Collider other){
		Destroing();

		if (other.attachedRigidbody != null){
			Rigidbody rb = other.attachedRigidbody;
			float currentSpeed = rb.velocity.magnitude;
			float currentImpuls = rb.mass * rb.velocity.magnitude;
			// Example: mass 2 at speed 10 gives momentum 20; with maxDecreaseImpuls 5, 15 remains,
			// so the new speed is 7.5.
			float decreasedImpuls = currentImpuls - maxDecreaseImpuls;
			if (decreasedImpuls < 0){
				decreasedImpuls = 0;
			}
			float newSpeed = decreasedImpuls / rb.mass;
			// A zero velocity normalizes to zero, so a body at rest stays at rest.
			rb.velocity = rb.velocity.normalized * newSpeed;
		}
	}
	
	public void Destroing(){
		if (destroingParticle != null){
			foreach (Transform t in particlePoints){
				Instantiate(destroingParticle, t.position, t.rotation);
			}
			if (Sounds.SoundEnabled) {
				CreateAudioSource("crashSound", 60f, 1f, Resources.Load<AudioClip>("Sounds/thud"), false, true, true);
			}
		}
		Destroy(gameObject);
	}
	
	public AudioSource CreateAudioSource(string audioName, float minDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished)
	{
		GameObject obj = new GameObject(audioName);
		obj.transform.position = transform.position;
		obj.transform.rotation = transform.rotation;
		obj.transform.parent = null;
		obj.AddComponent<AudioSource>();
		obj.GetComponent<AudioSource>().minDistance = minDistance;
		obj.GetComponent<AudioSource>().volume = volume;
		obj.GetComponent<AudioSource>().clip = audioClip;
		obj.GetComponent<AudioSource>().loop = loop;
		obj.GetComponent<AudioSource>().spatialBlend = 1f;
		if (playNow){
			obj.GetComponent<AudioSource>().Play();
		}
		if (destroyAfterFinished){
			Destroy(obj, audioClip.length);
		}
		return obj.GetComponent<AudioSource>();
	}
}
