/*
 * Checks the online features against the GameWebServer that Partie.Nouvelle creates and
 * Partie.Relancer keeps: player ID, ranking, friend rewards, gold gifts and the friends' house.
 * Each case starts a new game, runs frames through Partie.Jouer, and often relaunches so that
 * PlayerPrefs and the server's records carry over while the game's statics reset. Assertions read
 * PlayerPrefs, static counters, the server's player table and on-screen texts.
 */
using UnityEngine;
using Xunit;

public class EnLigneTests {

	[Fact]
	public void UneNouvellePartieRecoitUnIdQueLaSuivanteAffiche() {
		Partie.Nouvelle();
		Partie.Jouer("wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("ID_USER"));
		// The launch that obtains ID 1 still shows "ID:0"; the stored ID only shows from the next
		// launch on, as the relaunch below checks.
		Assert.Equal("ID:0", Partie.Texte("TEXTIDPERSO"));

		Partie.Relancer();
		Partie.Jouer("wait 0.1");
		Assert.Equal("ID:1", Partie.Texte("TEXTIDPERSO"));
		// The server keeps each player's values as strings keyed by field name, so level and gold
		// compare as "0" and "10".
		Assert.Equal("0", Partie.Serveur.Players[1]["LVL"]);
		Assert.Equal("10", Partie.Serveur.Players[1]["GOLD"]);
		Assert.Equal(GameObject.Find("LoadInternet").transform.localPosition, new Vector3(-11, 5.4f, 0));
	}

	[Fact]
	public void LeClassementSAfficheAPartirDuNiveauCinq() {
		Partie.Nouvelle();
		Partie.Jouer("wait 0.1", "tap Classement");
		Assert.Equal(TextManager.GetText("Classement-lock").Replace("#", "\n"), Partie.Texte("text_placementvillage"));

		// Level 5 is the threshold the name gives; below it, the line above shows the locked text
		// instead of a rank.
		PlayerPrefs.SetInt("lvl", 5);
		PlayerPrefs.SetInt("xp", 50);
		Partie.Relancer();
		Partie.Jouer("wait 0.1", "tap Classement");
		Assert.Equal(1, PlayerPrefs.GetInt("USER_CLASSEMENT"));
		Assert.Equal((TextManager.GetText("Classement-Online") + " 1").Replace("#", "\n"), Partie.Texte("text_placementvillage"));
		Assert.Equal("ID : 1", Partie.Texte("NameVillagois"));
	}

	[Fact]
	public void TroisAmisDonnentLeursCadeauxUneSeuleFois() {
		Partie.Nouvelle();
		Partie.Jouer("wait 0.1", "tap Kristy");
		// The server now reports three friends for player 1, and the game only reads them on the
		// next launch.
		Partie.Serveur.SetFriends(1, 3);
		Partie.Relancer();
		Partie.Jouer("wait 0.1");
		Assert.Equal(4, Nombre_Habitants.quantity);
		Assert.Equal(125, Nombre_endurances.quantity);
		Assert.Equal(3, PlayerPrefs.GetInt("USER_NB_FRIENDS_PARTENAIRE"));

		// USER_NB_FRIENDS_PARTENAIRE now stores 3, so a second launch with the same three friends
		// adds no villager and no energy.
		Partie.Relancer();
		Partie.Jouer("wait 0.1");
		Assert.Equal(4, Nombre_Habitants.quantity);
		Assert.Equal(125, Nombre_endurances.quantity);
	}

	[Fact]
	public void CinquanteAmisDonnentVingtOrMemeApresTrenteCinq() {
		Partie.Nouvelle();
		Partie.Jouer("wait 0.1", "tap Kristy");
		// Marking 35 friends as already rewarded still lets 50 friends pay out, taking gold from
		// the starting 10 to 30.
		PlayerPrefs.SetInt("USER_NB_FRIENDS_PARTENAIRE", 35);
		Partie.Serveur.SetFriends(1, 50);
		Partie.Relancer();
		Partie.Jouer("wait 0.1");
		Assert.Equal(30, Nombre_gold.coins);
	}

	[Fact]
	public void UnCadeauEnOrArriveAvecSonMessage() {
		Partie.Nouvelle();
		Partie.Jouer("wait 0.1");
		// LoadingUser_Info fetches again without a relaunch; the 5-gold gift takes coins from 10
		// to 15, and fetching a second time adds nothing more.
		Partie.Serveur.AddGoldGift(1, 5, "merci");
		SauvegardeScript.LoadingUser_Info();
		Partie.Jouer("wait 0.1");
		Assert.Equal(15, Nombre_gold.coins);
		Assert.Equal("merci", Partie.Texte("textgainweb"));
		Assert.Equal("x5", Partie.Texte("TextGainWebChiffre"));
		Assert.Equal(1.8f, GameObject.Find("Info_gainWeb").transform.position.x);

		SauvegardeScript.LoadingUser_Info();
		Partie.Jouer("wait 0.1");
		Assert.Equal(15, Nombre_gold.coins);
	}

	[Fact]
	public void LaMaisonDesAmisSeConstruitPuisMontreLesAmisEtLeNomDuVillageSeSaisit() {
		Partie.Nouvelle();
		Partie.Jouer("tap FriendsHouse");
		Assert.Equal(50, GameObject.Find("Info_Bat").GetComponent<Achat_BatScript>().prixBois);

		// Setting the level to 1 skips construction; 7 of 10 friends picks the bar sprite ending
		// in 70.
		GameObject.Find("FriendsHouse").GetComponent<Zone_BatimentsScript>().lvl_bat = 1;
		SauvegardeScript.USER_NB_FRIENDS_PARTENAIRE = 7;
		Partie.Jouer("tap FriendsHouse");
		Assert.Equal("7 / 10", Partie.Texte("textamisress"));
		Assert.Equal("loadvert-1_70", GameObject.Find("LoadingFriendsBarre").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(-6f, GameObject.Find("Menu_Amis").transform.position.x);

		// The "type" command enters text into the NomVillage field, and that name replaces the ID
		// label.
		Partie.Jouer("type NomVillage Lutece");
		Assert.Equal("Lutece", PlayerPrefs.GetString("NOM_USER"));
		Assert.Equal("Lutece", Partie.Texte("NameVillagois"));
		Assert.Equal("Lutece", Partie.Texte("TEXTIDPERSO"));
	}
}
