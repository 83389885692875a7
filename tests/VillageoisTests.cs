/*
 * Tests that drive a fresh game through scripted taps and waits, then check villager state, static
 * resource counters, scene objects and saved prefs. Each test calls Partie.Nouvelle first, and
 * some overwrite static counters or PlayerPrefs before Partie.Jouer, so those values must be set
 * before the script runs.
 */
using UnityEngine;
using Xunit;

public class VillageoisTests {

	/// <summary>
	/// Looks up a villager by object name, so it throws if that object has been destroyed.
	/// </summary>
	static ScriptVillageois V(string nom) { return GameObject.Find(nom).GetComponent<ScriptVillageois>(); }

	[Fact]
	public void TaperUnVillageoisMontreSaFicheEtLesMetiers() {
		Partie.Nouvelle();
		Partie.Jouer("wait 8", "tap Kristy", "wait 0.5");

		Assert.Equal("    Kristy", Partie.Texte("info_perso_menu"));
		// The expected strings include rich-text color tags and a newline, so any change to menu
		// formatting breaks these checks.
		Assert.Equal("<color=white>100</color>\n15", Partie.Texte("info_perso_menu1"));
		Assert.Equal("<color=white>40</color> Yrs\n0/10", Partie.Texte("info_perso_menu2"));
		Assert.Equal(1, GameObject.Find("bouton_wood").GetComponent<BoutonScriptMenu>().position_icone);
		Assert.Equal(1, Quest_bt_script.Quest_current);
	}

	[Fact]
	public void UnMetierEnvoieAuTravailEtSansEnergieLeVillageoisResteAuRepos() {
		Partie.Nouvelle();
		Partie.Jouer("wait 8", "tap Kristy", "tap bouton_wood");
		Assert.Equal("bois", V("Kristy").metier);
		Assert.Equal("bois", V("Kristy").lieu_direction);

		// With endurance at zero, the next job tap should leave Jeanne resting, and the warning
		// may be any one of four text variants.
		Nombre_endurances.quantity = 0;
		Partie.Jouer("tap Jeanne", "tap bouton_pierres");
		Assert.Equal("repos", V("Jeanne").metier);
		Assert.Contains(WarningBulle.texto, new[] { TextManager.GetText("villagerrepos1"), TextManager.GetText("villagerrepos2"), TextManager.GetText("villagerrepos3"), TextManager.GetText("villagerrepos4") });
	}

	[Fact]
	public void LeBucheronRapporteDuBoisALHotelDeVille() {
		Partie.Nouvelle();
		Partie.Jouer("wait 8", "tap Kristy", "tap bouton_wood", "wait 40");

		// The message argument shows the actual wood count if the lower bound of 91 is not
		// reached.
		Assert.True(Nombre_bois.quantity >= 91, "bois " + Nombre_bois.quantity);
		Assert.True(Nombre_endurances.quantity < 100);
		Assert.True(Nombre_nourritures.quantity < 90);
		Assert.True(Nombre_lvlxp.xp > 0);
		Assert.True(GameObject.Find("Arbre1").GetComponent<ArbreScript>().ressources_dispo < 500);
	}

	[Fact]
	public void UnStockPleinRenvoieAuRepos() {
		Partie.Nouvelle();
		// A full wood stock of 500 should send Kristy back to rest and leave the count unchanged.
		Nombre_bois.quantity = 500;
		Partie.Jouer("wait 8", "tap Kristy", "tap bouton_wood", "wait 10");

		Assert.Equal("repos", V("Kristy").metier);
		Assert.Equal(500, Nombre_bois.quantity);
	}

	[Fact]
	public void LaFaminBlesseALHotelDeVille() {
		Partie.Nouvelle();
		PlayerPrefs.SetInt("lvl", 12);
		// With food at -5 and level 12, Kristy should lose health while food stays exactly at -5.
		Nombre_nourritures.quantity = -5;
		Partie.Jouer("wait 8", "tap Kristy", "tap bouton_wood", "wait 30");

		Assert.True(V("Kristy").vie < 100);
		Assert.Equal(-5, Nombre_nourritures.quantity);
	}

	[Fact]
	public void LeVillageoisVieillitEtMeurtPasseLEsperanceDeVie() {
		Partie.Nouvelle();
		Partie.Jouer("wait 0.1");
		ScriptVillageois kristy = V("Kristy");
		kristy.age = Nombre_Habitants.EsperanceVie;
		// Setting Kristy's age to the life expectancy and LIFETIME to zero makes her die on the
		// next tick, which drops the population to 2 and removes her save key.
		kristy.LIFETIME = 0;
		V("Jeanne").LIFETIME = 0;
		Partie.Jouer("wait 0.1");

		Assert.Equal(36, V("Jeanne").age);
		Assert.Null(GameObject.Find("Kristy"));
		Assert.Equal(2, Nombre_Habitants.quantity);
		Assert.False(PlayerPrefs.HasKey("VillageoisArray:String:L:1"));
		Assert.Contains("Kristy dead=OLD", Nombre_Habitants.Historiquedead);
	}

	[Fact]
	public void UnVillageoisPerduRevientAuRepos() {
		Partie.Nouvelle();
		// At x = -20 Jeanne counts as lost, so she is moved back past x = 7 and set to rest.
		GameObject.Find("Jeanne").transform.position = new Vector3(-20, -0.35f, 0);
		Partie.Jouer("wait 0.1");

		Assert.True(GameObject.Find("Jeanne").transform.position.x > 7);
		Assert.Equal("repos", V("Jeanne").metier);
		Assert.Equal("Jeanne " + TextManager.GetText("teleportelost"), WarningBulle.texto);
	}

	[Fact]
	public void UnBebeNaitPourDeLaNourritureEtGranditPourUnOr() {
		Partie.Nouvelle();
		Nombre_nourritures.quantity = 200;
		Nombre_Habitants.quantity_max = 4;
		// One baby costs 50 food (200 to 150) and gets save id 4.
		Partie.Jouer("tap NewHabitant", "wait 0.1");

		Assert.Equal(4, Nombre_Habitants.quantity);
		Assert.Equal(150, Nombre_nourritures.quantity);
		ScriptVillageois bebe = null;
		foreach (ScriptVillageois v in GameObject.Find("Personnages").GetComponentsInChildren<ScriptVillageois>()) if (v.id_save == 4) bebe = v;
		perso3 apparence = bebe.GetComponentInChildren<perso3>();
		Assert.True(apparence.persoRessourcesName == "Babyf" || apparence.persoRessourcesName == "Babym");

		Partie.Jouer("tap " + bebe.name);
		Assert.Equal(1, GameObject.Find("PouvoirGrandir").GetComponent<BoutonScriptMenu>().position_icone);
		Partie.Jouer("tap PouvoirGrandir");
		// Growing the baby costs gold and sets its age to 16.
		Assert.Equal(9, Nombre_gold.coins);
		Assert.Equal(16, bebe.age);
		Assert.Matches("^(femme|male)[1-6]$", apparence.persoRessourcesName);

		// At the maximum of 4, another tap adds no villager.
		Partie.Jouer("tap NewHabitant");
		Assert.Equal(4, Nombre_Habitants.quantity);
	}
}
