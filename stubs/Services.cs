// Stand-in for Unity's camera, input, saved preferences, resources and audio, part of the engine
// stand-in. There is no screen or sound device: a sound that plays prints one line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public class Camera : Component
{
	public static Camera main;
	public float aspect = 16f / 9f;

	public Camera() => main = this;
}

public enum KeyCode { Escape = 27 }

public static class Input
{
	static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
	static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

	/// <summary>For the host: the key is down for the next frame.</summary>
	public static void PressKey(KeyCode key) => pressed.Add(key);

	/// <summary>For the host: holds an axis, or a button when not 0.</summary>
	public static void SetAxis(string name, float value) => axes[name] = value;

	internal static void EndFrame() => pressed.Clear();

	public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
	public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
	public static bool GetButton(string buttonName) => GetAxis(buttonName) != 0f;
}

/// <summary>Kept as key=value lines in a text file beside the build, so that they outlive a run.</summary>
public static class PlayerPrefs
{
	static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
	static Dictionary<string, int> prefs;

	static Dictionary<string, int> Prefs => prefs ??= File.Exists(path)
		? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
		: new Dictionary<string, int>();

	public static int GetInt(string key, int defaultValue = 0) => Prefs.GetValueOrDefault(key, defaultValue);

	public static void SetInt(string key, int value)
	{
		Prefs[key] = value;
		Save();
	}

	public static void DeleteAll()
	{
		Prefs.Clear();
		Save();
	}

	static void Save() => File.WriteAllLines(path, Prefs.Select(p => p.Key + "=" + p.Value));
}

public class AudioClip : Object
{
	public float length;
}

public static class Resources
{
	/// <summary>Reads the WAV file at path under the build's Resources folder; null when there is none.</summary>
	public static T Load<T>(string path) where T : AudioClip, new()
	{
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav");
		if (!File.Exists(file)) return null;
		byte[] wav = File.ReadAllBytes(file);
		return new T { name = Path.GetFileName(path), length = BitConverter.ToInt32(wav, 40) / (float)BitConverter.ToInt32(wav, 28) };
	}
}

public class AudioSource : Component
{
	public float minDistance;
	public float volume;
	public AudioClip clip;
	public bool loop;
	public float spatialBlend;

	public void Play() => Console.WriteLine("Sound: " + clip?.name);
}
