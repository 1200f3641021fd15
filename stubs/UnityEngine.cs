// Stand-in for the Unity engine: only the members that the game's scripts, the host example and the
// tests call. No renderer, physics solver, audio or asset loading; the host example runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
	public string name;
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component {
	public static void print(object message) => Debug.Log(message);
}

public class GameObject : Object {
	List<Component> components = new List<Component>();
	public Transform transform;
	public bool activeSelf { get; private set; } = true;
	public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); }
	public T AddComponent<T>() where T : Component, new() { T c = new T { gameObject = this }; components.Add(c); return c; }
	public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
	public void SetActive(bool value) => activeSelf = value;
	// Calls the method, public or private, on each component that has it.
	public void SendMessage(string methodName, object value = null) {
		foreach (Component c in components.ToArray()) {
			MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
		}
	}
}

public class Transform : Component {
	public Vector3 position;
	Quaternion rotation = Quaternion.identity;
	// Degrees in 0..360, yaw about y, pitch about x, roll about z.
	public Vector3 eulerAngles {
		get {
			Vector3 f = rotation * Vector3.forward, r = rotation * new Vector3(1, 0, 0), u = rotation * Vector3.up;
			return new Vector3(Deg(Math.Asin(Math.Clamp(-f.y, -1, 1))), Deg(Math.Atan2(f.x, f.z)), Deg(Math.Atan2(r.y, u.y)));
		}
		set => rotation = Quaternion.Euler(value.x, value.y, value.z);
	}
	static float Deg(double radians) => (float)((radians * 180 / Math.PI % 360 + 360) % 360);
	public void LookAt(Transform target) {
		Vector3 d = target.position - position;
		eulerAngles = new Vector3(Deg(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z))), Deg(Math.Atan2(d.x, d.z)), 0);
	}
	public void RotateAround(Vector3 point, Vector3 axis, float angle) {
		Quaternion q = Quaternion.AngleAxis(angle, axis);
		position = point + q * (position - point);
		rotation = q * rotation;
	}
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero => new Vector3(0, 0, 0);
	public static Vector3 up => new Vector3(0, 1, 0);
	public static Vector3 forward => new Vector3(0, 0, 1);
	public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
	/// <summary>
	/// Only an exact zero length gives the zero vector here, while Unity also returns zero for
	/// lengths below 1e-5.
	/// </summary>
	public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity => new Quaternion(0, 0, 0, 1);
	internal static Quaternion AngleAxis(float degrees, Vector3 axis) {
		Vector3 a = axis.normalized * (float)Math.Sin(degrees * Math.PI / 360);
		return new Quaternion(a.x, a.y, a.z, (float)Math.Cos(degrees * Math.PI / 360));
	}
	// Roll about z first, then pitch about x, then yaw about y.
	public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);
	public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
		a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	public static Vector3 operator *(Quaternion q, Vector3 v) {
		Vector3 u = new Vector3(q.x, q.y, q.z), t = Cross(u, v) * 2;
		return v + t * q.w + Cross(u, t);
	}
	static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
}

public struct Matrix4x4 {
	Vector3 t, s;
	Quaternion r;
	public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4 { t = pos, r = q, s = s };
	// Takes a point back through this transform.
	internal Vector3 Inverse(Vector3 p) {
		Vector3 l = new Quaternion(-r.x, -r.y, -r.z, r.w) * (p - t);
		return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
	}
}

public struct Rect {
	float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	public bool Contains(Vector3 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
}

public static class Mathf {
	public static float Floor(float f) => (float)Math.Floor(f);
	public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
	public static float Round(float f) => (float)Math.Round(f);
}

public struct Color {
	public float r, g, b, a;
	public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
}

public static class Screen {
	/// <summary>
	/// These are plain writable fields with a fixed starting size, while in Unity they are
	/// read-only properties set by the display or window.
	/// </summary>
	public static int width = 1280, height = 800;
}

public static class Time {
	/// <summary>
	/// Every frame counts as a fixed 0.02 s of unscaled time here, while Unity measures each
	/// frame's real length; a timeScale of 0 still makes deltaTime 0, as in Unity.
	/// </summary>
	public static float timeScale = 1, unscaledDeltaTime = 0.02f;
	public static float deltaTime => unscaledDeltaTime * timeScale;
}

public enum KeyCode { Escape }
public enum TouchPhase { Moved }
public struct Touch { public TouchPhase phase; }

// The host sets these for one frame; mousePosition is in pixels, origin bottom-left.
public static class Input {
	public static KeyCode? keyDown;
	public static bool mouseUp;
	public static Vector3 mousePosition;
	public static int touchCount;
	public static float mouseX;
	public static bool GetKeyDown(KeyCode key) => keyDown == key;
	public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
	// The host delivers moving touches only.
	public static Touch GetTouch(int index) => new Touch { phase = TouchPhase.Moved };
	public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : 0;
}

public class Texture : Object {}
public class Font : Object {}
public class AudioClip : Object {}
public class GUIStyleState { public Color textColor; }

public class GUIStyle {
	public string name;
	public int fontSize;
	public Font font;
	public GUIStyleState normal = new GUIStyleState();
	public GUIStyle() {}
	public GUIStyle(GUIStyle other) { name = other.name; fontSize = other.fontSize; font = other.font; normal.textColor = other.normal.textColor; }
}

public class GUISkin : Object {
	public GUIStyle label = new GUIStyle();
	public GUIStyle[] customStyles;
}

public static class GUI {
	public static GUISkin skin = new GUISkin();
	public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
	// What this frame drew, for the host to print.
	public static List<string> drawn = new List<string>();
	public static void DrawTexture(Rect position, Texture image) => drawn.Add(image.name);
	public static void Label(Rect position, string text, GUIStyle style) => drawn.Add(text);
	// True when this frame's mouse release, in the layout's coordinates (origin top-left), lies inside position.
	public static bool Button(Rect position, string text, GUIStyle style) {
		drawn.Add(style.name);
		return Input.GetMouseButtonUp(0) && position.Contains(matrix.Inverse(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0)));
	}
}

public class AudioSource : Component {
	public bool loop;
	public AudioClip clip;
	public void Play() => Console.WriteLine("sound: " + clip.name + (loop ? " (loop)" : ""));
	public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
}

// In memory, kept across scene loads; a key never set reads 0 or "".
public static class PlayerPrefs {
	static Dictionary<string, object> prefs = new Dictionary<string, object>();
	public static int GetInt(string key) => prefs.GetValueOrDefault(key) is int i ? i : 0;
	public static float GetFloat(string key) => prefs.GetValueOrDefault(key) is float f ? f : 0;
	public static string GetString(string key) => prefs.GetValueOrDefault(key) as string ?? "";
	public static void SetInt(string key, int value) => prefs[key] = value;
	public static void SetFloat(string key, float value) => prefs[key] = value;
	public static void SetString(string key, string value) => prefs[key] = value;
}

public static class Application {
	public static int loadedLevel;
	// The load asked for (a level number or a scene name); the host carries it out after the frame.
	public static object levelToLoad;
	public static void LoadLevel(int index) => levelToLoad = index;
	public static void LoadLevel(string name) => levelToLoad = name;
}

// To standard error, so that the screen on standard output stays readable.
public static class Debug {
	public static void Log(object message) => Console.Error.WriteLine(message);
}

public class Rigidbody : Component {
	public Vector3 velocity;
}

public class Collision {}
