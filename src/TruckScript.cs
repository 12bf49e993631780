/*
 * Holds the paint and part choices for each truck. It paints every Renderer in a transform tree
 * and switches a truck's tank, crane and bfz children on or off from that data.
 */
using UnityEngine;

[System.Serializable]
public class TruckData {
	public Color lack_col;
	public int tank; // 50 = I, 80 = V8
	public int crane;
	public int bfz;
}

[System.Serializable]
public class TruckScript : MonoBehaviour {

	public TruckData[] truck_data; // [0] nicht benutzt

	// Lackfarbe auf jeden Renderer des Lkw
	public void Setze_Farbe(Transform truck, Color col) {
		Renderer r = (Renderer)truck.GetComponent(typeof(Renderer));
		if (r != null) r.material.color = col;
		foreach (Transform child in truck) {
			Setze_Farbe(child, col);
		}
	}

	// Tanks, Crane, BFZ
	public static void Check_Truck_MOD(GameObject wer, TruckData data, string pfad) {
		foreach (Transform child in GameObject.Find(pfad).transform) {
			string n = child.gameObject.name;
			// Tank 80 activates "tank_80" and hides "tank_50"; any value other than 50 or 80 hides
			// both.
			if (n == "tank_50" || n == "tank_80") child.gameObject.SetActive(n == "tank_" + data.tank);
			if (n == "crane") child.gameObject.SetActive(data.crane == 1);
			if (n == "bfz") child.gameObject.SetActive(data.bfz == 1);
		}
	}
}
