/*
 * Runs one building zone of the village: it loads the building's level from PlayerPrefs under the
 * key nom_bat, shows the child sprites that match that level, advances quests and sets resource
 * caps, and on a tap that was not a camera drag fills a shared scene panel with that building's
 * prices, description and lock state. build_Accord starts a construction that Update advances by
 * one percent every few frames; at 100% Update raises the level, saves it and calls
 * Mise_a_jour_bat again so the visuals, quests and caps follow the new level. The static
 * nv_bat_marche carries the hotel_de_ville level to every other instance, where it gates upgrades
 * of the houses, the Temple and Recherche. Panels, icons and texts are all reached with
 * GameObject.Find by name, so those scene objects must exist when a branch uses them or the call
 * throws.
 */
using UnityEngine;

public class Zone_BatimentsScript : MonoBehaviour {
	/// <summary>
	/// Key of the saved level in PlayerPrefs and the selector for every branch in Mise_a_jour_bat
	/// and OnMouseUp; children whose name equals it are the building's base sprite.
	/// </summary>
	public string nom_bat;
	/// <summary>
	/// Overwritten in Start from PlayerPrefs, so it is 0 for a building that was never saved.
	/// </summary>
	public int lvl_bat;
	/// <summary>
	/// A value of 0 means "use Nombre_Habitants.Niveau_max_batiments", which is filled in on the
	/// first click; once nonzero it is kept for later clicks.
	/// </summary>
	public int lvlmax_bat;
	/// <summary>
	/// Text of the info panel for "rien" zones, where each '#' becomes a line break; the
	/// village-name branch also overwrites it.
	/// </summary>
	public string message;
	/// <summary>
	/// True from build_Accord until Update reaches 100%; while true a second build_Accord does
	/// nothing and the purchase button is locked on click.
	/// </summary>
	bool en_construction;
	/// <summary>
	/// Construction progress from 0 to 100, shown as text on the clone held in shotTransform.
	/// </summary>
	int PourcentageBuild;
	GameObject Menu;
	/// <summary>
	/// Frame countdown for one percent of progress. It starts at 5 whatever temps_de_construction
	/// holds, and Update resets it to temps_de_construction after each step; with the default 5 it
	/// goes 5,4,3,2,1,0,-1, so each percent takes 6 frames and a full build about 600 frames.
	/// </summary>
	int temps_de_construction_temp = 5;
	public int temps_de_construction = 5;
	/// <summary>
	/// Sum of the camera's local x and y at press time, compared on release to tell a tap from a
	/// drag.
	/// </summary>
	float movingcam;
	public float prixdiffculte = 1.1f;
	/// <summary>
	/// Clone of "Buildpourc_text" made by build_Accord to display progress; destroyed when the
	/// build reaches 100%.
	/// </summary>
	GameObject shotTransform;
	/// <summary>
	/// Shared by all instances and written only by the hotel_de_ville instance when it runs
	/// Mise_a_jour_bat, so it stays 0 until that has happened.
	/// </summary>
	public static int nv_bat_marche;
	public GameObject RessoucesBonus;

	/// <summary>
	/// Children of zones not tagged "visible" are all hidden first, then Mise_a_jour_bat shows only
	/// those that match the loaded level; "visible" zones keep their children as placed in the
	/// scene.
	/// </summary>
	void Start() {
		lvl_bat = PlayerPrefs.GetInt(nom_bat);
		if (tag != "visible") {
			foreach (Transform child in transform) {
				child.transform.renderer.enabled = false;
			}
			Mise_a_jour_bat();
		}
	}

