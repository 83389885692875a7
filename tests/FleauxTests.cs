/*
 * Checks each scourge that FleauxScript.active_Fleau starts: cold, rain, fire, bats, monster and
 * the whipping demon. A case starts a new game, waits for the village to settle, triggers one
 * scourge, then checks its warning, its effect on villagers or resources, and how it ends, with
 * Fleaux_current back to "". SecondeSuivante lines the checks up with the scourge timer, which
 * moves once per clock second. The small helpers fetch the scourge script, a villager, the live
 * bats and the angel's text by object name.
 */
using System;
using System.Threading;
using UnityEngine;
using Xunit;

public class FleauxTests {

	static FleauxScript Fleaux() { return GameObject.Find("EVENT_FLEAUX").GetComponent<FleauxScript>(); }
	static ScriptVillageois V(string nom) { return GameObject.Find(nom).GetComponent<ScriptVillageois>(); }
	/// <summary>
	/// The bats are the HitHarpie components under Personnages, so a bat that has been tapped and
	/// destroyed drops out of the array.
	/// </summary>
	static HitHarpie[] Chauves() { return GameObject.Find("Personnages").GetComponentsInChildren<HitHarpie>(); }
	static string TexteAnge() { return GameObject.Find("TextQuest2017").GetComponent<UnityEngine.UI.Text>().text; }

	// FleauxScript's timer runs once per wall-clock second: let the clock's second change, then step once.
	static void SecondeSuivante() {
		int seconde = DateTime.Now.Second;
		while (DateTime.Now.Second == seconde) Thread.Sleep(10);
		Partie.Jouer("wait 0.02");
	}

	static void Fouetter(int coups) {
		string[] noms = { "Kristy", "Jeanne", "Herculy" };
		// The taps cycle through three villagers so each lash lands on the next one; the 0.6 s
		// wait matches the single-lash case in PouvoirsTests.
		for (int i = 0; i < coups; i++) Partie.Jouer("tap " + noms[i % 3], "tap bouton_spell", "tap PouvoirFouet", "wait 0.6");
	}

	[Fact]
	public void LeFroidRalentitLesVillageoisJusquASaFin() {
		Partie.Nouvelle();
		Partie.Jouer("wait 8");
		Fleaux().active_Fleau("froid");
		Assert.Equal(TextManager.GetText("FleauxCold"), WarningBulle.texto);
		Assert.Equal(0f, GameObject.Find("Froid").transform.localPosition.x);

		// Kristy is sent to gather food so she walks, and her walking speed can be measured over
		// one second.
		Partie.Jouer("wait 38", "tap Kristy", "tap bouton_nourritures");
		float x = V("Kristy").transform.position.x;
		Partie.Jouer("wait 1");
		// Under cold she covers 0.5 units per second; once the cold ends she covers 1.5, three
		// times as far. The last argument compares to 2 decimal places.
		Assert.Equal(0.5f, x - V("Kristy").transform.position.x, 2);

		Partie.Jouer("wait 1");
		SecondeSuivante();
		Assert.Equal("", FleauxScript.Fleaux_current);
		// At the end the Froid overlay moves back to x 15 and every Givre clone is destroyed.
		Assert.Equal(15f, GameObject.Find("Froid").transform.localPosition.x);
		Assert.Null(GameObject.Find("Givre(Clone)"));
		x = V("Kristy").transform.position.x;
		Partie.Jouer("wait 1");
		Assert.Equal(1.5f, x - V("Kristy").transform.position.x, 2);
	}

	[Fact]
	public void LaPluieFaitMangerPlusJusquASaFin() {
		Partie.Nouvelle();
		Partie.Jouer("wait 8");
		Fleaux().active_Fleau("pluie");
		// The 2 appended to the warning matches ConsommationNourriture, which rain raises to 2 and
		// which goes back to 1 once it ends.
		Assert.Equal(TextManager.GetText("FleauxRain") + 2, WarningBulle.texto);
		Assert.True(GameObject.Find("Pluie").GetComponent<ParticleEmitter>().emit);

		Partie.Jouer("tap Kristy", "tap bouton_wood", "wait 25");
		Assert.Equal(91, Nombre_bois.quantity);
		Assert.Equal(88, Nombre_nourritures.quantity);

		Partie.Jouer("wait 36");
		SecondeSuivante();
		Assert.Equal("", FleauxScript.Fleaux_current);
		Assert.Equal(1, Nombre_Habitants.ConsommationNourriture);
		Assert.False(GameObject.Find("Pluie").GetComponent<ParticleEmitter>().emit);
	}

