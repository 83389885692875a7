// The player's typed commands: each one does what a finger would do on the device.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns one typed line into a simulated player action against the running engine and prints a
/// plain-text report. Executer splits off the command word and snapshots three things: the warning
/// bubble text, the engine's exception count and the world positions of root objects. It then runs
/// the matching action. After a tap, click or type it steps the engine once and lists any
/// collider-bearing root that moved more than one unit; after every command it prints a changed
/// warning message and any new exceptions. The helpers find objects by name, parse numbers and
/// format positions, colours and text for the look command.
/// </summary>
public static class Commandes {

	/// <summary>
	/// Invariant culture keeps parsing and printing on a dot decimal separator, so scripted input
	/// and printed output do not depend on the machine's locale.
	/// </summary>
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	/// <summary>
	/// Program calls this once per input line, passing the console as sortie; every report line for
	/// the command goes there.
	/// </summary>
	public static void Executer(string ligne, TextWriter sortie) {
		// Splitting at the first space only, into at most two parts, keeps inner spaces in the
		// argument: "type NomVillage my town" gives mots[0] "type" and reste "NomVillage my town".
		string[] mots = ligne.Trim().Split(new[] { ' ' }, 2);
		string reste = mots.Length > 1 ? mots[1].Trim() : "";
		// A blank line or one starting with # produces no output and takes no snapshot.
		if (mots[0] == "" || mots[0].StartsWith("#")) return;
		// These snapshots are taken before the command runs, so the tail of the method reports
		// only what this command changed.
		string message = WarningBulle.texto;
		int erreurs = EngineHost.Exceptions.Count;
		// Only root objects are recorded, keyed by object, so children moving with their parent
		// and objects the command creates are never reported as moved.
		Dictionary<GameObject, Vector3> places = EngineHost.SceneObjects.Where(g => g.transform.parent == null)
			.ToDictionary(g => g, g => g.transform.position);
		// For type, the name is the first word of the argument only; for every other command the
		// whole argument is the name, so names with spaces work everywhere except type. The lookup
		// also runs for commands that take no name.
		GameObject go = Trouver(mots[0] == "type" ? reste.Split(' ')[0] : reste);
		switch (mots[0]) {
		case "tap":
			if (go == null) sortie.WriteLine("no object " + reste);
			else sortie.WriteLine(EngineHost.Tap(go) ? "tapped " + go.name : go.name + " can't be tapped (no enabled collider)");
			break;
		case "wait":
			// An unparsable number waits 0 seconds, because Nombre falls back to 0, while the echo
			// still repeats the raw text.
			EngineHost.Wait(Nombre(reste));
			sortie.WriteLine("waited " + reste + " s");
			break;
		case "look":
			// With no name, look lists the text of every active object that shows any, instead of
			// describing one hierarchy.
			if (reste == "") {
				foreach (GameObject g in EngineHost.SceneObjects.Where(g => g.activeInHierarchy))
					if (Texte(g) != "") sortie.WriteLine(g.name + ": " + Texte(g));
			} else if (go == null) sortie.WriteLine("no object " + reste);
			else Decrire(go, sortie, "");
			break;
		case "type":
			InputField champ = go == null ? null : go.GetComponent<InputField>();
			// The text is everything after the first space of the argument, so it may contain
			// spaces; with no text the field is set to empty.
			string texte = reste.Contains(" ") ? reste.Substring(reste.IndexOf(' ') + 1) : "";
			if (champ == null) { sortie.WriteLine("no input field " + reste); break; }
			champ.text = texte;
			// Assigning text does not notify listeners, so onEndEdit is raised by hand with the
			// same text, as a finished edit would do.
			champ.onEndEdit.Invoke(texte);
			sortie.WriteLine("typed " + texte);
			break;
		case "click":
			Button bouton = go == null ? null : go.GetComponent<Button>();
			// A button that is not interactable is reported rather than invoked.
			if (bouton == null) sortie.WriteLine("no button " + reste);
			else if (!bouton.interactable) sortie.WriteLine(go.name + " is not interactable");
			else { bouton.onClick.Invoke(); sortie.WriteLine("clicked " + go.name); }
			break;
		case "drag":
			string[] d = reste.Split(' ');
			// A missing second number means no vertical drag; the camera's position is printed
			// afterwards so the pan can be checked.
			EngineHost.Drag(Nombre(d[0]), d.Length > 1 ? Nombre(d[1]) : 0);
			sortie.WriteLine("camera at " + Position(GameObject.Find("Camera")));
			break;
		case "pause":
		case "resume":
			// One branch serves both words; the flag is true only for pause.
			EngineHost.Pause(mots[0] == "pause");
			sortie.WriteLine(mots[0] == "pause" ? "paused" : "resumed");
			break;
		case "quit":
			// quit here only saves preferences; leaving the input loop is done by Program.
			PlayerPrefs.Save();
			sortie.WriteLine("saved");
			break;
		default:
			// Any unknown word, including a typo, prints this usage line.
			sortie.WriteLine("commands: tap NAME, wait SECONDS, look [NAME], type NAME TEXT, click NAME, drag DX DY, pause, resume, quit");
			break;
		}
		if (mots[0] == "tap" || mots[0] == "click" || mots[0] == "type") {
			// One engine step lets the action's effects run before positions are compared.
			EngineHost.Step();
			// A root counts as moved only if it still exists, has a 2D collider and drifted more
			// than one unit: a root going from (7.4, -0.35) to (9, -0.35) moved 1.6 and is listed.
			foreach (KeyValuePair<GameObject, Vector3> p in places)
				if (p.Key && p.Key.GetComponent<Collider2D>() != null && Vector3.Distance(p.Key.transform.position, p.Value) > 1) sortie.WriteLine("  " + p.Key.name + " moved to " + Position(p.Key));
		}
		if (WarningBulle.texto != message) sortie.WriteLine("  message: " + WarningBulle.texto);
		// Skipping the count taken at the start leaves only exceptions added while this command
		// ran.
		foreach (System.Exception e in EngineHost.Exceptions.Skip(erreurs)) sortie.WriteLine("  ! " + e.GetType().Name + ": " + e.Message);
	}

