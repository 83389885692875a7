// The village scene and its prefabs, built in code as Unity would load them from the scene file.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the village scene and its prefabs out of GameObjects and components, as a scene file
/// would, and hands the builder to the engine under the name Village. Construire first registers
/// the Villageois and bird prefabs. It then creates the camera, the HUD and its counters, the
/// parked popups, the resource spots, buildings, plague events, non-player characters and the
/// tutorial arrow. Small helpers stack on each other: O makes a positioned object, Dessin adds a
/// sprite, Bouton adds a box collider, and Lieu, Batiment and Popup build on those. Order matters
/// throughout, because several components are wired by GameObject.Find on names that earlier steps
/// must already have created.
/// </summary>
public static class Scene {

	/// <summary>
	/// A shared y for the town hall, resource spots and rest area, so they all sit on one row.
	/// </summary>
	const float Ligne = -0.35f;

	/// <summary>
	/// Construire is handed over rather than called here; Program also routes every scene load
	/// request to this method, whatever scene name is asked for.
	/// </summary>
	public static void Charger() {
		EngineHost.LoadScene("Village", Construire);
	}

	/// <summary>
	/// The local position is set after parenting, so x, y and z are relative to the parent; with no
	/// parent they are world coordinates.
	/// </summary>
	static GameObject O(string nom, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject go = new GameObject(nom);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// The TextMesh starts with the given text, empty by default, so look prints nothing for the
	/// label until a script fills it.
	/// </summary>
	static GameObject Label(string nom, GameObject parent, float x = 0, float y = 0, string texte = "") {
		GameObject go = O(nom, parent, x, y);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<TextMesh>().text = texte;
		return go;
	}

	/// <summary>
	/// Stacks one label per name downward from y 1 in steps of 0.3, so three names land at 1, 0.7
	/// and 0.4. Returning the parent lets Popup chain the call.
	/// </summary>
	static GameObject Labels(GameObject parent, params string[] noms) {
		for (int i = 0; i < noms.Length; i++) Label(noms[i], parent, 0, 1 - i * 0.3f);
		return parent;
	}

	/// <summary>
	/// The sprite name defaults to the object name, so Dessin("IconeQuest", hud) looks up art named
	/// IconeQuest.
	/// </summary>
	static GameObject Dessin(string nom, GameObject parent, float x = 0, float y = 0, string sprite = null) {
		GameObject go = O(nom, parent, x, y);
		go.AddComponent<SpriteRenderer>().sprite = Art(sprite ?? nom);
		return go;
	}

	/// <summary>
	/// A clickable sprite: its collider is 0.6 by 0.6 and centred on the object unless sizes are
	/// given.
	/// </summary>
	static GameObject Bouton(string nom, GameObject parent, float x = 0, float y = 0, float w = 0.6f, float h = 0.6f) {
		GameObject go = Dessin(nom, parent, x, y);
		Boite(go, w, h);
		return go;
	}

	/// <summary>
	/// Size and offset are in local units; with actif false the collider is added disabled, which
	/// Lieu uses for hidden spots.
	/// </summary>
	static BoxCollider2D Boite(GameObject go, float w, float h, float ox = 0, float oy = 0, bool actif = true) {
		BoxCollider2D b = go.AddComponent<BoxCollider2D>();
		b.size = new Vector2(w, h);
		b.offset = new Vector2(ox, oy);
		b.enabled = actif;
		return b;
	}

	static Text TexteUI(string nom, GameObject parent, float x = 0, float y = 0) {
		return O(nom, parent, x, y).AddComponent<Text>();
	}

	/// <summary>
	/// When no resource has the name, a one-pixel sprite carrying the requested name is created, so
	/// the name still shows in look output.
	/// </summary>
	static Sprite Art(string nom) {
		Sprite s = Resources.Load<Sprite>(nom);
		if (s != null) return s;
		s = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
		s.name = nom;
		return s;
	}

	/// <summary>
	/// Each popup is a root sprite drawn with art fond, parked at y -10 at its own x, with its
	/// labels stacked from its top. LancerUnMenu moves it in front of the camera and back down to y
	/// -10.
	/// </summary>
	static GameObject Popup(string nom, float x, string[] textes, float w = 2.5f, float h = 1.5f) {
		GameObject go = Dessin(nom, null, x, -10, "fond");
		Boite(go, w, h);
		return Labels(go, textes);
	}

	/// <summary>
	/// Registers a nameless prefab whose setup names the object, adds a MeshRenderer and a
	/// DestroyObject with durée 2, then runs suite if one is given. The returned object is what the
	/// effect fields reference.
	/// </summary>
	static GameObject Effet(string nom, Action<GameObject> suite = null) {
		return EngineHost.Prefab(null, go => {
			go.name = nom;
			go.AddComponent<MeshRenderer>();
			go.AddComponent<DestroyObject>().durée = 2;
			if (suite != null) suite(go);
		});
	}

	/// <summary>
	/// suite adds the particle component, which is then read back from the returned prefab.
	/// </summary>
	static ParticleSystem Particules(string nom) {
		return Effet(nom, go => go.AddComponent<ParticleSystem>()).GetComponent<ParticleSystem>();
	}

	static ParticleEmitter Emetteur(string nom) {
		return Effet(nom, go => go.AddComponent<ParticleEmitter>()).GetComponent<ParticleEmitter>();
	}

	/// <summary>
	/// A character body is a child object holding perso3, which receives the skin name.
	/// </summary>
	static GameObject Perso(string nom, GameObject parent, string skin) {
		GameObject go = O(nom, parent);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<perso3>().persoRessourcesName = skin;
		return go;
	}

	/// <summary>
	/// A non-player character is a root at (x, y) with a 0.3 by 0.5 collider, an NPJ_AUTO holding
	/// its name and a perso child with the skin.
	/// </summary>
	static void PNJ(string nom, string skin, float x, float y) {
		GameObject go = O(nom, null, x, y);
		Boite(go, 0.3f, 0.5f);
		go.AddComponent<NPJ_AUTO>().nom = nom;
		Perso("perso", go, skin);
	}

	/// <summary>
	/// Villageois is the prefab Nombre_Habitants instantiates by name. Its own sprite renderer
	/// starts disabled, so drawing is left to the hache and perso children, and ScriptVillageois
	/// keeps a link to the hache.
	/// </summary>
	static void Prefabs() {
		EngineHost.Prefab("Villageois", v => {
			v.tag = "Player";
			v.AddComponent<SpriteRenderer>().enabled = false;
			Boite(v, 0.3f, 1f);
			v.AddComponent<Animator>();
			GameObject hache = Dessin("hache", v, 0.2f, 0);
			hache.AddComponent<Animator>();
			Perso("perso", v, "male1");
			v.AddComponent<ScriptVillageois>().hache = hache;
		});
		// The bird prefab starts at (2, 0, 0) with its own art, a 0.5 by 0.5 collider and
		// HitHarpie.
		EngineHost.Prefab("072-Bird02b_12", b => {
			b.transform.position = new Vector3(2, 0, 0);
			b.AddComponent<SpriteRenderer>().sprite = Art("072-Bird02b_12");
			Boite(b, 0.5f, 0.5f);
			b.AddComponent<HitHarpie>();
		});
	}

	/// <summary>
	/// Transform fields get effect prefabs, ParticleSystem and ParticleEmitter fields get particle
	/// prefabs, and Sprite fields get resource art.
	/// </summary>
	static SpecialEffectsHelper Effets(GameObject go) {
		SpecialEffectsHelper fx = go.AddComponent<SpecialEffectsHelper>();
		fx.PrefabEclair = Effet("Eclair").transform;
		// The Bulle prefab also carries an Animator, a texte label and a sprite child.
		fx.PrefabEnerv = Effet("Bulle", e => {
			e.AddComponent<Animator>();
			Label("texte", e);
			Dessin("AllStuff2_28", e);
		}).transform;
		fx.PrefabFaim = Effet("Faim").transform;
		fx.SpellForceSpeed = Effet("SpellForceSpeed").transform;
		fx.EFFECT_PERSORARE = Effet("PersoRare").transform;
		fx.PrefabGainRess = Effet("GainRess", e => Dessin("icone", e)).transform;
		fx.FouetEffect = Effet("Fouet").transform;
		fx.Babylove = Effet("Babylove").transform;
		fx.FaireBEBE = Effet("FaireBebe").transform;
		fx.ManaPower = Effet("ManaPower").transform;
		fx.Boom = Effet("Boom").transform;
		fx.LightEffect = Particules("Lumiere");
		fx.smokeEffect = Particules("Fumee");
		fx.fireEffect = Particules("Flammes");
		fx.Dead_ame = Particules("Ame");
		fx.Sad_Object = Particules("Triste");
		fx.Building_effect = Particules("Construction");
		fx.Star_effect = Particules("Etoiles");
		fx.Hit_Pierre = Particules("CoupPierre");
		fx.Spawn_hab = Particules("Apparition");
		fx.Firework = Particules("FeuArtifice");
		fx.JobDivins = Particules("Priere");
		fx.QUESTOK = Particules("QuestOK");
		fx.MAGIC = Particules("Magie");
		fx.HIT_MONSTER = Particules("CoupMonstre");
		fx.EFFECT_PERSORARE2 = Emetteur("PersoRare2");
		fx.EFFECT_PERSORARE3 = Emetteur("PersoRare3");
		fx.nourritures = Art("resnourriture");
		fx.bois = Art("bat_stock_bois");
		fx.pierres = Art("resPierre");
		fx.divins = Art("Restemple2");
		fx.CrystalNoir = Art("CrystalNoir");
		return fx;
	}

	/// <summary>
	/// TextQuest and ImgAngel must already be children of the panel: a missing child gives null,
	/// and reading its gameObject then throws. IconeQuest and TextDivins are looked up scene-wide
	/// and stay null if not yet built.
	/// </summary>
	static Quest_bt_script Ange(GameObject go, GameObject panneau) {
		Quest_bt_script q = go.AddComponent<Quest_bt_script>();
		q.AngelInfo = panneau;
		q.textQuest1 = panneau.transform.Find("TextQuest").gameObject;
		q.ImgAngel = panneau.transform.Find("ImgAngel").gameObject;
		q.IconeQuest = GameObject.Find("IconeQuest");
		q.ZonePtsDivins = GameObject.Find("TextDivins");
		return q;
	}

	/// <summary>
	/// A HUD counter is a label 4 units up with a 0.8 by 0.4 collider and the counter component T;
	/// Nombre_Habitants, for one, rewrites that TextMesh every fixed update.
	/// </summary>
	static T Compteur<T>(string nom, GameObject hud, float x) where T : Component {
		GameObject go = Label(nom, hud, x, 4);
		Boite(go, 0.8f, 0.4f);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// A building is a sprite with a 1.2 by 1.2 collider and Zone_BatimentsScript. With niveaux 0
	/// it is tagged visible and gets no children. Otherwise it gets a child sprite named nom_bat
	/// and one child per level, each 0.1 higher, so lvl3 sits at local y 0.3.
	/// </summary>
	static GameObject Batiment(string nom, string nom_bat, float x, float y, int niveaux = 8) {
		GameObject go = Dessin(nom, null, x, y, nom_bat);
		Boite(go, 1.2f, 1.2f);
		Zone_BatimentsScript z = go.AddComponent<Zone_BatimentsScript>();
		z.nom_bat = nom_bat;
		if (niveaux == 0) go.tag = "visible";
		else Dessin(nom_bat, go);
		for (int i = 1; i <= niveaux; i++) Dessin("lvl" + i, go, 0, 0.1f * i);
		return go;
	}

	/// <summary>
	/// A work spot has a 0.3 by 4 collider at its base. Spots not tagged prier or portail first get
	/// a 1 by 1 collider raised 1.6, so that one comes first in collider order. A hidden spot keeps
	/// its colliders, but disabled, and its renderer is off.
	/// </summary>
	static GameObject Lieu(string nom, string tag, float x, bool cache = false) {
		GameObject go = Dessin(nom, null, x, Ligne);
		go.tag = tag;
		if (tag != "prier" && tag != "portail") Boite(go, 1f, 1f, 0, 1.6f, !cache);
		Boite(go, 0.3f, 4f, 0, 0, !cache);
		go.GetComponent<Renderer>().enabled = !cache;
		return go;
	}

	/// <summary>
	/// Trees, stones and fish are Lieu spots tagged Arbres, pierres or poissons whose script holds
	/// the resource id.
	/// </summary>
	static void Arbre(string nom, string id, float x, bool cache = false) {
		GameObject go = Lieu(nom, "Arbres", x, cache);
		go.AddComponent<Animator>();
		go.AddComponent<ArbreScript>().IdNomRessources = id;
	}

	static void Pierre(string nom, string id, float x, bool cache = false) {
		// Stones also receive the rockOK, rockMED and rockDEAD sprites.
		PierreScript p = Lieu(nom, "pierres", x, cache).AddComponent<PierreScript>();
		p.IdNomRessources = id;
		p.rockOK = Art("rockOK");
		p.rockMED = Art("rockMED");
		p.rockDEAD = Art("rockDEAD");
	}

	static void Poisson(string nom, string id, float x, bool cache = false) {
		GameObject go = Lieu(nom, "poissons", x, cache);
		go.AddComponent<Animator>();
		go.AddComponent<PoissonScript>().IdNomRessources = id;
	}

	/// <summary>
	/// Opens the named popup through LancerUnMenu on mouse up; the name must be one Popup builds
	/// and one in LancerUnMenu's list, or it is never hidden again.
	/// </summary>
	static GameObject Ouvre(string nom, GameObject parent, float x, float y, string fenetre) {
		GameObject go = Bouton(nom, parent, x, y);
		go.AddComponent<LancerUnMenu>().Fenetre = fenetre;
		return go;
	}

	/// <summary>
	/// Job and spell buttons share y -4; metier is the value the button carries, such as bois or
	/// SPEEDUP.
	/// </summary>
	static BoutonScriptMenu Metier(string nom, GameObject menu, float x, string metier) {
		BoutonScriptMenu b = Bouton(nom, menu, x, -4).AddComponent<BoutonScriptMenu>();
		b.metier_bouton = metier;
		return b;
	}

	/// <summary>
	/// Cree_hab_sort holds the action name and its price.
	/// </summary>
	static Cree_hab_sort Action(GameObject go, string action, int prix) {
		Cree_hab_sort c = go.AddComponent<Cree_hab_sort>();
		c.Quelle_Action = action;
		c.prix = prix;
		return c;
	}

	/// <summary>
	/// Adds the purchase script, six stacked text labels, an icon to the left and a button below.
	/// </summary>
	static void Achat(GameObject panneau) {
		panneau.AddComponent<Achat_BatScript>();
		Labels(panneau, "textunlock", "TextPrixBois", "TextPrixPierre", "TextLvlBat", "TextLvlBat2", "TextBatAchat");
		Dessin("iconeBAT", panneau, -1, 0);
		Dessin("boutton1", panneau, 0, -0.6f);
	}

	/// <summary>
	/// Slot n is button TECHNOn at x -3 + n with a validation zone below it. The button and the
	/// zone's boutonmetier both get a Techno_Bt sharing id, labels, balance and zone. Only the
	/// zone's one is marked BoutonValide and points back at the slot, and LancerUnMenu refreshes
	/// only the other.
	/// </summary>
	static void Techno(GameObject panneau, int n, string id, GameObject solde) {
		GameObject t = Bouton("TECHNO" + n, panneau, -3 + n, 0);
		Labels(t, "text1", "text2", "text3");
		GameObject zone = Dessin("ZoneValidation" + n, panneau, -3 + n, -1.5f, "ZoneValidation");
		// Four lines tagged TEXT hang under the zone, 0.2 apart.
		for (int i = 1; i <= 4; i++) Label("Text" + i, zone, 0, -0.2f * i).tag = "TEXT";
		GameObject oui = Bouton("boutonmetier", zone, 0, -1);
		Techno_Bt b = t.AddComponent<Techno_Bt>();
		Techno_Bt v = oui.AddComponent<Techno_Bt>();
		b.id_Recherche = v.id_Recherche = id;
		b.TEXT_COUT = v.TEXT_COUT = Label("cout", t, 0, -0.4f);
		b.TEXT_NV = v.TEXT_NV = Label("niveau", t, 0, -0.6f);
		b.SoldePtsTechno = v.SoldePtsTechno = solde;
		b.ZoneValidation = v.ZoneValidation = zone;
		v.BoutonValide = true;
		v.GameObject_for_bt_IdRecherche = t;
	}

	/// <summary>
	/// Prefabs are registered before any scene object is created.
	/// </summary>
	static void Construire() {
		Prefabs();

		// The camera sits at z -10; MoveCam pans it, CameraShake shakes it, and Commandes finds it
		// by the name Camera.
		GameObject camera = O("Camera", null, 0, 0, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().orthographicSize = 3.2f;
		camera.AddComponent<MoveCam>();
		camera.AddComponent<CameraShake>();
		// The viewport corners are plain roots at (-2, 2) and (2, -2).
		GameObject vue = O("CameraViewport");
		UIViewport viewport = vue.AddComponent<UIViewport>();
		viewport.sourceCamera = camera.GetComponent<Camera>();
		viewport.topLeft = O("ViewportHautGauche", null, -2, 2).transform;
		viewport.bottomRight = O("ViewportBasDroite", null, 2, -2).transform;

		O("Personnages");
		O("SoundEffectsHelper").AddComponent<SoundEffectsHelper>();
		SpecialEffectsHelper fx = Effets(O("SpecialEffectsHelper"));

		// The HUD hangs from a root at y -30, and its children are placed relative to it.
		GameObject hud = O("HUD", null, 0, -30);
		Dessin("IconeQuest", hud, -4, 3);
		GameObject ange = O("AngelInfo", hud, 10, 0);
		TexteUI("TextQuest2017", ange);
		Label("TextQuest", ange);
		Dessin("ImgAngel", ange, 0, 0, "angeltranspe");
		// The quest button and the panel's close button share one panel; only the close one has
		// Angelclose set.
		Quest_bt_script quete = Ange(Bouton("Quest", hud, -4, 2.5f), ange);
		Quest_bt_script fermer = Ange(Bouton("AngelClose", ange, 1, 1), ange);
		fermer.Angelclose = true;
		Label("NumQuest", hud, -4, 2);
		Label("NumQuest2", ange, -1, 1);

		Compteur<Nombre_lvlxp>("TextLvl", hud, -3);
		Compteur<Nombre_bois>("TextBois", hud, -2);
		Compteur<Nombre_pierres>("TextPierres", hud, -1);
		Compteur<Nombre_nourritures>("TextNourritures", hud, 0);
		// TextDivins did not exist yet when Ange ran for both quest buttons, so their
		// ZonePtsDivins is set here once the counter exists.
		quete.ZonePtsDivins = fermer.ZonePtsDivins = Compteur<Nombre_divins>("TextDivins", hud, 1).gameObject;
		Compteur<Nombre_crystal>("TextCrystal", hud, 2);
		Compteur<Nombre_endurances>("TextEnergie", hud, 3);
		Compteur<Nombre_Habitants>("TextHabitants", hud, 4);
		Label("Goldtext", hud, 5, 4);
		Label("goldZoneText", hud, 5, 3.7f);
		Label("goldZoneTextN", hud, 5, 3.4f);
		Label("TEXTIDPERSO", hud, 6, 4);
		Label("textlog", hud, 6, 3);
		Dessin("IconWood", hud, -2, 4.3f, "bat_stock_bois");
		Dessin("IconStone", hud, -1, 4.3f, "resPierre");
		Dessin("pouvoirIcon", hud, 1, 4.3f, "Restemple2");
		Dessin("CardEffectNew", hud, 0, 1).AddComponent<Animator>().enabled = false;
		O("Sleep_effect", hud, 3, 3).AddComponent<ParticleEmitter>().emit = false;
		Dessin("LoadInternet", hud, -11, 5.4f);
		// Commandes compares WarningBulle's text before and after each command and prints it when
		// it changes.
		GameObject bulle = Dessin("WarningBulle", hud, -10.4f, 3);
		bulle.AddComponent<WarningBulle>();
		TexteUI("TextWarning", bulle);
		O("SauvegardeScript").AddComponent<SauvegardeScript>();

		// These popup names match ones built below and listed in LancerUnMenu.
		GameObject shop = Ouvre("Bt_Shop", hud, 6, 2, "Menu_Achat");
		shop.AddComponent<Animator>();
		shop.AddComponent<ColorBouton>();
		Bouton("Christmas", hud, 7, 2).AddComponent<ColorBouton>();
		GameObject recherche = Ouvre("IconRechercheDroite", hud, 5, 2, "Menu_Recherche2017");
		Dessin("NewRecherche", recherche, 0.3f, 0.3f);
		Dessin("RechercheIconPlus", recherche, -0.3f, 0.3f);
		Ouvre("BoutonTechno", hud, 4, 2, "Info_technologie");
		GameObject bebe = Ouvre("BoutonNouveauVillageois", hud, 3, 2, "NewHabitant");
		Label("AddNewVillagoisBTTEXT", bebe);
		GameObject pouvoirs = O("pouvoir_bt", hud, 2, 2);
		Dessin("pouvoir_bt_fond", pouvoirs).GetComponent<Renderer>().enabled = false;
		Dessin("pouvoir_bt_icone", pouvoirs).GetComponent<Renderer>().enabled = false;

		GameObject menu = O("Menu_Perso", hud, 0, -2);
		menu.AddComponent<MenuScript>();
		Labels(menu, "info_perso_menu", "info_perso_menu1", "info_perso_menu2");
		Dessin("Etoile", menu, -3, 0).AddComponent<Animator>();
		Dessin("emblem_Icon_change", menu, -2, 0);
		// Later code reaches buttons by index, so order matters: metiers[8] is PouvoirForce and
		// metiers[9] PouvoirTransformation. The five spell buttons reuse the x positions of the
		// first five job buttons.
		BoutonScriptMenu[] metiers = {
			Metier("bouton_wood", menu, -2, "bois"), Metier("bouton_pierres", menu, -1.4f, "pierres"),
			Metier("bouton_nourritures", menu, -0.8f, "poissons"), Metier("bouton_prier", menu, -0.2f, "prier"),
			Metier("bouton_portail", menu, 0.4f, "portail"), Metier("bouton_sheep", menu, 1, "laine"),
			Metier("bouton_spell", menu, 1.6f, "pouvoir"), Metier("PouvoirSpeed", menu, -2, "SPEEDUP"),
			Metier("PouvoirForce", menu, -1.4f, "STRONGUP"), Metier("PouvoirTransformation", menu, -0.8f, "BANKAI"),
			Metier("PouvoirFouet", menu, -0.2f, "FOUET"), Metier("PouvoirGrandir", menu, 0.4f, "Grandir") };
		Label("forceprix0", metiers[8].gameObject, 0, 0.3f);
		Label("forceprix1", metiers[8].gameObject, 0, -0.3f);
		// The price text is copied once from PrixBankaiSpell, 99 by default.
		Label("MenuprixBankai1", metiers[9].gameObject, 0, 0.3f, "" + Nombre_Habitants.PrixBankaiSpell);
		Label("MenuprixBankai2", metiers[9].gameObject, 0, -0.3f, "" + Nombre_Habitants.PrixBankaiSpell);
		Dessin("AllStuff2_13", metiers[11].gameObject);

		// Info_Bat gets its labels from Achat, not from Popup.
		GameObject bat = Popup("Info_Bat", 0, new string[0]);
		Achat(bat);
		TexteUI("BatimentTitre", bat, 0, 0.8f);
		TexteUI("TextDescriptionCanvas", bat, 0, 0.5f);
		Dessin("iconeboisLoadCystal", bat, -0.5f, 0, "bat_stock_bois");
		Dessin("iconepierreLoadCystal", bat, 0, 0, "resPierre");
		Dessin("iconecrystalLoadCystal", bat, 0.5f, 0, "CrystalNoir").GetComponent<Renderer>().enabled = false;
		// Info_Rien shares the purchase script, but its only collider is turned off right after
		// creation.
		GameObject rien = Popup("Info_Rien", 3, new string[0]);
		rien.AddComponent<Achat_BatScript>();
		rien.GetComponent<Collider2D>().enabled = false;
		TexteUI("InformationRienUI", rien);
		Dessin("bouttonRien", rien, 0, -0.8f);
		GameObject ressources = Popup("Menu_ressources", 6, new[] { "texttop", "TextBatAchat", "Nb_Hab", "TextPrixResstaurationRess" });
		Action(ressources, "renaitreB", 50);
		// The label is found by name right after its popup created it; it shows x100 with the
		// default Ressources_prix.
		GameObject.Find("TextPrixResstaurationRess").GetComponent<TextMesh>().text = "x" + Nombre_Habitants.Ressources_prix;
		// The NewHabitant popup gets an action priced PrixNewVillageois, 50 by default, and an
		// AddNewVillagois label.
		Label("AddNewVillagois", Action(Popup("NewHabitant", 9, new string[0]), "NewHabitant", Nombre_Habitants.PrixNewVillageois).gameObject);
		GameObject portail = Popup("Info_Portail", 12, new[] { "TextPortail", "TextPortail2" });
		Action(portail, "RecoltePortail", 0);
		O("Portail_Particules", portail, 0, 0.6f).AddComponent<ParticleSystem>();
		Popup("Info_lvl", 15, new[] { "textlvl", "textxp", "textgem", "textInfolvl1" });
		GameObject amis = Popup("Menu_Amis", 18, new[] { "titreAmis", "titreAmis1", "TextDemande", "TextDemande1", "textamisress", "NewGoldPart" });
		Dessin("LoadingFriendsBarre", amis, 0, -1, "loadvert-1");
		GameObject score = Popup("Menu_VillageName_Score", 21, new[] { "text_placementvillage", "NameVillagois", "NameVillagois2" });
		// The type command targets the InputField on NomVillage, and TextInput is given the UI
		// text below it as output.
		GameObject nom = O("NomVillage", score, 0, -1);
		nom.AddComponent<InputField>();
		nom.AddComponent<TextInput>().output = TexteUI("TextNomVillage", score, 0, -1.3f);
		Popup("Info_Cadeau", 24, new[] { "textcadeau" });
		Popup("Info_gainWeb", 27, new[] { "TextGainWebChiffre", "textgainweb" });
		// The shop popup is enlarged to a 4 by 4 collider for its nineteen labels.
		GameObject boutique = Popup("Menu_Achat", 30, new[] { "TextMagasin", "TextMagasin1", "Magasin_Angel_text1", "Magasin_Angel_text2",
			"Magasin_Angel_text3", "Magasin_Angel_text4", "Magasin_Angel_textCado1", "Magasin_Angel_textCado2", "Magasin_Angel_textTech1",
			"Magasin_Angel_textTech2", "PUBTXT", "PUBTXT1", "PUBTXT2", "FreeEnergy", "FreeEnergy2", "freeEndurance", "freeEndurance2",
			"EnergieText", "EnergieText2" }, 4, 4);
		Bouton("AchatEndurance", boutique, 1, -1).AddComponent<Animator>();
		// VideoEnduranceBouton sits at local x 15, well to the side of the shop panel.
		Bouton("VideoEnduranceBouton", boutique, 15, 0).AddComponent<UnityAdsRewardedButton>();

		GameObject labo = Popup("Menu_Recherche2017", 33, new string[0], 4, 4);
		// The click command needs a Button component, so one is added with Clic_Achat_Recherche as
		// its listener.
		Menu_Recherche_Bt achat = Bouton("BoutonAchatRecherche", labo, 1.5f, -1.5f).AddComponent<Menu_Recherche_Bt>();
		TexteUI("Text", achat.gameObject);
		Button acheter = achat.gameObject.AddComponent<Button>();
		acheter.onClick.AddListener(achat.Clic_Achat_Recherche);
		achat.AnimationRingpreset = Effet("Anneau").transform;
		achat.DescriptionTitre = TexteUI("DescriptionTitre", labo, 1.5f, 1).gameObject;
		achat.DescriptionBonus = TexteUI("DescriptionBonus", labo, 1.5f, 0.7f).gameObject;
		achat.Description = TexteUI("Description", labo, 1.5f, 0.4f).gameObject;
		achat.PrixText = TexteUI("PrixText", labo, 1.5f, -1).gameObject;
		TexteUI("TextPTSRecherche", labo, 1.5f, 1.5f);
		TexteUI("RechercheTitre", labo, 0, 1.8f);
		O("fondIconDescription", labo, 1.5f, 0).AddComponent<Image>();
		string[] boutons = { "ButtonEndurance", "ButtonForce", "ButtonSpeed", "ButtonCreateRess", "ButtonLifeDead", "ButtonHealth",
			"ButtonTimeSpell", "ButtonFouet", "ButtonBankaiUp", "ButtonMoreRessouces", "ButtonXp" };
		for (int i = 0; i < boutons.Length; i++) {
			// Research buttons are laid out in rows of three, 0.6 apart: i 4 falls in column 1,
			// row 1, at local (-0.9, 0.6). Each image uses art named after its button.
			GameObject b = O(boutons[i], labo, -1.5f + (i % 3) * 0.6f, 1.2f - (i / 3) * 0.6f);
			TexteUI("Text", b);
			O("Image", b).AddComponent<Image>().sprite = Art(boutons[i]);
			// b is declared inside the loop, so each listener captures its own button.
			b.AddComponent<Button>().onClick.AddListener(() => achat.Update_champ_description(b));
		}

		GameObject techno = Popup("Info_technologie", 36, new string[0], 4, 4);
		GameObject solde = Label("SoldeTechno", techno, 0, 1.8f);
		// Five slots, TECHNO1 to TECHNO5, get ids id0 to id4 and share one balance label.
		for (int i = 1; i <= 5; i++) Techno(techno, i, "id" + (i - 1), solde);
		GameObject suivant = Bouton("bt_next", techno, 1.8f, -1.8f);
		GameObject precedent = Bouton("bt_previous", techno, -1.8f, -1.8f);
		// Both arrows get the same wiring and differ only in page, 1 for next and -1 for previous;
		// the TECHNO slots were built just above, so Find can see them.
		foreach (GameObject fleche in new[] { suivant, precedent }) {
			bt_next_techno page = fleche.AddComponent<bt_next_techno>();
			page.page = fleche == suivant ? 1 : -1;
			page.OBJ_BT_NEXT = suivant;
			page.OBJ_BT_PREVIOUS = precedent;
			page.TECHNO1 = GameObject.Find("TECHNO1");
			page.TECHNO2 = GameObject.Find("TECHNO2");
			page.TECHNO3 = GameObject.Find("TECHNO3");
			page.TECHNO4 = GameObject.Find("TECHNO4");
			page.TECHNO5 = GameObject.Find("TECHNO5");
		}

		GameObject progres = Label("Buildpourc_text", null, 0, -5);
		O("particules", progres).AddComponent<ParticleSystem>();
		O("NEIGES", null, 0, 5).AddComponent<ParticleEmitter>();

		// The town hall mirrors a Batiment with eight levels, but has only the tall 0.3 by 4
		// collider, uses art hotel and adds HotelVilleScript and an Animator.
		GameObject hotel = Dessin("hotel_de_ville", null, 0, Ligne, "hotel");
		Boite(hotel, 0.3f, 4f);
		hotel.AddComponent<Animator>();
		hotel.AddComponent<HotelVilleScript>();
		hotel.AddComponent<Zone_BatimentsScript>().nom_bat = "hotel_de_ville";
		Dessin("hotel_de_ville", hotel);
		for (int i = 1; i <= 8; i++) Dessin("lvl" + i, hotel, 0, 0.1f * i);

		// Spots run left to right along the shared line; the true flag hides poissons4, Arbre3,
		// pierres4 and prier4.
		Poisson("poissons1", "POIS1", -5);
		Poisson("poissons4", "POIS5", -5.6f, true);
		Arbre("Arbre3", "A4", 2.4f, true);
		Arbre("Arbre0", "A1", 3);
		Arbre("Arbre1", "A2", 3.6f);
		Pierre("pierres1", "P1", 4.4f);
		Pierre("pierres2", "P2", 5);
		Pierre("pierres4", "P4", 5.4f, true);
		Lieu("prier", "prier", 5.8f).AddComponent<JobPlace>();
		Lieu("prier4", "prier", 6.2f, true).AddComponent<JobPlace>();
		Lieu("portail", "portail", 6.6f).AddComponent<JobPlace>();
		// The rest collider is 8 wide and centred 3.6 to the right, at world x 11, so it spans x 7
		// to 15. New_Villageois finds repos by name as its default spawn point.
		GameObject repos = Dessin("repos", null, 7.4f, Ligne);
		Boite(repos, 8, 4, 3.6f, 0);
		repos.AddComponent<ZoneReposScript>();

		Batiment("maison1", "maison1", -3, 2.5f);
		Batiment("maison2", "maison2", -1.6f, 2.5f);
		Batiment("Réserve_nourritures", "Réserve_nourritures", -4.4f, 2.5f);
		Batiment("Réserve_bois", "Réserve_bois", 2, 2.5f);
		Batiment("Réserve_pierres", "Réserve_pierres", 3.4f, 2.5f);
		Batiment("Temple", "Temple", 5.8f, 2.5f);
		Batiment("Recherche", "Recherche", 7.2f, 2.5f);
		Batiment("Portail", "Portail", 8.6f, 2.5f);
		Batiment("FriendsHouse", "FriendsHouse", -6, 3);
		Batiment("Champble", "Champble", -7.6f, 3);
		// These four have niveaux 0, so they are tagged visible with no child sprites, and their
		// nom_bat differs from the object name.
		Batiment("Coffre_Anim", "Cadeau", -20, 4, 0);
		Batiment("Classement", "Menu_VillageName_Score", 0.6f, 4.2f, 0);
		Batiment("Feu", "rienfeu", -9.2f, 3, 0);
		Batiment("Ruines", "rien", 10.4f, 3, 0).GetComponent<Zone_BatimentsScript>().message = "Maison des # amis";

		// Seven plague slots: the rain emitter starts off, Incendie and Givre are prefabs, Vent is
		// an empty child, and the last two are the monster and the DemonGirl button.
		GameObject fleaux = O("EVENT_FLEAUX", null, 0, 4);
		FleauxScript f = fleaux.AddComponent<FleauxScript>();
		f.FleauN1 = O("Pluie", fleaux);
		f.FleauN1.AddComponent<ParticleEmitter>().emit = false;
		f.FleauN2 = EngineHost.Prefab(null, p => { p.name = "Incendie"; p.AddComponent<ParticleSystem>(); });
		f.FleauN3 = Dessin("Froid", fleaux, 15, 0, "Froid");
		// Dessin left z at 0, so the local position is set again to put Froid at z 30.
		f.FleauN3.transform.localPosition = new Vector3(15, 0, 30);
		f.FleauN4 = EngineHost.Prefab(null, p => { p.name = "Givre"; p.AddComponent<ParticleSystem>(); });
		f.FleauN5 = O("Vent", fleaux);
		GameObject monstre = Dessin("Monstre", O("Monstres", null, 12, 9), 15, 0);
		// Under Monstres at (12, 9), local (15, 0, 30) puts the monster at world (27, 9, 30).
		monstre.transform.localPosition = new Vector3(15, 0, 30);
		Boite(monstre, 1.5f, 8);
		monstre.AddComponent<Animator>();
		monstre.AddComponent<Fleaux_monster_Hit>();
		f.FleauN6 = monstre;
		GameObject demon = Bouton("DemonGirl", null, -15.8f, 6.1f);
		// DemonGirl reuses the quest buttons' angel panel, with whois set to Demon.
		Ange(demon, ange).whois = "Demon";
		demon.AddComponent<ColorBouton>();
		f.FleauN7 = demon;

		PNJ("npc_bureaucrat", "male1", -2, 6);
		PNJ("npc_paysanne", "femme1", 3, 6.5f);
		PNJ("Mouton", "male1", -7, 6);

		// Only the target fields listed here are assigned, using metiers indices for menu buttons
		// and Find for buildings.
		flecheScript guide = Dessin("fleche", null).AddComponent<flecheScript>();
		// Following the metiers order, target1 is bouton_pierres, target3 bouton_wood and target5
		// bouton_nourritures.
		guide.target1 = metiers[1].transform;
		guide.target3 = metiers[0].transform;
		guide.target5 = metiers[2].transform;
		guide.target6 = GameObject.Find("maison1").transform;
		guide.target7 = bebe.transform;
		guide.target8 = GameObject.Find("NewHabitant").transform;
		guide.target11 = metiers[6].transform;
		guide.target12 = metiers[7].transform;
		guide.target13 = metiers[8].transform;
		guide.target14 = GameObject.Find("Temple").transform;
		guide.target15 = metiers[3].transform;
		guide.target16 = GameObject.Find("Arbre0").transform;
		guide.target17 = GameObject.Find("Réserve_pierres").transform;
		guide.target18 = GameObject.Find("maison2").transform;
		guide.target19 = GameObject.Find("Réserve_bois").transform;
		guide.target20 = GameObject.Find("Réserve_nourritures").transform;
		guide.target24 = hotel.transform;
		guide.target36 = metiers[9].transform;
		// fin points at the quest button.
		guide.fin = quete.transform;
	}
}
