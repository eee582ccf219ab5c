// The host: does Unity's part. It builds the scene that the game loads and runs its frames on the
// user's commands, one a line on standard input.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Start();
		string line;
		// Runs commands until standard input ends or a script calls Application.Quit, which sets
		// quitting.
		while (!Application.quitting && (line = System.Console.ReadLine()) != null) {
			Execute(line);
		}
	}

	/// <summary>Opens the garage, where the game starts, and runs its first frame.</summary>
	public static void Start()
	{
		// The loader must be set first: LoadLevel goes to Engine.Load, which clears the scene and
		// then calls it.
		Engine.loadScene = Scenes.Build;
		Application.LoadLevel("Hangar");
		// This frame sends Start to the new scripts before their first FixedUpdate and Update.
		Engine.Frame();
	}

	public static void Execute(string line)
	{
		string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault()) {
			// A blank or all-space line splits into no words, so FirstOrDefault gives null and
			// nothing runs.
			case null:
				break;
			case "click":
				Click(words[1]);
				break;
			case "key":
				Input.PressKey(System.Enum.Parse<KeyCode>(words[1]));
				Engine.Frame();
				break;
			case "axis":
				Input.SetAxis(words[1], Number(words[2]));
				break;
			case "wait":
				// Seconds become frames at deltaTime 0.02: "wait 1" runs 50 frames, while "wait
				// 0.01" rounds to 0 and runs none.
				for (int i = 0; i < System.Math.Round(Number(words[1]) / Time.deltaTime) && !Application.quitting; i++) {
					Engine.Frame();
				}
				break;
			case "screen":
				// Width over height: "screen 16 9" gives about 1.78.
				Camera.main.aspect = Number(words[1]) / Number(words[2]);
				break;
			case "show":
				Show();
				break;
			default:
				System.Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same whatever the machine's locale.
	/// </summary>
	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	static void Click(string name)
	{
		// An object that is missing or inactive, or has no Button, gives null, which is not true,
		// so only the message is printed.
		if (GameObject.Find(name)?.GetComponent<Button>()?.Press() == true) {
			Engine.Frame();
		} else {
			System.Console.WriteLine(name + " can't be pressed");
		}
	}

	static void Show()
	{
		foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy)) {
			System.Console.WriteLine(string.Concat(o.name, " ", o.transform.position,
				o.GetComponent<Text>() is Text text ? " text=" + text.text : "",
				o.GetComponent<Image>() is Image image ? " fill=" + image.fillAmount.ToString("F2") : "",
				o.GetComponent<Button>() is Button button ? (button.interactable ? " button" : " button(disabled)") : "",
				o.GetComponent<RectTransform>() is RectTransform rect ? " anchored=" + rect.anchoredPosition : ""));
		}
	}
}
