/*
 * Keeps five player profiles in memory, loads them all from PlayerPrefs in Awake, and writes them
 * all back on quit, on a debug save or after a reset. Each field is an array indexed by profile
 * number 1 to 5. akt_profil picks the current profile for the money and star getters. With left
 * shift held, P opens an editable debug window whose text fields mirror the arrays and are parsed
 * back only on save, and R resets every profile.
 */
using System.Collections;
using UnityEngine;

// global player data
[System.Serializable]
public class ProfilDataScript : MonoBehaviour {

	/// <summary>
	/// Arrays get max_profile+1 slots so profile numbers 1 to 5 index them directly; every loop
	/// starts at 1, so slot 0 is never read or written by load and save.
	/// </summary>
	private const int max_profile=5; // max Anzahl Profile
	
	// gespeichert
	private string[] profil_name = new string[max_profile+1];
	private int[] profil_status = new int[max_profile+1];
	private int[] profil_konto = new int[max_profile+1];
	private int[] profil_finale = new int[max_profile+1];
	private int[] profil_truck = new int[max_profile+1];
	// internes Array, welcher Tank wird aufgebaut
	private int[] profil_tank1 = new int[max_profile+1]; // 50 = I, 80 = V8
	private int[] profil_tank2 = new int[max_profile+1]; // 50 = I, 80 = V8
	private int[] profil_tank3 = new int[max_profile+1]; // 50 = I, 80 = V8
	private int[] profil_tank4 = new int[max_profile+1]; // 50 = I, 80 = V8
	private int[] profil_tank5 = new int[max_profile+1]; // 50 = I, 80 = V8
	public int[] profil_truck2_kauf = new int[max_profile+1]; // [0] 1 = Modell gekauft
	public int[] profil_truck3_kauf = new int[max_profile+1]; // [0] 1 = Modell gekauft
	public int[] profil_truck4_kauf = new int[max_profile+1]; // [0] 1 = Modell gekauft
	public int[] profil_truck5_kauf = new int[max_profile+1]; // [0] 1 = Modell gekauft
	private int[] profil_crane1 = new int[max_profile+1];
	private int[] profil_bfz1 = new int[max_profile+1];
	private string[] profil_erledigt = new string[max_profile+1];
	
	/// <summary>
	/// Text buffers for the debug window, filled from the int arrays by Init_Profilfenster and
	/// parsed back only on save; typing here changes no profile data until then.
	/// </summary>
	private string[] eingabe_status = new string[max_profile+1];
	private string[] eingabe_konto = new string[max_profile+1];
	private string[] eingabe_truck = new string[max_profile+1];
	private string[] eingabe_crane1 = new string[max_profile+1];
	private string[] eingabe_bfz1 = new string[max_profile+1];
	private string[] eingabe_erledigt = new string[max_profile+1];
	
	//wird mit INT initialisiert // akt_profil ist nicht mehr unbedingt ein INT, sondern kann auch ein "STRING" sein
	//				!!! keine DELEGATE, der Wert wird kopiert!
	public object akt_profil; // aktuelles Profil, beginnt mit 1
	
	private bool winProfil;
	private Font fntArial16;
	
	private LanguageScript scriptLang;
	
    void Awake()
    {
		// Must be fetched before Read_Profile below, since the default profile names are built
		// from its lang_name_player text.
		scriptLang = (LanguageScript)GetComponent("LanguageScript"); // fuer "name_player" Lobal laden 
		fntArial16 = (Font)Resources.Load("fonts/Arial16");
		
		Read_Profile();
	}
	
	void Update() {
		
		// P fills the window fields before showing the window; R starts one reset coroutine for
		// each profile from 1 to 5.
		if (Input.GetKey("left shift")) {
			if (Input.GetKeyDown("p")) {
				Init_Profilfenster();
			}
			if (Input.GetKeyDown("r")) {
				for (int i=1;i<=max_profile;i++) StartCoroutine(Reset_Profil(i));
			}
		}		
	}
	
	void OnGUI() {
        if (winProfil)
            Draw_Profilfenster();
	}
	
	void OnApplicationQuit () {
		Write_Profile();
    }
	
