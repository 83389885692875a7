// Starts the example's village the way the program does, one fresh process-like game per test:
// the game's static fields go back to their first values; PlayerPrefs stay in memory and survive a
// restart, as the saved game does on the device.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Partie {
	static Dictionary<FieldInfo, object> initiales;
	public static GameWebServer Serveur;

	public static void Nouvelle() {
		PlayerPrefs.FilePath = null;
		PlayerPrefs.DeleteAll();
		Serveur = new GameWebServer();
		Relancer();
	}

	public static void Relancer() {
		RemettreStatiques();
		EngineHost.Reset();
		EngineHost.Log = TextWriter.Null;
		UnityEngine.Random.seed = 7;
		EngineHost.RegisterServer("www.celtic-game.example", Serveur.Handle);
		EngineHost.RegisterServer("game-host.example", Serveur.Handle);
		EngineHost.SceneLoader = nom => Scene.Charger();
		Scene.Charger();
		EngineHost.Step();
	}

	static void RemettreStatiques() {
		IEnumerable<FieldInfo> champs = typeof(ScriptVillageois).Assembly.GetTypes()
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly);
		if (initiales == null) {
			foreach (System.Type t in typeof(ScriptVillageois).Assembly.GetTypes()) RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			initiales = champs.ToDictionary(f => f, f => f.GetValue(null));
		}
		foreach (KeyValuePair<FieldInfo, object> c in initiales) c.Key.SetValue(null, c.Value is System.Array a ? a.Clone() : c.Value);
	}

	public static string Jouer(params string[] lignes) {
		StringWriter sortie = new StringWriter();
		foreach (string ligne in lignes) Commandes.Executer(ligne, sortie);
		return sortie.ToString();
	}

	public static string Texte(string nom) {
		GameObject go = GameObject.Find(nom);
		TextMesh t = go.GetComponent<TextMesh>();
		return t != null ? t.text : go.GetComponent<UnityEngine.UI.Text>().text;
	}
}
