// This program plays the Unity host's part for the village game: it builds the scene and its
// prefabs in code, runs the engine loop and reads the player's typed commands from standard input.
using System;
using UnityEngine;

public static class Program {

	public static void Main() {
		PlayerPrefs.FilePath = Environment.GetEnvironmentVariable("VILLAGE_PREFS") ?? "village.prefs";
		GameWebServer serveur = new GameWebServer();
		EngineHost.RegisterServer("www.celtic-game.example", serveur.Handle);
		EngineHost.RegisterServer("game-host.example", serveur.Handle);
		EngineHost.SceneLoader = nom => Scene.Charger();
		Scene.Charger();
		EngineHost.Step();
		string ligne;
		while ((ligne = Console.ReadLine()) != null) {
			if (Console.IsInputRedirected) Console.WriteLine("> " + ligne);
			Commandes.Executer(ligne, Console.Out);
			if (ligne.Trim() == "quit") return;
		}
		PlayerPrefs.Save();
	}
}
