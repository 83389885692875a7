using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Texts of the game, read once from Resources/Textes, one "key=text" line each. A missing key
/// returns the key itself.
/// </summary>
public class TextManager {

	static Dictionary<string, string> textes;

	public static string GetText(string key) {
		if (textes == null) {
			textes = new Dictionary<string, string>();
			TextAsset fichier = Resources.Load<TextAsset>("Textes");
			if (fichier != null) {
				foreach (string ligne in fichier.text.Split('\n')) {
					int egal = ligne.IndexOf('=');
					if (egal > 0) {
						textes[ligne.Substring(0, egal)] = ligne.Substring(egal + 1).TrimEnd('\r');
					}
				}
			}
		}
		string texte;
		if (key != null && textes.TryGetValue(key, out texte)) return texte;
		return key;
	}
}
