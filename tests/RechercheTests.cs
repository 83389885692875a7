/*
 * Checks two research screens that spend technology points, Nombre_lvlxp.Pts_techno, and save each
 * research level in PlayerPrefs under id0, id1 and so on. Menu_Recherche2017 is opened from the
 * top icon: choosing a research button shows its price and enables the buy button, within the
 * limit of the research building level saved under Recherche. The older TECHNO panel opens from
 * BoutonTechno, buys through a ZoneValidation button and splits its entries across two pages. Both
 * screens read the same saved levels, so a purchase on one shows on the other.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RechercheTests {

	static Button BoutonAchat() { return GameObject.Find("BoutonAchatRecherche").GetComponent<Button>(); }
	/// <summary>
	/// A research level is the Text child under the button's path.
	/// </summary>
	static string Niveau(string bouton) { return GameObject.Find(bouton + "/Text").GetComponent<Text>().text; }
	static bool ZoneVisible(int n) { return GameObject.Find("ZoneValidation" + n).GetComponent<SpriteRenderer>().enabled; }
	static bool Visible(string nom) { return GameObject.Find(nom).GetComponent<Renderer>().enabled; }
	static bool Touchable(string nom) { return GameObject.Find(nom).GetComponent<Collider2D>().enabled; }

	[Fact]
	public void UneRechercheSAchetePourSesPointsEtSEnregistre() {
		Partie.Nouvelle();
		Nombre_lvlxp.Pts_techno = 3;
		Partie.Jouer("tap IconRechercheDroite");
		Assert.Equal(0f, GameObject.Find("Menu_Recherche2017").transform.position.y);
		Assert.Equal("X3", Partie.Texte("TextPTSRecherche"));
		// The buy button stays disabled until a research is chosen.
		Assert.False(BoutonAchat().interactable);

		Partie.Jouer("click ButtonForce");
		// The first Force level costs one point; buying it saves id1 as 1, leaves 2 points and
		// shows "1/4".
		Assert.Equal("X1", Partie.Texte("PrixText"));
		Assert.True(BoutonAchat().interactable);
		Partie.Jouer("click BoutonAchatRecherche");

		Assert.Equal(1, PlayerPrefs.GetInt("id1"));
		Assert.Equal(2, Nombre_lvlxp.Pts_techno);
		Assert.Equal("1/4", Niveau("ButtonForce"));
	}

	[Fact]
	public void SansAssezDePointsLaRechercheEstRefusee() {
		Partie.Nouvelle();
		// Building level 1 allows Force level 2, which costs 2; with one point the click is
		// refused and the command reports it in its output.
		PlayerPrefs.SetInt("Recherche", 1);
		PlayerPrefs.SetInt("id1", 1);
		Nombre_lvlxp.Pts_techno = 1;
		string sortie = Partie.Jouer("tap IconRechercheDroite", "click ButtonForce", "click BoutonAchatRecherche");

		Assert.Contains("BoutonAchatRecherche is not interactable", sortie);
		Assert.Equal(1, PlayerPrefs.GetInt("id1"));
		Assert.Equal(1, Nombre_lvlxp.Pts_techno);
	}

	[Fact]
	public void LaRechercheNeDepassePasLeBatimentRechercheNiSonMaximum() {
		Partie.Nouvelle();
		Nombre_lvlxp.Pts_techno = 10;
		PlayerPrefs.SetInt("id1", 1);
		Partie.Jouer("tap IconRechercheDroite", "click ButtonForce");
		// With id1 at 1 and no research building level saved, the next Force level asks for the
		// building first, and Bankai is blocked as well.
		Assert.Equal(TextManager.GetText("NeedUpTheRecherche"), Partie.Texte("PrixText"));
		Assert.False(BoutonAchat().interactable);
		Partie.Jouer("click ButtonBankaiUp");
		Assert.False(BoutonAchat().interactable);

		PlayerPrefs.SetInt("Recherche", 1);
		Partie.Jouer("click ButtonForce");
		Assert.Equal("X2", Partie.Texte("PrixText"));
		Assert.True(BoutonAchat().interactable);

		// At id1 4, the top of "1/4", the price reads MAX even with a high building level.
		PlayerPrefs.SetInt("Recherche", 8);
		PlayerPrefs.SetInt("id1", 4);
		Partie.Jouer("click ButtonForce");
		Assert.Equal("MAX", Partie.Texte("PrixText"));
		Assert.False(BoutonAchat().interactable);
	}

	[Fact]
	public void LaRechercheDEsperanceDEnergieEtDeFouetAgitAussitot() {
		Partie.Nouvelle();
		Nombre_lvlxp.Pts_techno = 3;
		Partie.Jouer("tap IconRechercheDroite",
			"click ButtonLifeDead", "click BoutonAchatRecherche",
			"click ButtonEndurance", "click BoutonAchatRecherche",
			"click ButtonFouet", "click BoutonAchatRecherche");

		// Three purchases of one point each use up all 3, giving life expectancy 70, maximum
		// energy 125, 101 energy, a lash maximum of 25 and the demon switched on.
		Assert.Equal(0, Nombre_lvlxp.Pts_techno);
		Assert.Equal(70, Nombre_Habitants.EsperanceVie);
		Assert.Equal(125, Nombre_endurances.quantity_max);
		Assert.Equal(101, Nombre_endurances.quantity);
		Assert.Equal(25, Nombre_Habitants.FouetMaxCoup);
		Assert.True(FleauxScript.Fleaux_Demon);

		Partie.Jouer("tap BoutonTechno");
		Assert.Equal("X0", Partie.Texte("SoldeTechno"));
		// The old panel shows the same spend: a zero balance and TECHNO1 at level 1 of 3.
		Assert.Equal("Level : 1/3", Partie.Texte("TECHNO1/niveau"));
	}

	[Fact]
	public void LaRechercheDeCreationOuvreLeNouvelArbre() {
		Partie.Nouvelle();
		Nombre_lvlxp.Pts_techno = 1;
		Partie.Jouer("tap IconRechercheDroite", "click ButtonCreateRess", "click BoutonAchatRecherche");

		// Buying the creation research shows Arbre3 and turns on all of its colliders, closes the
		// menu, centres the camera on the tree and unlocks it.
		GameObject arbre = GameObject.Find("Arbre3");
		Assert.True(arbre.GetComponent<Renderer>().enabled);
		Assert.All(arbre.GetComponents<BoxCollider2D>(), c => Assert.True(c.enabled));
		Assert.Equal(-10f, GameObject.Find("Menu_Recherche2017").transform.position.y);
		Assert.Equal(arbre.transform.position.x, GameObject.Find("Camera").transform.position.x);
		Assert.False(MoveCam.lockmove);
	}

	[Fact]
	public void LAncienPanneauAcheteLEnergiePourDeuxPoints() {
		Partie.Nouvelle();
		// On the old panel, level 1 of TECHNO1 costs 2: buying it leaves 0 points, raises energy
		// to 125 and shows the next cost as X4.
		Nombre_lvlxp.Pts_techno = 2;
		Partie.Jouer("tap BoutonTechno", "tap TECHNO1");
		Assert.True(ZoneVisible(1));
		Assert.True(Touchable("ZoneValidation1/boutonmetier"));

		Partie.Jouer("tap ZoneValidation1/boutonmetier");
		Assert.Equal(1, PlayerPrefs.GetInt("id0"));
		Assert.Equal(0, Nombre_lvlxp.Pts_techno);
		Assert.Equal(125, Nombre_endurances.quantity);
		Assert.Equal("Level : 1/3", Partie.Texte("TECHNO1/niveau"));
		Assert.Equal("X4", Partie.Texte("TECHNO1/cout"));
		Assert.False(ZoneVisible(1));
	}

	[Fact]
	public void LAncienPanneauAppliqueChaqueNiveauUneFoisAuPrixDeSaRecherche() {
		Partie.Nouvelle();
		Nombre_lvlxp.Pts_techno = 40;
		PlayerPrefs.SetInt("id0", 3);
		GameObject.Find("TECHNO1").GetComponent<Techno_Bt>().niveau_max = 5;
		// With the maximum raised to 5, two purchases take id0 from 3 to 5 and cost 18 of the 40
		// points, leaving 22.
		Partie.Jouer("tap BoutonTechno", "tap TECHNO1", "tap ZoneValidation1/boutonmetier", "tap TECHNO1", "tap ZoneValidation1/boutonmetier");
		Assert.Equal(5, PlayerPrefs.GetInt("id0"));
		Assert.Equal(22, Nombre_lvlxp.Pts_techno);

		Partie.Jouer("tap TECHNO2", "tap ZoneValidation2/boutonmetier", "tap TECHNO3", "tap ZoneValidation3/boutonmetier",
			"tap bt_next", "tap TECHNO5", "tap ZoneValidation5/boutonmetier");
		Assert.Equal(15, Nombre_Habitants.SacMax);
		Assert.Equal(1.2f, Nombre_Habitants.Vitesse, 3);
		Assert.Equal(70, Nombre_Habitants.EsperanceVie);

		// Raising Coef_prix on TECHNO4 changes its price, and its purchase leaves 10 points.
		GameObject.Find("TECHNO4").GetComponent<Techno_Bt>().Coef_prix = 3;
		Partie.Jouer("tap TECHNO4", "tap ZoneValidation4/boutonmetier");
		Assert.Equal(1, PlayerPrefs.GetInt("id3"));
		Assert.Equal(10, Nombre_lvlxp.Pts_techno);
	}

	[Fact]
	public void LAncienPanneauRefuseSansPointsEtAuNiveauMax() {
		Partie.Nouvelle();
		Nombre_lvlxp.Pts_techno = 1;
		// One point is below the 2 that level 1 costs, so nothing is saved and energy stays at
		// 100.
		Partie.Jouer("tap BoutonTechno", "tap TECHNO1", "tap ZoneValidation1/boutonmetier");
		Assert.Equal(0, PlayerPrefs.GetInt("id0"));
		Assert.Equal(1, Nombre_lvlxp.Pts_techno);
		Assert.Equal(100, Nombre_endurances.quantity);

		// id0 at 3 is TECHNO1's maximum, so after the relaunch the buy zone stays hidden even with
		// 10 points.
		PlayerPrefs.SetInt("id0", 3);
		PlayerPrefs.SetInt("Pts_techno", 10);
		Partie.Relancer();
		Partie.Jouer("tap BoutonTechno", "tap TECHNO1");
		Assert.False(ZoneVisible(1));
		Assert.False(Touchable("ZoneValidation1/boutonmetier"));
	}

	[Fact]
	public void LaFlecheMontreLaSecondePageDeRecherches() {
		Partie.Nouvelle();
		Nombre_lvlxp.Pts_techno = 2;
		// TECHNO4 is on the second page, so before bt_next it cannot be tapped and the command
		// says so.
		Assert.Contains("TECHNO4 can't be tapped", Partie.Jouer("tap BoutonTechno", "tap TECHNO4"));

		// Paging turns off the first page's renderers and colliders and turns on the second's, and
		// swaps bt_next for bt_previous.
		Partie.Jouer("tap bt_next");
		Assert.False(Visible("TECHNO1") || Touchable("TECHNO1"));
		Assert.False(Touchable("TECHNO2") || Touchable("TECHNO3"));
		Assert.True(Visible("TECHNO4") && Touchable("TECHNO4") && Visible("TECHNO5"));
		Assert.True(Visible("bt_previous"));
		Assert.False(Visible("bt_next"));

		Partie.Jouer("tap TECHNO4", "tap ZoneValidation4/boutonmetier");
		// Buying TECHNO4 saves id3 and shows Arbre3, as the creation research does in the newer
		// menu.
		Assert.Equal(1, PlayerPrefs.GetInt("id3"));
		Assert.True(GameObject.Find("Arbre3").GetComponent<Renderer>().enabled);

		Partie.Jouer("tap bt_previous");
		Assert.True(Visible("TECHNO1") && Touchable("TECHNO1"));
		Assert.True(Touchable("TECHNO2") && Touchable("TECHNO3"));
		Assert.False(Visible("TECHNO4") || Touchable("TECHNO4"));
	}
}
