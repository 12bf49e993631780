/*
 * Looks up display text by key in a fixed dictionary; an unknown key throws KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LanguageScript : MonoBehaviour {

	// Texte nach Schluessel
	private Dictionary<string, string> texte = new Dictionary<string, string> {
		{ "lang_name_player", "Spieler" },
	};

	public string _LANG(string key) {
		return texte[key];
	}
}
