// Stand-in for the game engine (UnityEngine, its UI, SceneManagement and AI parts), which can't be had here.
// It holds only the members that the scripts in src/ and the host in host/ call: a plain player loop with
// coroutines, transforms, sphere colliders and a straight-line nav agent. Nothing is drawn and no sound is
// played: AudioSource.Play and Application.OpenURL print instead.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

public class Object {
	public string name { get; set; }
	/// <summary>
	/// The argument is cast to GameObject, so passing a component throws here; Unity keeps that
	/// component's GameObject.
	/// </summary>
	public static void DontDestroyOnLoad(Object target)
	{
		((GameObject)target).kept = true;
	}
	public override string ToString() { return name; }
}

public class GameObject : Object {
	public static List<GameObject> all = new List<GameObject>();
	public List<Component> components = new List<Component>();
	public string tag = "Untagged";
	public bool activeSelf = true;
	internal bool kept;
	public Transform transform;
	public GameObject(string name)
	{
		this.name = name;
		transform = AddComponent<Transform>();
		all.Add(this);
	}
	public bool activeInHierarchy{get{return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);}}
	/// <summary>
	/// Only the flag changes: no OnEnable or OnDisable is called, unlike Unity.
	/// </summary>
	public void SetActive(bool value) { activeSelf = value; }
	public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
	/// <summary>
	/// Awake waits for the next PlayerLoop.Step here; Unity calls it inside AddComponent for an
	/// active object.
	/// </summary>
	public T AddComponent<T>() where T : Component, new()
	{
		T c = new T();
		c.name = name;
		c.gameObject = this;
		components.Add(c);
		return c;
	}
	/// <summary>
	/// A method no script has is skipped silently; Unity's default logs an error.
	/// </summary>
	public void SendMessage(string methodName, object value)
	{
		foreach (MonoBehaviour b in components.OfType<MonoBehaviour>())
			b.Call(methodName, value);
	}
	/// <summary>
	/// Inactive objects are found too, unlike Unity, which returns only active ones.
	/// </summary>
	public static GameObject Find(string name) { return all.Find(g => g.name == name); }
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform{get{return gameObject.transform;}}
	public string tag{get{return gameObject.tag;}}
	public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
}

public class Transform : Component {
	public Vector3 localPosition { get; set; }
	public Quaternion localRotation { get; set; } = Quaternion.identity;
	public Transform parent { get; private set; }
	public Vector3 position {
		get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
		set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
	}
	public Quaternion rotation {
		get { return parent == null ? localRotation : parent.rotation * localRotation; }
		set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
	}
	public Vector3 right{get{return rotation * Vector3.right;}}
	public Vector3 up{get{return rotation * new Vector3(0, 1, 0);}}
	// Keeps the world pose, as the engine does.
	public void SetParent(Transform p)
	{
		Vector3 pos = position;
		Quaternion rot = rotation;
		parent = p;
		position = pos;
		rotation = rot;
	}
	public void LookAt(Vector3 target)
	{
		Vector3 d = target - position;
		rotation = Quaternion.Euler(-Mathf.Atan2(d.y, (float)Math.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
	}
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero{get{return new Vector3(0, 0, 0);}}
	public static Vector3 right{get{return new Vector3(1, 0, 0);}}
	public float magnitude{get{return (float)Math.Sqrt(Dot(this, this));}}
	public Vector3 normalized{get{return magnitude > 0 ? this / magnitude : zero;}}
	public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
	public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
	public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }
	public override string ToString() { return $"({x:F2}, {y:F2}, {z:F2})"; }
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity{get{return new Quaternion(0, 0, 0, 1);}}
	static Quaternion Axis(float degrees, Vector3 a)
	{
		float h = degrees * Mathf.Deg2Rad / 2;
		return new Quaternion(a.x * Mathf.Sin(h), a.y * Mathf.Sin(h), a.z * Mathf.Sin(h), Mathf.Cos(h));
	}
	// Turns about z first, then x, then y, as the engine does.
	public static Quaternion Euler(float x, float y, float z) { return Axis(y, new Vector3(0, 1, 0)) * Axis(x, Vector3.right) * Axis(z, new Vector3(0, 0, 1)); }
	public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }
	public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
	public Vector3 eulerAngles {
		get {
			Vector3 e = new Vector3((float)Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1)), Mathf.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y)), Mathf.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))) * Mathf.Rad2Deg;
			return new Vector3((e.x + 360) % 360, (e.y + 360) % 360, (e.z + 360) % 360);
		}
	}
	public static Quaternion operator *(Quaternion a, Quaternion b)
	{
		return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}
	public static Vector3 operator *(Quaternion q, Vector3 v)
	{
		Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
		return new Vector3(r.x, r.y, r.z);
	}
}