	[Fact]
	public void LeFeuBruleLeBoisEtSEteintDepuisLHotelDeVille() {
		Partie.Nouvelle();
		Partie.Jouer("wait 1");
		// Wood at 100 shows one burn tick plainly: one timer second later it is 90.
		Nombre_bois.quantity = 100;
		Nombre_divins.quantity = 100;
		Fleaux().active_Fleau("fire");
		SecondeSuivante();
		Assert.Equal(90, Nombre_bois.quantity);
		Assert.NotNull(GameObject.Find("Incendie(Clone)"));

		Partie.Jouer("tap hotel_de_ville");
		Assert.True(GameObject.Find("Menu_ressources").transform.position.y > -1);
		Assert.Equal(TextManager.GetText("Buildingfire"), Partie.Texte("texttop"));
		// Putting the fire out from the resources menu costs 50 divine points, 100 down to 50.
		Partie.Jouer("tap Menu_ressources");
		Assert.Equal(50, Nombre_divins.quantity);

		SecondeSuivante();
		Assert.Equal("", FleauxScript.Fleaux_current);
		Assert.Null(GameObject.Find("Incendie(Clone)"));
		Partie.Jouer("tap hotel_de_ville");
		// With the fire out, tapping the town hall opens the usual Info_Bat panel and leaves the
		// resources menu below y -1.
		Assert.True(GameObject.Find("Info_Bat").transform.position.y > -1);
		Assert.True(GameObject.Find("Menu_ressources").transform.position.y < -1);
	}

	[Fact]
	public void SansAssezDePointsDivinsLeFeuContinue() {
		Partie.Nouvelle();
		Partie.Jouer("wait 1");
		// 49 is one point short of the 50 the fire costs, so the tap below changes nothing and the
		// menu stays open.
		Nombre_divins.quantity = 49;
		Fleaux().active_Fleau("fire");
		Partie.Jouer("tap hotel_de_ville", "tap Menu_ressources");
		Assert.Equal(49, Nombre_divins.quantity);
		Assert.True(GameObject.Find("Menu_ressources").transform.position.y > -1);

		int bois = Nombre_bois.quantity;
		SecondeSuivante();
		Assert.Equal("fire", FleauxScript.Fleaux_current);
		Assert.True(Nombre_bois.quantity < bois);
	}

	[Fact]
	public void UnSeulFleauALaFois() {
		Partie.Nouvelle();
		Partie.Jouer("wait 1");
		Fleaux().active_Fleau("pluie");
		// Rain is already running, so fire, bats and a second rain are ignored, and food use stays
		// at 2.
		Fleaux().active_Fleau("fire");
		Fleaux().active_Fleau("chauve");
		Fleaux().active_Fleau("pluie");

		Assert.Equal("pluie", FleauxScript.Fleaux_current);
		Assert.Equal(2, Nombre_Habitants.ConsommationNourriture);
		Assert.Null(GameObject.Find("Incendie(Clone)"));
		Assert.Empty(Chauves());
	}

	[Fact]
	public void LesChauvesSourisVolentLaPierreEtMeurentDUnTap() {
		Partie.Nouvelle();
		Partie.Jouer("wait 1");
		Fleaux().active_Fleau("chauve");
		Assert.Equal(TextManager.GetText("FleauxBat"), WarningBulle.texto);
		Assert.Equal(9, Chauves().Length);

		GameObject chauve = Chauves()[0].gameObject;
		// Tapping destroys the bat; Unity's bool conversion of a destroyed object is false, which
		// the next check relies on.
		Partie.Jouer("tap " + chauve.name);
		Assert.False(chauve);
		Assert.Equal(19, Nombre_divins.quantity);

		Partie.Jouer("wait 15");
		// The eight bats left carry stone off over 15 seconds, leaving fewer than 80.
		Assert.True(Nombre_pierres.quantity < 80, "pierres " + Nombre_pierres.quantity);
	}

