// Stand-in for the Unity engine: only the members that the scripts call, and the player loop.
// Nothing is drawn; a renderer is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	public string name;

	public static T Instantiate<T>(T original) where T : Object {
		var kopie = Kopie(original as GameObject, null);
		kopie.name += "(Clone)";
		return kopie as T;
	}

	// Kopie mit Kindern, Komponenten und ihren Feldern, aktiv und layer
	static GameObject Kopie(GameObject o, Transform vater) {
		var g = new GameObject(o.name) { layer = o.layer, activeSelf = o.activeSelf };
		g.transform.parent = vater;
		g.transform.position = o.transform.position;
		g.transform.eulerAngles = o.transform.eulerAngles;
		foreach (var k in o.components) {
			var neu = (Component)k.MemberwiseClone();
			neu.gameObject = g;
			g.components.Add(neu);
		}
		foreach (var kind in o.transform.children) Kopie(kind.gameObject, g.transform);
		return g;
	}

	public static void Destroy(Object obj) {
		// Removes only a GameObject, and does so at once; Unity also destroys components and
		// defers destruction to the end of the frame.
		if (obj is GameObject g) g.transform.Liste.Remove(g.transform);
	}
}

public class GameObject : Object {
	public int layer;
	public bool activeSelf = true;
	public Transform transform;
	internal List<Component> components = new List<Component>();

	public GameObject(string name) {
		this.name = name;
		transform = new Transform { gameObject = this };
		PlayerLoop.roots.Add(transform);
	}

	/// <summary>
	/// Only sets the flag; Unity also sends OnEnable or OnDisable to the scripts below the object.
	/// </summary>
	public void SetActive(bool value) { activeSelf = value; }

	public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }

	public T AddComponent<T>() where T : Component, new() {
		var c = new T { gameObject = this };
		components.Add(c);
		return c;
	}

	// nur aktive Objekte; "A/B/C" geht von der Wurzel A durch die Kinder
	public static GameObject Find(string pfad) {
		// A single name matches root objects only, while Unity searches active objects at any
		// depth.
		var liste = PlayerLoop.roots;
		Transform t = null;
		foreach (var n in pfad.Split('/')) {
			t = liste.Find(x => x.gameObject.activeSelf && x.gameObject.name == n);
			if (t == null) return null;
			liste = t.children;
		}
		return t.gameObject;
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform { get { return gameObject.transform; } }
	public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
	public Component GetComponent(string type) { return gameObject.components.Find(c => c.GetType().Name == type); }
}

public class Transform : Component, IEnumerable {
	internal List<Transform> children = new List<Transform>();
	Transform vater;
	Vector3 lokal; // Position zum Vater (ohne dessen Drehung)
	public Vector3 eulerAngles;

	internal List<Transform> Liste { get { return vater == null ? PlayerLoop.roots : vater.children; } }

	public Transform parent {
		get { return vater; }
		set { var p = position; Liste.Remove(this); vater = value; Liste.Add(this); position = p; }
	}

	public Vector3 position {
		get { return vater == null ? lokal : vater.position + lokal; }
		set { lokal = vater == null ? value : value - vater.position; }
	}

	public IEnumerator GetEnumerator() { return children.GetEnumerator(); }

	// die Winkel werden addiert: genau fuer Drehungen um eine Achse
	public void Rotate(float x, float y, float z) { eulerAngles = eulerAngles + new Vector3(x, y, z); }

	public void RotateAround(Vector3 point, Vector3 axis, float angle) {
		// Rodrigues: v cos + (k x v) sin + k (k.v)(1 - cos)
		float w = angle * MathF.PI / 180, c = MathF.Cos(w), s = MathF.Sin(w);
		var v = position - point;
		var kxv = new Vector3(axis.y * v.z - axis.z * v.y, axis.z * v.x - axis.x * v.z, axis.x * v.y - axis.y * v.x);
		float kv = axis.x * v.x + axis.y * v.y + axis.z * v.z;
		position = point + v * c + kxv * s + axis * (kv * (1 - c));
		// Angles are summed and never wrapped, so two full turns read 720; Unity composes a
		// rotation and reports angles from 0 to 360.
		eulerAngles = eulerAngles + axis * angle;
	}
}

