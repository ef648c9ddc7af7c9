// The example host: a short program that plays the engine's part for the game's scripts, and no more.
// It builds the scenes in code, loads "menu", then reads one command a line from standard input, runs
// it and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class game {
	/// <summary>The time of one frame, in seconds.</summary>
	public const float frame = 0.01f;
	static int placed;

	public static void Main() {
		Console.Write(Start());
		for (string line; (line = Console.ReadLine()) != null; ) Console.Write(Do(line));
	}

	/// <summary>Starts the game on the menu scene and gives its first screen.</summary>
	public static string Start() {
		Application.build = Build;
		Application.LoadLevel("menu");
		Application.Frame(0);
		Application.Frame(0);
		return Screen();
	}

	/// <summary>Runs one command and gives the screen after it.</summary>
	public static string Do(string command) {
		var level = Application.loadedLevelName;
		var words = command.Split(' ', 2);
		var arg = words.Length > 1 ? words[1] : "";
		var target = GameObject.Find(arg);
		if (target == null && words[0] == "tap") return "no object named " + arg + "\n";
		if (words[0] == "tap") {
			Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(target.transform.position.x, target.transform.position.y) } };
			Application.Frame(frame);
		} else if (words[0] == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) {
			for (int i = (int)Math.Round(seconds / frame); i > 0; i--) Application.Frame(frame);
		} else {
			return "unknown command: " + command + "\n";
		}
		if (Application.loadedLevelName != level) Application.Frame(0);
		return Screen();
	}

	static string Screen() {
		var s = new StringBuilder("level " + Application.loadedLevelName + "\n");
		foreach (var g in GameObject.all) {
			if (g.GetComponent<TextMesh>() != null) s.Append(g.name + ": " + g.GetComponent<TextMesh>().text + "\n");
			if (g.guiText != null && g.guiText.enabled) s.Append(g.name + ": " + g.guiText.text + "\n");
			if (g.guiTexture != null && g.guiTexture.enabled) s.Append(g.name + " [" + g.guiTexture.texture.name + "]\n");
		}
		if (Application.played.Count > 0)
			s.Append("played: " + string.Join(", ", Application.played.GroupBy(p => p).Select(p => p.Count() > 1 ? p.Key + " x" + p.Count() : p.Key)) + "\n");
		Application.played.Clear();
		return s.Append("\n").ToString();
	}

	static GameObject Obj(string name, params Type[] parts) {
		var g = new GameObject(name);
		g.transform.position = new Vector3(2 * placed++, 0, 0);
		foreach (var t in parts) g.AddComponent(t);
		if (g.guiTexture != null) g.guiTexture.texture = new Texture2D(name);
		return g;
	}

	static void Build(string level) {
		placed = 0;
		if (level == "menu") {
			var camera = Obj("camera", typeof(Camera), typeof(onmousedownmobile));
			camera.tag = "MainCamera";
			camera.transform.position = new Vector3(0, 0, -10);
			var path = Obj("camerapath", typeof(Animation));
			path.animation.clip = "camerastart";
			Obj("play", typeof(Collider), typeof(AudioSource), typeof(playbutton)).GetComponent<playbutton>().camerapath = path;
			Obj("reverse", typeof(Collider), typeof(AudioSource), typeof(reverseselect));
			Obj("reverseicon", typeof(TextMesh), typeof(reverseicon));
			Obj("time", typeof(Collider), typeof(AudioSource), typeof(timeselect));
			Obj("timeicon", typeof(TextMesh), typeof(timeicon));
			Obj("players", typeof(Collider), typeof(AudioSource), typeof(playersselect));
			Obj("playersicon", typeof(TextMesh), typeof(playersicon));
			Obj("tofu", typeof(Collider), typeof(AudioSource), typeof(loadlevel));
			Obj("water", typeof(Collider), typeof(AudioSource), typeof(loadlevel));
		}
	}
}
