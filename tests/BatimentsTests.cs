/*
 * xUnit tests of building purchases and of places with nothing to buy: each starts a new game with
 * Partie.Nouvelle, may set static stock counters or a building's lvl_bat, plays tap and wait
 * steps, then checks prices, stock taken, levels saved in PlayerPrefs under the building's name
 * and shown texts, read through TextManager.GetText so the language does not matter.
 */
using UnityEngine;
using Xunit;

public class BatimentsTests {

	/// <summary>
	/// If Find gives null, the GetComponent call throws NullReferenceException.
	/// </summary>
	static Achat_BatScript InfoBat() { return GameObject.Find("Info_Bat").GetComponent<Achat_BatScript>(); }

	[Fact]
	public void ConstruireUneReserveDeBoisPayeLePrixPuisMonteDeNiveau() {
		Partie.Nouvelle();
		Nombre_bois.quantity = 500;
		Nombre_pierres.quantity = 500;
		Partie.Jouer("tap Réserve_bois");
		Assert.Equal(80, InfoBat().prixBois);
		Assert.Equal(40, InfoBat().prixPierre);
		Assert.Equal(GameObject.Find("Réserve_bois").transform.position.x, InfoBat().transform.position.x);

		Partie.Jouer("tap Info_Bat", "wait 5");
		// Tapping the panel takes the prices 80 and 40: 500 - 80 = 420 wood, 500 - 40 = 460 stone;
		// the saved level is still 0 while the work shows a percentage.
		Assert.Equal(420, Nombre_bois.quantity);
		Assert.Equal(460, Nombre_pierres.quantity);
		Assert.EndsWith("%", GameObject.Find("Buildpourc_text(Clone)").GetComponent<TextMesh>().text);
		Assert.Equal(0, PlayerPrefs.GetInt("Réserve_bois"));

		Partie.Jouer("wait 10");
		// Ten more seconds finish the work: level 1 saved, wood capacity 400, 20 xp, the lvl1
		// child drawn and the progress text removed.
		Assert.Equal(1, PlayerPrefs.GetInt("Réserve_bois"));
		Assert.Equal(400, Nombre_bois.quantity_max);
		Assert.Equal(20, Nombre_lvlxp.xp);
		Assert.True(GameObject.Find("Réserve_bois").transform.Find("lvl1").renderer.enabled);
		Assert.Null(GameObject.Find("Buildpourc_text(Clone)"));
	}

	[Fact]
	public void SansAssezDeStockLAchatEstRefuse() {
		Partie.Nouvelle();
		Partie.Jouer("tap maison1", "tap Info_Bat", "wait 1");

		// A new game has 81 wood against a price of 90, so nothing is taken and the wood price
		// turns red.
		Assert.Equal(90, InfoBat().prixBois);
		Assert.Equal(81, Nombre_bois.quantity);
		Assert.Equal(80, Nombre_pierres.quantity);
		Assert.Equal(Color.red, InfoBat().transform.Find("TextPrixBois").GetComponent<TextMesh>().color);
		Assert.Equal(0, PlayerPrefs.GetInt("maison1"));
	}

	[Fact]
	public void UneMaisonDeNiveauDeuxDemandeLeMarcheNiveauDeux() {
		Partie.Nouvelle();
		Nombre_bois.quantity = 5000;
		Nombre_pierres.quantity = 5000;
		GameObject.Find("maison1").GetComponent<Zone_BatimentsScript>().lvl_bat = 2;
		Partie.Jouer("tap maison1");

		// With lvl_bat forced to 2 the panel reads Locked, and tapping it is expected to fail and
		// keep all 5000 wood.
		Assert.Equal(TextManager.GetText("Locked"), InfoBat().textbatachat);
		Assert.Equal(TextManager.GetText("NeedMarketlvl2"), GameObject.Find("TextDescriptionCanvas").GetComponent<UnityEngine.UI.Text>().text);
		Assert.False(EngineHost.Tap(GameObject.Find("Info_Bat")));
		Assert.Equal(5000, Nombre_bois.quantity);
	}

	[Fact]
	public void LesLieuxSansAchatNAffichentQuUnMessage() {
		Partie.Nouvelle();
		UnityEngine.UI.Text info = null;
		GameObject.Find("Temple").GetComponent<Zone_BatimentsScript>().lvl_bat = 8;
		Partie.Jouer("tap Temple");
		info = GameObject.Find("InformationRienUI").GetComponent<UnityEngine.UI.Text>();
		Assert.Equal(TextManager.GetText("MAXLVLBAT") + " - 8", info.text);

		Partie.Jouer("tap Portail");
		Assert.Equal(TextManager.GetText("FontaineMessage1"), info.text);
		// Info_Rien is shared by places with nothing to buy; tapping it is expected to fail and
		// leave Portail at level 0.
		Assert.False(EngineHost.Tap(GameObject.Find("Info_Rien")));
		Assert.Equal(0, GameObject.Find("Portail").GetComponent<Zone_BatimentsScript>().lvl_bat);

		Partie.Jouer("tap Champble");
		Assert.Equal(TextManager.GetText("blerequis"), info.text);

		Partie.Jouer("tap Ruines");
		// The shared panel sits 2 units left of Ruines but straight over Feu.
		Assert.Equal(GameObject.Find("Ruines").transform.position.x - 2, GameObject.Find("Info_Rien").transform.position.x);
		Assert.Equal(TextManager.GetText("FriendsHouse"), info.text);

		Partie.Jouer("tap Feu");
		Assert.Equal(GameObject.Find("Feu").transform.position.x, GameObject.Find("Info_Rien").transform.position.x);
	}

