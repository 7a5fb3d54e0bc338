// The example: the engine's host part. It loads MainMenu, then reads typed commands (see the README),
// hands them to the game's scripts as the engine would, and runs frames of 0.02 s.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Wait runs Math.Round(seconds / 0.02) frames in all: for wait 1 that is 50, of which 49 run
	/// in the loop and 1 is the frame that ends every command. Engine.Frame scales this by
	/// timeScale to get deltaTime.
	/// </summary>
	public const float FrameTime = 0.02f;
	/// <summary>
	/// The quit command or Application.quitting clears this, and Main then stops reading input.
	/// </summary>
	static bool running = true;
	/// <summary>
	/// Triggers reported by enter and not yet by exit. A trigger entered twice is listed twice, so
	/// one exit leaves it listed once.
	/// </summary>
	static readonly List<GameObject> inside = new List<GameObject>();

	public static void Main()
	{
		// Loading first names the file that Save writes at the end, and lets scripts built by the
		// first scene read stored values.
		PlayerPrefs.Load("playerprefs.txt");
		Scenes.Register();
		// A game script's Application.Quit ends the loop once the current command has finished.
		Application.quitting += () => running = false;
		Run("load MainMenu");
		string line;
		while (running && (line = Console.ReadLine()) != null) Run(line);
		// The engine saves PlayerPrefs when the application quits.
		PlayerPrefs.Save();
	}

	/// <summary>An object of the scene by name, shown or hidden.</summary>
	public static GameObject Find(string name)
	{
		return UnityEngine.Object.FindObjectsOfType<GameObject>(true).FirstOrDefault(g => g.name == name);
	}

	/// <summary>Runs one command; each but show and quit ends with a frame, as input arrives within one.</summary>
	public static void Run(string line)
	{
		Debug.ClearDeveloperConsole();
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		var target = words.Length > 1 ? Find(words[1]) : null;
		// Null outside GamePlay, the only scene that tags an object Player.
		var car = GameObject.FindGameObjectWithTag("Player");
		if (words[0] == "click" || words[0] == "enter" || words[0] == "exit" || words[0] == "hit") {
			// These checks run before the switch, so these four commands never reach a null target
			// or car. For example, click MainMenu with no method prints the usage and runs no
			// frame.
			string problem = target == null ? "no object named " + (words.Length > 1 ? words[1] : "")
				: words[0] == "click" ? (words.Length < 3 ? "usage: click OBJECT METHOD [ARG]" : null)
				: car == null ? "no player's car in this scene" : null;
			if (problem != null) { Console.WriteLine(problem); return; }
		}
		switch (words[0]) {
		case "load":
			// A missing name becomes an empty one, which no scene registers, so LoadScene logs an
			// error and the old scene stays. The trailing frame still runs.
			SceneManager.LoadScene(words.Length > 1 ? words[1] : "");
			break;
		case "click":
			// Words after the method are joined back with spaces and typed by Arg. With none,
			// SendMessage gets null and calls a parameterless method, and the default
			// RequireReceiver logs an error if nothing receives it.
			target.SendMessage(words[2], words.Length > 3 ? Arg(string.Join(" ", words.Skip(3))) : null);
			break;
		case "key":
			if (words.Length < 2 || !Enum.TryParse(words[1], true, out KeyCode key)) { Console.WriteLine("unknown key"); return; }
			// The frame that ends this command lets Update see GetKeyUp, and that same frame
			// clears the key again.
			Input.ReleaseKey(key);
			break;
		case "enter":
			inside.Add(target);
			target.SendMessage("OnTriggerEnter", car.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
			break;
		case "exit":
			inside.Remove(target);
			target.SendMessage("OnTriggerExit", car.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
			break;
		case "hit":
			target.SendMessage("OnCollisionEnter", new Collision(car), SendMessageOptions.DontRequireReceiver);
			car.SendMessage("OnCollisionEnter", new Collision(target), SendMessageOptions.DontRequireReceiver);
			break;
		case "speed":
			if (car == null || words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float speed)) { Console.WriteLine("usage: speed N, in GamePlay"); return; }
			car.GetComponent<RCCCarControllerV2>().speed = speed;
			break;
		case "wait":
			if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) { Console.WriteLine("usage: wait SECONDS"); return; }
			for (int i = 1; i < Math.Round(seconds / FrameTime); i++) Frame();
			break;
		case "show":
			foreach (var go in UnityEngine.Object.FindObjectsOfType<GameObject>()) Console.WriteLine(Describe(go));
			return;
		case "quit":
			running = false;
			return;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			return;
		}
		Frame();
	}

	/// <summary>
	/// Tries an integer first, then a bool, else keeps the text: "3" gives 3, "True" gives true,
	/// "1.5" stays a string.
	/// </summary>
	static object Arg(string text)
	{
		if (int.TryParse(text, out int number)) return number;
		if (bool.TryParse(text, out bool flag)) return flag;
		return text;
	}

	/// <summary>One frame: a trigger that the car is inside gets OnTriggerStay first, as physics runs before Update.</summary>
	static void Frame()
	{
		// Destroyed triggers, such as those of a scene left by load, compare equal to null through
		// Object's == and drop out here.
		inside.RemoveAll(t => t == null);
		var car = GameObject.FindGameObjectWithTag("Player");
		// A hidden trigger stays listed but gets no OnTriggerStay until it is shown again.
		foreach (var trigger in inside.ToArray())
			if (car != null && trigger.activeInHierarchy)
				trigger.SendMessage("OnTriggerStay", car.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
		Engine.Frame(FrameTime);
	}

	static string Describe(GameObject go)
	{
		string line = go.name;
		var text = go.GetComponent<Text>();
		if (text != null) line += " \"" + text.text + "\"";
		var slider = go.GetComponent<Slider>();
		if (slider != null) line += " slider " + slider.value;
		var sprite = go.GetComponent<SpriteRenderer>();
		if (sprite != null) line += " colour " + sprite.color;
		var light = go.GetComponent<Light>();
		if (light != null) line += light.enabled ? " light on" : " light off";
		if (go.transform.position.magnitude > 0) line += " at " + go.transform.position;
		return line;
	}
}
