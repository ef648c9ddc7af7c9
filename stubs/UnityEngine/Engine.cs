// A plain stand-in for the Unity engine, which can't be had here: not the engine, only the types and
// members that the game's scripts call, each doing the plain thing that lets them run. The screen is
// flat: the camera looks straight along z, a screen point is the world's x and y, and a collider or a
// GUI texture covers one unit round its object's position.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	internal GameObject owner;
	public T GetComponent<T>() where T : class => owner.components.OfType<T>().FirstOrDefault();
	public Component[] GetComponents(Type type) => owner.components.Where(type.IsInstanceOfType).ToArray();
	public AudioSource audio => GetComponent<AudioSource>();
	public Camera camera => GetComponent<Camera>();
	public Rigidbody rigidbody => GetComponent<Rigidbody>();
	public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
	public GUITexture guiTexture => GetComponent<GUITexture>();
	public GUIText guiText => GetComponent<GUIText>();
	public Animation animation => GetComponent<Animation>();
	public NetworkView networkView => GetComponent<NetworkView>();
}

public class GameObject : Object {
	/// <summary>The objects of the loaded scene.</summary>
	public static readonly List<GameObject> all = new List<GameObject>();
	public string name, tag = "Untagged";
	internal readonly List<Component> components = new List<Component>();
	public Transform transform;

	public GameObject(string name) {
		this.name = name;
		owner = this;
		all.Add(this);
		transform = (Transform)AddComponent(typeof(Transform));
	}

	public Component AddComponent(Type type) {
		var c = (Component)Activator.CreateInstance(type);
		c.owner = this;
		components.Add(c);
		return c;
	}

	public static GameObject Find(string name) => all.Find(g => g.name == name);

	public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

	public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
		bool heard = false;
		foreach (var b in components.OfType<MonoBehaviour>().ToArray()) heard |= b.Call(methodName, value);
		if (!heard && options == SendMessageOptions.RequireReceiver) Console.Error.WriteLine("SendMessage " + methodName + " has no receiver on " + name);
	}
}

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public class Component : Object {
	public GameObject gameObject => owner;
	public Transform transform => owner.transform;
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool started;

	// Calls a message method, private or public; what it throws is reported and play goes on.
	internal bool Call(string method, object value = null) {
		var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m == null) return false;
		try { m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }); }
		catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
		return true;
	}
}

public class Transform : Component {
	public Vector3 position;
	public Quaternion localRotation;

	// Turns the direction into this object's own axes; objects here turn only about the up axis.
	public Vector3 InverseTransformDirection(Vector3 d) {
		double a = localRotation.eulerAngles.y * Math.PI / 180, c = Math.Cos(a), s = Math.Sin(a);
		return new Vector3((float)(d.x * c - d.z * s), d.y, (float)(d.x * s + d.z * c));
	}

	public void Rotate(float x, float y, float z) {
		localRotation.eulerAngles = localRotation.eulerAngles + new Vector3(x, y, z);
	}

	internal bool Covers(Vector3 p) => Math.Abs(p.x - position.x) <= .5f && Math.Abs(p.y - position.y) <= .5f;
}

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 up => new Vector3(0, 1, 0);
	public static Vector3 forward => new Vector3(0, 0, 1);
	public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
	public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
}

/// <summary>A rotation kept as its Euler angles in degrees.</summary>
public struct Quaternion {
	public Vector3 eulerAngles;
	public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
}

public static class Mathf {
	public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
}

public static class Time {
	public static float deltaTime, timeScale = 1;
}

public class AudioListener : Behaviour {
	public static float volume = 1;
}

public struct Touch {
	public TouchPhase phase;
	public Vector2 position;
}

public enum TouchPhase { Began }

public static class Input {
	public static Touch[] touches = new Touch[0];
	public static int touchCount => touches.Length;
	public static Touch GetTouch(int index) => touches[index];
}

public struct Ray {
	public Vector3 origin, direction;
	public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
}

public struct RaycastHit {
	public Collider collider;
	public Transform transform => collider.transform;
}

