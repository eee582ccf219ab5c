/*
 * Breaks a scene object when a collision's impulse magnitude exceeds minDestroingImpuls, or when
 * Destroing is called directly. Destroing spawns destroingParticle at each particlePoints
 * transform and, with sound enabled, a separate one-shot 3D thud AudioSource that removes itself
 * after the clip's length.
 */
using UnityEngine;

public class DestroyableObject : MonoBehaviour {
	public GameObject destroingParticle;
	public Transform[] particlePoints;
	public float minDestroingImpuls = 1000;
	// Use this for initialization
	void Start () {
	
	}

	void OnCollisionEnter(Collision collision){
		if (collision.impulse.magnitude > minDestroingImpuls){
			Destroing();
		}
	}

	public void Destroing(){
		Destroy(gameObject);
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
		// Unparented and placed at this object's pose, so the sound plays where the object stood.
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
			// A null clip cannot be used here, since its length sets the removal delay.
			Destroy(obj, audioClip.length);
		}
		return obj.GetComponent<AudioSource>();
	}
}
