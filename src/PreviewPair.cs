/*
 * Names a truck and the prefab object that Szene builds for it.
 */
using UnityEngine;

[System.Serializable]
public class PreviewPair {
	public string name;
	public GameObject prefab;
}