	[Fact]
	public void UnArbreAbattuRenaitPourDesPointsDivins() {
		Partie.Nouvelle();
		Nombre_divins.quantity = 150;
		ArbreScript arbre = GameObject.Find("Arbre0").GetComponent<ArbreScript>();
		Assert.False(arbre.collider2D.enabled);
		arbre.SubPoint(500);
		arbre.animation_arbre();
		Partie.Jouer("tap Arbre0");
		Cree_hab_sort menu = GameObject.Find("Menu_ressources").GetComponent<Cree_hab_sort>();
		Assert.Equal("renaitreB", menu.Quelle_Action);
		Assert.Equal("0/500", menu.Nb_Hab);

		Partie.Jouer("tap Menu_ressources");
		// Rebirth costs 100 divine points: 150 - 100 = 50, and the tree holds 500 again; with 50
		// left the second one leaves it at 0.
		Assert.Equal(50, Nombre_divins.quantity);
		Assert.Equal(500, arbre.ressources_dispo);
		Assert.False(arbre.collider2D.enabled);

		arbre.SubPoint(500);
		arbre.animation_arbre();
		Partie.Jouer("tap Arbre0", "tap Menu_ressources");
		Assert.Equal(0, arbre.ressources_dispo);
	}

	[Fact]
	public void LeCoffreDonneUnCadeauParJourEtLeChampDeBleUneRecolte() {
		Partie.Nouvelle();
		int energie = Nombre_endurances.quantity;
		Partie.Jouer("tap Coffre_Anim");
		// The chest gives 5 to 14 energy and stores today's day of month in CadeauDay; a second
		// tap the same day adds nothing.
		Assert.InRange(Nombre_endurances.quantity - energie, 5, 14);
		Assert.Equal(System.DateTime.Now.Day, PlayerPrefs.GetInt("CadeauDay"));
		energie = Nombre_endurances.quantity;
		Partie.Jouer("tap Coffre_Anim");
		Assert.Equal(energie, Nombre_endurances.quantity);

		PlayerPrefs.SetInt("Réserve_nourritures", 3);
		Partie.Jouer("tap Champble");
		// With the food store at level 3 the field adds 150 to 299 to the 90 food of a new game.
		Assert.InRange(Nombre_nourritures.quantity, 90 + 150, 90 + 299);
		int nourriture = Nombre_nourritures.quantity;
		Partie.Jouer("tap Champble");
		Assert.Equal(nourriture, Nombre_nourritures.quantity);
		Assert.Equal(TextManager.GetText("bletomorrow"), GameObject.Find("InformationRienUI").GetComponent<UnityEngine.UI.Text>().text);
	}

	[Fact]
	public void LeCoffreDonneParfoisUnVillageoisRare() {
		Partie.Nouvelle();
		Nombre_lvlxp.lvl = 5;
		ScriptVillageois rare = null;
		for (int i = 0; i < 300 && rare == null; i++) {
			// Clearing CadeauDay reopens the chest on each pass; a villager is rare when not Fairy
			// and a sprite named after it plus Av loads.
			PlayerPrefs.SetInt("CadeauDay", 0);
			Partie.Jouer("tap Coffre_Anim");
			foreach (ScriptVillageois v in GameObject.Find("Personnages").GetComponentsInChildren<ScriptVillageois>())
				if (v.nom != "Fairy" && Resources.Load<Sprite>(v.nom + "Av") != null) rare = v;
		}

		Assert.NotNull(rare);
		Assert.Equal(rare.nom, rare.GetComponentInChildren<perso3>().persoRessourcesName);
		Assert.Equal(rare.nom + "Av", GameObject.Find("CardEffectNew").GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void LeBatimentDeRecherchePayeUnSeulPrix() {
		Partie.Nouvelle();
		Zone_BatimentsScript.nv_bat_marche = 3;
		Nombre_bois.quantity = 7017;
		Nombre_pierres.quantity = 7177;
		Nombre_divins.quantity = 2000;
		Partie.Jouer("tap Recherche", "tap Info_Bat", "wait 1");
		// Only one price is paid: 7017 - 5517 = 1500 wood and 2000 - 1500 = 500 divine points,
		// stone untouched.
		Assert.Equal(5517, Nombre_bois.quantity);
		Assert.Equal(7177, Nombre_pierres.quantity);
		Assert.Equal(500, Nombre_divins.quantity);

		GameObject.Find("Recherche").GetComponent<Zone_BatimentsScript>().lvl_bat = 1;
		Partie.Jouer("tap Recherche", "tap Info_Bat", "wait 1");
		Assert.Equal(5517, Nombre_bois.quantity);
		Assert.Equal(7177, Nombre_pierres.quantity);
		Assert.Equal(1, GameObject.Find("Recherche").GetComponent<Zone_BatimentsScript>().lvl_bat);
	}
}