	/// <summary>
	/// Brings the derived state in line with lvl_bat in a fixed order: hotel level clamp and
	/// nv_bat_marche, one quest check, child visibility, then capacity caps. Start, the click
	/// handler and the end of a build all call it, so it must stay cheap and idempotent.
	/// </summary>
	private void Mise_a_jour_bat() {
		if (tag == "visible")
			return;

		// L'hotel a une particularité qui nécessite une maj rapide
		if (nom_bat == "hotel_de_ville") {
			// A hotel at saved level 0 counts as level 1 both for itself and for nv_bat_marche;
			// this changes only the in-memory value, and PlayerPrefs keeps 0 until a build
			// completes and saves 2.
			if (lvl_bat == 0)
				lvl_bat = 1;
			nv_bat_marche = lvl_bat;
			// Above level 6 the npc_bureaucrat object is moved to a fixed local position, so it
			// must exist in the scene.
			if (lvl_bat > 6)
				GameObject.Find ("npc_bureaucrat").transform.localPosition = new Vector3 (7.12f, 8.16f, -4f);
		} 

		// Only a negative stored level skips quests, visuals and caps.
		if(lvl_bat >= 0)
		{
			// Cap reached after this level: (lvl_bat+1)^2*100, e.g. level 0 gives 100 and level 2
			// gives 900. It becomes the cap of wood, stone and food storage and of the Temple's
			// divine resource; houses instead set the inhabitant cap to the saved levels of
			// maison1 and maison2 plus 3 (e.g. 2+1+3 = 6), read from PlayerPrefs so that both
			// houses count whichever one is updating.
			int total = (int)Mathf.Pow((lvl_bat+1),(2))*100;
			// An else-if chain, so at most one quest advances per call. The first three storage
			// checks don't look at nom_bat, so whichever building updates first while the amount
			// is over the threshold advances them.
			if(Quest_bt_script.Quest_current == 29 && Nombre_nourritures.quantity  >499) // Storage food
				Quest_bt_script.NextQuest();
			else if(Quest_bt_script.Quest_current == 25 && Nombre_bois.quantity  >349) // Storage wood
				Quest_bt_script.NextQuest();
			else if(Quest_bt_script.Quest_current == 26 && Nombre_divins.quantity  >349) // Storage divine
				Quest_bt_script.NextQuest();
			else if(Quest_bt_script.Quest_current == 6  && nom_bat == "maison1" &&lvl_bat > 0 ) // Build Maison1
				Quest_bt_script.NextQuest();
			else if(Quest_bt_script.Quest_current == 14  && nom_bat == "Temple" &&lvl_bat > 0 ) // Build Temple
				Quest_bt_script.NextQuest();
			else if(Quest_bt_script.Quest_current == 17  && nom_bat == "Réserve_pierres" &&lvl_bat > 0 ) // build Réserve_pierres
				Quest_bt_script.NextQuest();
			else if(Quest_bt_script.Quest_current == 18  && nom_bat == "maison2" &&lvl_bat > 0 ) // build maison2
				Quest_bt_script.NextQuest();
			else if(Quest_bt_script.Quest_current == 19  && nom_bat == "Réserve_bois" &&lvl_bat > 0 ) // build Réserve_bois
				Quest_bt_script.NextQuest();
			else if(Quest_bt_script.Quest_current == 20  && nom_bat == "Réserve_nourritures" &&lvl_bat > 0 ) // build Réserve_nourritures
				Quest_bt_script.NextQuest();
			else if(Quest_bt_script.Quest_current == 23 && nom_bat == "Temple" && Nombre_divins.quantity  >100 ) // Temple
				Quest_bt_script.NextQuest();
			else if(Quest_bt_script.Quest_current == 27 && nom_bat == "Réserve_bois" && lvl_bat > 1 ) // Build Réserve_bois lvl 2
				Quest_bt_script.NextQuest();
			else if(Quest_bt_script.Quest_current == 28 && nom_bat == "Réserve_pierres" && lvl_bat > 1 ) // Build Réserve_pierres lvl 2
				Quest_bt_script.NextQuest();
			else if(Quest_bt_script.Quest_current == 21  && nom_bat == "maison1" && lvl_bat > 1 ) // Build Maison1 lvl2
				Quest_bt_script.NextQuest();
			else if(Quest_bt_script.Quest_current == 22 && nom_bat == "maison2" && lvl_bat > 1 ) // Build maison2 lvl 2
				Quest_bt_script.NextQuest();
			else if(Quest_bt_script.Quest_current == 30  && nom_bat == "Temple" && lvl_bat >1) // Build Temple lvl 2
				Quest_bt_script.NextQuest();
			else if(Quest_bt_script.Quest_current == 31  && nom_bat == "hotel_de_ville" && lvl_bat >1) // Build hotel lvl 2
				Quest_bt_script.NextQuest();
			else if(Quest_bt_script.Quest_current == 32  && nom_bat == "maison1" && lvl_bat >2) // Build maison1 lvl 3
				Quest_bt_script.NextQuest();
			else if(Quest_bt_script.Quest_current == 33  && nom_bat == "maison2" && lvl_bat >2) // Build maison2 lvl 3
				Quest_bt_script.NextQuest();
			else if(Quest_bt_script.Quest_current == 34  && nom_bat == "Réserve_bois" && lvl_bat >2) // Build reserve bois lvl 3
				Quest_bt_script.NextQuest();
			else if(Quest_bt_script.Quest_current == 35  && nom_bat == "Temple" && lvl_bat >2) // Build temple lvl 3
				Quest_bt_script.NextQuest();
			else if(Quest_bt_script.Quest_current == 37  && nom_bat == "Réserve_pierres" && lvl_bat >2) // Build reserve pierres lvl 3
				Quest_bt_script.NextQuest();
			else if(Quest_bt_script.Quest_current == 39  && nom_bat == "hotel_de_ville" && lvl_bat >2) // Build hotel lvl 3
				Quest_bt_script.NextQuest();
			else if(Quest_bt_script.Quest_current == 40  && nom_bat == "Recherche" && lvl_bat >0) // Build recherche 
				Quest_bt_script.NextQuest();
			else if(Quest_bt_script.Quest_current == 42  && nom_bat == "Temple" && lvl_bat >3) // Build temple lvl 4
				Quest_bt_script.NextQuest();
			else if(Quest_bt_script.Quest_current == 45  && nom_bat == "Champble") // Build CHAMP
			{
				// Quest 45 matches any Champble update, even at level 0, and also pays 10 gold.
				Quest_bt_script.NextQuest();
				Nombre_gold.AddCoins(10);
			}


			// On application l'image du batiment au bon niveau
			foreach (Transform child in transform)
			{
				// Every child is hidden first and then shown if its name equals nom_bat, or is
				// "lvlN" with N not above lvl_bat (overlays that add up, up to lvl8), or is the
				// level number itself. Example at level 3: the nom_bat child, lvl1, lvl2, lvl3 and
				// "3" are visible, while "4" and "lvl4" are hidden.
				child.transform.renderer.enabled = false;
				if (child.name == nom_bat)
					child.transform.renderer.enabled = true;
				if (lvl_bat > 0 && child.name == "lvl1")
					child.transform.renderer.enabled = true;
				if (lvl_bat > 1 && child.name == "lvl2")
					child.transform.renderer.enabled = true;
				if (lvl_bat > 2 && child.name == "lvl3")
					child.transform.renderer.enabled = true;
				if (lvl_bat > 3 && child.name == "lvl4")
					child.transform.renderer.enabled = true;
				if (lvl_bat > 4 && child.name == "lvl5")
					child.transform.renderer.enabled = true;
				if (lvl_bat > 5 && child.name == "lvl6")
					child.transform.renderer.enabled = true;
				if (lvl_bat > 6 && child.name == "lvl7")
					child.transform.renderer.enabled = true;
				if (lvl_bat > 7 && child.name == "lvl8")
					child.transform.renderer.enabled = true;

				// Only the child named exactly after the level number is shown, e.g. "3" at level
				// 3, so numbered children replace each other rather than stacking.
				if (child.name == lvl_bat.ToString()) 
					child.transform.renderer.enabled = true;
			}


			// mise-à-jour des capacités par batiment
			if (nom_bat == "Réserve_bois")
				Nombre_bois.quantity_max = total;
			else if (nom_bat == "maison1" || nom_bat == "maison2")
				Nombre_Habitants.quantity_max = PlayerPrefs.GetInt("maison1") + PlayerPrefs.GetInt("maison2") + 3;
			else if (nom_bat == "Réserve_pierres")
				Nombre_pierres.quantity_max = total;
			else if (nom_bat == "Réserve_nourritures")
				Nombre_nourritures.quantity_max = total;
			else if (nom_bat == "Temple")
				Nombre_divins.quantity_max = total;

		}
	}

	/// <summary>
	/// Does nothing unless a construction is running.
	/// </summary>
	void Update () { 
		//Gestion de l'attente de la construction du batiment
		if (en_construction == true) {
			// Counts frames down; one percent is added only when the counter drops below 0.
			temps_de_construction_temp --;
			if (temps_de_construction_temp < 0)
			{
				// Checked before the increment, so the hammer sound plays at 0, 10, ..., 90
				// percent.
				if (PourcentageBuild%10 == 0) 
					SoundEffectsHelper.Instance.MakeBuildingSoundMarteau();

				temps_de_construction_temp = temps_de_construction;
				PourcentageBuild ++;
				// Writes the progress onto the clone, e.g. "37%".
				shotTransform.GetComponent<TextMesh>().text=PourcentageBuild+""+"%";
			}

			// On a atteint 100% de construction, on essaie de faire pop la construction complète
			if (PourcentageBuild == 100){
				// Runs once per build, because PourcentageBuild goes back to 0 and en_construction
				// to false below.
				SoundEffectsHelper.Instance.MakeBuildingSoundfini();
				WarningBulle.actualisation_info(TextManager.GetText("BuildingFinish"), Color.white);
				// shotTransform still points at the destroyed clone until the next build_Accord
				// replaces it.
				Destroy(shotTransform);

				// Shows the base sprite right away; Mise_a_jour_bat at the end recomputes all
				// children for the new level.
				foreach (Transform child in transform)
				{
					if (child.name == nom_bat)
						child.transform.renderer.enabled = true;
				}

				PourcentageBuild = 0;
				en_construction = false;
				lvl_bat ++;
				// The new level is saved at once under nom_bat, which Start reads on the next
				// launch.
				PlayerPrefs.SetInt(nom_bat, lvl_bat);
				// Find by name returns the template object, since Instantiate names clones with a
				// "(Clone)" suffix; the template is cleared, its particles are stopped and it is
				// parked at y = -5 under this zone.
				GameObject Buildpourc_text = GameObject.Find("Buildpourc_text");
				Buildpourc_text.GetComponent<TextMesh>().text = string.Empty;
				Buildpourc_text.GetComponentInChildren<ParticleSystem>().loop = false;
				Buildpourc_text.GetComponentInChildren<ParticleSystem>().Stop ();
				Vector3 lapos_pourc = new Vector3 (transform.position.x, -5, 2);
				Buildpourc_text.transform.position = lapos_pourc;

				Vector3 lapos = new Vector3 (transform.position.x, transform.position.y + 0.3f, 1);
				Vector3 lapos2 = new Vector3 (transform.position.x, transform.position.y + 0.3f, 2);
				// The completion reward is a "+XP" animation and 20 experience points, followed by
				// firework and star effects just above the building.
				SpecialEffectsHelper.Instance.Animation_Enerv(transform.position, transform,"PlusXp", 20);
				Nombre_lvlxp.AddPoint(20);
				SpecialEffectsHelper.Instance.FireworkF(lapos);
				SpecialEffectsHelper.Instance.Star(lapos2);
				// Refreshes visuals, quests, caps and, for the hotel, nv_bat_marche for the new
				// level.
				Mise_a_jour_bat();

			}
		}
	}

