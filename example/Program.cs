/*
 * Drives the scene from standard input. It builds and loads the scene and runs the first frame,
 * then reads one command per line until end of input or "quit", and at the end sends
 * OnApplicationQuit. Some commands put input into Input.keys, or into GUI.punkt and GUI.text, and
 * run one frame, which uses that input and then clears it. The others call the preview and profile
 * scripts directly, without a frame.
 */
using UnityEngine;

// tut, was Unity als Host tut: Szene laden, Frames laufen lassen, Tasten, Klicks und Eingaben von stdin
Szene.Bauen();
PlayerLoop.Load();
PlayerLoop.Frame(); // wie in Unity laeuft der erste Frame (Start) vor jeder Eingabe
var preview = (PreviewScript)GameObject.Find("PREVIEW").GetComponent(typeof(PreviewScript));
var profil = (ProfilDataScript)GameObject.Find("_MAIN").GetComponent(typeof(ProfilDataScript));

string zeile;
while ((zeile = System.Console.ReadLine()) != null && zeile.Trim() != "quit") {
	// Splits only at the first space, so "type 20 95 Max M" gives the command "type" and the rest
	// "20 95 Max M".
	var w = zeile.Trim().Split(' ', 2);
	var rest = w.Length > 1 ? w[1] : "";
	var zahlen = rest.Split(' ');
	try {
		switch (w[0]) {
		case "frame":
			for (int i = rest == "" ? 1 : int.Parse(rest); i > 0; i--) PlayerLoop.Frame();
			break;
		case "key":
			// Keys are separated by commas because names such as "left shift" contain a space.
			Input.keys.UnionWith(rest.Split(','));
			PlayerLoop.Frame();
			break;
		case "click":
		case "type":
			GUI.punkt = new Vector3(float.Parse(zahlen[0]), float.Parse(zahlen[1]), 0);
			// The third split keeps spaces in the typed text. "type X Y" with no text types an
			// empty string, which counts as typing, not as a click.
			if (w[0] == "type") GUI.text = zahlen.Length > 2 ? rest.Split(' ', 3)[2] : "";
			PlayerLoop.Frame();
			break;
		case "preview":
			preview.enabled = rest == "on";
			break;
		case "truck":
			preview.Show_Truck(rest);
			break;
		case "paint":
			preview.Setze_LackFarbe(new Color(float.Parse(zahlen[0]), float.Parse(zahlen[1]), float.Parse(zahlen[2])));
			break;
		case "konto":
			if (rest != "") profil.Set_Konto(int.Parse(rest));
			System.Console.WriteLine("Konto " + profil.Get_Konto() + ", Sterne " + profil.Get_Sterne());
			break;
		case "show":
			foreach (var t in PlayerLoop.roots) Zeigen(t, "");
			foreach (var d in GUI.drawn) System.Console.WriteLine("GUI " + d);
			break;
		default:
			System.Console.WriteLine("? frame [N], key K[,K], click X Y, type X Y TEXT, preview on|off, truck NAME, paint R G B, konto [N], show, quit");
			break;
		}
	} catch (System.Exception e) {
		// A bad argument only ends this command; for example "click 5" gives an
		// IndexOutOfRangeException.
		System.Console.WriteLine(e.GetType().Name + ": " + e.Message);
	}
}
PlayerLoop.Quit();

// Baum: Name, aktiv, layer, Position, Drehung, Lackfarbe
static void Zeigen(Transform t, string einzug) {
	var r = (Renderer)t.GetComponent(typeof(Renderer));
	System.Console.WriteLine(einzug + t.gameObject.name + (t.gameObject.activeSelf ? "" : " (inactive)") + " layer " + t.gameObject.layer
		+ " pos " + t.position + " rot " + t.eulerAngles + (r != null ? " color " + r.material.color : ""));
	foreach (Transform kind in t) Zeigen(kind, einzug + "  ");
}
