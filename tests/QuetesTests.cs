/*
 * Checks quest progress held in Quest_current and saved as QuestID. A case can jump to a quest by
 * setting the static and let one short frame apply that step's reward, then check that the reward
 * is given once and that actions such as tapping Kristy or a button move to the next step.
 */
using UnityEngine;
using Xunit;

public class QuetesTests {

	[Fact]
	public void LesQuetesAvancentAfficheLeurTexteEtGuidentLaFleche() {
		Partie.Nouvelle();
		Partie.Jouer("wait 8");
		Vector3 kristy = GameObject.Find("Kristy").transform.position;
		Assert.Equal(TextManager.GetText("IdQuest0").Replace("#", "\n"), Partie.Texte("TextQuest2017"));
		// The guide arrow floats one unit above Kristy at z 0.2, within half a unit.
		Assert.True(Vector3.Distance(GameObject.Find("fleche").transform.position, new Vector3(kristy.x, kristy.y + 1, 0.2f)) < 0.5f);

		Partie.Jouer("tap Kristy", "wait 0.1");
		Assert.Equal(1, Quest_bt_script.Quest_current);
		Assert.Equal(1, PlayerPrefs.GetInt("QuestID"));
		Assert.Equal("1", Partie.Texte("NumQuest"));
		Assert.Equal(TextManager.GetText("IdQuest1").Replace("#", "\n"), Partie.Texte("TextQuest2017"));

		Partie.Jouer("tap bouton_pierres", "wait 0.1");
		Assert.Equal(2, Quest_bt_script.Quest_current);
	}

	[Fact]
	public void LesEtapesDonnentLeursRecompenses() {
		Partie.Nouvelle();
		Quest_bt_script.Quest_current = 10;
		Partie.Jouer("wait 0.1");
		// Reaching quest 10 grants 80 divine points.
		Assert.Equal(80, Nombre_divins.quantity);

		Quest_bt_script.Quest_current = 15;
		Partie.Jouer("wait 0.1");
		Assert.NotNull(GameObject.Find("Angel"));
		Assert.Equal(4, Nombre_Habitants.quantity);

		Quest_bt_script.Quest_current = 31;
		Partie.Jouer("wait 0.1");
		// Quest 31 lowers the force spell price to 40, shown as "-40".
		Assert.Equal(40, Nombre_Habitants.PrixSpellForce);
		Assert.Equal("-40", Partie.Texte("forceprix0"));
	}

	[Fact]
	public void UneRecompenseDEtapeNeSeDonneQuUneFois() {
		Partie.Nouvelle();
		Partie.Jouer("wait 0.1");
		Quest_bt_script.Quest_current = 16;
		Partie.Jouer("wait 0.1");
		Assert.Equal(110, Nombre_divins.quantity);
		Partie.Jouer("tap Quest", "wait 0.1");
		// Tapping the quest again does not pay the 110 a second time.
		Assert.Equal(110, Nombre_divins.quantity);

		// After spending 100 a relaunch leaves 10, so the step's reward is not paid again on load.
		Nombre_divins.SubPoint(100);
		Partie.Relancer();
		Partie.Jouer("wait 0.1");
		Assert.Equal(10, Nombre_divins.quantity);
		Assert.Equal(0, GameObject.Find("Arbre0").GetComponent<ArbreScript>().ressources_dispo);

		Quest_bt_script.Quest_current = 20;
		Partie.Jouer("wait 0.1");
		// Quest 20 starts rain; it lives in a static, so a relaunch clears it.
		Assert.Equal("pluie", FleauxScript.Fleaux_current);
		Partie.Relancer();
		Partie.Jouer("wait 0.1");
		Assert.Equal("", FleauxScript.Fleaux_current);
	}

	[Fact]
	public void LaDemoiselleDeLaQueteSeMontreEtSeCache() {
		Partie.Nouvelle();
		GameObject ange = GameObject.Find("AngelInfo");
		Partie.Jouer("tap Quest", "wait 2");
		Assert.True(ange.transform.localPosition.x < 0.1f);
		Partie.Jouer("tap AngelClose", "wait 2");
		Assert.True(ange.transform.localPosition.x > 4.5f);
	}

	[Fact]
	public void LesEtapesDuBebeDesDixVillageoisEtDesPointsDivinsAvancentSurLeurAction() {
		Partie.Nouvelle();
		Quest_bt_script.Quest_current = 7;
		Partie.Jouer("tap BoutonNouveauVillageois");
		Assert.Equal(8, Quest_bt_script.Quest_current);

		Quest_bt_script.Quest_current = 38;
		// Nine of ten places and 200 food let the new-villager button work, which moves quest 38
		// to 39.
		Nombre_Habitants.quantity = 9;
		Nombre_Habitants.quantity_max = 10;
		Nombre_nourritures.quantity = 200;
		Partie.Jouer("tap NewHabitant");
		Assert.Equal(39, Quest_bt_script.Quest_current);

		Quest_bt_script.Quest_current = 43;
		// Adding 10 to 1990 reaches 2000, which moves quest 43 to 44.
		Nombre_divins.quantity = 1990;
		Nombre_divins.AddPoint(10);
		Assert.Equal(44, Quest_bt_script.Quest_current);
	}
}