	/// <summary>
	/// Records the camera position at press and closes any open window before the release decides
	/// what to open.
	/// </summary>
	void OnMouseDown() {
		GameObject Cam = GameObject.Find("Camera");
		movingcam = (Cam.transform.localPosition.x + Cam.transform.localPosition.y);
		LancerUnMenu.CacherAllFenetre ();
	}

	void OnMouseUp() {
		GameObject Cam = GameObject.Find("Camera");
		// If the camera's x+y sum moved more than 0.4 between press and release, the gesture is
		// treated as a drag and the tap is ignored.
		float testmoving = Mathf.Abs((Cam.transform.localPosition.x + Cam.transform.localPosition.y) - movingcam);
		if (testmoving > 0.4 )
			return;

		Achat_BatScript componentAchat;
		int lvl_bat_test;
		int prix_niveau;
		// Son cliquzone
		SoundEffectsHelper.Instance.MakeclicZoneSound();
		// Re-run on each tap so that quests, visuals, caps and nv_bat_marche are current before
		// prices and locks are computed.
		Mise_a_jour_bat();
		if (lvlmax_bat == 0) lvlmax_bat = Nombre_Habitants.Niveau_max_batiments;
		// On traite le clic sur le bâtiment


		// L'hotel de ville peut encore upgrade, il a une particularité, ce n'est pas totalement protégé lors de l'incendie
		if ((lvl_bat >= lvlmax_bat) && !((nom_bat == "hotel_de_ville") && (FleauxScript.Fleaux_current == "fire")) ){
			Menu = GameObject.Find ("Info_Rien");
			componentAchat = Menu.gameObject.GetComponent<Achat_BatScript>();
			GameObject.Find ("InformationRienUI").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("MAXLVLBAT")+" - "+lvl_bat;
			componentAchat.Batiments_selected = gameObject;
			componentAchat.gameObject.transform.position = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, Menu.gameObject.transform.position.z);
			if (gameObject.transform.position.x > 8)
				componentAchat.gameObject.transform.position = new Vector3 (gameObject.transform.position.x - 2, gameObject.transform.position.y, Menu.gameObject.transform.position.z);
			componentAchat.actualisation_des_champs ();
			return;
		}

		// Remise à zéro du menu d'achat
		Menu = GameObject.Find ("Info_Bat");
		componentAchat = Menu.gameObject.GetComponent<Achat_BatScript>();
		componentAchat.requisButton = false;
		componentAchat.prixCrystal = 0;
		componentAchat.TypedePrix = string.Empty;
		GameObject.Find ("iconeboisLoadCystal").GetComponent<SpriteRenderer> ().sprite = GameObject.Find ("IconWood").GetComponent<SpriteRenderer> ().sprite;
		GameObject.Find ("iconepierreLoadCystal").GetComponent<SpriteRenderer> ().sprite = GameObject.Find ("IconStone").GetComponent<SpriteRenderer> ().sprite;
		componentAchat.actualisation_des_champs ();
		componentAchat.textbatachat = TextManager.GetText ("Bt-Build");
		GameObject.Find ("iconeboisLoadCystal").GetComponent<SpriteRenderer> ().enabled = true;
		GameObject.Find ("iconepierreLoadCystal").GetComponent<SpriteRenderer> ().enabled = true;
		GameObject.Find ("iconecrystalLoadCystal").GetComponent<SpriteRenderer> ().enabled = false;

