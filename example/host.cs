// Stand-in for the engine's host: builds a level's objects, runs the frames, delivers input and
// collisions, moves the ball and carries out level loads, as Unity would, from typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class host {
	public static List<GameObject> scene = new List<GameObject>();
	static float clock;
	static Dictionary<int, string> buttons = new Dictionary<int, string> { { 2, "pause" }, { 3, "resume" }, { 4, "restart" }, { 5, "menu" }, { 33, "menu" }, { 34, "retry" }, { 35, "next" } };

	public static GameObject Find(string name) => scene.FirstOrDefault(o => o.name == name);

	static GameObject Add(string name) {
		GameObject o = new GameObject(name);
		scene.Add(o);
		return o;
	}

	// Scene 0 is the main menu, which is not part of these files: it has no objects here.
	// Every level builds the same objects.
	public static void Load(int level) {
		// Sets the level number before clearing, so a level 0 load still records 0 and leaves an
		// empty scene, which Print reports as the main menu.
		Application.loadedLevel = level;
		scene.Clear();
		GUI.drawn.Clear();
		if (level == 0) return;
		Rigidbody ball = Add("ball").AddComponent<Rigidbody>();
		GameObject pointer = Add("pointer");
		pointer.transform.position = new Vector3(0, 0, 1);
		shooterScript shooter = Add("shooter").AddComponent<shooterScript>();
		cameraScript cam = Add("camera").AddComponent<cameraScript>();
		cam.gameObject.AddComponent<AudioSource>();
		// Places the camera at its own height above and distance behind the origin before any
		// script starts.
		cam.transform.position = new Vector3(0, cam.height, -cam.distance);
		Add("hole").AddComponent<nextLevel>();
		Add("gameover").AddComponent<gameover>();
		cam.target = ball.transform;
		cam.tempPointer = cam.pointerNew = pointer;
		// Builds 36 custom styles: indices 2 to 5 and 33 to 35 take the names in buttons, and
		// every other index is named "style" plus its number.
		cam.myskin = new GUISkin { customStyles = Enumerable.Range(0, 36).Select(i => new GUIStyle { name = buttons.GetValueOrDefault(i, "style" + i) }).ToArray() };
		// Blank art, named after its field.
		foreach (var field in typeof(cameraScript).GetFields())
			if (field.FieldType == typeof(Texture) || field.FieldType == typeof(Font) || field.FieldType == typeof(AudioClip)) {
				var art = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
				art.name = field.Name;
				field.SetValue(cam, art);
			}
		shooter.ball = ball;
		shooter.camera = cam.transform;
		shooter.power = 10;
		// Start is sent only after every reference is wired, so each script's Start sees the ball,
		// pointer and camera already set.
		foreach (GameObject o in scene) o.SendMessage("Start");
	}

	public static void Frame() {
		// Walks a copy of the scene list, so a handler that changes the list does not break the
		// loop.
		foreach (GameObject o in scene.ToArray()) if (o.activeSelf) o.SendMessage("Update");
		// No physics solver: a body moves by its velocity, slows by a fixed friction and rests below a small speed.
		foreach (Rigidbody body in scene.Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null)) {
			body.transform.position += body.velocity * Time.deltaTime;
			// With a delta of 0.02 s, a speed of 5 becomes 4.9, and any speed under 0.1 drops to
			// zero.
			body.velocity = body.velocity.magnitude < 0.1f ? Vector3.zero : body.velocity * (1 - Time.deltaTime);
		}
		// The draw list is emptied before OnGUI, so Print shows only what this frame drew.
		GUI.drawn.Clear();
		foreach (GameObject o in scene.ToArray()) if (o.activeSelf) o.SendMessage("OnGUI");
		clock += Time.unscaledDeltaTime;
		// Input lasts exactly one frame: key, release, touch and drag are cleared after every
		// frame.
		Input.keyDown = null;
		Input.mouseUp = false;
		Input.touchCount = 0;
		Input.mouseX = 0;
		// A level change takes effect only at the end of the frame; a request that is not an int
		// loads level 0.
		object next = Application.levelToLoad;
		Application.levelToLoad = null;
		if (next != null) Load(next is int level ? level : 0);
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	/// <summary>
	/// Flips y so commands count from the top of the screen: y 0 on a 600-pixel screen becomes 600.
	/// </summary>
	static void Mouse(string x, string y) => Input.mousePosition = new Vector3(Number(x), Screen.height - Number(y), 0);

	// Runs one command; false when it is not one.
	public static bool Run(string line) {
		try {
			switch (line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
			case ["wait", var seconds]:
				// Turns seconds into frames: 1 s at an unscaled delta of 0.02 s runs 50 frames.
				for (int i = (int)Math.Round(Number(seconds) / Time.unscaledDeltaTime); i > 0; i--) Frame();
				return true;
			case ["key", "escape"]:
				Input.keyDown = KeyCode.Escape;
				Frame();
				return true;
			case ["click", var x, var y]:
				Mouse(x, y);
				// A click takes two frames: the pointer moves first, then the button is released
				// on the next frame.
				Frame();
				Input.mouseUp = true;
				Frame();
				return true;
			case ["drag", var x, var y, var dx]:
				Mouse(x, y);
				Input.touchCount = 1;
				Input.mouseX = Number(dx);
				Frame();
				return true;
			// Allowed only while a level is loaded, since Find returns null in the empty main
			// menu.
			case ["hit", var name] when name is "hole" or "gameover" && scene.Count > 0:
				Find(name).SendMessage("OnCollisionEnter", new Collision());
				Frame();
				return true;
			case ["load", var level]:
				Load(int.Parse(level));
				return true;
			}
		} catch (FormatException) {}
		Console.WriteLine("usage: wait S | key escape | click X Y | drag X Y DX | hit hole | hit gameover | load N");
		return false;
	}

	static string Show(Vector3 v) => $"({v.x:0.00}, {v.y:0.00}, {v.z:0.00})";

	static void Print() {
		Console.WriteLine(scene.Count == 0 ? $"scene: main menu shown (load N plays level N), {clock:0.00} s" : $"scene: level {Application.loadedLevel}, {clock:0.00} s");
		Console.WriteLine("timeScale: " + Time.timeScale);
		if (scene.Count == 0) return;
		Transform ball = Find("ball").transform, cam = Find("camera").transform;
		Console.WriteLine($"ball: {Show(ball.position)}  camera: {Show(cam.position)}  yaw {cam.eulerAngles.y:0.00}  pitch {cam.eulerAngles.x:0.00}");
		Console.WriteLine("pointer: " + (Find("pointer").activeSelf ? "shown" : "hidden"));
		Console.WriteLine("drew: " + string.Join(", ", GUI.drawn));
	}

	// Arguments: level number, screen width and height.
	static void Main(string[] args) {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Screen size changes only when both width and height follow the level number.
		if (args.Length > 2) {
			Screen.width = int.Parse(args[1]);
			Screen.height = int.Parse(args[2]);
		}
		Load(args.Length > 0 ? int.Parse(args[0]) : 1);
		Print();
		for (string line; (line = Console.ReadLine()) != null; ) {
			Console.WriteLine("> " + line);
			if (Run(line)) Print();
		}
	}
}