public static class Mathf {
	public const float Deg2Rad = (float)Math.PI / 180, Rad2Deg = 180 / (float)Math.PI;
	public static float Sin(float f) { return (float)Math.Sin(f); }
	public static float Cos(float f) { return (float)Math.Cos(f); }
	public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
}

public static class Random {
	static System.Random rng = new System.Random();
	public static int Range(int min, int max) { return rng.Next(min, max); }
	public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	public static Vector3 insideUnitSphere {
		get {
			Vector3 v;
			do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.magnitude > 1);
			return v;
		}
	}
}

public static class Time {
	public static float deltaTime, time, timeScale = 1;
	public static int frameCount;
}

public enum TouchPhase { Began, Moved, Ended }

public struct Touch {
	public TouchPhase phase;
	public Vector3 position;
}

public static class Input {
	// Set by the host: the fingers on the screen this frame.
	public static Touch[] touches = new Touch[0];
	public static int touchCount{get{return touches.Length;}}
	public static Touch GetTouch(int index) { return touches[index]; }
}

public static class Screen {
	/// <summary>
	/// Fixed here; Unity reports the real screen size.
	/// </summary>
	public static int width = 1280, height = 720;
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color red{get{return new Color(1, 0, 0, 1);}}
	public override string ToString() { return $"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})"; }
}

public class Light : Component {
	public float intensity = 1;
}

public class Camera : Component {
}

public class Canvas : Component {
	public bool enabled = true;
}

public class AudioClip : Object {
	public AudioClip(string name) { this.name = name; }
}

public class AudioSource : Component {
	public AudioClip clip;
	public void Play() { Console.WriteLine("sound: " + clip); }
}

public static class Debug {
	public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
}

public static class Application {
	public static void OpenURL(string url) { Console.WriteLine("open: " + url); }
}

