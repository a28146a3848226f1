// The start: loads PlayerSelect and plays. Each line of standard input names the keys held for the
// next second (left, right, space, f), or is a digit that clicks that character's button.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
	public static void Main() {
		Scenes.Register();
		SceneManager.LoadScene("PlayerSelect");
		Host.Step();
		Print();
		string line;
		while ((line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line.Length > 0 && line.All(char.IsDigit)) {
				Click(line);
				Host.Run(1);
			} else {
				Play(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			Print();
		}
	}

	// A second of play: each key is pressed at its start and released in its last frame.
	public static void Play(params string[] keys) {
		foreach (var key in keys) Host.Press(key);
		Host.Run(1 - Time.deltaTime);
		foreach (var key in keys) Host.Release(key);
		Host.Step();
	}

	// Selects the button of that name and clicks it, as PlayerSelect's buttons do.
	public static void Click(string button) {
		var selected = Find(button);
		var controller = Object.FindObjectsOfType<PlayerSelectController>().FirstOrDefault();
		if (selected == null || controller == null) {
			Console.WriteLine("no button " + button + " here");
			return;
		}
		EventSystem.current.SetSelectedGameObject(selected.gameObject);
		controller.PlayGame();
	}

	// The active object of that name, or null.
	public static Transform Find(string name) {
		return Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == name);
	}

	static void Print() {
		Console.WriteLine(SceneManager.GetActiveScene().name);
		foreach (var t in Object.FindObjectsOfType<Transform>()) {
			var text = t.GetComponent<Text>();
			Console.WriteLine("  " + t.name + " " + t.position + (text != null ? " \"" + text.text + "\"" : ""));
		}
	}
}
