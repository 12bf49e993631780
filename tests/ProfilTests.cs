/*
 * Tests ProfilDataScript through its methods, PlayerPrefs and the GUI. Parallel runs are off
 * because all tests share the static PlayerLoop, Input and GUI state and the one PlayerPrefs file.
 * xUnit runs SzeneTest's constructor anew for each test; it deletes that file, then builds, loads
 * and runs one frame.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Szene des Beispiels, leere PlayerPrefs, geladen und ein Frame gelaufen
public class SzeneTest {
	protected ProfilDataScript profil;
	protected PreviewScript preview;

	public SzeneTest() {
		File.Delete(PlayerPrefs.file);
		Laden();
	}

	protected void Laden() {
		Szene.Bauen();
		PlayerLoop.Load();
		profil = (ProfilDataScript)GameObject.Find("_MAIN").GetComponent(typeof(ProfilDataScript));
		preview = (PreviewScript)GameObject.Find("PREVIEW").GetComponent(typeof(PreviewScript));
		PlayerLoop.Frame();
	}

	/// <summary>
	/// With text null, the point is a click on a Button; with any string, "" included, it types
	/// into the TextField under the point.
	/// </summary>
	protected static void Frame(float x, float y, string text = null) {
		GUI.punkt = new Vector3(x, y, 0);
		GUI.text = text;
		PlayerLoop.Frame();
	}

	protected static void Tasten(params string[] keys) {
		Input.keys.UnionWith(keys);
		PlayerLoop.Frame();
	}
}

public class ProfilTests : SzeneTest {

	[Fact]
	public void Laden_aus_PlayerPrefs() {
		PlayerPrefs.SetInt("profil_akt", 3);
		PlayerPrefs.SetInt("profil_konto3", 70);
		// After the reload the active profile 3 is read. Write_Profile is then expected to store
		// profile 2 values, such as LanguageScript's "Spieler" followed by the number.
		Laden();
		Assert.Equal(70, profil.Get_Konto());
		profil.Write_Profile();
		Assert.Equal("Spieler 2", PlayerPrefs.GetString("profil_name2", null));
		Assert.Equal(1, PlayerPrefs.GetInt("profil_truck2", 0));
		Assert.Equal(50, PlayerPrefs.GetInt("profil_tank2_4", 0));
	}

	[Fact]
	public void Konto_sofort_gespeichert() {
		profil.Set_Konto(250);
		Assert.Equal(250, PlayerPrefs.GetInt("profil_konto1", 0));
		Laden();
		Assert.Equal(250, profil.Get_Konto());
	}

	[Fact]
	public void Sterne_nach_Regeln() {
		// truck, crane, bfz, Sterne
		int[,] faelle = { { 0, 0, 0, 0 }, { 1, 0, 0, 1 }, { 5, 0, 0, 2 }, { 2, 1, 0, 3 }, { 3, 1, 0, 4 }, { 4, 1, 0, 5 },
			{ 4, 1, 1, 6 }, { 5, 1, 1, 7 }, { 1, 1, 0, 0 }, { 3, 0, 1, 0 }, { 5, 2, 0, 0 } };
		for (int i = 0; i < faelle.GetLength(0); i++) {
			PlayerPrefs.SetInt("profil_truck1", faelle[i, 0]);
			PlayerPrefs.SetInt("profil_crane11", faelle[i, 1]);
			PlayerPrefs.SetInt("profil_bfz11", faelle[i, 2]);
			// In row {2, 1, 0, 3}, truck 2 with a crane but no bfz expects three stars; the last
			// three rows expect none.
			profil.Read_Profile();
			Assert.Equal(faelle[i, 3], profil.Get_Sterne());
		}
	}

	[Fact]
	public void Fenster_speichern_und_beenden() {
		Tasten("left shift", "p");
		// Points are absolute: GUI adds the window corner (10, 10) to each control's rectangle.
		Assert.Contains("Window 'Profile DEBUG' at 10 10 500x180", GUI.drawn);
		Frame(160, 55, "123456789"); // Konto 1, auf 8 Zeichen gekuerzt
		Frame(20, 95, "Max"); // Name 3
		Frame(25, 165); // speichern
		Assert.Equal(12345678, profil.Get_Konto());
		Assert.Equal(12345678, PlayerPrefs.GetInt("profil_konto1", 0));
		Assert.Equal("Max", PlayerPrefs.GetString("profil_name3", null));
		Frame(210, 165); // beenden
		// The frame with the closing click has already drawn the window, so one more frame is
		// needed to see it gone.
		PlayerLoop.Frame();
		Assert.Empty(GUI.drawn);
	}

	[Fact]
	public void Speichern_mit_leerem_Feld_schreibt_nichts() {
		Tasten("left shift", "p");
		Frame(160, 55, "77");
		Frame(130, 95, ""); // Status 3 leer
		Frame(25, 165);
		// An empty field blocks the whole save: no file is written, and the next frame still shows
		// the window.
		Assert.False(File.Exists(PlayerPrefs.file));
		Assert.Equal(0, profil.Get_Konto()); // auch nicht halb im Speicher
		PlayerLoop.Frame();
		Assert.Contains("Window 'Profile DEBUG' at 10 10 500x180", GUI.drawn);
	}

	[Fact]
	public void Reset_mit_Tasten_und_Knopf() {
		PlayerPrefs.SetInt("profil_konto1", 500);
		PlayerPrefs.SetInt("profil_konto2", 600);
		Laden();
		Tasten("left shift", "r");
		// The stored values are expected to reset in the key frame, the in-memory Konto one frame
		// later, and the tank default to be written a frame after that.
		Assert.Equal(0, PlayerPrefs.GetInt("profil_konto1", -1));
		Assert.Equal(500, profil.Get_Konto());
		PlayerLoop.Frame();
		Assert.Equal(0, profil.Get_Konto());
		Assert.Equal(-1, PlayerPrefs.GetInt("profil_tank1_1", -1));
		PlayerLoop.Frame();
		Assert.Equal(50, PlayerPrefs.GetInt("profil_tank1_1", -1));

		PlayerPrefs.SetInt("profil_konto2", 600);
		Tasten("left shift", "p");
		Frame(435, 75); // RESET Profil 2
		Assert.Equal(0, PlayerPrefs.GetInt("profil_konto2", -1));
	}

	[Fact]
	public void Beenden_speichert_Namen() {
		Tasten("left shift", "p");
		Frame(20, 55, "Max");
		PlayerLoop.Quit();
		Assert.Equal("Max", PlayerPrefs.GetString("profil_name1", null));
	}
}