	static GameObject Trouver(string nom) {
		// GameObject.Find is tried first; the fallback scans every scene object and returns the
		// first exact name match, or null.
		return GameObject.Find(nom) ?? EngineHost.SceneObjects.FirstOrDefault(g => g.name == nom);
	}

	static float Nombre(string s) {
		// A failed parse leaves f at 0, so bad input becomes 0 rather than an error.
		float.TryParse(s, NumberStyles.Float, Inv, out float f);
		return f;
	}

	static string Position(GameObject g) {
		Vector3 p = g.transform.position;
		// Only x and y are printed, with at most two decimals: 3.456 prints as 3.46 and 2 as 2.
		return "(" + p.x.ToString("0.##", Inv) + ", " + p.y.ToString("0.##", Inv) + ")";
	}

	static string Couleur(Color c) {
		// White counts as untinted and adds nothing; any other colour lists red, green and blue
		// between 0 and 1, with alpha left out.
		return c == Color.white ? "" : ", color " + string.Join(" ", new[] { c.r, c.g, c.b }.Select(v => v.ToString("0.##", Inv)));
	}

	static string Texte(GameObject g) {
		TextMesh t = g.GetComponent<TextMesh>();
		Text u = g.GetComponent<Text>();
		// A TextMesh and a UI Text are both read and joined, and line breaks become " / " so the
		// text stays on one output line.
		return ((t != null ? t.text : "") + (u != null ? u.text : "")).Replace("\n", " / ").Trim();
	}

	static void Decrire(GameObject g, TextWriter sortie, string retrait) {
		// Each line starts with name, world position and an inactive marker, then adds only the
		// facets that differ from a plain object.
		string ligne = retrait + g.name + " " + Position(g) + (g.activeInHierarchy ? "" : " inactive");
		// Only the x scale is printed, even when the scale is not uniform.
		if (g.transform.localScale != Vector3.one) ligne += ", scale " + g.transform.localScale.x.ToString("0.##", Inv);
		Renderer r = g.GetComponent<Renderer>();
		if (r != null) {
			Sprite s = r is SpriteRenderer sr ? sr.sprite : null;
			Texture t = r.material.mainTexture;
			ligne += ", renderer " + (r.enabled ? "on" : "off") + (s != null ? ", sprite " + s.name : "") + (t != null ? ", texture " + t.name : "") + Couleur(r.material.color);
		}
		Collider2D[] c = g.GetComponents<Collider2D>();
		// Colliders are listed in the order they were added: "on/off" means the second one is
		// disabled.
		if (c.Length > 0) ligne += ", collider " + string.Join("/", c.Select(x => x.enabled ? "on" : "off"));
		ParticleEmitter e = g.GetComponent<ParticleEmitter>();
		ParticleSystem ps = g.GetComponent<ParticleSystem>();
		// Either the emitter's emit flag or a playing particle system counts as emitting.
		if ((e != null && e.emit) || (ps != null && ps.isPlaying)) ligne += ", emitting";
		Animator a = g.GetComponent<Animator>();
		if (a != null && a.state != "") ligne += ", animation " + a.state;
		TextMesh tm = g.GetComponent<TextMesh>();
		if (tm != null) ligne += Couleur(tm.color);
		if (Texte(g) != "") ligne += ": " + Texte(g);
		sortie.WriteLine(ligne);
		// Children are described recursively, each level indented two more spaces than its parent.
		foreach (Transform enfant in g.transform) Decrire(enfant.gameObject, sortie, retrait + "  ");
	}
}