public class WaitForSeconds {
	public float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

// A sphere round its object's position.
public class Collider : Component {
	public float radius = .5f;
	public bool isTrigger;
}

public struct Ray {
	public Vector3 origin, direction;
	public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
}

public struct RaycastHit {
	public Collider collider;
	public Vector3 point;
	public float distance;
}

public static class Physics {
	// The nearest collider that the ray enters within maxDistance; one round the origin is passed over.
	public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
	{
		hit = new RaycastHit { distance = maxDistance };
		foreach (Collider c in PlayerLoop.Active<Collider>())
		{
			Vector3 oc = ray.origin - c.transform.position;
			float b = Vector3.Dot(oc, ray.direction), cc = Vector3.Dot(oc, oc) - c.radius * c.radius;
			if (cc <= 0 || b * b < cc)
				continue;
			float t = -b - (float)Math.Sqrt(b * b - cc);
			if (t >= 0 && t <= hit.distance)
				hit = new RaycastHit { collider = c, point = ray.origin + ray.direction * t, distance = t };
		}
		return hit.collider != null;
	}
}

public class MonoBehaviour : Component {
	const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
	internal bool awoken, started;
	List<Routine> routines = new List<Routine>();
	class Routine {
		public IEnumerator e;
		public int frame;
		public float until;
	}
	// Runs the coroutine at once up to its first yield, then from the next frame on, after Update.
	public void StartCoroutine(IEnumerator routine)
	{
		Routine r = new Routine { e = routine };
		if (Resume(r))
			routines.Add(r);
	}
	static bool Resume(Routine r)
	{
		if (!r.e.MoveNext())
			return false;
		r.frame = Time.frameCount;
		r.until = r.e.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
		return true;
	}
	internal void RunCoroutines()
	{
		foreach (Routine r in routines.ToArray())
			if (Time.frameCount > r.frame && Time.time >= r.until && !Resume(r))
				routines.Remove(r);
	}
	internal object Call(string method, params object[] args)
	{
		return GetType().GetMethod(method, flags)?.Invoke(this, args);
	}
}

// The player loop: the host steps it a frame at a time.
public static class PlayerLoop {
	static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
	internal static List<T> Active<T>()
	{
		return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
	}
	public static void Step(float seconds)
	{
		SceneManager.LoadPending();
		Time.frameCount++;
		Time.deltaTime = seconds * Time.timeScale;
		Time.time += Time.deltaTime;
		foreach (MonoBehaviour b in Active<MonoBehaviour>().Where(b => !b.awoken))
		{
			b.awoken = true;
			b.Call("Awake");
		}
		foreach (MonoBehaviour b in Active<MonoBehaviour>().Where(b => !b.started))
		{
			b.started = true;
			if (b.Call("Start") is IEnumerator e)
				b.StartCoroutine(e);
		}
		foreach (MonoBehaviour b in Active<MonoBehaviour>().Where(b => b.started))
			b.Call("Update");
		// Only active objects' coroutines advance, so deactivating an object pauses them here;
		// Unity stops them.
		foreach (MonoBehaviour b in Active<MonoBehaviour>())
			b.RunCoroutines();
		// Triggers come after Update and coroutines here; Unity sends them from its physics step,
		// before Update.
		Triggers();
	}
	// OnTriggerEnter on both objects when two colliders start to overlap and one of them is a trigger.
	static void Triggers()
	{
		// No Rigidbody is needed and only OnTriggerEnter is sent; Unity needs a Rigidbody on one
		// side and also sends Stay and Exit.
		List<Collider> cs = Active<Collider>();
		HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
		for (int i = 0; i < cs.Count; i++)
			for (int j = i + 1; j < cs.Count; j++)
			{
				Collider a = cs[i], b = cs[j];
				if (!(a.isTrigger || b.isTrigger) || Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius)
					continue;
				now.Add((a, b));
				if (!touching.Contains((a, b)))
				{
					a.SendMessage("OnTriggerEnter", b);
					b.SendMessage("OnTriggerEnter", a);
				}
			}
		touching = now;
	}
}
}

namespace UnityEngine.SceneManagement {

public static class SceneManager {
	// Filled by the host: what builds each scene.
	public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
	static string pending;
	// Takes effect at the start of the next frame, as in the engine.
	public static void LoadScene(string sceneName) { pending = sceneName; }
	internal static void LoadPending()
	{
		if (pending == null)
			return;
		// Dropped objects get no OnDestroy here, unlike Unity.
		GameObject.all.RemoveAll(g => !g.kept);
		string name = pending;
		pending = null;
		// An unregistered name throws KeyNotFoundException here; Unity logs an error.
		scenes[name]();
	}
}
}

namespace UnityEngine.UI {

public class Image : Component {
	public float fillAmount = 1;
	public Color color = new Color(1, 1, 1, 1);
}

public class Text : Component {
	public string text = "";
	public Color color = new Color(1, 1, 1, 1);
}
}

namespace UnityEngine.AI {

// Walks straight to its destination: there is no nav mesh.
public class NavMeshAgent : MonoBehaviour {
	public float speed = 3.5f;
	public bool isStopped;
	public Vector3 destination;
	bool hasPath;
	public bool SetDestination(Vector3 target)
	{
		destination = target;
		hasPath = true;
		// Always true here; Unity returns false when no path can be requested.
		return true;
	}
	void Update()
	{
		Vector3 d = destination - transform.position;
		if (hasPath && !isStopped)
			transform.position = d.magnitude <= speed * Time.deltaTime ? destination : transform.position + d.normalized * speed * Time.deltaTime;
	}
}
}
