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
	/// <summary>
	/// Counts the objects placed in the scene being built. Each one sits 2 units right of the one
	/// before, so the one-unit covers of neighbours don't overlap and a tap lands on one object.
	/// </summary>
	static int placed;

	/// <summary>
	/// Every screen ends with an empty line, which is how a process reading this output, like the
	/// lobby tests' second copy, knows where a screen ends.
	/// </summary>
	public static void Main() {
		Console.Write(Start());
		for (string line; (line = Console.ReadLine()) != null; ) Console.Write(Do(line));
	}

	/// <summary>Starts the game on the menu scene and gives its first screen.</summary>
	public static string Start() {
		Application.build = Build;
		// LoadLevel only marks the load. The first Frame(0) runs out the old scene, then builds
		// the menu and runs Awake; the second Frame(0) runs each new script's Start and Update
		// before the screen is taken.
		Application.LoadLevel("menu");
		Application.Frame(0);
		Application.Frame(0);
		return Screen();
	}

	/// <summary>Runs one command and gives the screen after it.</summary>
	public static string Do(string command) {
		// A load clears GameObject.all and builds it again, so if the first object differs
		// afterwards, the command has loaded a new scene.
		var scene = GameObject.all.FirstOrDefault();
		var words = command.Split(' ', 2);
		var arg = words.Length > 1 ? words[1] : "";
		var target = GameObject.Find(arg);
		var car = GameObject.all.Find(g => g.tag == "Player");
		// These checks come before the switch, so the cases below can use target and car safely;
		// each "is ... or ..." pattern tests the word against the whole list.
		if (target == null && words[0] is "tap" or "hit" or "leave" or "enter") return "no object named " + arg + "\n";
		if (car == null && words[0] is "speed" or "hit" or "leave" or "enter") return "no car here\n";
		try {
			switch (words[0]) {
			case "tap":
				// The touch is placed at the target's x and y, where the camera's ray along z
				// meets the target's collider. Frame clears the touches after this one frame.
				Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(target.transform.position.x, target.transform.position.y) } };
				Application.Frame(frame);
				break;
			case "wait":
				// Seconds become whole frames: wait 1.1 runs 110 frames, wait 0.96 runs 96, and
				// anything under 0.005 runs none.
				for (int i = (int)Math.Round(Number(arg) / frame); i > 0; i--) Application.Frame(frame);
				break;
			case "speed":
				var v = arg.Split(' ');
				// Needs three numbers; with fewer, the IndexOutOfRangeException is reported below
				// as not a number. No frame runs here, so the next wait shows the effect.
				car.rigidbody.velocity = new Vector3(Number(v[0]), Number(v[1]), Number(v[2]));
				break;
			case "hit":
				car.SendMessage("OnCollisionEnter", new Collision { gameObject = target });
				break;
			case "leave":
				car.SendMessage("OnCollisionExit", new Collision { gameObject = target });
				break;
			case "enter":
				target.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
				break;
			case "type" when TouchScreenKeyboard.shown != null:
				TouchScreenKeyboard.shown.text = arg;
				break;
			default:
				return "unknown command: " + command + "\n";
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
			// float.Parse throws FormatException on a bad or empty number, so a bare "wait" ends
			// here too.
			return "not a number in: " + command + "\n";
		}
		// A scene that has just loaded runs its first frame before the screen shows it.
		if (GameObject.all.FirstOrDefault() != scene) Application.Frame(0);
		return Screen();
	}

	/// <summary>
	/// Renders the scene as text: the level name; then, in creation order, each text mesh, shown
	/// GUI text and shown GUI texture; then the car's state, the keyboard, any changed time scale
	/// or volume, and what played.
	/// </summary>
	static string Screen() {
		var s = new StringBuilder("level " + Application.loadedLevelName + "\n");
		foreach (var g in GameObject.all) {
			if (g.GetComponent<TextMesh>() != null) s.Append(g.name + ": " + g.GetComponent<TextMesh>().text + "\n");
			if (g.guiText != null && g.guiText.enabled) s.Append(g.name + ": " + g.guiText.text + "\n");
			if (g.guiTexture != null && g.guiTexture.enabled) s.Append(g.name + " [" + g.guiTexture.texture.name + "]\n");
		}
		var car = GameObject.all.Find(g => g.tag == "Player");
		if (car?.GetComponent<carcontrol>() != null) {
			// Car adds the engine's AudioSource before the skid's, so the skid is the second one.
			var skid = (AudioSource)car.GetComponents(typeof(AudioSource))[1];
			s.Append("go " + carcontrol.go + ", smoke " + (car.particleSystem.enableEmission ? "on" : "off") + ", skid " + (skid.enabled ? "on" : "off") + " at pitch " + skid.pitch.ToString("f2") + "\n");
		}
		if (car?.GetComponent<carcontrolmultiplayer>() != null) s.Append("go " + carcontrolmultiplayer.go + ", peer " + Network.peerType + "\n");
		if (TouchScreenKeyboard.shown != null) s.Append("keyboard: " + TouchScreenKeyboard.shown.text + "\n");
		if (Time.timeScale != 1 || AudioListener.volume != 1) s.Append("time scale " + Time.timeScale + ", volume " + AudioListener.volume + "\n");
		if (Application.played.Count > 0)
			s.Append("played: " + string.Join(", ", Application.played.GroupBy(p => p).Select(p => p.Count() > 1 ? p.Key + " x" + p.Count() : p.Key)) + "\n");
		// Cleared so that each screen lists only what happened since the one before.
		Application.played.Clear();
		return s.Append("\n").ToString();
	}

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>
	/// The GameObject constructor adds the object to the scene. A GUI texture is given a texture
	/// named after its object, so the screen shows "menu [menu]".
	/// </summary>
	static GameObject Obj(string name, params Type[] parts) {
		var g = new GameObject(name);
		g.transform.position = new Vector3(2 * placed++, 0, 0);
		foreach (var t in parts) g.AddComponent(t);
		if (g.guiTexture != null) g.guiTexture.texture = new Texture2D(name);
		return g;
	}

	/// <summary>
	/// The multiplayer test comes before the tofu/water test because "tofumultiplayer" also starts
	/// with "tofu"; any other name builds an empty scene.
	/// </summary>
	static void Build(string level) {
		placed = 0;
		if (level == "menu") {
			var camera = Obj("camera", typeof(Camera), typeof(onmousedownmobile));
			camera.tag = "MainCamera";
			// The camera sits behind the objects at z 0, since Raycast only finds colliders at or
			// beyond the ray's start.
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
		} else if (level.EndsWith("multiplayer")) {
			Obj("network", typeof(NetworkView), typeof(networkconnnect));
			foreach (var button in new[] { "player1", "player2", "ae86", "rx7fc", "rx7fd", "skyline", "sil80", "evo", "menu", "retry", "pause", "go" })
				Obj(button, typeof(GUITexture));
			Obj("ipnumber", typeof(GUIText));
			Obj("counter", typeof(GUIText));
			Obj("countdown");
			Car(typeof(carcontrolmultiplayer));
		} else if (level.StartsWith("tofu") || level.StartsWith("water")) {
			bool tofu = level.StartsWith("tofu");
			Obj("start", typeof(Collider), typeof(timer));
			Obj("sprinter", typeof(Collider));
			// Hidden until a run ends, and racemenu acts only on a button that is shown.
			Obj("menu", typeof(GUITexture)).guiTexture.enabled = false;
			Obj("retry", typeof(GUITexture)).guiTexture.enabled = false;
			if (!tofu) Obj("waterspill", typeof(GUITexture));
			Obj(tofu ? "tofuhealth" : "waterhealth", typeof(GUITexture));
			var penalty = Car(typeof(carcontrol), typeof(racemenu)).AddComponent(tofu ? typeof(penaltytimer) : typeof(penaltytimerwater));
			// The texts come after the car, so that they show the time of the frame that they are in.
			Obj("time", typeof(GUIText), typeof(printstarttime));
			if (tofu) Obj("penalty", typeof(GUIText), typeof(printpenaltytime));
			// The penalty timer's textures and gauge, set as the engine's inspector would.
			foreach (var f in penalty.GetType().GetFields()) {
				// A Texture2D field gets a texture named after the field. A GUITexture field gets
				// the texture of the object with the field's name, or null if there is no such
				// object.
				if (f.FieldType == typeof(Texture2D)) f.SetValue(penalty, new Texture2D(f.Name));
				if (f.FieldType == typeof(GUITexture)) f.SetValue(penalty, GameObject.Find(f.Name)?.guiTexture);
			}
		}
	}

	static GameObject Car(params Type[] scripts) {
		foreach (var wheel in new[] { "FLWheel", "FRWheel", "RLWheel", "RRWheel" }) Obj(wheel);
		// The engine's sound, then the skid's.
		var car = Obj("car", new[] { typeof(Collider), typeof(Rigidbody), typeof(AudioSource), typeof(AudioSource), typeof(ParticleSystem), typeof(tyresmoke) }.Concat(scripts).ToArray());
		car.tag = "Player";
		return car;
	}
}