	[Fact]
	public void LesChauvesSourisEpargnentCinquantePierresEtUnTapSansPointsNeCouteRien() {
		Partie.Nouvelle();
		Partie.Jouer("wait 1");
		// 50 stones is the floor the bats leave alone, and a tap with zero divine points still
		// kills a bat without charge.
		Nombre_pierres.quantity = 50;
		Nombre_divins.quantity = 0;
		Fleaux().active_Fleau("chauve");

		GameObject chauve = Chauves()[0].gameObject;
		Partie.Jouer("tap " + chauve.name, "wait 20");
		Assert.False(chauve);
		Assert.Equal(0, Nombre_divins.quantity);
		Assert.Equal(50, Nombre_pierres.quantity);
	}

	[Fact]
	public void LeMonstreBlesseUnVillageoisEtPartContreUnOrSousLesTaps() {
		Partie.Nouvelle();
		PlayerPrefs.SetInt("lvl", 8);
		Nombre_divins.quantity = 100;
		Partie.Jouer("wait 8");
		Fleaux().active_Fleau("monstre");
		Assert.Equal(TextManager.GetText("Fleauxmonster"), WarningBulle.texto);

		Partie.Jouer("tap Kristy", "tap bouton_nourritures", "wait 10");
		// The monster hits Kristy while she works, leaving her life at 97 or 98.
		Assert.InRange(V("Kristy").vie, 97, 98);
		Assert.Equal("Kristy " + TextManager.GetText("FleauxMonsterHit"), WarningBulle.texto);

		// Taps up to seven times, stopping as soon as gold leaves 10; the monster then leaves for
		// x 27, has paid one gold and has cost at least 10 divine points.
		for (int i = 0; i < 7 && Nombre_gold.coins == 10; i++) Partie.Jouer("tap Monstre");
		Assert.Equal(11, Nombre_gold.coins);
		Assert.True(Nombre_divins.quantity <= 90);
		Assert.Equal(27f, GameObject.Find("Monstre").transform.position.x);
		Assert.Equal(TextManager.GetText("FleauxMonsterkill"), WarningBulle.texto);
	}

	[Fact]
	public void SansPointsDivinsLeMonstreResteEtRienNEstPaye() {
		Partie.Nouvelle();
		Partie.Jouer("wait 1");
		Nombre_divins.quantity = 1;
		Fleaux().active_Fleau("monstre");
		Vector3 place = GameObject.Find("Monstre").transform.position;

		Partie.Jouer("tap Monstre");
		Assert.Equal(1, Nombre_divins.quantity);
		Assert.Equal(place, GameObject.Find("Monstre").transform.position);
		Assert.Equal(TextManager.GetText("FleauxMonsterneeddivin"), WarningBulle.texto);

		// A tap with 4 points is also refused, so driving the monster off needs more than 4.
		Nombre_divins.quantity = 4;
		Partie.Jouer("tap Monstre");
		Assert.Equal(4, Nombre_divins.quantity);
	}

	[Fact]
	public void LaDemoneRepartContreUnOrQuandLeFouetAtteintSonMaximum() {
		Partie.Nouvelle();
		Nombre_divins.quantity = 100;
		Partie.Jouer("wait 8");
		Fleaux().active_Fleau("DemonFouet");
		Assert.Equal(TextManager.GetText("FleauxDemonFouet"), WarningBulle.texto);
		// The demon arrives at x -8.3 and leaves for x -15.8 once paid.
		Assert.Equal(-8.3f, GameObject.Find("DemonGirl").transform.position.x, 2);

		Partie.Jouer("tap DemonGirl");
		Assert.Equal(TextManager.GetText("DemonFouet"), TexteAnge());
		Partie.Jouer("tap Kristy", "tap bouton_spell");
		// position_icone 1 means the lash button is available in the spell menu.
		Assert.Equal(1, GameObject.Find("PouvoirFouet").GetComponent<BoutonScriptMenu>().position_icone);

		// FouetMaxCoup - 1 lashes pay nothing; the last one reaches the maximum, pays one gold,
		// clears Fleaux_Demon and sends the demon away. Another lash and a tap after that pay
		// nothing.
		Fouetter(Nombre_Habitants.FouetMaxCoup - 1);
		Assert.Equal(10, Nombre_gold.coins);
		Fouetter(1);
		Assert.Equal(11, Nombre_gold.coins);
		Assert.Equal(TextManager.GetText("DemonFouet2"), TexteAnge());
		Assert.False(FleauxScript.Fleaux_Demon);
		Assert.Equal(-15.8f, GameObject.Find("DemonGirl").transform.position.x, 2);

		Fouetter(1);
		Partie.Jouer("tap DemonGirl");
		Assert.Equal(11, Nombre_gold.coins);
	}
}
