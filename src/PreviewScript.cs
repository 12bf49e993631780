using UnityEngine;

[System.Serializable]
public class PreviewScript : MonoBehaviour {

	public Camera preview_cam;                // Kamera
	private GameObject objTruck;         // der akutelle Lkw
	private GameObject dir_trucks;          // alle Lkws

	public RenderTexture targetTex;
	
	public PreviewPair[] truckPreviewPairs;
	
	private TruckScript truck_script;
	private GUIScript gui_script;

    private GameObject light1;
    private GameObject light2;

	/// <summary>
	/// The render texture is square, so the camera aspect is fixed at 1 to match it.
	/// </summary>
	void Awake() {
		preview_cam.aspect = 1f;
		// The texture is only created when _MAIN is present; otherwise preview_cam keeps its
		// existing target.
		if (null != GameObject.Find("_MAIN")) {
			targetTex = new RenderTexture(512, 512, 24, RenderTextureFormat.Default);
			targetTex.useMipMap = false;
			preview_cam.targetTexture = targetTex;
		}
	}

	void Start() {
		if (GameObject.Find("_MAIN") != null) {
			truck_script = (TruckScript)GameObject.Find("_MAIN").GetComponent(typeof(TruckScript));
			gui_script = (GUIScript)GameObject.Find("_MAIN").GetComponent(typeof(GUIScript));
		}
		dir_trucks = GameObject.Find("PREVIEW/TRUCKS");
		light1 = GameObject.Find("PREVIEW/light_1");
		light2 = GameObject.Find("PREVIEW/light_2");
		// OnEnable runs before Start, while the lights are still unassigned, so nothing is
		// switched then. Disabling here fires OnDisable and turns lights and camera off until the
		// preview is enabled.
		enabled = false;
	}

	void Update() {
		// Unscaled time keeps the orbit turning while Time.timeScale is 0. At 40 degrees per
		// second, one full turn takes 9 seconds.
		preview_cam.transform.RotateAround(Vector3.zero, Vector3.up, 40f * Time.unscaledDeltaTime);
	}

	private void OnEnable() {
		SetPreviewEnabled(true);
	}
	private void OnDisable() {
		SetPreviewEnabled(false);
	}
	private void SetPreviewEnabled(bool previewEnabled) {
		if (light1 != null) {
			light1.SetActive(previewEnabled);
			light2.SetActive(previewEnabled);
			preview_cam.enabled = previewEnabled;
		}
	}

	public void Show_Truck(string wer)
	{
        // The "p_" prefix is stripped again with Substring(2) to look up the truck number.
        string truckName = "p_" + wer;
        // is objTruck on the scene?
        if (objTruck != null && objTruck.name == truckName)
        {
            return;
        }

 		Destroy(objTruck); // kill the old truck
		// get the truck of this name, so that we can re-create it.
		for (int i = 0; i < truckPreviewPairs.Length; i++) {
			// Matched by substring, not by exact name.
			if (truckPreviewPairs[i].name.Contains(wer)) {
				objTruck = Instantiate(truckPreviewPairs[i].prefab);
				objTruck.transform.position = dir_trucks.transform.position;
				objTruck.transform.parent = dir_trucks.transform;
				objTruck.name = truckName;
				SetLayerRecursively(objTruck, LayerMask.NameToLayer("PREVIEW"));
			}
		}
		Setze_LackFarbe();
		Check_Truck_MOD();
	}

    // recursive function to set all children to the newLayer
	public void SetLayerRecursively(GameObject obj, int newLayer) {
		if (null == obj) {
			return;
		}

		obj.layer = newLayer;

		// Unity layers are not inherited, so each child must be set itself.
		foreach (Transform child in obj.transform) {
			SetLayerRecursively(child.gameObject, newLayer);
		}
	}

	public void Set_Camera_Rect(Rect r) {
	}

	// sets the truck color material
	public void Setze_LackFarbe(Color col) {
		truck_script.Setze_Farbe(objTruck.transform, col);
	}

	public void Setze_LackFarbe()
	{
        // Without _MAIN there is no truck data to take the colour from.
        if (truck_script == null)
        {
            return;
        }

		int nr = utils.GetTruckNr(objTruck.name.Substring(2)); // remove "p_" prefix
		// the nr tells us what colour
		Color col = truck_script.truck_data[nr].lack_col;
		Debug.Log("Setze_LackFarbe() "+nr+" col: "+col);
		truck_script.Setze_Farbe(objTruck.transform, col);
	}

	// Tanks, Crane, BFZ
	public void Check_Truck_MOD()
	{
        // Without _MAIN there is no truck data to take the parts from.
        if (truck_script == null)
        {
            return;
        }

		int nr = utils.GetTruckNr(objTruck.name.Substring(2)); // remove "p_" prefix
		TruckScript.Check_Truck_MOD(this.gameObject, truck_script.truck_data[nr], "PREVIEW/TRUCKS/"+objTruck.name);
	}
}
