// Host example: does the engine's part for the scripts in src/. It builds the scenes "Menu" and "Game" in code
// with the engine stand-in (art is a blank placeholder), runs the player loop at 60 frames a second and turns
// the commands typed on standard input into taps and drags.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host {

	public static void Main()
	{
		// Start already steps one frame, so the Menu scene is built and has had Awake, Start and
		// one Update before the first command is read; the loop ends when standard input closes.
		Start();
		string line;
		while((line = Console.ReadLine()) != null)
			Command(line);
	}
	public static void Start()
	{
		// Objects and timeScale are static and outlive a run, so each Play test, which calls Start
		// again, would otherwise see the last test's objects or a clock left at 0 by a pause.
		GameObject.all.Clear();
		Time.timeScale = 1;
		SceneManager.scenes["Menu"] = Menu;
		SceneManager.scenes["Game"] = Game;
		// LoadScene only records the name; the Step below builds the scene through
		// SceneManager.LoadPending at the start of its frame.
		SceneManager.LoadScene("Menu");
		PlayerLoop.Step(1/60f);
	}
	public static void Command(string line)
	{
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(a.Length == 0)
			return;
		// Every word after the command is parsed as a number, with 0 for text such as a method
		// name; a command short of numbers, as "wait" alone, throws IndexOutOfRangeException.
		float[] v = a.Skip(1).Select(s => float.TryParse(s, out float f) ? f : 0).ToArray();
		switch(a[0])
		{
			case "wait":
			// Seconds become whole 60 Hz frames: "wait 0.1" runs 6 steps and "wait 2.1" runs 126.
			for(int i=0; i<Math.Round(v[0]*60); i++)
				PlayerLoop.Step(1/60f);
			break;
			case "click":
			Click(a[1].Split('.'), a.Length > 2 ? a[2] : null);
			break;
			case "drag":
			// Each phase gets its own frame, so a drag takes three steps, with one Moved touch
			// carrying the whole move.
			Touch(TouchPhase.Began, v[0], v[1]);
			Touch(TouchPhase.Moved, v[2], v[3]);
			Touch(TouchPhase.Ended, v[2], v[3]);
			// Without this the Ended touch would stay in Input.touches and be read again on every
			// later frame.
			Input.touches = new Touch[0];
			break;
			case "show":
			// The name is joined back with spaces, since names like "Loading Text" were split; a
			// name not found gives null and Show throws.
			Show(GameObject.Find(string.Join(" ", a.Skip(1))));
			break;
			default:
			Console.WriteLine("commands: wait S, click Component.Method [arg], drag x0 y0 x1 y1, show Name");
			break;
		}
	}
	//what a UI button's OnClick does
	static void Click(string[] target, string arg)
	{
		// The first component with that type name in creation order is used, whether its object is
		// active or not; none at all makes First throw.
		Component c = GameObject.all.SelectMany(g => g.components).First(x => x.GetType().Name == target[0]);
		MethodInfo m = c.GetType().GetMethod(target[1]);
		// The single argument string is converted to each parameter's type, so "SwitchCamera 3"
		// passes the int 3; a method with no parameters ignores it.
		m.Invoke(c, m.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType)).ToArray());
	}
	static void Touch(TouchPhase phase, float x, float y)
	{
		Input.touches = new[] { new Touch { phase = phase, position = new Vector3(x, y, 0) } };
		PlayerLoop.Step(1/60f);
	}
	static void Show(GameObject g)
	{
		Console.WriteLine($"{g.name}: active {g.activeSelf}, position {g.transform.position}, rotation {g.transform.rotation.eulerAngles}, parent {g.transform.parent?.name ?? "none"}");
		foreach(Component c in g.components)
			foreach(FieldInfo f in c.GetType().GetFields())
				Console.WriteLine($"  {c.GetType().Name}.{f.Name} = {Format(f.GetValue(c))}");
	}
	static string Format(object v)
	{
		// Strings are enumerable too and are kept whole; arrays print as "[a, b]", each item
		// formatted the same way, so a Light array shows its object names.
		if(v is IEnumerable e && !(v is string))
			return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
		return v == null ? "none" : v.ToString();
	}

	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, Transform parent = null)
	{
		GameObject g = new GameObject(name);
		// The parent is set before the position, so x, y and z are local to it; in the other order
		// SetParent would keep the world pose and the offset would not follow the parent.
		g.transform.SetParent(parent);
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}
	static GameObject Hidden(string name, Transform parent = null)
	{
		GameObject g = Make(name, 0, 0, 0, parent);
		g.SetActive(false);
		return g;
	}
	static Transform Trigger(string name, float x, float z, float radius, string tag)
	{
		GameObject g = Make(name, x, 0, z);
		g.tag = tag;
		Collider c = g.AddComponent<Collider>();
		c.radius = radius;
		c.isTrigger = true;
		return g.transform;
	}

	static void Menu()
	{
		Make("Main Camera", 0, 1, -10).AddComponent<Camera>().gameObject.AddComponent<MainCamMove>();
		Make("Menu Lights").AddComponent<LightMenu>().lights = new[] { Make("Light 0", -2, 3).AddComponent<Light>(), Make("Light 1", 2, 3).AddComponent<Light>() };
		MenuManager menu = Make("Menu").AddComponent<MenuManager>();
		menu.txtLoading = Hidden("Loading Text");
		menu.txtLoading.AddComponent<Text>().text = "Loading...";
		Make("Link").AddComponent<OpenLink>();
		Make("Ads Init").AddComponent<AdsInit>();
	}

	// The player sits in the Room at the origin, looking down -z toward the hall where the bots start.
	static void Game()
	{
		GameController gc = Make("Game Controller").AddComponent<GameController>();
		// Each row is an x and z for one of eight cameras at height 3; offset runs from 180 for
		// Camera 0 to 495 for Camera 7.
		float[,] cams = { { 0, -50 }, { 0, -25 }, { 30, -30 }, { -30, -30 }, { 30, 0 }, { -30, 0 }, { 30, 30 }, { -30, 30 } };
		gc.cameraPoints = new Transform[9];
		for(int i=0; i<8; i++)
		{
			gc.cameraPoints[i] = Make("Camera " + i, cams[i, 0], 3, cams[i, 1]).transform;
			gc.cameraPoints[i].gameObject.AddComponent<CamRotation>().offset = 180 + 45 * i;
		}
		gc.cameraPoints[8] = Make("Player View", 0, 1.5f, 0).transform;
		gc.cameraPoints[8].rotation = Quaternion.Euler(0, 180, 0);
		// The Main Camera sits at local zero under Player View, so it takes that view's position
		// and its yaw of 180.
		gc.mainCamera = Make("Main Camera", 0, 0, 0, gc.cameraPoints[8]).transform;
		gc.mainCamera.gameObject.AddComponent<Camera>();
		gc.mainCamera.gameObject.AddComponent<CamNoise>().size = .05f;
		gc.mainCanvas = Make("Main Canvas").AddComponent<Canvas>();
		gc.pauseCanvas = Make("Pause Canvas").AddComponent<Canvas>();
		gc.pauseCanvas.enabled = false;
		gc.panelPause = Hidden("Pause Panel", gc.pauseCanvas.transform);
		gc.panelCameraMode = Hidden("Camera Panel", gc.mainCanvas.transform);
		gc.deathPanel = Hidden("Death Panel", gc.pauseCanvas.transform);
		gc.btnTap = Make("Tap Button", 0, 0, 0, gc.mainCanvas.transform);
		gc.audioScare = Make("Scare Sound").AddComponent<AudioSource>();
		gc.audioScare.clip = new AudioClip("scream");
		// At local z 1 under a view turned 180 degrees, the screamers sit at world (0, 1.5, -1).
		gc.scream = Make("Screamers", 0, 0, 1, gc.cameraPoints[8]).AddComponent<ScreamerScripts>();
		gc.scream.prefab = new GameObject[3];
		gc.bots = new Transform[3];
		gc.startPoints = new Transform[3];
		for(int i=0; i<3; i++)
		{
			gc.scream.prefab[i] = Hidden("Screamer " + i, gc.scream.transform);
			gc.startPoints[i] = Make("Start " + i, 10 * i - 10, 0, -60).transform;
			// Bots start hidden, so none of their scripts gets Awake, Start or Update until
			// something activates them; their colliders are not triggers.
			GameObject bot = Hidden("Bot " + i);
			bot.tag = "Enemy";
			bot.AddComponent<Collider>();
			bot.AddComponent<NavMeshAgent>();
			bot.AddComponent<EnemyAI>().curBot = i;
			gc.bots[i] = bot.transform;
		}
		Make("Points").AddComponent<PointsScript>().points = new[] { Trigger("Point 0", 0, -30, 1, "Point"), Trigger("Point 1", 20, -30, 1, "Point"), Trigger("Point 2", -20, -30, 1, "Point"), Make("Point 3").transform };
		// With a bot collider's default radius of .5, a bot touches the Room once its centre is
		// closer than 3.5 to the origin.
		Trigger("Room", 0, 0, 3, "Room");
		BatterySystem battery = Make("Battery").AddComponent<BatterySystem>();
		battery.imgBattery = Make("Battery Bar", 0, 0, 0, gc.mainCanvas.transform).AddComponent<Image>();
		battery.pointLights = new[] { Make("Room Light 0", -1, 3).AddComponent<Light>(), Make("Room Light 1", 1, 3).AddComponent<Light>() };
		NightSystem nights = Make("Nights").AddComponent<NightSystem>();
		nights.speed = 60;
		nights.timeText = Make("Clock", 0, 0, 0, gc.mainCanvas.transform).AddComponent<Text>();
		nights.panelDay = Hidden("Night Panel").AddComponent<Image>();
		nights.dayText = Make("Night Text", 0, 0, 0, nights.panelDay.transform).AddComponent<Text>();
		Make("Ads").AddComponent<Ads>();
		GameObject sounds = Make("Scary Sound");
		sounds.AddComponent<AudioSource>();
		ScarySound scary = sounds.AddComponent<ScarySound>();
		scary.snds = new[] { new AudioClip("creak"), new AudioClip("whisper") };
		scary.delay = new[] { 10f, 20f };
	}
}