		// Wood storage: the stone price is (level+1)^2*40 and the wood price is 80% of the current
		// wood cap, rounded up. Example at level 2: the next level is 3, stone costs 360, the cap
		// set by Mise_a_jour_bat is 900 so wood costs 720, and the description shows the next cap,
		// 4^2*100 = 1600.
		if (nom_bat == "Réserve_bois") {
			Mise_a_jour_bat();
			
			Menu = GameObject.Find ("Info_Bat");
			componentAchat = Menu.gameObject.GetComponent<Achat_BatScript>();
			componentAchat.couleur = Color.white;
			componentAchat.Batiments_selected = gameObject;
			lvl_bat_test = lvl_bat+1;
			prix_niveau = (int)Mathf.Pow(lvl_bat_test,(2))*40;

			GameObject.Find ("BatimentTitre").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("TitreWood-Storage");
			GameObject.Find ("TextDescriptionCanvas").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("UnlockWoodStorage")+" "+Mathf.Pow((lvl_bat_test+1),(2))*100;

			componentAchat.prixBois = (int)Mathf.Ceil(Nombre_bois.quantity_max*0.8f);
			componentAchat.prixPierre = prix_niveau;
			componentAchat.textprixBois = "x"+componentAchat.prixBois;
			componentAchat.textprixPierre = "x"+componentAchat.prixPierre;
			componentAchat.textBatLvlx = "" + lvl_bat;
			componentAchat.prixCrystal = 0;

			// When the next level is 8 or more, the displayed price becomes 10 crystals:
			// prixPierre and prixCrystal are both 10, the wood text is blank and only the crystal
			// icon shows.
			if (lvl_bat_test >= 8) { // LVL 8 et plus avec la pierre
				componentAchat.textprixBois = "";
				GameObject.Find ("iconeboisLoadCystal").GetComponent<SpriteRenderer> ().enabled = false;
				GameObject.Find ("iconepierreLoadCystal").GetComponent<SpriteRenderer> ().enabled = false;
				GameObject.Find ("iconecrystalLoadCystal").GetComponent<SpriteRenderer> ().enabled = true;
				componentAchat.textprixPierre = "x10";
				componentAchat.prixPierre = 10;
				componentAchat.prixCrystal = 10;
			}

			componentAchat.SpriteIconeName = "bat_stock_bois";
			componentAchat.textbatachat = TextManager.GetText ("Bt-Build");
			componentAchat.actualisation_des_champs ();
			Menu.gameObject.transform.position = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, Menu.gameObject.transform.position.z);
		}
		else if (nom_bat == "Réserve_pierres") {
			// Stone storage mirrors wood storage with the resources swapped: wood costs
			// (level+1)^2*40 and stone costs 80% of the stone cap, e.g. level 0 gives 40 wood and
			// ceil(0.8*100) = 80 stone.
			Menu = GameObject.Find ("Info_Bat");
			componentAchat = Menu.gameObject.GetComponent<Achat_BatScript>();
			componentAchat.Batiments_selected = gameObject;
			componentAchat.couleur = Color.white;
			lvl_bat_test = lvl_bat+1;
			prix_niveau = (int)Mathf.Pow(lvl_bat_test,(2))*40;
			GameObject.Find ("BatimentTitre").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("TitreStone-Storage");
			GameObject.Find ("TextDescriptionCanvas").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("UnlockStoneStorage")+" "+Mathf.Pow((lvl_bat_test+1),(2))*100;
			
			componentAchat.prixBois = prix_niveau;
			componentAchat.prixPierre = (int)Mathf.Ceil(Nombre_pierres.quantity_max*0.8f);
			componentAchat.textprixBois = "x"+componentAchat.prixBois;
			componentAchat.textprixPierre = "x"+componentAchat.prixPierre;
			componentAchat.textBatLvlx = "" + lvl_bat;
			componentAchat.SpriteIconeName = "resPierre";
			componentAchat.textbatachat = TextManager.GetText ("Bt-Build");
			componentAchat.prixCrystal = 0;

			// Same switch to 10 crystals from next level 8 as wood storage.
			if (lvl_bat_test >= 8) { // LVL 8 et plus avec la pierre
				componentAchat.textprixBois = "";
				GameObject.Find ("iconeboisLoadCystal").GetComponent<SpriteRenderer> ().enabled = false;
				GameObject.Find ("iconepierreLoadCystal").GetComponent<SpriteRenderer> ().enabled = false;
				GameObject.Find ("iconecrystalLoadCystal").GetComponent<SpriteRenderer> ().enabled = true;
				componentAchat.textprixPierre = "x10";
				componentAchat.prixPierre = 10;
				componentAchat.prixCrystal = 10;
			}

			componentAchat.actualisation_des_champs ();
			Menu.gameObject.transform.position = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, Menu.gameObject.transform.position.z);
		}
		else if (nom_bat == "Réserve_nourritures") {
			// Food storage: both prices are (level+1)^2*75, e.g. level 1 gives 300 of each.
			Menu = GameObject.Find ("Info_Bat");
			componentAchat = Menu.gameObject.GetComponent<Achat_BatScript>();
			componentAchat.couleur = Color.white;
			componentAchat.Batiments_selected = gameObject;
			lvl_bat_test = lvl_bat+1;
			prix_niveau = (int)Mathf.Pow(lvl_bat_test,(2))*75;
			GameObject.Find ("BatimentTitre").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("TitreFood-Storage");
			GameObject.Find ("TextDescriptionCanvas").GetComponent<UnityEngine.UI.Text> ().text =TextManager.GetText ("UnlockFoodStorage")+" "+Mathf.Pow((lvl_bat_test+1),(2))*100;
			// Above level 3 a second unlock text is appended to the description.
			if (lvl_bat > 3)
				GameObject.Find ("TextDescriptionCanvas").GetComponent<UnityEngine.UI.Text> ().text  += TextManager.GetText ("UnlockFoodStorage2");
			
			componentAchat.prixBois = prix_niveau;
			componentAchat.prixPierre = prix_niveau;
			componentAchat.textprixBois = "x"+componentAchat.prixBois;
			componentAchat.textprixPierre = "x"+componentAchat.prixPierre;
			componentAchat.textBatLvlx = "" + lvl_bat;

			// Unlike the other storages, crystals are asked only when the next level is exactly 8;
			// otherwise prixCrystal keeps the 0 set by the reset.
			if (lvl_bat_test == 8) { // LVL 8 avec la pierre
				componentAchat.textprixBois = "";
				GameObject.Find ("iconeboisLoadCystal").GetComponent<SpriteRenderer> ().enabled = false;
				GameObject.Find ("iconepierreLoadCystal").GetComponent<SpriteRenderer> ().enabled = false;
				GameObject.Find ("iconecrystalLoadCystal").GetComponent<SpriteRenderer> ().enabled = true;
				componentAchat.textprixPierre = "x10";
				componentAchat.prixPierre = 10;
				componentAchat.prixCrystal = 10;
			}

			componentAchat.SpriteIconeName = "resnourriture";
			componentAchat.textbatachat = TextManager.GetText ("Bt-Build");
			componentAchat.actualisation_des_champs ();
			Menu.gameObject.transform.position = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, Menu.gameObject.transform.position.z);
		}
		else if (nom_bat == "Portail") {
			// After quest 43 the portal panel opens centred on the camera and the method returns,
			// skipping the construction check at the end; before that the zone shows a fixed
			// message.
			if (Quest_bt_script.Quest_current > 43) {
				Menu = GameObject.Find ("Info_Portail");
				Menu.gameObject.transform.position = new Vector3 (Cam.gameObject.transform.position.x, Cam.gameObject.transform.position.y, Menu.gameObject.transform.position.z);
				return;
			}
			else {
				Menu = GameObject.Find ("Info_Rien");
				componentAchat = Menu.gameObject.GetComponent<Achat_BatScript>();
				GameObject.Find ("InformationRienUI").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("FontaineMessage1");
				componentAchat.Batiments_selected = gameObject;
				Menu.gameObject.transform.position = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, Menu.gameObject.transform.position.z);
				if (gameObject.transform.position.x > 8)
				Menu.gameObject.transform.position = new Vector3 (gameObject.transform.position.x -2, gameObject.transform.position.y, Menu.gameObject.transform.position.z);
				componentAchat.actualisation_des_champs();
			}
		}
		else if (nom_bat == "Recherche") {
			// The stone icon shows the power sprite, matching the TypedePrix "Bois-Pouvoir" set
			// below.
			GameObject.Find ("iconepierreLoadCystal").GetComponent<SpriteRenderer>().sprite = GameObject.Find ("pouvoirIcon").GetComponent<SpriteRenderer>().sprite;
			Menu = GameObject.Find ("Info_Bat");
			componentAchat = Menu.gameObject.GetComponent<Achat_BatScript>();
			componentAchat.couleur = Color.white;
			componentAchat.Batiments_selected = gameObject;
			GameObject.Find ("BatimentTitre").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("Recherche-TitreBat");

			lvl_bat_test = lvl_bat+1;
			// The price grows linearly: (level+1)*1500 for both resources, e.g. 3000 at level 1.
			prix_niveau = lvl_bat_test*1500;
			GameObject.Find ("TextDescriptionCanvas").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("Recherche-batDescription");
			
			componentAchat.TypedePrix = "Bois-Pouvoir";
			componentAchat.prixBois = prix_niveau;
			componentAchat.prixPierre = prix_niveau;
			componentAchat.textprixBois = "x"+componentAchat.prixBois;
			componentAchat.textprixPierre = "x"+componentAchat.prixPierre;
			componentAchat.textBatLvlx = "" + lvl_bat;
			// From next level 4 the first price is paid in crystals, next level minus 3 (e.g.
			// level 5 gives 2), with the wood icon replaced by the crystal sprite; the second
			// price stays (level+1)*1500.
			if (lvl_bat_test >= 4) { // LVL 4 et plus du batiment Recherche
				componentAchat.TypedePrix = "Crystal-Pouvoir";
				componentAchat.prixBois = (lvl_bat_test)-3;
				componentAchat.prixPierre = (lvl_bat_test)*1500;
				componentAchat.textprixBois = "x"+componentAchat.prixBois;
				componentAchat.textprixPierre = "x"+componentAchat.prixPierre;
				GameObject.Find ("iconeboisLoadCystal").GetComponent<SpriteRenderer> ().sprite = GameObject.Find ("iconecrystalLoadCystal").GetComponent<SpriteRenderer> ().sprite;
			}


			componentAchat.SpriteIconeName = "Bat_techno"; 
			componentAchat.textbatachat = TextManager.GetText ("Bt-Build");

			// Recherche stays locked while the hotel level is below 3: the button reads Locked and
			// the description names the requirement.
			if (nv_bat_marche < 3) {
				componentAchat.requisButton = true;
				componentAchat.textbatachat = TextManager.GetText ("Locked");
				GameObject.Find ("TextDescriptionCanvas").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("NeedMarketlvl3");

			}
			componentAchat.actualisation_des_champs ();
			Menu.gameObject.transform.position = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, Menu.gameObject.transform.position.z);
		}
		else if (nom_bat == "FriendsHouse") {
			// Once built, it shows the partner-friend count out of 10 and a bar sprite at index
			// count*10 clamped to 100, so the "loadvert-1" sheet needs at least 101 sprites for a
			// full bar. The camera then moves to (-6, 5) and Menu_Amis opens there before
			// returning.
			if (lvl_bat >= 1) {
				GameObject.Find ("textamisress").GetComponent<TextMesh> ().text = "" + SauvegardeScript.USER_NB_FRIENDS_PARTENAIRE + " / 10"; 
				Sprite[] GreenWhiteLoaderNumber = Resources.LoadAll<Sprite>("loadvert-1");
				int value = SauvegardeScript.USER_NB_FRIENDS_PARTENAIRE*100/10;
				if (value > 99)
					value = 100;

				GameObject.Find ("LoadingFriendsBarre").GetComponent<SpriteRenderer> ().sprite = GreenWhiteLoaderNumber [value];

				SoundEffectsHelper.Instance.MakeClicSound();
				GameObject Cam3 = GameObject.Find("Camera");
				Cam3.transform.position = new Vector3(-6, 5, Cam.transform.position.z);
				GameObject menu_positionAmis = GameObject.Find("Menu_Amis");
				menu_positionAmis.gameObject.transform.position = new Vector3 ( Cam3.gameObject.transform.position.x,  Cam3.gameObject.transform.position.y, menu_positionAmis.gameObject.transform.position.z);
				// Fixed reward text with rich-text colour tags.
				GameObject.Find ("NewGoldPart").GetComponent<TextMesh>().text = "<color=#76FF00>20</color> = 10 Gold\n<color=#76FF00>50</color> = 30 Gold";
				return;
			}
			else {
				// Not built yet: both prices are half the wood cap, e.g. 450 with a cap of 900.
				Menu = GameObject.Find ("Info_Bat");
				componentAchat = Menu.gameObject.GetComponent<Achat_BatScript>();
				componentAchat.couleur = Color.white;
				componentAchat.Batiments_selected = gameObject;
				//On calcul le prix et on applique le prix
				prix_niveau = (int)Mathf.Ceil(Nombre_bois.quantity_max/2);
				
				GameObject.Find ("BatimentTitre").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("Amis-TitreBat");
				GameObject.Find ("TextDescriptionCanvas").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("Amis-batDescription");
				componentAchat.prixBois = prix_niveau;
				componentAchat.prixPierre = prix_niveau;
				componentAchat.textprixBois = "x"+componentAchat.prixBois;
				componentAchat.textprixPierre = "x"+componentAchat.prixPierre;
				componentAchat.textBatLvlx = "" + lvl_bat;
				componentAchat.SpriteIconeName = "FriendsHouse"; 
				componentAchat.textbatachat = TextManager.GetText ("Bt-Build");
				componentAchat.actualisation_des_champs ();
				Menu.gameObject.transform.position = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, Menu.gameObject.transform.position.z);
			}
		}
		else if (nom_bat == "Temple") {
			// Temple: both prices are (level+1)^2*68, e.g. 612 at level 2. The description depends
			// on the next level: below 3 and above 4 it shows the next divine cap (next+1)^2*100,
			// and 3 and 4 have their own texts.
			Menu = GameObject.Find ("Info_Bat");
			componentAchat = Menu.gameObject.GetComponent<Achat_BatScript>();
			componentAchat.Batiments_selected = gameObject;
			
			GameObject.Find ("BatimentTitre").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("temple-TitreBat");

			componentAchat.couleur = Color.white;
			lvl_bat_test = lvl_bat+1;
			prix_niveau = (int)Mathf.Pow(lvl_bat_test,(2))*68;

			if (lvl_bat_test < 3)
				GameObject.Find ("TextDescriptionCanvas").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("temple-batDescription2")+" "+Mathf.Pow((lvl_bat_test+1),(2))*100;
			else if (lvl_bat_test == 3)
				GameObject.Find ("TextDescriptionCanvas").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("temple-batDescription3");
			else if (lvl_bat_test == 4)
				GameObject.Find ("TextDescriptionCanvas").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("temple-batDescription4");
			else
				GameObject.Find ("TextDescriptionCanvas").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("temple-batDescription1")+" "+Mathf.Pow((lvl_bat_test+1),(2))*100;
			
			
			componentAchat.prixBois = prix_niveau;
			componentAchat.prixPierre = prix_niveau;
			componentAchat.textprixBois = "x"+componentAchat.prixBois;
			componentAchat.textprixPierre = "x"+componentAchat.prixPierre;
			componentAchat.textBatLvlx = "" + lvl_bat;
			// From next level 7 the price is 5 crystals.
			if (lvl_bat_test >= 7) { // LVL 7 et plus avec LE TEMPLE
				componentAchat.textprixBois = "";
				GameObject.Find ("iconeboisLoadCystal").GetComponent<SpriteRenderer> ().enabled = false;
				GameObject.Find ("iconepierreLoadCystal").GetComponent<SpriteRenderer> ().enabled = false;
				GameObject.Find ("iconecrystalLoadCystal").GetComponent<SpriteRenderer> ().enabled = true;
				componentAchat.textprixPierre = "x5";
				componentAchat.prixPierre = 5;
				componentAchat.prixCrystal = 5;
			}

			componentAchat.SpriteIconeName = "Restemple2";
			componentAchat.textbatachat = TextManager.GetText ("Bt-Build");



			// From Temple level 2 an upgrade needs the hotel at level 2 or more.
			if (lvl_bat >= 2 && nv_bat_marche < 2) {//Principe des requis
				GameObject.Find ("TextDescriptionCanvas").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("NeedMarketlvl2");
				componentAchat.requisButton = true;
				componentAchat.textbatachat = TextManager.GetText ("Locked");
			}

			componentAchat.actualisation_des_champs ();
			Menu.gameObject.transform.position = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, Menu.gameObject.transform.position.z);
		}
		else if (nom_bat == "Angel") {
			// Each tap here grants a Witch villager, refills endurance, and adds experience, a
			// crystal, 1000 of each resource and 200 gold; it also sets the inhabitant cap to 20.
			// It opens no panel, so only the construction check at the end touches Info_Bat.
			Nombre_Habitants.New_Villageois("Witch","Witch", 30, 1, 20, 30, 0, 0, "repos",0,0);
			Nombre_endurances.quantity = Nombre_endurances.quantity_max;
			Nombre_lvlxp.AddPoint(200);
			Nombre_crystal.quantity_crystal++;
			Nombre_bois.quantity+=1000;
			Nombre_divins.quantity+=1000;
			Nombre_pierres.quantity+=1000;
			Nombre_nourritures.quantity+=1000;
			Nombre_divins.AddPoint(0);
			Nombre_bois.AddPoint(0);
			Nombre_pierres.AddPoint(0);
			Nombre_nourritures.AddPoint(0);
			Nombre_Habitants.quantity_max = 20;
			Nombre_endurances.AddPoint(50);
			Nombre_crystal.AddPointCrystal(1);
			Nombre_gold.AddCoins(200);
		}
		else if (nom_bat == "Cadeau") {
			// One gift per day: only the day of the month is stored, so the check compares day
			// numbers alone.
			if (PlayerPrefs.GetInt("CadeauDay") != System.DateTime.Now.Day) {
				// Random.Range with ints excludes the upper bound: random is 1..99, number 10..24
				// and the resource amount bois = number*14 is 140..336. Below experience level 5
				// random is forced to 10, which always lands in the endurance branch with 5..14
				// points.
				int random = Random.Range(1,100);
				int number = Random.Range(10,25);
				int bois = number*14;
				if (Nombre_lvlxp.lvl < 5) {
					random = 10;
					number = Random.Range(5,15);
				}
				// Bands by random: 91-99 gold 1..3, 81-90 rare villager, 71-80 food, 61-70 wood,
				// 51-60 stone, 41-50 divine, 26-40 fairy, 11-25 hero event, 1-10 endurance.
				if (random > 90) {
					int pieces = Random.Range(1,4);
					Nombre_gold.AddCoins(pieces);
					SpecialEffectsHelper.Instance.Animation_Enerv(transform.position, transform, "PlusOr", pieces);
				}
				else if (random > 80) {
					Nombre_crystal.VillageoisRare(6, 0);
					AndroidToast.ShowToastNotification (TextManager.GetText ("RareVillagers"), 1);
				}
				else if (random > 70) {
					Nombre_nourritures.AddPoint(bois);
					SpecialEffectsHelper.Instance.Animation_Enerv(transform.position, null, "PlusNourriture", bois);}
				else if (random > 60) {
					Nombre_bois.AddPoint(bois);
					SpecialEffectsHelper.Instance.Animation_Enerv(transform.position, null, "PlusBois", bois);}
				else if (random > 50) {
					Nombre_pierres.AddPoint(bois);
					SpecialEffectsHelper.Instance.Animation_Enerv(transform.position, null, "PlusPierre", bois);}
				else if (random > 40) {
					Nombre_divins.AddPoint(bois);
					SpecialEffectsHelper.Instance.Animation_Enerv(transform.position, null, "PlusDivin", bois);}
				
				else if (random > 25) {
					// The fairy case moves the camera to (3.5, 0), starts the card animation with
					// the fairy sprite from Resources and adds a Fairy villager.
					AndroidToast.ShowToastNotification (TextManager.GetText ("RareVillagersFee"), 1);
					GameObject Cam3 = GameObject.Find("Camera");
					Cam3.transform.position = new Vector3( 3.5f, 0f, Cam3.transform.position.z);
					GameObject.Find("CardEffectNew").GetComponent<Animator> ().enabled = true;
					SoundEffectsHelper.Instance.MakeBuildingSoundfini ();
					GameObject.Find ("CardEffectNew").GetComponent<SpriteRenderer>().sprite = Resources.Load("FairyAv", typeof(Sprite)) as Sprite;
					Nombre_Habitants.New_Villageois ("Fairy", "Fairy", 6, 1f, 30, 50, 0, 0, "repos", 0, 0);
				}
				else if (random > 10){
					AndroidToast.ShowToastNotification ("!!! Event hero !!! ", 1);
					GameObject Cam3 = GameObject.Find("Camera");
					Cam3.transform.position = new Vector3( 3.5f, 0f, Cam3.transform.position.z);
					SoundEffectsHelper.Instance.MakeHITMEN();
					// The hero villager depends on SauvegardeScript.Month: 6-7, 10-11, 12 or 1,
					// and 2-4 each have their own villager, and any other month gets the default
					// Hero.
					int mois = SauvegardeScript.Month;
					if (mois == 6 || mois == 7)
					Nombre_Habitants.New_Villageois ("Kratos", "Kratos", 35, 0.8f, 21, 99, 0, 0, "repos", 0, 0);
					else if (mois == 10 || mois == 11)
						Nombre_Habitants.New_Villageois ("Halloween", "Event1", 29, 1.1f, 29, 29, 0, 0, "repos", 0, 0);
					else if (mois == 12 || mois == 1)
						Nombre_Habitants.New_Villageois ("Christmas", "Christmas", 25, 2f, 40, 99, 0, 0, "repos", 0, 0);
					else if (mois == 2 || mois == 3 || mois == 4)
						Nombre_Habitants.New_Villageois ("frozen", "frozen", 20, 1f, 30, 120, 0, 0, "repos", 0, 0);
					else
					Nombre_Habitants.New_Villageois ("Hero", "Hero", 35, 1.1f, 30, 80, 0, 0, "repos", 0, 0);
				}
				else {
					Nombre_endurances.AddPoint(number);
					SpecialEffectsHelper.Instance.Animation_Enerv(transform.position, null,"PlusEnd", number);
				}
				// + Effet
				SpecialEffectsHelper.Instance.FireworkF(transform.position);
				SoundEffectsHelper.Instance.MakeBuildingSoundfini();
				// The day is saved only after a reward; the chest animation object is moved on
				// both paths.
				PlayerPrefs.SetInt("CadeauDay",System.DateTime.Now.Day);
				GameObject.Find("Coffre_Anim").transform.localPosition = new Vector3(-20,4,0);
			}
			else
				GameObject.Find("Coffre_Anim").transform.localPosition = new Vector3(-20,4,0);
		}

		else if (nom_bat == "Champble") { 
			// The wheat field needs the food storage saved at level 3 or more; the level is read
			// from PlayerPrefs, not from that building's instance.
			int nourritureBD = PlayerPrefs.GetInt("Réserve_nourritures");
			if (nourritureBD<3) { // Bat non débloqué
				Menu = GameObject.Find ("Info_Rien");
				componentAchat = Menu.gameObject.GetComponent<Achat_BatScript>();
				GameObject.Find ("InformationRienUI").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("blerequis");
				componentAchat.Batiments_selected = gameObject;
				componentAchat.gameObject.transform.position = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, Menu.gameObject.transform.position.z);
				if (gameObject.transform.position.x > 8)
					componentAchat.gameObject.transform.position = new Vector3 (gameObject.transform.position.x - 2, gameObject.transform.position.y, Menu.gameObject.transform.position.z);
				
				componentAchat.actualisation_des_champs ();
			} 
			else {
				// Check cool down / reset pour le lendemain
				int blejourh = PlayerPrefs.GetInt("bleDay");
				// A harvest is allowed once per day of the month, tracked under "bleDay".
				if (blejourh == System.DateTime.Now.Day) {
					Menu = GameObject.Find ("Info_Rien");
					componentAchat = Menu.gameObject.GetComponent<Achat_BatScript>();
					GameObject.Find ("InformationRienUI").GetComponent<UnityEngine.UI.Text> ().text= TextManager.GetText ("bletomorrow");
					componentAchat.Batiments_selected = gameObject;
					componentAchat.gameObject.transform.position = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, Menu.gameObject.transform.position.z);
					if (gameObject.transform.position.x > 8)
						componentAchat.gameObject.transform.position = new Vector3 (gameObject.transform.position.x - 2, gameObject.transform.position.y, Menu.gameObject.transform.position.z);
					
					componentAchat.actualisation_des_champs ();
				}
				else {
					// Children are hidden after harvesting; the next tap re-runs Mise_a_jour_bat
					// and shows them again.
					foreach (Transform child in transform)
						child.transform.renderer.enabled = false;
					// Mise à jour du jour
					PlayerPrefs.SetInt("bleDay",System.DateTime.Now.Day);
					// On jour min 50 nourritures
					int numberble = Random.Range(nourritureBD*50,nourritureBD*100);	
					Nombre_nourritures.AddPoint(numberble);
					SpecialEffectsHelper.Instance.Animation_Enerv(transform.position, transform, "PlusNourriture", numberble);
				}
			}
		}
		
		else if (nom_bat == "rien") {
			// Info-only zone. For languages other than French, two exact French messages are
			// replaced by localized texts; the replacement is stored back into message, so later
			// taps skip the comparison.
			Menu = GameObject.Find ("Info_Rien");
			componentAchat = Menu.gameObject.GetComponent<Achat_BatScript>();
			if (SauvegardeScript.Langue !="French") {
				if (message == "Champ de blé # requis ferme nv 3")
					message = TextManager.GetText("blerequis");
				if (message == "Maison des # amis")
					message = TextManager.GetText("FriendsHouse");
			}
			// '#' in the message marks a line break.
			GameObject.Find ("InformationRienUI").GetComponent<UnityEngine.UI.Text> ().text = message.Replace("#", "\n");
			componentAchat.Batiments_selected = gameObject;
			Menu.gameObject.transform.position = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, Menu.gameObject.transform.position.z);
			if (gameObject.transform.position.x > 8)
				Menu.gameObject.transform.position = new Vector3 (gameObject.transform.position.x - 2, gameObject.transform.position.y, Menu.gameObject.transform.position.z);
			
			componentAchat.actualisation_des_champs();
		}
		else if (nom_bat == "Menu_VillageName_Score") {
			// Village name and ranking panel: scaled from 0.8 to 1 over 0.2 s with a one-shot
			// ease-in tween. The ranking appears only from experience level 5, and an empty player
			// name is replaced by the ID.
			Menu = GameObject.Find ("Menu_VillageName_Score");
			Menu.transform.localScale = new Vector3(0.8f,0.8f, 0);
			TweenScale tween = TweenScale.Begin(Menu, 0.2f, new Vector3(1f, 1f, 0.1f));
			tween.method = UITweener.Method.EaseIn;
			tween.style = UITweener.Style.Once;
			SoundEffectsHelper.Instance.MakeCLIC_ONLINE();
			if (Nombre_lvlxp.lvl < 5)
			message = TextManager.GetText ("Classement-lock");
			else 
			message = TextManager.GetText ("Classement-Online")+" "+PlayerPrefs.GetInt("USER_CLASSEMENT");
			string NameVillagois = SauvegardeScript.USER_NOM;
			if (NameVillagois == string.Empty)
				NameVillagois = "ID : "+SauvegardeScript.USER_ID;
			
			
			message = message.Replace("#", "\n");
			GameObject.Find("text_placementvillage").GetComponent<TextMesh>().text = message;
			GameObject.Find("NameVillagois").GetComponent<TextMesh>().text = NameVillagois;
			GameObject.Find("NameVillagois2").GetComponent<TextMesh>().text = "ID : "+SauvegardeScript.USER_ID;
			// Placed 1 unit right of and 1.8 units above the zone.
			Menu.gameObject.transform.position = new Vector3 (gameObject.transform.position.x+1, gameObject.transform.position.y+1.8f, Menu.gameObject.transform.position.z);
		}
		else if (nom_bat == "rienfeu") {
			// Opens the info panel without setting its text, so it shows whatever text
			// InformationRienUI last held.
			Menu = GameObject.Find ("Info_Rien");
			componentAchat = Menu.gameObject.GetComponent<Achat_BatScript>();

			componentAchat.Batiments_selected = gameObject;
			Menu.gameObject.transform.position = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, Menu.gameObject.transform.position.z);
			componentAchat.actualisation_des_champs();
		}
		else if (nom_bat == "maison1" || nom_bat == "maison2") {
			//Reset
			Menu = GameObject.Find ("Info_Bat");
			// Houses: both prices are (level+1)^2*90, e.g. 1440 at level 3; from next level 7 the
			// price is 20 crystals.
			componentAchat = Menu.gameObject.GetComponent<Achat_BatScript>();
			componentAchat.Batiments_selected = gameObject;
			Menu.gameObject.transform.position = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, Menu.gameObject.transform.position.z);
			GameObject.Find ("BatimentTitre").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("MaisonInfo");
			GameObject.Find ("TextDescriptionCanvas").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("MaisonInfoDesc");
			componentAchat.couleur = Color.white; // Ici c'est tout bon, pas de blocage, on remet le blanc.

			lvl_bat_test = lvl_bat+1;
			prix_niveau = (int)Mathf.Pow(lvl_bat_test,(2))*90;
			
			componentAchat.prixBois = prix_niveau;
			componentAchat.prixPierre= prix_niveau;
			componentAchat.textprixBois = "x"+componentAchat.prixBois;
			componentAchat.textprixPierre = "x"+componentAchat.prixPierre;
			componentAchat.textBatLvlx = "" + lvl_bat;
			componentAchat.SpriteIconeName = "maison1";
			componentAchat.textbatachat = TextManager.GetText ("Bt-Build");
			componentAchat.prixCrystal = 0;

			if (lvl_bat_test >= 7) { //LVL 7 et plus avec le prix du sable
				componentAchat.textprixBois = "";
				GameObject.Find ("iconeboisLoadCystal").GetComponent<SpriteRenderer> ().enabled = false;
				GameObject.Find ("iconepierreLoadCystal").GetComponent<SpriteRenderer> ().enabled = false;
				GameObject.Find ("iconecrystalLoadCystal").GetComponent<SpriteRenderer> ().enabled = true;
				componentAchat.textprixPierre = "x20";
				componentAchat.prixPierre = 20;
				componentAchat.prixCrystal = 20;
			}

			// The lock checks run in order and each one that matches overwrites the description,
			// so the highest unmet requirement is the one shown. Example: a house at level 6 with
			// the hotel at 5 passes the level 2 and level 4 checks and fails the level 6 one, so
			// NeedMarketlvl6 is shown; at house level 7 the hotel must reach 8.
			if (lvl_bat >= 2 && nv_bat_marche < 2) { // Principe des requis
				Debug.Log ("NIV MARCHE"+ nv_bat_marche);
				componentAchat.requisButton = true;
				componentAchat.textbatachat = TextManager.GetText ("Locked");
				GameObject.Find ("TextDescriptionCanvas").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("NeedMarketlvl2");
				componentAchat.couleur = Color.red;
			}

			if (lvl_bat >= 4 && nv_bat_marche < 4) {
				componentAchat.requisButton = true;
				componentAchat.textbatachat = TextManager.GetText ("Locked");
				Debug.Log ("ERREUR LECTURE MARKET ? "+TextManager.GetText ("NeedMarketlvl4"));
				GameObject.Find ("TextDescriptionCanvas").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("NeedMarketlvl4");
				componentAchat.couleur = Color.red;
			}

			if (lvl_bat >= 6 && nv_bat_marche < 6) {
				componentAchat.requisButton = true;
				componentAchat.textbatachat = TextManager.GetText ("Locked");
				GameObject.Find ("TextDescriptionCanvas").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("NeedMarketlvl6");
				componentAchat.couleur = Color.red;
			}

			if (lvl_bat >= 7 && nv_bat_marche < 8) {
				componentAchat.requisButton = true;
				componentAchat.textbatachat = TextManager.GetText ("Locked");
				GameObject.Find ("TextDescriptionCanvas").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("NeedMarketlvl8");
				componentAchat.couleur = Color.red;
			}
			
			componentAchat.actualisation_des_champs ();
		}
		else if (nom_bat == "hotel_de_ville") {
			// During a fire the hotel opens the resources menu with action "fire" and returns; the
			// max-level check above lets this case through so a fire can be handled even at max
			// level.
			if (FleauxScript.Fleaux_current == "fire") {
				Menu = GameObject.Find ("Menu_ressources");
				Cree_hab_sort Cree_hab_Component = Menu.gameObject.GetComponent<Cree_hab_sort> ();
				Cree_hab_Component.NOMBAT = "MARCHE";
				Cree_hab_Component.Batiments_selected = gameObject;
				Cree_hab_Component.Quelle_Action = "fire";
				Cree_hab_Component.Nb_Hab = "";
				Cree_hab_Component.texttop = TextManager.GetText ("Buildingfire");
				Cree_hab_Component.TextBatAchat = TextManager.GetText ("BuildingfireDesc");
				Cree_hab_Component.actualisation_des_champs ();
				
				Menu.gameObject.transform.position = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y+1, Menu.gameObject.transform.position.z);
				return;
			} 
			else {
				// Otherwise the hotel's price is (level+1)^2*165, e.g. 660 at level 1; when the
				// next level is 3 the description text is swapped.
				Menu = GameObject.Find ("Info_Bat");
				componentAchat = Menu.gameObject.GetComponent<Achat_BatScript> ();
				//Reset
				componentAchat.Batiments_selected = gameObject;
				Menu.gameObject.transform.position = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, Menu.gameObject.transform.position.z);
			
				GameObject.Find ("BatimentTitre").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("Marketplace");
				GameObject.Find ("TextDescriptionCanvas").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("MarketplaceDesc");
				lvl_bat_test = lvl_bat + 1;
				prix_niveau = (int)Mathf.Pow (lvl_bat_test, (2)) * 165;
				
				componentAchat.couleur = Color.white; // Ici c'est tout bon, pas de blocage, on remet le blanc.
				if (lvl_bat_test == 3)
					GameObject.Find ("TextDescriptionCanvas").GetComponent<UnityEngine.UI.Text> ().text = TextManager.GetText ("MarketplaceDesc2");
				componentAchat.prixBois = prix_niveau;
				componentAchat.prixPierre = prix_niveau;
				componentAchat.textprixBois = "x" + componentAchat.prixBois;
				componentAchat.textprixPierre = "x" + componentAchat.prixPierre;
				componentAchat.textBatLvlx = "" + lvl_bat;
				componentAchat.SpriteIconeName = "hotel";
				componentAchat.textbatachat = TextManager.GetText ("Bt-Build");
				componentAchat.prixCrystal = 0;
				
				// From next level 7 the price is 10 crystals.
				if (lvl_bat_test >= 7) { //LVL 7 et plus avec le prix du sable
					componentAchat.textprixBois = "";
					GameObject.Find ("iconeboisLoadCystal").GetComponent<SpriteRenderer> ().enabled = false;
					GameObject.Find ("iconepierreLoadCystal").GetComponent<SpriteRenderer> ().enabled = false;
					GameObject.Find ("iconecrystalLoadCystal").GetComponent<SpriteRenderer> ().enabled = true;
					componentAchat.textprixPierre = "x10";
					componentAchat.prixPierre = 10;
					componentAchat.prixCrystal = 10;
				}
				
				componentAchat.actualisation_des_champs ();
			}
		}

		// Branches that don't return end here: while this zone is being built, the panel in Menu
		// shows "..." and a locked button. Branches that don't set Menu leave it at Info_Bat from
		// the reset above.
		if (en_construction == true) {// change le menu pour prévenir construction
			Achat_BatScript Achat_Component = Menu.gameObject.GetComponent<Achat_BatScript> ();
			Achat_Component.textbatachat = "...";
			Achat_Component.requisButton = true;
			if (SauvegardeScript.Langue != "French")
				Achat_Component.textbatachat = "...";

			Achat_Component.actualisation_des_champs ();
		}
	}

	/// <summary>
	/// Starts a construction unless one is already running; Update then drives the progress from
	/// the flag and the clone made here.
	/// </summary>
	public void build_Accord(){
		if (en_construction == true) {
			return;
		}
		SoundEffectsHelper.Instance.MakeBuildingSound();
		en_construction = true;

		GameObject Buildpourc_text = GameObject.Find("Buildpourc_text");
		// The clone gets a "(Clone)" name, so Update can still find the template by name when the
		// build ends.
		shotTransform = Instantiate(Buildpourc_text, this.transform.position, Quaternion.identity) as GameObject;
		shotTransform.GetComponent<TextMesh>().text = "0%";
		shotTransform.GetComponentInChildren<ParticleSystem>().loop = true;
		shotTransform.GetComponentInChildren<ParticleSystem>().Play ();
		// The progress text sits 0.2 units above the zone at z 2, with its particles looping until
		// completion stops the template's particles.
		Vector3 lapos = new Vector3 (transform.position.x, transform.position.y + 0.2f, 2);
		shotTransform.transform.position = lapos;

	}
}