public class Behaviour : Component {
	bool an = true;
	public bool enabled {
		get { return an; }
		// These messages are sent even when the GameObject is inactive; Unity sends them only to
		// scripts on active objects.
		set { if (an != value) { an = value; PlayerLoop.Senden(this, value ? "OnEnable" : "OnDisable"); } }
	}
}

public class MonoBehaviour : Behaviour {
	/// <summary>
	/// Yielded values are ignored, so each yield, WaitForSeconds included, resumes in the next
	/// frame; Unity honours wait instructions and returns a Coroutine.
	/// </summary>
	public void StartCoroutine(IEnumerator routine) { PlayerLoop.Starten(routine); }
}

public class Camera : Behaviour {
	public float aspect;
	public RenderTexture targetTexture;
}

public enum RenderTextureFormat { Default }

public class RenderTexture : Object {
	public int width, height;
	public bool useMipMap;
	public RenderTexture(int width, int height, int depth, RenderTextureFormat format) {
		this.width = width; this.height = height;
	}
}

public class Renderer : Component {
	Material mat = new Material();
	Renderer besitzer;
	// wie in Unity gibt material jedem Renderer (auch einer Kopie) sein eigenes Material
	public Material material {
		get { if (besitzer != this) { mat = new Material { color = mat.color }; besitzer = this; } return mat; }
	}
}

public class Material : Object {
	public Color color;
}

public class Font : Object { }

public enum TextAnchor { UpperLeft }

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
	public override string ToString() { return FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})"); }
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
	public override string ToString() { return FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})"); }
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public static class Time {
	/// <summary>
	/// Every frame counts as 1/60 s; Unity measures the real frame time.
	/// </summary>
	public static float deltaTime = 1f / 60, unscaledDeltaTime = 1f / 60;
}

public static class Random {
	static System.Random zufall = new System.Random();
	public static float Range(float min, float max) { return min + (float)zufall.NextDouble() * (max - min); }
}

public static class Debug {
	public static void Log(object message) { Console.WriteLine(message); }
}

public struct LayerMask {
	// Unitys eingebaute Layer, dazu der Layer PREVIEW des Projekts
	static string[] namen = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "PREVIEW" };
	public static int NameToLayer(string layerName) { return layerName == "" ? -1 : Array.IndexOf(namen, layerName); }
}

public static class Resources {
	// die Datei unter Resources/ neben dem Programm, null wo keine ist
	public static Object Load(string path) {
		var ordner = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
		var datei = Directory.Exists(ordner) ? Directory.GetFiles(ordner, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
		if (datei == null) return null;
		var asset = datei.EndsWith(".ttf") ? new Font() : new Object();
		asset.name = Path.GetFileName(path);
		return asset;
	}
}

public static class Input {
	public static HashSet<string> keys = new HashSet<string>(); // Tasten dieses Frames
	public static bool GetKey(string name) { return keys.Contains(name); }
	/// <summary>
	/// Same as GetKey. Keys are cleared after each frame, so a key is down for exactly one frame,
	/// whereas Unity's GetKey stays true while the key is held.
	/// </summary>
	public static bool GetKeyDown(string name) { return keys.Contains(name); }
}

public static class PlayerPrefs {
	// eine Zeile "key=value" je Eintrag, in einer Textdatei neben dem Programm
	public static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

	static Dictionary<string, string> Lesen() {
		var d = new Dictionary<string, string>();
		if (File.Exists(file))
			foreach (var zeile in File.ReadAllLines(file)) d[zeile.Substring(0, zeile.IndexOf('='))] = zeile.Substring(zeile.IndexOf('=') + 1);
		return d;
	}

	public static string GetString(string key, string defaultValue) {
		return Lesen().TryGetValue(key, out var wert) ? wert : defaultValue;
	}
	public static int GetInt(string key, int defaultValue) {
		return int.TryParse(GetString(key, null), out var wert) ? wert : defaultValue;
	}
	public static void SetString(string key, string value) {
		var d = Lesen();
		d[key] = value;
		File.WriteAllLines(file, d.Select(p => p.Key + "=" + p.Value));
	}
	public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
}

public class GUISkin {
	public GUIStyle label = new GUIStyle();
}

public class GUIStyle {
	public Font font;
	public TextAnchor alignment;
}

public static class GUI {
	public delegate void WindowFunction(int id);
	static GUISkin standard = new GUISkin(), haut = standard;
	public static GUISkin skin { get { return haut; } set { haut = value ?? standard; } }