public class Camera : Behaviour {
	public static Camera main => GameObject.all.Where(g => g.tag == "MainCamera").Select(g => g.camera).FirstOrDefault();
	public Ray ScreenPointToRay(Vector3 p) => new Ray(new Vector3(p.x, p.y, transform.position.z), Vector3.forward);
}

public class Collider : Component { }

public class Collision {
	public GameObject gameObject;
}

public static class Physics {
	// The nearest collider ahead on a ray that goes along z.
	public static bool Raycast(Ray ray, out RaycastHit hit, float distance = float.PositiveInfinity) {
		hit = new RaycastHit { collider = GameObject.all.Select(g => g.GetComponent<Collider>())
			.Where(c => c != null && c.transform.Covers(ray.origin))
			.Where(c => c.transform.position.z >= ray.origin.z && c.transform.position.z - ray.origin.z <= distance)
			.OrderBy(c => c.transform.position.z).FirstOrDefault() };
		return hit.collider != null;
	}
}

public class Rigidbody : Component {
	public Vector3 velocity;
}

/// <summary>A blank placeholder for the art, known by its name.</summary>
public class Texture2D {
	public string name;
	public Texture2D(string name) { this.name = name; }
}

public class GUITexture : Behaviour {
	public Texture2D texture;
	// Answers for a hidden texture too.
	public bool HitTest(Vector3 screenPosition) => transform.Covers(screenPosition);
}

public class GUIText : Behaviour {
	public string text;
}

public class TextMesh : Component {
	public string text;
}

public class AudioSource : Behaviour {
	public float pitch = 1;
	public void Play() => Application.played.Add(gameObject.name + " sound");
}

public class AnimationState {
	public float speed = 1;
}

/// <summary>Holds one clip, which Play plays.</summary>
public class Animation : Behaviour {
	public string clip;
	readonly AnimationState state = new AnimationState();
	public AnimationState this[string name] => name == clip ? state : null;
	public void Play() => Application.played.Add(clip + " clip at speed " + state.speed);
}

public class ParticleSystem : Component {
	public bool enableEmission = true;
}

/// <summary>The device: its calls are recorded for the screen to show.</summary>
public static class Handheld {
	public static void Vibrate() => Application.played.Add("vibration");
	public static void StartActivityIndicator() => Application.played.Add("activity indicator");
}

public class TouchScreenKeyboard {
	/// <summary>The keyboard open on the screen, if any.</summary>
	public static TouchScreenKeyboard shown;
	public string text;
	public static TouchScreenKeyboard Open(string text) => shown = new TouchScreenKeyboard { text = text };
}

public class RPC : Attribute { }

public static class Application {
	public static int loadedLevel;
	public static string loadedLevelName;
	/// <summary>The levels in the order of their first load; a level's index is its place here.</summary>
	public static readonly List<string> levels = new List<string>();
	/// <summary>The sounds, clips and device calls since the host last cleared it.</summary>
	public static readonly List<string> played = new List<string>();
	/// <summary>Builds the named scene's objects; the host sets it.</summary>
	public static Action<string> build;
	static string pending;

	public static void LoadLevel(string name) { pending = name; }
	public static void LoadLevel(int index) { pending = levels[index]; }

	/// <summary>
	/// The engine's loop: one frame of the given time, then the last load that the frame asked for,
	/// with Awake on every script once the whole scene exists.
	/// </summary>
	public static void Frame(float seconds) {
		Time.deltaTime = seconds * Time.timeScale;
		Network.Poll();
		foreach (var b in Scripts()) {
			if (!b.enabled) continue;
			if (!b.started) { b.started = true; b.Call("Start"); }
			b.Call("Update");
		}
		Input.touches = new Touch[0];
		if (pending == null) return;
		loadedLevelName = pending;
		pending = null;
		if (!levels.Contains(loadedLevelName)) levels.Add(loadedLevelName);
		loadedLevel = levels.IndexOf(loadedLevelName);
		GameObject.all.Clear();
		TouchScreenKeyboard.shown = null;
		build(loadedLevelName);
		foreach (var b in Scripts()) b.Call("Awake");
	}

	internal static MonoBehaviour[] Scripts() => GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
}
}
