/*
 * Builds the scene that the scripts look up by name. _MAIN holds the profile, language, truck and
 * GUI scripts and the data for trucks 1 to 5. PREVIEW holds its children, the camera and
 * PreviewScript. An inactive PREFABS root holds five truck prefabs, and a rotor's RotateAxisScript
 * is set to axis y. It starts with PlayerLoop.Reset so that a repeated build starts empty, and
 * PlayerLoop.Load and Frame must follow it.
 */
using UnityEngine;

// baut die Szene, die die Skripte suchen (was in Unity die Szenendatei ist)
public static class Szene {

	public static void Bauen() {
		PlayerLoop.Reset();
		var main = new GameObject("_MAIN");
		main.AddComponent<LanguageScript>();
		main.AddComponent<ProfilDataScript>();
		var truck_script = main.AddComponent<TruckScript>();
		main.AddComponent<GUIScript>();
		truck_script.truck_data = new TruckData[6];
		for (int i = 1; i <= 5; i++) {
			// For i = 2 this gives colour (0.4, 0.5, 0.6), tank 80, no crane and no bfz; for i = 5
			// it gives colour (1, 0.5, 0), tank 50, a crane and a bfz.
			truck_script.truck_data[i] = new TruckData { lack_col = new Color(i / 5f, 0.5f, 1 - i / 5f), tank = i % 2 == 0 ? 80 : 50, crane = i >= 3 ? 1 : 0, bfz = i >= 4 ? 1 : 0 };
		}

		var preview = new GameObject("PREVIEW");
		Kind("TRUCKS", preview);
		Kind("light_1", preview);
		Kind("light_2", preview);
		var cam = Kind("camera", preview);
		cam.transform.position = new Vector3(0, 2, -6);
		var preview_script = preview.AddComponent<PreviewScript>();
		preview_script.preview_cam = cam.AddComponent<Camera>();

		// Prefabs liegen unter einer inaktiven Wurzel
		var prefabs = new GameObject("PREFABS");
		prefabs.SetActive(false);
		// This array is zero-based, unlike truck_data, so truck i sits at index i - 1.
		preview_script.truckPreviewPairs = new PreviewPair[5];
		for (int i = 1; i <= 5; i++) {
			var p = Kind("truck" + i, prefabs);
			Kind("body", p).AddComponent<Renderer>();
			foreach (var teil in new[] { "tank_50", "tank_80", "crane", "bfz" }) Kind(teil, p);
			p.transform.position = new Vector3(10 * i, 0, 0);
			preview_script.truckPreviewPairs[i - 1] = new PreviewPair { name = "truck" + i, prefab = p };
		}

		new GameObject("rotor").AddComponent<RotateAxisScript>().my_achse = achse.y;
	}

	static GameObject Kind(string name, GameObject vater) {
		var g = new GameObject(name);
		g.transform.parent = vater.transform;
		return g;
	}
}
