// Stand-in for Unity's UI, part of the engine stand-in: nothing is drawn.
using System;

namespace UnityEngine.UI;

public class Button : Component
{
	public bool interactable = true;
	public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

	/// <summary>For the host: presses the button, unless it is hidden or not interactable.</summary>
	public bool Press()
	{
		if (!interactable || !gameObject.activeInHierarchy) return false;
		onClick.Invoke();
		return true;
	}

	public class ButtonClickedEvent
	{
		event Action listeners;

		public void AddListener(Action call) => listeners += call;

		public void Invoke() => listeners?.Invoke();
	}
}

public class Text : Component
{
	public string text;
}

public class Image : Component
{
	public float fillAmount = 1f;
}
