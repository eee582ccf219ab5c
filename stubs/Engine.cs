// Stand-in for the Unity engine, which can't run here: its scene of objects and scripts, and the
// frame loop that the host (example/) runs. There is no renderer: nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public class Object
{
	public virtual string name { get; set; }

	public static void Destroy(Object obj, float t = 0f)
	{
		Engine.destroys.Add((obj, Time.time + t));
	}

	public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
	{
		GameObject copy = Copy(original, null);
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		return copy;
	}

	static GameObject Copy(GameObject original, Transform parent)
	{
		GameObject copy = new GameObject(original.name + "(Clone)") { layer = original.layer };
		copy.transform.parent = parent;
		copy.transform.localPosition = original.transform.localPosition;
		copy.transform.localRotation = original.transform.localRotation;
		copy.SetActive(original.activeSelf);
		foreach (Component component in original.components.Skip(1)) {
			// MemberwiseClone copies fields as they are, so a clone's references into the original
			// hierarchy still point at the original, unlike Unity, which remaps them to the
			// copies.
			copy.Add((Component)component.MemberwiseClone());
		}
		foreach (Transform child in original.transform.children) {
			Copy(child.gameObject, copy.transform);
		}
		return copy;
	}

	public static T[] FindObjectsOfType<T>()
	{
		return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
	}
}

public class GameObject : Object
{
	internal readonly List<Component> components = new List<Component>();
	internal bool alive = true;
	public int layer;
	public bool activeSelf { get; private set; } = true;

	public GameObject() : this("New Game Object") { }

	public GameObject(string name)
	{
		this.name = name;
		Add(new Transform());
		Engine.objects.Add(this);
	}

	public Transform transform => (Transform)components[0];
	public GameObject gameObject => this;
	public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

	public static GameObject Find(string name)
	{
		return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	/// <summary>
	/// Only the flag changes, unlike Unity, which sends OnEnable or OnDisable.
	/// </summary>
	public void SetActive(bool value) => activeSelf = value;

	public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

	internal Component Add(Component component)
	{
		component.gameObject = this;
		components.Add(component);
		Engine.Send(component, "Awake");
		return component;
	}

	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

	/// <summary>
	/// The options are ignored, so a missing receiver is never reported, unlike Unity with
	/// RequireReceiver, which logs an error.
	/// </summary>
	public void SendMessage(string methodName, SendMessageOptions options) => Broadcast(methodName);

	internal void Broadcast(string methodName, params object[] args)
	{
		foreach (Component component in components.ToArray()) {
			Engine.Send(component, methodName, args);
		}
	}
}

public class Component : Object
{
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public override string name { get => gameObject.name; set => gameObject.name = value; }

	public T GetComponent<T>() => gameObject.GetComponent<T>();

	public T GetComponentInParent<T>() where T : class
	{
		for (Transform t = transform; t != null; t = t.parent) {
			if (t.GetComponent<T>() is T found) return found;
		}
		return null;
	}

	public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);
}

public class MonoBehaviour : Component
{
	internal bool started;

	public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
}

public class WaitForSeconds
{
	public readonly float seconds;

	public WaitForSeconds(float seconds) => this.seconds = seconds;
}

/// <summary>The host's side: the running scene, the scene loader and one call a frame.</summary>
public static class Engine
{
	public static readonly List<GameObject> objects = new List<GameObject>();
	public static Action<string> loadScene;
	internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
	static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
	static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

	/// <summary>Takes an object out of the scene, so that it serves only as Instantiate's original.</summary>
	public static void MakePrefab(GameObject prefab) => Remove(prefab);

	public static void Frame()
	{
		DestroyDue();
		foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>().Where(s => !s.started)) {
			script.started = true;
			Send(script, "Start");
		}
		Run("FixedUpdate");
		Physics.Step();
		Run("Update");
		foreach (var r in routines.Where(r => r.at <= Time.time).ToList()) {
			routines.Remove(r);
			if (r.owner.gameObject.alive) Resume(r.owner, r.routine);
		}
		LeanTween.Update();
		Run("OnGUI");
		Time.time += Time.deltaTime;
		DestroyDue();
		Input.EndFrame();
	}

	/// <summary>Destroys are due at the end of the frame; those asked between frames, at the next one's start.</summary>
	static void DestroyDue()
	{
		foreach (var d in destroys.Where(d => d.at <= Time.time).ToList()) {
			destroys.Remove(d);
			Remove(d.obj);
		}
	}

	internal static void Load(string name)
	{
		objects.ForEach(o => o.alive = false);
		objects.Clear();
		destroys.Clear();
		routines.Clear();
		LeanTween.tweens.Clear();
		loadScene(name);
	}

	internal static void Resume(MonoBehaviour owner, IEnumerator routine)
	{
		if (routine.MoveNext()) {
			routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
		}
	}

	internal static void Send(Component component, string message, params object[] args)
	{
		Type type = component.GetType();
		if (!messages.TryGetValue((type, message), out MethodInfo method)) {
			messages[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}
		if (method != null && method.GetParameters().Length == args.Length) {
			method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	static void Run(string message)
	{
		foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.started)) {
			bool destroyed = destroys.Exists(d => d.obj == script && d.at <= Time.time);
			if (script.gameObject.alive && script.gameObject.activeInHierarchy && !destroyed) Send(script, message);
		}
	}

	static void Remove(Object obj)
	{
		if (obj is Component component) {
			component.gameObject.components.Remove(component);
			return;
		}
		GameObject gameObject = (GameObject)obj;
		foreach (Transform child in gameObject.transform.children.ToList()) {
			Remove(child.gameObject);
		}
		gameObject.alive = false;
		objects.Remove(gameObject);
	}
}

public static class Time
{
	public const float fixedDeltaTime = 0.02f;
	/// <summary>
	/// deltaTime always equals fixedDeltaTime here, unlike Unity, where it is the measured length
	/// of the last frame.
	/// </summary>
	public static float deltaTime => fixedDeltaTime;
	public static float time { get; internal set; }
}

public static class Application
{
	public static bool quitting;

	public static void Quit() => quitting = true;

	public static void LoadLevel(string name) => Engine.Load(name);
}

public static class Debug
{
	public static void Log(object message) => Console.WriteLine(message);

	/// <summary>
	/// Draws nothing, unlike Unity, which shows the line in the Scene view.
	/// </summary>
	public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
}
