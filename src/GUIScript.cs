/*
 * An empty script on _MAIN; each message sent to it finds no method.
 */
using UnityEngine;

[System.Serializable]
public class GUIScript : MonoBehaviour {
}
