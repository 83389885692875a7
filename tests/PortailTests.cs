/*
 * Checks the portal that quest 44 opens: a villager given the portal job pays at the town hall and
 * brings crystal energy to the portal, which then pays a black crystal when full at 120.
 * OuvrirLePortail starts a new game already at quest 44 with a chosen energy level.
 */
using UnityEngine;
using Xunit;

public class PortailTests {

	static ScriptVillageois V(string nom) { return GameObject.Find(nom).GetComponent<ScriptVillageois>(); }
	static int BoutonPortail() { return GameObject.Find("bouton_portail").GetComponent<BoutonScriptMenu>().position_icone; }

	static void OuvrirLePortail(int energie) {
		Partie.Nouvelle();
		// Setting the quest after Nouvelle stands in for finishing quests 0 to 43.
		Quest_bt_script.Quest_current = 44;
		Nombre_crystal.quantity = energie;
	}

	[Fact]
	public void LeServiteurDuPortailPaieALHotelDeVillePuisRemplitLePortail() {
		OuvrirLePortail(30);
		Partie.Jouer("wait 8", "tap Kristy");
		// position_icone 1 shows the portal job offered; before quest 44 it is 0.
		Assert.Equal(1, BoutonPortail());

		Partie.Jouer("tap bouton_portail", "wait 23");
		Assert.Equal("portail", V("Kristy").metier);
		// One trip takes energy from 30 to 40 and wood down to 71, and the new energy is saved
		// under crystalress.
		Assert.Equal(71, Nombre_bois.quantity);
		Assert.Equal(40, Nombre_crystal.quantity);
		Assert.Equal(40, PlayerPrefs.GetInt("crystalress"));
	}

	[Fact]
	public void AvantLaQuete44LePortailEtSonMetierRestentFermes() {
		Partie.Nouvelle();
		Quest_bt_script.Quest_current = 43;
		Partie.Jouer("wait 8", "tap Kristy");
		Assert.Equal(0, BoutonPortail());

		Partie.Jouer("tap Portail");
		Assert.Equal(TextManager.GetText("FontaineMessage1"), Partie.Texte("InformationRienUI"));
		Assert.True(GameObject.Find("Info_Rien").transform.position.y > -1);
		Assert.Equal(-10f, GameObject.Find("Info_Portail").transform.position.y);
	}

	[Fact]
	public void UnPortailPleinRenvoieSonServiteurAuRepos() {
		OuvrirLePortail(120);
		Partie.Jouer("wait 8", "tap Kristy", "tap bouton_portail", "wait 12");

		// At 120 the portal is full, so the servant goes back to rest and nothing is added.
		Assert.Equal("repos", V("Kristy").metier);
		Assert.Equal(10, Nombre_divins.quantity);
		Assert.Equal(120, Nombre_crystal.quantity);
	}

	[Fact]
	public void SansLaRessourceDuPalierLeServiteurNeRemplitPas() {
		OuvrirLePortail(10);
		// Food below zero stands for a missing tier resource: the servant heads back to rest and
		// energy stays at 10.
		Nombre_nourritures.quantity = -5;
		Partie.Jouer("wait 8", "tap Kristy", "tap bouton_portail", "wait 20");

		Assert.Equal("repos", V("Kristy").lieu_direction);
		Assert.Equal(10, Nombre_crystal.quantity);
	}

	[Fact]
	public void UnPortailPleinDonneUnCristalNoir() {
		OuvrirLePortail(120);
		Partie.Jouer("wait 1", "tap Portail");
		Assert.Equal(GameObject.Find("Camera").transform.position.y, GameObject.Find("Info_Portail").transform.position.y);

		// Tapping the panel at 120/120 gives a black crystal and moves the quest from 44 to 45;
		// the label shows the energy, then the crystal count on a second line, and energy stays at
		// 120 so a second tap gives another.
		Partie.Jouer("tap Info_Portail", "wait 0.1");
		Assert.Equal(1, Nombre_crystal.quantity_crystal);
		Assert.Equal(1, PlayerPrefs.GetInt("crystal"));
		Assert.Equal("120/120\n1", Partie.Texte("TextCrystal"));
		Assert.Equal(45, Quest_bt_script.Quest_current);

		Partie.Jouer("tap Portail", "tap Info_Portail");
		Assert.Equal(2, Nombre_crystal.quantity_crystal);
	}

	[Fact]
	public void UnPortailPasPleinNeDonneRien() {
		// 119 is one short of full, so the panel pays nothing.
		OuvrirLePortail(119);
		Partie.Jouer("wait 1", "tap Portail", "tap Info_Portail");

		Assert.Equal(0, Nombre_crystal.quantity_crystal);
		Assert.Equal(119, Nombre_crystal.quantity);
	}
}
