// Stand-in for LeanTween, the tweening library, which no registry serves: a small working
// replacement with the two tweens the game uses, moving their object a little each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
	internal float elapsed, duration;
	internal Action<float> apply;
	internal Action onComplete;

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}
}

public static class LeanTween
{
	internal static readonly List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		float from = t.localPosition.x;
		return Add(time, f => t.localPosition = new Vector3(Mathf.Lerp(from, to, f), t.localPosition.y, t.localPosition.z));
	}

	public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time)
	{
		Transform t = gameObject.transform;
		Quaternion from = t.localRotation;
		return Add(time, f => t.localRotation = from * Quaternion.AngleAxis(add * f, axis));
	}

	static LTDescr Add(float time, Action<float> apply)
	{
		LTDescr tween = new LTDescr { duration = time, apply = apply };
		tweens.Add(tween);
		return tween;
	}

	/// <summary>
	/// Unlike LeanTween, which creates its own object that advances every tween each frame, this
	/// stub moves tweens only when the host calls Update.
	/// </summary>
	internal static void Update()
	{
		foreach (LTDescr tween in tweens.ToArray()) {
			tween.elapsed += Time.deltaTime;
			tween.apply(Math.Min(tween.elapsed / tween.duration, 1f));
			if (tween.elapsed >= tween.duration) {
				tweens.Remove(tween);
				tween.onComplete?.Invoke();
			}
		}
	}
}
