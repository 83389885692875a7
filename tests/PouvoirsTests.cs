/*
 * Checks the spells a selected villager can receive and the divine points each one costs, starting
 * with 300 points where a cost is measured.
 */
using UnityEngine;
using Xunit;

public class PouvoirsTests {

	[Fact]
	public void LesPouvoirsCoutentDesPointsDivinsEtTransformentLeVillageois() {
		Partie.Nouvelle();
		Nombre_divins.quantity = 300;
		Partie.Jouer("wait 8", "tap Kristy", "tap bouton_spell");
		ScriptVillageois kristy = GameObject.Find("Kristy").GetComponent<ScriptVillageois>();
		Assert.Equal(1, GameObject.Find("PouvoirSpeed").GetComponent<BoutonScriptMenu>().position_icone);

		Partie.Jouer("tap PouvoirSpeed");
		// Speed costs 30, 300 down to 270; a second tap while it is active costs nothing.
		Assert.Equal(270, Nombre_divins.quantity);
		Assert.Equal(1f, kristy.speedbonus);
		Partie.Jouer("tap PouvoirSpeed");
		Assert.Equal(270, Nombre_divins.quantity);

		Partie.Jouer("tap PouvoirForce");
		Assert.Equal(270 - Nombre_Habitants.PrixSpellForce, Nombre_divins.quantity);
		Assert.Equal(Nombre_Habitants.BonusSpellForce, kristy.SacMaxBonus);
		// Force charges PrixSpellForce, adds BonusSpellForce to the bag and scales the villager to
		// 1.3.
		Assert.Equal(1.3f, kristy.transform.localScale.x);

		Partie.Jouer("tap PouvoirTransformation");
		// Transformation costs 99 more and swaps the sprite set for one whose name starts with
		// Bankai.
		Assert.Equal(270 - Nombre_Habitants.PrixSpellForce - 99, Nombre_divins.quantity);
		Assert.StartsWith("Bankai", kristy.GetComponentInChildren<perso3>().persoRessourcesName);
	}

	[Fact]
	public void LeFouetBlesseEtEnvoiePecherUnVillageoisAuRepos() {
		Partie.Nouvelle();
		// One lash on Jeanne counts toward the demon total, sends her fishing and takes her life
		// from 100 to 99.
		Partie.Jouer("wait 8", "tap Jeanne", "tap PouvoirFouet", "wait 0.6");
		ScriptVillageois jeanne = GameObject.Find("Jeanne").GetComponent<ScriptVillageois>();

		Assert.Equal(1, FleauxScript.Fleaux_Demon_NB_FOUET);
		Assert.Equal("poissons", jeanne.metier);
		Assert.True(jeanne.FouetActif);
		Assert.Equal(99, jeanne.vie);
	}

	[Fact]
	public void LaTransformationEstRefuseeAUnVillageoisRare() {
		Partie.Nouvelle();
		Nombre_divins.quantity = 300;
		// The added Queen is a rare villager: transformation is refused, no points are charged and
		// the star marker shows.
		Nombre_Habitants.New_Villageois("Queen", "Queen", 40, 2f, 20, 200);
		Partie.Jouer("wait 8", "tap Queen", "tap PouvoirTransformation");

		Assert.Equal(300, Nombre_divins.quantity);
		Assert.Equal("Queen", GameObject.Find("Queen").GetComponentInChildren<perso3>().persoRessourcesName);
		Assert.True(GameObject.Find("Etoile").GetComponent<SpriteRenderer>().enabled);
	}
}
