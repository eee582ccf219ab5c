using UnityEngine;

/// <summary>
/// Pulses its object's scale while Enabled, and puts it back to its size when not.
/// </summary>
public class PulseTweener : MonoBehaviour {
	public bool Enabled;
	public float amplitude = 0.1f;
	public float speed = 6f;
	float time;

	void Update(){
		time = Enabled ? time + Time.deltaTime : 0f;
		transform.localScale = Vector3.one * (1f + amplitude * Mathf.Sin(time * speed));
	}
}