	// Profildaten in GUI uebernehmen
	public void Init_Profilfenster()
	{
		for (var i=1;i<=max_profile;i++)
		{
			eingabe_status[i] = profil_status[i].ToString();
			eingabe_konto[i] = profil_konto[i].ToString();
			eingabe_truck[i] = profil_truck[i].ToString();
			eingabe_crane1[i] = profil_crane1[i].ToString();
			eingabe_bfz1[i] = profil_bfz1[i].ToString();
			eingabe_erledigt[i] = profil_erledigt[i];
		}
		winProfil = true;
	}
	
	public void Draw_Profilfenster()
    {
		GUI.skin.label.font = fntArial16;
        // Window id 99 is fixed; the lambda ignores Unity's id and draws the contents through
        // eventWindow on each GUI pass.
        GUI.Window(99, new Rect(10, 10, 500, 180), id => eventWindow(), "Profile DEBUG");
	}
	
    public void eventWindow()
    {
		// Assigning null makes Unity fall back to its default skin, so the next line changes the
		// default label alignment.
		GUI.skin = null;
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		
		GUI.Label(new Rect(5, 20, 60, 20), "Name");
		GUI.Label(new Rect(110, 20, 60, 20), "St");
		GUI.Label(new Rect(140, 20, 60, 20), "Konto"); 
		GUI.Label(new Rect(190, 20, 30, 20), "Truck"); 
		GUI.Label(new Rect(220, 20, 30, 20), "Crane");
		GUI.Label(new Rect(250, 20, 30, 20), "BFZ"); 
		
		for (var i=1;i<=max_profile;i++)
		{
			// Rows start at y 40 and step 20, so profile 1 is at 40 and profile 5 at 120, leaving
			// the buttons at 150 below the last row.
			var y = ((i - 1) * 20) + 40;
			profil_name[i] = GUI.TextField(new Rect(5, y, 100, 20), profil_name[i], 30);
			// Length limits: status takes two characters, konto eight, and truck, crane and BFZ
			// one each.
			eingabe_status[i] = GUI.TextField(new Rect(110, y, 20, 20), eingabe_status[i], 2);
			eingabe_konto[i] = GUI.TextField(new Rect(140, y, 60, 20), eingabe_konto[i], 8);
			eingabe_truck[i] = GUI.TextField(new Rect(190, y, 30, 20), eingabe_truck[i], 1);
			eingabe_crane1[i] = GUI.TextField(new Rect(220, y, 30, 20), eingabe_crane1[i], 1);
			eingabe_bfz1[i] = GUI.TextField(new Rect(250, y, 30, 20), eingabe_bfz1[i], 1);
			eingabe_erledigt[i] = GUI.TextField(new Rect(290, y, 120, 20), eingabe_erledigt[i], 80);
			if (GUI.Button(new Rect(420, y, 70, 20), "RESET")) StartCoroutine(Reset_Profil(i));
		}
		// Only saved when every number field holds a number, so no profile is left half changed.
		if (GUI.Button(new Rect(5, 150, 100, 20), "speichern") && Eingabe_Zahlen()) 
		{
			// Eingabe_Zahlen has already passed, so int.Parse cannot fail here; names are edited
			// in profil_name directly and need no copy.
			for (var i=1;i<=max_profile;i++)
			{
				profil_status[i] = int.Parse(eingabe_status[i]);
				profil_konto[i] = int.Parse(eingabe_konto[i]);
				profil_truck[i] = int.Parse(eingabe_truck[i]);
				profil_crane1[i] = int.Parse(eingabe_crane1[i]);
				profil_bfz1[i] = int.Parse(eingabe_bfz1[i]);
				profil_erledigt[i] = eingabe_erledigt[i];
			}
			Write_Profile();
			// Re-reading after the write turns akt_profil back into a plain int taken from
			// profil_akt.
			Read_Profile();
		}
		if (GUI.Button(new Rect(195, 150, 100, 20), "beenden")) winProfil = false;
	}
	
	/// <summary>
	/// True only when status, konto, truck, crane and BFZ parse as ints for all five profiles; the
	/// erledigt text is not checked. Example: konto "12a" in row 3 returns false and nothing is
	/// saved.
	/// </summary>
	private bool Eingabe_Zahlen() {
		int zahl;
		for (var i=1;i<=max_profile;i++)
			if (!int.TryParse(eingabe_status[i], out zahl) || !int.TryParse(eingabe_konto[i], out zahl) || !int.TryParse(eingabe_truck[i], out zahl)
				|| !int.TryParse(eingabe_crane1[i], out zahl) || !int.TryParse(eingabe_bfz1[i], out zahl)) return false;
		return true;
	}
	
