/*
 * Checks PreviewScript in the example scene, which SzeneTest prepares afresh for each test. The
 * tests cover the camera's render texture, the lights and camera switched by enabled, and the
 * camera circling while enabled. They also cover the copy of a chosen truck under PREVIEW/TRUCKS
 * with its layer, paint and parts from TruckData, its replacement and repainting, and
 * RotateAxisScript turning only its chosen axis.
 */
using System;
using UnityEngine;
using Xunit;

public class PreviewTests : SzeneTest {

	/// <summary>
	/// Find skips inactive objects, so null here means the part is hidden or absent.
	/// </summary>
	GameObject Truck(string name) { return GameObject.Find("PREVIEW/TRUCKS/" + name); }

	[Fact]
	public void Kamera_und_Lichter() {
		Assert.Equal(512, preview.preview_cam.targetTexture.width);
		Assert.Equal(512, preview.preview_cam.targetTexture.height);
		Assert.Equal(1f, preview.preview_cam.aspect);
		Assert.Null(GameObject.Find("PREVIEW/light_1"));
		Assert.False(preview.preview_cam.enabled);
		preview.enabled = true;
		Assert.NotNull(GameObject.Find("PREVIEW/light_2"));
		Assert.True(preview.preview_cam.enabled);
		preview.enabled = false;
		Assert.Null(GameObject.Find("PREVIEW/light_2"));
	}

	[Fact]
	public void Kamera_kreist() {
		var cam = preview.preview_cam.transform;
		for (int i = 0; i < 30; i++) PlayerLoop.Frame(); // aus: steht
		Assert.Equal(0, cam.eulerAngles.y);
		preview.enabled = true;
		for (int i = 0; i < 90; i++) PlayerLoop.Frame();
		// 90 frames are 1.5 s, so 60° means 40° per second. Turning (0, 2, -6) by 60° about the y
		// axis gives x = -6 sin 60° ≈ -5.20 and z = -6 cos 60° = -3.00, with y still 2.
		Assert.Equal(60, cam.eulerAngles.y, 2);
		Assert.Equal(-6 * Math.Sin(Math.PI / 3), cam.position.x, 2);
		Assert.Equal(-6 * Math.Cos(Math.PI / 3), cam.position.z, 2);
		Assert.Equal(2, cam.position.y, 2);
	}

	[Fact]
	public void Truck_zeigen() {
		preview.Show_Truck("truck2");
		// Truck 2 has tank 80 and no crane or bfz, so only tank_80 should stay active; layer 8 is
		// PREVIEW in LayerMask's list.
		var truck = Truck("p_truck2");
		Assert.Equal(GameObject.Find("PREVIEW/TRUCKS").transform.position, truck.transform.position);
		Assert.Equal(8, truck.layer);
		Assert.Equal(8, Truck("p_truck2/body").layer);
		var data = ((TruckScript)GameObject.Find("_MAIN").GetComponent(typeof(TruckScript))).truck_data[2];
		Assert.Equal(data.lack_col, ((Renderer)Truck("p_truck2/body").GetComponent(typeof(Renderer))).material.color);
		Assert.NotNull(Truck("p_truck2/tank_80"));
		Assert.Null(Truck("p_truck2/tank_50"));
		Assert.Null(Truck("p_truck2/crane"));
		Assert.Null(Truck("p_truck2/bfz"));

		// ohne _MAIN: keine Daten, der Truck bleibt wie sein Prefab
		Szene.Bauen();
		// _MAIN is removed before Load, so no script on it ever runs and no TruckScript can be
		// found.
		UnityEngine.Object.Destroy(GameObject.Find("_MAIN"));
		PlayerLoop.Load();
		PlayerLoop.Frame();
		((PreviewScript)GameObject.Find("PREVIEW").GetComponent(typeof(PreviewScript))).Show_Truck("truck2");
		Assert.NotNull(Truck("p_truck2/tank_50"));
	}

	[Fact]
	public void Gleicher_Name_bleibt_anderer_ersetzt() {
		preview.Show_Truck("truck2");
		var truck = Truck("p_truck2");
		preview.Show_Truck("truck2");
		Assert.Same(truck, Truck("p_truck2"));
		preview.Show_Truck("truck5");
		Assert.Null(Truck("p_truck2"));
		Assert.NotNull(Truck("p_truck5/crane"));
		Assert.Single(GameObject.Find("PREVIEW/TRUCKS").transform);
	}

	[Fact]
	public void Neu_lackieren() {
		preview.Show_Truck("truck1");
		preview.Setze_LackFarbe(new Color(0, 1, 0));
		Assert.Equal(new Color(0, 1, 0), ((Renderer)Truck("p_truck1/body").GetComponent(typeof(Renderer))).material.color);
	}

	[Fact]
	public void Achse_dreht_allein() {
		foreach (achse a in Enum.GetValues(typeof(achse))) {
			Szene.Bauen();
			var rotor = GameObject.Find("rotor");
			((RotateAxisScript)rotor.GetComponent(typeof(RotateAxisScript))).my_achse = a;
			PlayerLoop.Load();
			for (int i = 0; i < 60; i++) PlayerLoop.Frame(); // 1 s
			var w = rotor.transform.eulerAngles;
			float[] v = { w.x, w.y, w.z };
			for (int k = 0; k < 3; k++) {
				// 60 frames make 1 s; only the chosen axis may move, and by 10° to 50°.
				if (k == (int)a) Assert.InRange(v[k], 10, 50);
				else Assert.Equal(0, v[k]);
			}
		}
	}
}
