/*
 * With sound on, plays the click clip on a temporary object that is destroyed after the clip's
 * length.
 */
using UnityEngine;

public static class UISounds {
	public static void PlayClick(){
		if (Sounds.SoundEnabled){
			AudioSource click = new GameObject("clickSound").AddComponent<AudioSource>();
			click.clip = Resources.Load<AudioClip>("Sounds/click");
			click.Play();
			Object.Destroy(click.gameObject, click.clip.length);
		}
	}
}