	public void Set_Konto(int summe) {
		// Convert.ToInt32 accepts akt_profil as an int or a numeric string; the key uses its text
		// form, so profile 2 writes profil_konto2, the key Read_Profile reads.
		profil_konto[System.Convert.ToInt32(akt_profil)] = summe;
		PlayerPrefs.SetInt("profil_konto"+akt_profil, profil_konto[System.Convert.ToInt32(akt_profil)]);
	}
	
	public int Get_Konto() {
		return profil_konto[System.Convert.ToInt32(akt_profil)];
	}
	
	public int Get_Sterne() {
		// aktuelle Sterne berechnen auf Basis der erledigten Aufgaben
		
		int tr = profil_truck[System.Convert.ToInt32(akt_profil)];
		int cr = profil_crane1[System.Convert.ToInt32(akt_profil)];
		int bf = profil_bfz1[System.Convert.ToInt32(akt_profil)];
		// Rules are tested in order and a later match overwrites an earlier one, so the last
		// fitting rule wins. Example: truck 3, crane 1, BFZ 0 passes the 3- and 4-star rules and
		// returns 4; truck 5 with crane 0 and BFZ 0 gives 2; BFZ 1 with crane 0 gives 0.
		int stars = 0;
		if (tr >= 1 /*ok*/ && cr == 0 && bf == 0) stars = 1;
		if (tr >= 2 /*2*/ && cr == 0 && bf == 0) stars = 2;
		if (tr >= 2 /*2*/ && cr == 1 && bf == 0) stars = 3;
		if (tr >= 3 /*3*/ && cr == 1 && bf == 0) stars = 4;
		if (tr >= 4 /*master*/ && cr == 1 && bf == 0) stars = 5;
		if (tr >= 4 /*master*/ && cr == 1 && bf == 1) stars = 6;
		if (tr >= 5 /*ace*/ && cr == 1 && bf == 1) stars = 7;
		return stars;
	}
	
	
	// alle Profile laden
	public void Read_Profile() {
		Debug.Log("*** Read_Profile()");
		for (int i=1;i<=max_profile; i++)
		{
			// Missing keys get defaults: the localized player name plus the number, truck 1, tanks
			// 50, and 0 or empty for the rest.
			profil_name[i] = PlayerPrefs.GetString("profil_name"+i, scriptLang._LANG("lang_name_player") + " " + i);
			profil_status[i] = PlayerPrefs.GetInt("profil_status"+i, 0);
			profil_konto[i] = PlayerPrefs.GetInt("profil_konto"+i, 0);
			profil_finale[i] = PlayerPrefs.GetInt("profil_finale"+i, 0);
			profil_truck[i] = PlayerPrefs.GetInt("profil_truck"+i, 1);
			profil_tank1[i] = PlayerPrefs.GetInt("profil_tank"+i+"_1", 50);
			profil_tank2[i] = PlayerPrefs.GetInt("profil_tank"+i+"_2", 50);
			profil_tank3[i] = PlayerPrefs.GetInt("profil_tank"+i+"_3", 50);
			profil_tank4[i] = PlayerPrefs.GetInt("profil_tank"+i+"_4", 50);
			profil_tank5[i] = PlayerPrefs.GetInt("profil_tank"+i+"_5", 50);
			
			profil_crane1[i] = PlayerPrefs.GetInt("profil_crane1"+i, 0);
			profil_bfz1[i] = PlayerPrefs.GetInt("profil_bfz1"+i, 0);
			profil_erledigt[i] = PlayerPrefs.GetString("profil_erledigt"+i, "");
			
			profil_truck2_kauf[i] = PlayerPrefs.GetInt("profil_truck2_kauf"+i, 0);
			profil_truck3_kauf[i] = PlayerPrefs.GetInt("profil_truck3_kauf"+i, 0);
			profil_truck4_kauf[i] = PlayerPrefs.GetInt("profil_truck4_kauf"+i, 0);
			profil_truck5_kauf[i] = PlayerPrefs.GetInt("profil_truck5_kauf"+i, 0);
		}
		// Read as an int, so after loading akt_profil holds a boxed int; the default is profile 1.
		akt_profil = PlayerPrefs.GetInt("profil_akt", 1); // das allgemein aktive Profil
	}
	
