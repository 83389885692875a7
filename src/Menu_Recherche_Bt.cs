/*
 * Runs a research screen. Selecting a research button fills a description panel and decides
 * whether the purchase button is enabled. The purchase button spends tech points to raise that
 * research's saved level and applies its gameplay effect. Each research is a six-string record,
 * and its level is saved in PlayerPrefs under the record's id key. Update_champ_description must
 * run before Clic_Achat_Recherche, because it sets RechercheIDSelect and CurrentObj, which the
 * purchase reads; a successful purchase calls it again so the panel and button show the new level.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu_Recherche_Bt : MonoBehaviour
{

    /// <summary>
    /// Prefab instantiated at the selected button's position on every selection; the instances are
    /// not destroyed in this class.
    /// </summary>
    public Transform AnimationRingpreset;
    private Transform shotTransform;
    public GameObject DescriptionTitre;
    public GameObject DescriptionBonus;
    public GameObject Description;
    public GameObject PrixText;

    private int PrixRecherche;
    /// <summary>
    /// Holds the next level (saved level + 1) after Update_champ_description, but the saved level
    /// itself inside Clic_Achat_Recherche until the refresh call there overwrites it.
    /// </summary>
    private int niveau_actuel;
    /// <summary>
    /// Button last passed to Update_champ_description; the purchase uses it for the firework
    /// position and to refresh the panel.
    /// </summary>
    private GameObject CurrentObj;

    /// <summary>
    /// Scene object targeted by the id3 unlock, and the point near it where the unlock effects
    /// spawn; the camera is then centred on hand.
    /// </summary>
    private GameObject hand;
    private Vector3 PositionBuild;

    /// <summary>
    /// Record layout shared by all RechercheID arrays: [0] PlayerPrefs key of the saved level, [1]
    /// TextManager key of the title, [2] literal bonus text, [3] TextManager key of the
    /// description, [4] minimum global Recherche level, [5] maximum level. Both numeric fields go
    /// through int.Parse. Choosing a button replaces this reference with one of the arrays below.
    /// </summary>
    private string[] RechercheIDSelect = new string[6] { "idX", "?", "--", "DescriptionRechercheVide", "0", "4" };

    //infos bouton1 recherche endurance
    private string[] RechercheID0 = new string[6] { "id0", "Energy", "+25", "RechercheEndurance", "0", "4" };
    private string[] RechercheID1 = new string[6] { "id1", "Strength", "+5", "RechercheForce", "0", "4" };
    private string[] RechercheID2 = new string[6] { "id2", "SpeedUp", "+2", "RechercheSpeed", "0", "4" };
    private string[] RechercheID3 = new string[6] { "id3", "CreateRess", "+1", "RechercheCreateRess", "0", "4" };
    private string[] RechercheID4 = new string[6] { "id4", "DieYear", "+10", "RechercheDieYear", "0", "6" };
    private string[] RechercheID5 = new string[6] { "id5", "Health", "+20", "RechercheHealth", "0", "6" };
    private string[] RechercheID6 = new string[6] { "id6", "TimeSpell", "+20s", "RechercheTimeSpell", "0", "4" };
    private string[] RechercheID7 = new string[6] { "id7", "SpellFouet", "+10", "RechercheSpellFouet", "0", "6" };
    /// <summary>
    /// id8 and id10 are the only records that need Recherche level 1 before any level can be
    /// bought; every other record needs 0.
    /// </summary>
    private string[] RechercheID8 = new string[6] { "id8", "SpellBankai", "+", "RechercheSpellBankai", "1", "4" };
    private string[] RechercheID9 = new string[6] { "id9", "SpellReloadRess", "+", "RechercheSpellReloadRess", "0", "4" };
    private string[] RechercheID10 = new string[6] { "id10", "SpellXp", "+", "RechercheSpellXp", "1", "7" };

    void Start()
    {
    }

    /// <summary>
    /// Resets the panel to its neutral state and refreshes every button's level label; it leaves
    /// the purchase button disabled, so only Update_champ_description can enable it again.
    /// </summary>
    public void actualisation_des_champs()
    {

        GetComponent<Button>().interactable = false;

        // reinit du champ de selection niveau recherche
        GameObject.Find("TextPTSRecherche").GetComponent<Text>().text = "X" + Nombre_lvlxp.Pts_techno;
        DescriptionTitre.GetComponent<Text>().text = "?";
        DescriptionBonus.GetComponent<Text>().text = " ";
        GameObject.Find("RechercheTitre").GetComponent<Text>().text = TextManager.GetText("Research");
        Description.GetComponent<Text>().text = TextManager.GetText("DescriptionRechercheVide");
        GameObject.Find("fondIconDescription").GetComponent<Image>().sprite = null;

        transform.Find("Text").transform.GetComponent<Text>().text = TextManager.GetText("Research");
        // The purchase label is faded to 30% opacity to match the disabled button;
        // Update_champ_description restores full opacity when it enables the button.
        Text ButtonText = transform.Find("Text").transform.GetComponent<Text>();
        Color buttonColor = ButtonText.color;
        buttonColor.a = 0.3f;
        ButtonText.color = buttonColor;

        PrixText.GetComponent<Text>().color = Color.white;
        Description.GetComponent<Text>().color = Color.white;

        // actualisation des textes des boutons selon la bdd
        GameObject.Find("ButtonEndurance").transform.Find("Text").transform.GetComponent<Text>().text = PlayerPrefs.GetInt("id0") + "/" + RechercheID0[5];
        // Each label reads current/max, e.g. a saved id1 level of 2 shows "2/4";
        // PlayerPrefs.GetInt returns 0 for a key never saved, so an unbought research shows "0/4".
        GameObject.Find("ButtonForce").transform.Find("Text").transform.GetComponent<Text>().text = PlayerPrefs.GetInt("id1") + "/" + RechercheID1[5];
        GameObject.Find("ButtonSpeed").transform.Find("Text").transform.GetComponent<Text>().text = PlayerPrefs.GetInt("id2") + "/" + RechercheID2[5];
        GameObject.Find("ButtonCreateRess").transform.Find("Text").transform.GetComponent<Text>().text = PlayerPrefs.GetInt("id3") + "/" + RechercheID3[5];
        GameObject.Find("ButtonLifeDead").transform.Find("Text").transform.GetComponent<Text>().text = PlayerPrefs.GetInt("id4") + "/" + RechercheID4[5];
        GameObject.Find("ButtonHealth").transform.Find("Text").transform.GetComponent<Text>().text = PlayerPrefs.GetInt("id5") + "/" + RechercheID5[5];
        GameObject.Find("ButtonTimeSpell").transform.Find("Text").transform.GetComponent<Text>().text = PlayerPrefs.GetInt("id6") + "/" + RechercheID6[5];
        GameObject.Find("ButtonFouet").transform.Find("Text").transform.GetComponent<Text>().text = PlayerPrefs.GetInt("id7") + "/" + RechercheID7[5];
        GameObject.Find("ButtonBankaiUp").transform.Find("Text").transform.GetComponent<Text>().text = PlayerPrefs.GetInt("id8") + "/" + RechercheID8[5];
        GameObject.Find("ButtonMoreRessouces").transform.Find("Text").transform.GetComponent<Text>().text = PlayerPrefs.GetInt("id9") + "/" + RechercheID9[5];
        GameObject.Find("ButtonXp").transform.Find("Text").transform.GetComponent<Text>().text = PlayerPrefs.GetInt("id10") + "/" + RechercheID10[5];
    }

    // affichage de la description de la rechercheconcernée sur la droite
    public void Update_champ_description(GameObject Obj)
    {
        // Kept so Clic_Achat_Recherche can act on this button later.
        CurrentObj = Obj;

        // Global research level; it gates both the next level of this research and the record's
        // minimum requirement.
        int PlayerRechercheNiv = PlayerPrefs.GetInt("Recherche");
        actualisation_des_champs();

        shotTransform = Instantiate(AnimationRingpreset, Obj.transform.position, Quaternion.identity) as Transform;
        SoundEffectsHelper.Instance.MakeClicSound();

        Description.GetComponent<Text>().text = TextManager.GetText("DescriptionRechercheVide");

        // Selection matches the GameObject name; a name that matches none of these leaves
        // RechercheIDSelect at its previous record.
        if (Obj.name == "ButtonEndurance")
        {
            RechercheIDSelect = RechercheID0;
        }

        if (Obj.name == "ButtonForce")
        {
            RechercheIDSelect = RechercheID1;
        }

        if (Obj.name == "ButtonSpeed")
        {
            RechercheIDSelect = RechercheID2;
        }

        if (Obj.name == "ButtonCreateRess")
        {
            RechercheIDSelect = RechercheID3;
        }
        if (Obj.name == "ButtonLifeDead")
        {
            RechercheIDSelect = RechercheID4;
        }

        if (Obj.name == "ButtonHealth")
        {
            RechercheIDSelect = RechercheID5;
        }

        if (Obj.name == "ButtonTimeSpell")
        {
            RechercheIDSelect = RechercheID6;
        }

        if (Obj.name == "ButtonFouet")
        {
            RechercheIDSelect = RechercheID7;
        }

        if (Obj.name == "ButtonBankaiUp")
        {
            RechercheIDSelect = RechercheID8;
        }

        if (Obj.name == "ButtonMoreRessouces")
        {
            RechercheIDSelect = RechercheID9;
        }

        if (Obj.name == "ButtonXp")
        {
            RechercheIDSelect = RechercheID10;
        }

        // actualisation de l'image descriptive
        GameObject.Find("fondIconDescription").GetComponent<Image>().sprite = GameObject.Find(Obj.name).transform.Find("Image").transform.GetComponent<Image>().sprite;

        // recupérer et augmenter de 1 le niveau en cours de recherche
        niveau_actuel = PlayerPrefs.GetInt(RechercheIDSelect[0]); // recupere le niveau recherche id en cours
        // The next level is also its price in tech points: a saved level of 2 gives niveau_actuel
        // 3 and a price label of X3.
        niveau_actuel++; // augmente de 1 le niveau en cours

        PrixText.GetComponent<Text>().text = "X" + niveau_actuel;
        DescriptionTitre.GetComponent<Text>().text = TextManager.GetText(RechercheIDSelect[1]);
        DescriptionBonus.GetComponent<Text>().text = RechercheIDSelect[2];
        Description.GetComponent<Text>().text = TextManager.GetText(RechercheIDSelect[3]);

        // verif niveau maxi atteint
        if ((niveau_actuel - 1) >= int.Parse(RechercheIDSelect[5]))
        {
            // Saved level already at the record's max: id4 saved at 6 with max 6 gives
            // niveau_actuel 7, and 6 >= 6. The checks below can still overwrite this text.
            PrixText.GetComponent<Text>().text = "MAX";
        }

        // verif le niveau de la technologie est assez haut pour accés menu recherche
        if (PlayerRechercheNiv < (niveau_actuel - 1))
        {
            // The Recherche level must be at least the saved level: id0 saved at 3 with Recherche
            // 2 blocks the next level.
            PrixText.GetComponent<Text>().text = TextManager.GetText("NeedUpTheRecherche");
            PrixText.GetComponent<Text>().color = Color.red;
        }

        // verif du niveau de recherche minimum requis pour cette recherche
        int niveau_requis = int.Parse(RechercheIDSelect[4]);
        if (PlayerRechercheNiv < niveau_requis)
        {
            PrixText.GetComponent<Text>().text = TextManager.GetText("NeedUpTheRecherche");
            PrixText.GetComponent<Text>().color = Color.red;
        }

        // Enabled only when the price is affordable and no gate above fired; the MAX text and the
        // red colour are the signals those gates leave. Example: saved 2, Recherche 3, Pts_techno
        // 5 gives price 3, below max 4, no red, and 3 <= 5, so the button is enabled.
        if (niveau_actuel <= Nombre_lvlxp.Pts_techno && PrixText.GetComponent<Text>().text != "MAX" && PrixText.GetComponent<Text>().color != Color.red)
        {
            GetComponent<Button>().interactable = true;
            Text ButtonText = transform.Find("Text").transform.GetComponent<Text>();
            Color buttonColor = ButtonText.color;
            buttonColor.a = 1f;
            ButtonText.color = buttonColor;
            PrixText.GetComponent<Text>().color = Color.white;
        }
    }

    // clic sur le bouton d'achat de la recherche
    public void Clic_Achat_Recherche()
    {
        // The quest advances at step 41 or 26 on any purchase click, before and regardless of
        // whether the purchase succeeds.
        if (Quest_bt_script.Quest_current == 41)
        {
            Quest_bt_script.NextQuest();
        }

        if (Quest_bt_script.Quest_current == 26)
        {
            Quest_bt_script.NextQuest();
        }


        // y a les infos sur l'id de selection
        string Name_id_recherche = RechercheIDSelect[0];



        // on verif le prix de l'achat
        bool Validation_Achat = false;
        // The saved level is read again, because after a selection niveau_actuel holds the next
        // level rather than the saved one.
        niveau_actuel = PlayerPrefs.GetInt(Name_id_recherche); // recupere le niveau recherche id en cours
        // Same price as shown in the panel. The check below covers only points and the max level;
        // the Recherche-level gates act only through the button state set by
        // Update_champ_description.
        int prix = niveau_actuel + 1;

        // on verif le prix de l'achat si ok
        if (Nombre_lvlxp.Pts_techno >= prix && (niveau_actuel < (int.Parse(RechercheIDSelect[5]))))
        {
            //animi
            SpecialEffectsHelper.Instance.FireworkF(CurrentObj.transform.position);

            // enleve le prix
            Nombre_lvlxp.SubPointTechno(prix);

            // animation valide dans le menu
            SpecialEffectsHelper.Instance.Star(transform.position);

            // sauvegarde le niveau +1 de la recherche
            PlayerPrefs.SetInt(Name_id_recherche, niveau_actuel + 1);

            Validation_Achat = true;

            // actualisation des champs et du menu au cas ou.

            SoundEffectsHelper.Instance.MakeBuildingSoundfini();

            // The refresh reads the saved level again, so from here niveau_actuel is new level +
            // 1; the id3 branch below relies on that.
            Update_champ_description(CurrentObj);
        }
        else
        {
            // animation pas asse d'XP
            SpecialEffectsHelper.Instance.Sad(transform.position);
        }

        // on recupere le nouveau niveau de l'id
        int idNiveauRecherche = PlayerPrefs.GetInt(Name_id_recherche);
        // On success this logs the refreshed niveau_actuel; on failure it logs the unchanged saved
        // level.
        Debug.Log(niveau_actuel + " id_Recherche " + Name_id_recherche + " validation_achat" + Validation_Achat);

        // Effects apply only on a successful purchase, one branch per record id; idNiveauRecherche
        // is the newly saved level. id1, id2 and id10 purchases only save the level and refresh
        // the panel.
        if (Name_id_recherche == "id0" && Validation_Achat == true)
        {
            Nombre_endurances.CheckMaxEndurance();
            Nombre_endurances.AddPoint(1);            
        }

        else if (Name_id_recherche == "id3" && Validation_Achat == true)
        {
            // Here niveau_actuel - 1 equals the newly saved level: buying from 0 saves 1, the
            // refresh sets niveau_actuel to 2, and this branch runs. With max 4 and a saved level
            // from 0 to 3, the new level is 1 to 4, so one of the four branches sets hand.
            if ((niveau_actuel - 1) == 1)
            {
                hand = GameObject.Find("Arbre3");
                PositionBuild = new Vector3(hand.transform.position.x - 0.5F, hand.transform.position.y, hand.transform.position.z - 0.5F);
                ArbreScript newArbrescript = hand.gameObject.GetComponent<ArbreScript>();
                newArbrescript.NewRESSOURCE();
            }

            if ((niveau_actuel - 1) == 2)
            {
                hand = GameObject.Find("pierres4");
                PositionBuild = new Vector3(hand.transform.position.x, hand.transform.position.y + 0.2F, hand.transform.position.z - 0.5F);
                PierreScript newMinerescript = hand.gameObject.GetComponent<PierreScript>();
                newMinerescript.NewRESSOURCE();
            }

            if ((niveau_actuel - 1) == 3)
            {
                hand = GameObject.Find("poissons4");
                PositionBuild = new Vector3(hand.transform.position.x, hand.transform.position.y + 0.1F, hand.transform.position.z - 0.5F);
                PoissonScript newMinerescript = hand.gameObject.GetComponent<PoissonScript>();
                newMinerescript.NewRESSOURCE();
            }

            if ((niveau_actuel - 1) == 4)
            {
                hand = GameObject.Find("prier4");
                PositionBuild = new Vector3(hand.transform.position.x, hand.transform.position.y + 0.1F, hand.transform.position.z - 0.5F);
                // Level 4 enables the object's 2D collider instead of calling NewRESSOURCE.
                GameObject.Find("prier4").GetComponent<BoxCollider2D>().enabled = true;
            }

            // After the unlock, camera movement is released and the research menu is moved to y =
            // -10. Effects spawn at PositionBuild, and the camera is centred on hand while keeping
            // its own z.
            MoveCam.lockmove = false;
            GameObject Menu = GameObject.Find("Menu_Recherche2017");
            Menu.gameObject.transform.position = new Vector3(Menu.gameObject.transform.position.x, -10, Menu.gameObject.transform.position.z);
            SpecialEffectsHelper.Instance.Spawn_hab_Fon(PositionBuild);
            SpecialEffectsHelper.Instance.F_LightEffect(PositionBuild, null);
            GameObject MainCameraObject = GameObject.Find("Camera");
            MainCameraObject.transform.position = new Vector3(hand.transform.position.x, hand.transform.position.y, MainCameraObject.transform.position.z);
        }

        else if (Name_id_recherche == "id4" && Validation_Achat == true)
        {
            // Each stat is recomputed from the saved level, not incremented, so repeated purchases
            // don't compound: id4 at level 2 gives 60 + 20 = 80.
            Nombre_Habitants.EsperanceVie = 60 + (idNiveauRecherche * 10);
        }


        else if (Name_id_recherche == "id5" && Validation_Achat == true)
        {
            // Level 3 gives 100 + 60 = 160.
            Nombre_Habitants.VieMax = 100 + (idNiveauRecherche * 20);
        }

        else if (Name_id_recherche == "id6" && Validation_Achat == true)
        {
            // Level 1 gives 80 + 20 = 100.
            Nombre_Habitants.timer_Spell = 80 + (idNiveauRecherche * 20);
        }

        else if (Name_id_recherche == "id7" && Validation_Achat == true)
        {
            // Any id7 purchase sets this flag; level 2 gives FouetMaxCoup 15 + 20 = 35.
            FleauxScript.Fleaux_Demon = true;
            Nombre_Habitants.FouetMaxCoup = 15 + (idNiveauRecherche * 10);
        }

        else if (Name_id_recherche == "id8" && Validation_Achat == true)
        {
            // Level 1 gives 149; both price labels are rewritten so the displayed price matches
            // the new value.
            Nombre_Habitants.PrixBankaiSpell = 99 + (idNiveauRecherche * 50);

            GameObject.Find("MenuprixBankai1").GetComponent<TextMesh>().text = "" + Nombre_Habitants.PrixBankaiSpell;
            GameObject.Find("MenuprixBankai2").GetComponent<TextMesh>().text = "" + Nombre_Habitants.PrixBankaiSpell;
        }

        else if (Name_id_recherche == "id9" && Validation_Achat == true)
        {
            // Level 2 gives a price of 200 and a default amount of 900; only the price has a label
            // to update.
            Nombre_Habitants.Ressources_prix = 100 + (idNiveauRecherche * 50);

            Nombre_Habitants.Nb_Ressources_defaut = 500 + (idNiveauRecherche * 200);
            GameObject.Find("TextPrixResstaurationRess").GetComponent<TextMesh>().text = "x" + Nombre_Habitants.Ressources_prix;
        }
    }
}