	public static List<string> drawn = new List<string>(); // was OnGUI zuletzt zeichnete
	public static Vector3? punkt; // Klick oder Eingabe dieses Frames
	public static string text; // getippt bei punkt
	static float dx, dy; // Ecke des Fensters

	static bool Drin(Rect r) {
		return punkt is Vector3 p && p.x >= r.x + dx && p.x < r.x + dx + r.width && p.y >= r.y + dy && p.y < r.y + dy + r.height;
	}
	static void Zeichnen(string art, Rect r, string t) {
		drawn.Add(FormattableString.Invariant($"{art} '{t}' at {r.x + dx} {r.y + dy} {r.width}x{r.height}"));
	}

	public static Rect Window(int id, Rect clientRect, WindowFunction func, string title) {
		Zeichnen("Window", clientRect, title);
		dx = clientRect.x; dy = clientRect.y;
		try { func(id); } finally { dx = dy = 0; }
		return clientRect;
	}
	public static void Label(Rect position, string text) { Zeichnen("Label", position, text); }
	public static string TextField(Rect position, string text, int maxLength) {
		if (GUI.text != null && Drin(position)) text = GUI.text.Substring(0, Math.Min(maxLength, GUI.text.Length));
		Zeichnen("TextField", position, text);
		return text;
	}
	public static bool Button(Rect position, string text) {
		Zeichnen("Button", position, text);
		return GUI.text == null && Drin(position);
	}
}

// was Unity um die Skripte tut: laden, Frames von 1/60 s, beenden
public static class PlayerLoop {
	public static List<Transform> roots = new List<Transform>();
	static List<IEnumerator> routinen = new List<IEnumerator>();
	static HashSet<MonoBehaviour> gestartet = new HashSet<MonoBehaviour>();

	// leere Szene
	public static void Reset() {
		roots.Clear(); routinen.Clear(); gestartet.Clear(); GUI.drawn.Clear();
	}

	public static void Load() {
		var skripte = Skripte();
		skripte.ForEach(s => Senden(s, "Awake"));
		skripte.ForEach(s => { if (s.enabled) Senden(s, "OnEnable"); });
	}

	public static void Frame() {
		var alt = routinen.ToList(); // erst im naechsten Frame weiter, was dieser startet
		foreach (var s in Skripte()) if (s.enabled && gestartet.Add(s)) Senden(s, "Start");
		foreach (var s in Skripte()) if (s.enabled) Senden(s, "Update");
		foreach (var r in alt) if (!Schritt(r)) routinen.Remove(r);
		GUI.drawn.Clear();
		// OnGUI is sent once per frame; Unity sends it once per GUI event, at least for layout and
		// repaint.
		foreach (var s in Skripte()) if (s.enabled) Senden(s, "OnGUI");
		Input.keys.Clear(); GUI.punkt = null; GUI.text = null;
	}

	public static void Quit() { Skripte().ForEach(s => Senden(s, "OnApplicationQuit")); }

	internal static void Starten(IEnumerator routine) { if (Schritt(routine)) routinen.Add(routine); }

	static bool Schritt(IEnumerator routine) {
		bool weiter = false;
		Fangen(() => weiter = routine.MoveNext());
		return weiter;
	}

	internal static void Senden(object skript, string methode) {
		Fangen(() => skript.GetType().GetMethod(methode, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(skript, null));
	}

	// eine Ausnahme wird ausgegeben wie in Unitys Konsole, die Schleife geht weiter
	static void Fangen(Action a) {
		try { a(); }
		catch (Exception e) {
			if (e is TargetInvocationException) e = e.InnerException;
			Console.WriteLine(e.GetType().Name + ": " + e.Message);
		}
	}

	// Skripte auf aktiven Objekten
	static List<MonoBehaviour> Skripte() {
		var liste = new List<MonoBehaviour>();
		Sammeln(roots, liste);
		return liste;
	}
	static void Sammeln(List<Transform> ts, List<MonoBehaviour> liste) {
		foreach (var t in ts) if (t.gameObject.activeSelf) {
			liste.AddRange(t.gameObject.components.OfType<MonoBehaviour>());
			Sammeln(t.children, liste);
		}
	}
}

}