	public void Write_Profile() {
			
		Debug.Log("*** Write_Profile()");
		for (int i=1;i<=max_profile; i++)
		{
			PlayerPrefs.SetString("profil_name"+i, profil_name[i]);
			PlayerPrefs.SetInt("profil_status"+i, profil_status[i]);
			PlayerPrefs.SetInt("profil_konto"+i, profil_konto[i]);
			PlayerPrefs.SetInt("profil_finale"+i, profil_finale[i]);
			PlayerPrefs.SetInt("profil_truck"+i, profil_truck[i]);
			PlayerPrefs.SetInt("profil_tank"+i+"_1", profil_tank1[i]);
			PlayerPrefs.SetInt("profil_tank"+i+"_2", profil_tank2[i]);
			PlayerPrefs.SetInt("profil_tank"+i+"_3", profil_tank3[i]);
			PlayerPrefs.SetInt("profil_tank"+i+"_4", profil_tank4[i]);
			PlayerPrefs.SetInt("profil_tank"+i+"_5", profil_tank5[i]);
			PlayerPrefs.SetInt("profil_crane1"+i, profil_crane1[i]);
			PlayerPrefs.SetInt("profil_bfz1"+i, profil_bfz1[i]);
			PlayerPrefs.SetString("profil_erledigt"+i, profil_erledigt[i]);		
			PlayerPrefs.SetInt("profil_truck2_kauf"+i, profil_truck2_kauf[i]);
			PlayerPrefs.SetInt("profil_truck3_kauf"+i, profil_truck3_kauf[i]);
			PlayerPrefs.SetInt("profil_truck4_kauf"+i, profil_truck4_kauf[i]);
			PlayerPrefs.SetInt("profil_truck5_kauf"+i, profil_truck5_kauf[i]);
		}
		PlayerPrefs.SetInt("profil_akt", System.Convert.ToInt32(akt_profil)); // das allgemein aktive Profil (muss int bleiben)
	}
	
	public IEnumerator Reset_Profil(object nr) {
		Debug.Log("Reset_Profil() "+nr);
		
		// The debug window fields get the reset values too, so a later "speichern" does not write
		// the old values back.
		eingabe_status[System.Convert.ToInt32(nr)] = "0";
		eingabe_konto[System.Convert.ToInt32(nr)] = "0";
		eingabe_truck[System.Convert.ToInt32(nr)] = "1";
		eingabe_crane1[System.Convert.ToInt32(nr)] = "0";
		eingabe_bfz1[System.Convert.ToInt32(nr)] = "0";
		eingabe_erledigt[System.Convert.ToInt32(nr)] = "";
		
		// Only these keys are overwritten; finale and the five tank values stay in PlayerPrefs and
		// come back unchanged through Read_Profile.
		PlayerPrefs.SetString("profil_name"+nr, scriptLang._LANG("lang_name_player") + " " + nr);
		PlayerPrefs.SetInt("profil_status"+nr, 0);
		PlayerPrefs.SetInt("profil_konto"+nr, 0);
		PlayerPrefs.SetInt("profil_truck"+nr, 1);
		PlayerPrefs.SetInt("profil_crane1"+nr, 0);
		PlayerPrefs.SetInt("profil_bfz1"+nr, 0);
		PlayerPrefs.SetString("profil_erledigt"+nr, "");
		// extra Modelle, max 4 pro LKW nach kauf
		PlayerPrefs.SetInt("profil_truck2_kauf"+nr, 0);
		PlayerPrefs.SetInt("profil_truck3_kauf"+nr, 0);
		PlayerPrefs.SetInt("profil_truck4_kauf"+nr, 0);
		PlayerPrefs.SetInt("profil_truck5_kauf"+nr, 0);
		
		// After one frame the reset keys are loaded into the arrays; without this the arrays keep
		// the old values, and the next Write_Profile, on quit or save, would put them back. The
		// second wait and write then store all profiles and profil_akt.
		yield return null;
		Read_Profile();
		yield return null;
		Write_Profile();
	}
}
