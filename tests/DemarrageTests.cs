/*
 * xUnit tests of starting and resuming a game through Partie: the stock, villagers, first saves
 * and counter texts of a new game, what Partie.Relancer reads back from PlayerPrefs, and a run
 * under a French system language.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class DemarrageTests {

	[Fact]
	public void NouvellePartieDonneTroisVillageoisLesStocksEtDixOr() {
		Partie.Nouvelle();

		Assert.Equal(3, Nombre_Habitants.quantity);
		Assert.NotNull(GameObject.Find("Kristy"));
		Assert.NotNull(GameObject.Find("Jeanne"));
		Assert.NotNull(GameObject.Find("Herculy"));
		Assert.Equal(81, Nombre_bois.quantity);
		Assert.Equal(80, Nombre_pierres.quantity);
		Assert.Equal(90, Nombre_nourritures.quantity);
		Assert.Equal(20, Nombre_divins.quantity);
		Assert.Equal(10, Nombre_gold.coins);
		Assert.Equal(TextManager.GetText("NewStory"), WarningBulle.texto);
		// The first villager is already saved and the wood count written to PlayerPrefs at start,
		// and no script has thrown.
		Assert.Equal("Kristy", PlayerPrefs.GetString("VillageoisArray:String:10"));
		Assert.Equal(81, PlayerPrefs.GetInt("bois"));
		Assert.Empty(EngineHost.Exceptions);
		Partie.Jouer("wait 5");
		Assert.True(GameObject.Find("WarningBulle").transform.localPosition.x > -6f);
	}

	[Fact]
	public void RepriseRetrouveLeVillageLaQueteLaRechercheEtLEnergieGagnee() {
		Partie.Nouvelle();
		Partie.Jouer("wait 8", "tap Kristy", "tap bouton_wood", "wait 5");
		// Save keys are written by hand before reloading: id1 at 2 and endurance 50 with a save
		// time 40 minutes back, stored as DateTime.ToBinary text; the reload is expected to raise
		// endurance from 50 to 60.
		PlayerPrefs.SetInt("id1", 2);
		PlayerPrefs.SetInt("endurances", 50);
		PlayerPrefs.SetString("sysString", DateTime.Now.AddMinutes(-40).ToBinary().ToString());
		int quete = Quest_bt_script.Quest_current;

		Partie.Relancer();

		Assert.Equal(3, Nombre_Habitants.quantity);
		Assert.Equal("bois", GameObject.Find("Kristy").GetComponent<ScriptVillageois>().metier);
		Assert.Equal(quete, Quest_bt_script.Quest_current);
		Assert.Equal(20, Nombre_Habitants.SacMax);
		Assert.Equal(60, Nombre_endurances.quantity);
		Assert.Equal(10, Nombre_gold.coins);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void CompteursEtPanneauDeNiveauSAffichent() {
		Partie.Nouvelle();
		Partie.Jouer("wait 0.1");

		Assert.Equal("81/100", Partie.Texte("TextBois"));
		Assert.Equal("80/100", Partie.Texte("TextPierres"));
		Assert.Equal("90/100", Partie.Texte("TextNourritures"));
		Assert.Equal("20/100", Partie.Texte("TextDivins"));
		Assert.Equal("100/100", Partie.Texte("TextEnergie"));
		Assert.Equal(": 10", Partie.Texte("Goldtext"));
		Assert.Equal("1", Partie.Texte("TextLvl"));

		Nombre_bois.AddPoint(30);
		Partie.Jouer("wait 0.1", "tap TextLvl");
		// 81 + 30 = 111 is over the maximum of 100, so the wood text turns red.
		Assert.Equal("111/100", Partie.Texte("TextBois"));
		Assert.Equal(Color.red, GameObject.Find("TextBois").renderer.material.color);
		Assert.Equal("level : 1", Partie.Texte("textlvl"));
		Assert.True(GameObject.Find("Info_lvl").transform.position.y > -9);
	}

	[Fact]
	public void UnSystemeFrancaisCommenceUnePartieEnFrancais() {
		string langue = Environment.GetEnvironmentVariable("LANG");
		// LANG makes the stub's Application.systemLanguage report French, and the fr-FR culture
		// writes decimals with a comma; LANG is restored in finally.
		Environment.SetEnvironmentVariable("LANG", "fr_FR.UTF-8");
		CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
		try {
			Partie.Nouvelle();
			Partie.Jouer("wait 8", "tap Kristy");
			Assert.Empty(EngineHost.Exceptions);
			Assert.Equal(3, Nombre_Habitants.quantity);
			Assert.Contains(" Ans\n", Partie.Texte("info_perso_menu2"));

			CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
			SauvegardeScript.SaveGameObject_Hab(GameObject.Find("Kristy"));
			// The villager's value is expected as 1.5 with a point even under fr-FR; loading the
			// saved villagers again on top of the three present gives six.
			Assert.Equal("1.5", PlayerPrefs.GetString("VillageoisArray:String:13"));
			SauvegardeScript.chargement_des_villageois();
			Assert.Equal(6, Nombre_Habitants.quantity);
		} finally {
			Environment.SetEnvironmentVariable("LANG", langue);
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		}
	}
}
