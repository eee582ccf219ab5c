/*
 * Gives the tests one way into the program. Open resets prefs, the ad result, the quit flag and
 * the input axes before starting, and the other helpers run commands and look objects up by name.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the host with fresh prefs, and runs a user's commands.</summary>
static class Host
{
	public static void Open(int coins)
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("Coins", coins);
		Advertisement.result = ShowResult.Finished;
		Application.quitting = false;
		// Input keeps its axes in static state, so values set by an earlier test would carry over
		// unless each one is zeroed here.
		foreach (string axis in new[] { "Vertical", "Horizontal", "Fire1" }) {
			Input.SetAxis(axis, 0f);
		}
		Program.Start();
	}

	public static void OpenBattle()
	{
		Open(0);
		Run("click Play");
	}

	public static void Run(params string[] commands) => Array.ForEach(commands, Program.Execute);

	public static string Output(params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			Run(commands);
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	public static GameObject Find(string name) => GameObject.Find(name);
	public static string Text(string name) => Find(name).GetComponent<Text>().text;
	/// <summary>
	/// The result is false for a missing object as well as for a button that is not interactable.
	/// </summary>
	public static bool Pressable(string name) => Find(name)?.GetComponent<Button>().interactable == true;
	public static Tank Tank(string name) => Find(name).GetComponent<Tank>();
}
