/*
 * Saves and restores a village game's state through PlayerPrefs, exchanges player data with a web
 * service, and handles timed rewards. Start runs once when the scene loads: it fills labels, reads
 * saved counters, contacts the server through the WaitForRequest coroutine, seeds a new game when
 * no quest or villagers exist, rebuilds villagers from their saved string arrays and applies
 * research bonuses. Energy regeneration depends on one saved timestamp, the "sysString" key, which
 * Check_gain_endurance and FixedUpdate both read and Check_gain_endurance resets. Villagers are
 * saved as eleven-field string arrays under numbered slot keys, written by SaveStringArray and
 * read back by GetStringArray.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Globalization;

public class SauvegardeScript : MonoBehaviour {

    public static int PrixRefreshCadeau = 2;

    /// <summary>
    /// Unity calls this when the app is paused or resumed. Pausing stores the current
    /// minute-of-hour, and resuming compares the clock against it.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus) {
            // Only the two-digit minute field is stored, so the resume check below treats any
            // change in that field as time having passed.
            PlayerPrefs.SetString("PauseTime", DateTime.UtcNow.ToString("mm"));   
        }
        // A resume may fall on a new day, so the daily gift is offered and the chest moved before
        // the rest of the resume handling.
        if (!pauseStatus) {
            RefreshCadeau();
        }
        if (!pauseStatus)
        {
            if (PlayerPrefs.GetString("PauseTime") != DateTime.UtcNow.ToString("mm")) {
                // Random.Range with integers excludes the upper bound, so it yields 1 to 9, and
                // values 1, 2 or 3 give a three-in-nine chance of reloading the scene. The reload
                // is skipped while Menu_Achat sits at y -9 or above.
                if ( UnityEngine.Random.Range(1,10)<4) { 
                    if (GameObject.Find("Menu_Achat").transform.position.y < -9f)
                    {
                        Application.LoadLevel(Application.loadedLevelName);
                    }
                }
                // When energy is above zero, the sleep particle effect is switched off.
                if (Nombre_endurances.quantity > 0)
                {
                    GameObject Sleep = GameObject.Find("Sleep_effect");
                    Sleep.particleEmitter.emit = false;
                }
            }
        }
    }

    /// <summary>
    /// Coroutine that waits for a request to the user service and applies the reply. With iduser 0
    /// the reply is a bare integer that becomes the new user id. Otherwise the reply is split on
    /// '&amp;' into friend count, ranking and gift list, in that order.
    /// </summary>
    public static IEnumerator WaitForRequest(WWW www,int iduser,int LEVEL=0, int XP_PERSO=0)
    {
        yield return www;
        
        if (www.error == null)
        {
            if (iduser == 0)
            {
                // int.Parse throws a FormatException if the reply is not a plain integer, which
                // ends the coroutine before the id is saved.
                USER_ID = int.Parse(www.text);
                PlayerPrefs.SetInt("ID_USER", USER_ID);
            }else{
                string[] VARONLINE_TAB = www.text.Split('&');

                // Gift entries are separated by ';', and each entry splits on '=' into kind,
                // amount and label. For example, "goldgift=15=Welcome" adds 15 coins, shows "x15"
                // with the label "Welcome" and moves the Info_gainWeb panel into view. Other kinds
                // are ignored.
                string cadeauSQL = VARONLINE_TAB[2];
                string[] cadeauLIST = cadeauSQL.Split(';');
                foreach (string LIST_cadeauCheck in cadeauLIST)
                {
                    string[] List_action_gain = LIST_cadeauCheck.Split('=');
                    
                    if (List_action_gain[0] == "goldgift")
                    {
                        int Goldgain = int.Parse(List_action_gain[1]);
                        Nombre_gold.AddCoins(Goldgain);
                        GameObject.Find("TextGainWebChiffre").GetComponent<TextMesh>().text = "x" + Goldgain;
                        GameObject.Find("textgainweb").GetComponent<TextMesh>().text = List_action_gain[2];
                        GameObject Menu = GameObject.Find("Info_gainWeb");
                        Menu.gameObject.transform.position = new Vector3(1.8f, -0.18f, Menu.gameObject.transform.position.z);
                    }
                }

                USER_CLASSEMENT = int.Parse (VARONLINE_TAB[1]);
                // A ranking of zero leaves the previously saved ranking in place.
                if (USER_CLASSEMENT != 0)
                {
                    PlayerPrefs.SetInt("USER_CLASSEMENT", USER_CLASSEMENT);
                }
                int USER_FRIENDS_OLD = PlayerPrefs.GetInt("USER_NB_FRIENDS_PARTENAIRE");

                int  USER_FRIENDS_NOW = int.Parse(VARONLINE_TAB[0]);
                // Rewards are paid only when the friend count has grown since the last stored
                // value.
                if (USER_FRIENDS_OLD < USER_FRIENDS_NOW)
                {
                    WarningBulle.actualisation_info(TextManager.GetText("NeedFriends"), Color.green);
                    
                    
                    
                    // Each tier fires when the count crosses its threshold between the old and new
                    // values, so several tiers can fire at once and none repeats. With old 2 and
                    // new 6, tiers 3 and 5 fire while 1 and 7 do not.
                    if (1 > USER_FRIENDS_OLD && 1 <= USER_FRIENDS_NOW)
                    {
                        AndroidToast.ShowToastNotification(TextManager.GetText("Giftpartenaire1"), 1);
                        Nombre_endurances.AddPoint(25);
                    }
                    if (3 > USER_FRIENDS_OLD && 3 <= USER_FRIENDS_NOW) {
                        AndroidToast.ShowToastNotification(TextManager.GetText("Giftpartenaire3"), 1);
                        Nombre_crystal.VillageoisRare(9); 
                    }
                    if (5 > USER_FRIENDS_OLD && 5 <= USER_FRIENDS_NOW)
                    {
                        AndroidToast.ShowToastNotification(TextManager.GetText("Giftpartenaire5"), 1);
                        GameObject.Find("CardEffectNew").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("LilyAv");
                        Nombre_Habitants.New_Villageois("Lily", "Lily", 140, 2.8f, 17, 150);
                    }
                    if (7 > USER_FRIENDS_OLD && 7 <= USER_FRIENDS_NOW)
                    {
                        AndroidToast.ShowToastNotification(TextManager.GetText("Giftpartenaire7"), 1);

                    }
                    // Tiers 10, 20 and 50 grant 30, 10 and 20 coins and append that amount to the
                    // message.
                    if (10 > USER_FRIENDS_OLD && 10 <= USER_FRIENDS_NOW) { AndroidToast.ShowToastNotification(TextManager.GetText("Giftpartenaire10") + "30", 1); Nombre_gold.AddCoins(30); }
                    if (20 > USER_FRIENDS_OLD && 20 <= USER_FRIENDS_NOW) {  AndroidToast.ShowToastNotification(TextManager.GetText("Giftpartenaire10") + "10", 1); Nombre_gold.AddCoins(10); }
                    if (50 > USER_FRIENDS_OLD && 50 <= USER_FRIENDS_NOW) {  AndroidToast.ShowToastNotification(TextManager.GetText("Giftpartenaire10") + "20",1); Nombre_gold.AddCoins(20); }
                    // Storing the new count in both PlayerPrefs and the static field is what keeps
                    // these tiers from firing again on the next reply.
                    PlayerPrefs.SetInt("USER_NB_FRIENDS_PARTENAIRE", USER_FRIENDS_NOW);
                    USER_NB_FRIENDS_PARTENAIRE = USER_FRIENDS_NOW;
                }
                
            }
        }else{
            // On a network error nothing is changed and the error is only logged.
            Debug.Log("WWW Error: "+ www.error);
        }
    }

	/// <summary>
	/// Offers the daily gift when the saved "CadeauDay" differs from today's day of the month.
	/// </summary>
	public void RefreshCadeau(bool showNina=false)
    {
        if (PlayerPrefs.GetInt("CadeauDay") != System.DateTime.Now.Day)
        {
            // The gift panel, with the camera moved over it, appears only when energy is under 60
            // or the caller forces it with showNina.
            if (Nombre_endurances.quantity < 60 || showNina)
            {
                GameObject cameraObject = GameObject.Find("Camera");
                cameraObject.transform.position = new Vector3(1.6f, 0, cameraObject.transform.position.z);

                GameObject Menu = GameObject.Find("Info_Cadeau");
                Menu.gameObject.transform.position = new Vector3(1.8f, -0.18f, Menu.gameObject.transform.position.z);

                // A '#' in translated strings marks a line break.
                GameObject.Find("textcadeau").GetComponent<TextMesh>().text = TextManager.GetText("GiftNina").Replace('#', '\n');
            }
            // Independently of the panel, the map chest moves to one of nine fixed spots each time
            // a new day is detected. Range(1, 10) returns 1 to 9, one value per spot.
            int cadeauposition = UnityEngine.Random.Range(1, 10);
            Vector3 positioncadeau = Vector3.zero;
            if ( cadeauposition == 1 ) { positioncadeau = new Vector3(-0.35f, -1.65f, 0); }
            else if ( cadeauposition == 2 ) { positioncadeau = new Vector3(-8.6f, 0.9f, 0f); }
            else if ( cadeauposition == 3 ) { positioncadeau = new Vector3(-9.4f, 5.7f, 0f); }
            else if ( cadeauposition == 4 ) { positioncadeau = new Vector3(-3.7f, 4.5f, -1.8f); }
            else if ( cadeauposition == 5 ) { positioncadeau = new Vector3(-8.11f, 8f, 0f); }
            else if ( cadeauposition == 6 ) { positioncadeau = new Vector3(1.4f, 5.32f, 0f); }
            else if ( cadeauposition == 7 ) { positioncadeau = new Vector3(7f, 8f, -1.8f); }
            else if ( cadeauposition == 8 ) { positioncadeau = new Vector3(7.35f, 2.55f, -1.8f); }
            else if ( cadeauposition == 9 ) { positioncadeau = new Vector3(8f, -2.6f, -1.8f); }
            else { positioncadeau = new Vector3(-0.35f, -1.65f, 0); }

            GameObject.Find("Coffre_Anim").transform.localPosition = positioncadeau;
        }
    }

    /// <summary>
    /// Static entry point that sends the player's level, xp and gold to the server. Static methods
    /// cannot start coroutines, so it finds the SauvegardeScript instance in the scene and starts
    /// WaitForRequest on it. One must exist, or FindObjectOfType returns null and the call throws.
    /// </summary>
    public static void LoadingUser_Info()
    {
        int iduser = PlayerPrefs.GetInt("ID_USER");
        
        int LEVEL = PlayerPrefs.GetInt("lvl");
        int XP_PERSO = PlayerPrefs.GetInt("xp");
        int GOLD = PlayerPrefs.GetInt("coins");
        // USER_NOM is refreshed from the save, but unlike the request in Start, the name is not
        // sent here.
        USER_NOM = PlayerPrefs.GetString("NOM_USER");
            string url = "http://www.celtic-game.example/Dorsania_celtic_user.php?iduser=" + iduser + "&LVL=" + LEVEL + "&XP=" + XP_PERSO + "&GOLD=" + GOLD;
            
            WWW www = new WWW(url);
        
            ((SauvegardeScript)FindObjectOfType(typeof(SauvegardeScript))).StartCoroutine(WaitForRequest(www, iduser, LEVEL));

    }

    /// <summary>
    /// extimer mirrors the saved "sysString" timestamp as the raw long produced by
    /// DateTime.ToBinary.
    /// </summary>
    public float timelastgame;
    public float extimer ;
    private string minutesS, secondsS;
    /// <summary>
    /// Holds the "minutes:seconds" countdown to the next energy point, rebuilt by FixedUpdate each
    /// second.
    /// </summary>
    public static string TimerEndurance;
    public static string Langue;
    /// <summary>
    /// The USER_* fields are static copies of saved player data, so other scripts can read them
    /// without a reference to this component.
    /// </summary>
    public static int USER_ID;
    public static int USER_NB_FRIENDS_PARTENAIRE;
    public static int USER_CLASSEMENT;
    public static int USER_XP;
    public static int USER_GOLD;
    public static int USER_QUEST;
    public static int USER_BAT;
    public static int USER_LVL;
    public static string USER_NOM;
    public static int Month;
    private DateTime currentDate;
    private DateTime oldDate;
    /// <summary>
    /// Minutes per energy point: 4, unless the save holds a nonzero "endurancesEvery".
    /// </summary>
    private float intervalbonus = 4f;
    /// <summary>
    /// lastsecond and SecondNow let FixedUpdate do its work once per wall-clock second.
    /// </summary>
    private int lastsecond;
    private int SecondNow;
    public static int timeZero;
    public static int FairyPUB;

    // Use this for initialization
  

    void Start()
    {
        // Labels are translated first, so the later writes to the id label and price labels are
        // not overwritten.
        translateText();
        Langue = Application.systemLanguage.ToString();
        DateTime CurrentTime = System.DateTime.Now;
        Month = CurrentTime.Month;
        // The NEIGES snow object is hidden from March to October, so it shows only from November
        // to February.
        if((Month < 11 && Month >2))
        {
            GameObject.Find("NEIGES").transform.localScale = Vector3.zero;
        }

        // On one specific device name, the saved user id is forced to 1 before it is read below.
        if (SystemInfo.deviceName.ToString() == "ELRETO-W10")
        {
            PlayerPrefs.SetInt("ID_USER",1);
        }

        USER_ID = PlayerPrefs.GetInt("ID_USER");       
        USER_NOM = PlayerPrefs.GetString("NOM_USER");
        USER_LVL = PlayerPrefs.GetInt("lvl");
        USER_XP = PlayerPrefs.GetInt("xp");
        USER_NB_FRIENDS_PARTENAIRE = PlayerPrefs.GetInt("USER_NB_FRIENDS_PARTENAIRE");
        USER_GOLD = PlayerPrefs.GetInt("coins");
        USER_QUEST = PlayerPrefs.GetInt("QuestID");
        USER_BAT = PlayerPrefs.GetInt("hotel_de_ville");
        
        // Below level 5 the research notice is hidden, and its plus icon too when there are no
        // research points.
        if (USER_LVL < 5)
        {
            GameObject.Find("NewRecherche").transform.localScale = Vector3.zero;
            if (Nombre_lvlxp.Pts_techno == 0)
            {
                GameObject.Find("RechercheIconPlus").transform.localScale = Vector3.zero;
            }
        }
        
        // An id of 0 means the player has no server id yet. That request sends only the id, and
        // WaitForRequest stores the id it receives. Known players also send level, xp, URL-escaped
        // name, gold, quest and town hall level.
        if (USER_ID == 0)
        {
            string url = "http://www.celtic-game.example/Dorsania_celtic_user.php?iduser="+USER_ID;
            WWW www = new WWW(url);
            StartCoroutine(WaitForRequest(www, USER_ID));
        }
        else
        {
            string url = "http://www.celtic-game.example/Dorsania_celtic_user.php?iduser=" + USER_ID + "&LVL=" + USER_LVL + "&XP=" + USER_XP + "&NOM="+WWW.EscapeURL(USER_NOM)+"&GOLD=" + USER_GOLD + "&QUEST=" + USER_QUEST + "&BAT=" + USER_BAT;
            WWW www = new WWW(url);

            StartCoroutine(WaitForRequest(www, USER_ID, USER_LVL));
        }

        GameObject.Find("Bt_Shop").GetComponent<Animator>().speed = 0f; 
        GameObject.Find("AchatEndurance").GetComponent<Animator>().speed = 0f; 

        Nombre_gold.AddCoins(0);

        GameObject.Find("TEXTIDPERSO").GetComponent<TextMesh>().text = "ID:" + USER_ID;
        // A saved name, when present, replaces the "ID:" label.
        if(USER_NOM != string.Empty)
        {
            GameObject.Find("TEXTIDPERSO").GetComponent<TextMesh>().text = string.Empty+USER_NOM;
        }
        // create NEW GAME
        if (PlayerPrefs.GetInt("QuestID") == 0 && Nombre_Habitants.quantity < 1)
        {
            // A new game is detected by quest 0 and no villagers. The three starting villagers go
            // into slots 1 to 3, with fields in the order GetStringArray reads them: name,
            // resource name, bag size, speed, age, life, x, y, location, move flag and slot id.
            SaveStringArray("1", new String[] { "Kristy", "femme4", "10", "1.5", "40", "100", "1", "-0.35", "repos", "0","1" });
            SaveStringArray("2", new String[] { "Jeanne", "Bonus1", "10", "1", "35", "100", "1.5", "-0.351", "repos", "0","2" });
            SaveStringArray("3", new String[] { "Herculy", "male1", "15", "0.9", "30", "100", "2.0", "-0.352", "repos", "0","3" });
            Nombre_bois.quantity = 81; Nombre_bois.AddPoint(0);
            Nombre_divins.quantity = 20; Nombre_divins.AddPoint();
            Nombre_nourritures.quantity = 90; Nombre_nourritures.AddPoint();
            Nombre_pierres.quantity = 80; Nombre_pierres.AddPoint();
            Nombre_endurances.AddPoint();
            Debug.Log("NEW GAME");
            //first Gain endu
            PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
            // The first energy timestamp is written now, so Check_gain_endurance starts counting
            // from the new game.
            extimer = System.Convert.ToInt64(PlayerPrefs.GetString("sysString"));
            WarningBulle.actualisation_info(TextManager.GetText("NewStory"), Color.white);

            //modification si on recommence le jeux et fini l'histoire
            if (PlayerPrefs.GetInt("RestartGame") > 0)
            {
                // A replayed game, after "RestartGame" is set, also gets a fourth villager in slot
                // 4.
                SaveStringArray("4", new String[] { "Elementary", "Elementary", "45", "3.0", "999", "500", "2.5", "-0.353", "repos", "0", "4" });
            }
            Nombre_gold.AddCoins(10);
        }

        // v1.3 total hab refresh bug correction
        Nombre_Habitants.quantity = 0;

        // The villager count is cleared just above, so loading rebuilds it from the saved slots.
        // Seeding happens earlier, so a fresh game loads the three starters like any other save.
        chargement_des_villageois();
        RefreshCadeau();
        // Resource counters are read back from PlayerPrefs after the villagers are created.
        Nombre_bois.quantity = PlayerPrefs.GetInt("bois");
        
        
        Nombre_divins.quantity = PlayerPrefs.GetInt("divins2");
        // More than 30 divine points makes every child of pouvoir_bt visible.
        if (Nombre_divins.quantity > 30) {
            foreach (Transform Child in GameObject.Find("pouvoir_bt").transform) { Child.gameObject.renderer.enabled = true; }
        }
     

        Nombre_nourritures.quantity = PlayerPrefs.GetInt("nourritures");
        Nombre_pierres.quantity = PlayerPrefs.GetInt("pierres");
        Nombre_endurances.quantity = PlayerPrefs.GetInt("endurances");
        Nombre_crystal.quantity = PlayerPrefs.GetInt("crystalress");
        Nombre_crystal.quantity_max = PlayerPrefs.GetInt("crystalressMax");
        Nombre_crystal.quantity_crystal = PlayerPrefs.GetInt("crystal");

        // Maximum energy is computed after the counters are loaded, so it reflects the saved
        // state.
        Nombre_endurances.quantity_max = Nombre_endurances.CheckMaxEndurance();

        //Recherche D
        int id1 = PlayerPrefs.GetInt("id1");
        // Each research level adds a fixed step to a base value. For example, id1 at level 2 gives
        // a bag of 10 + 2 * 5 = 20, and id2 at level 3 gives speed 1 + 3 * 0.2 = 1.6.
        Nombre_Habitants.SacMax = 10 + (id1 * 5);
        int id2 = PlayerPrefs.GetInt("id2");
        Nombre_Habitants.Vitesse = 1f + (id2 * 0.2f);
        int id4 = PlayerPrefs.GetInt("id4");
        Nombre_Habitants.EsperanceVie = 60 + (id4 * 10);
        int id5 = PlayerPrefs.GetInt("id5");
        Nombre_Habitants.VieMax = 100 + (id5 * 20);
        int id6 = PlayerPrefs.GetInt("id6");
        Nombre_Habitants.timer_Spell = 80 + (id6 * 20);
        int id7 = PlayerPrefs.GetInt("id7");
        // id7 enables the demon plague and raises the whip cap; level 1 gives 25 strikes.
        if (id7 > 0)
        {
            FleauxScript.Fleaux_Demon = true;
            Nombre_Habitants.FouetMaxCoup = 15 + (id7 * 10);
        }
        int id8 = PlayerPrefs.GetInt("id8");
        // id8 at level 1 sets the spell price to 149 and writes it to both price labels.
        if (id8 > 0)
        {
            Nombre_Habitants.PrixBankaiSpell = 99 + (id8 * 50);
            GameObject.Find("MenuprixBankai1").GetComponent<TextMesh>().text = string.Empty + Nombre_Habitants.PrixBankaiSpell;
            GameObject.Find("MenuprixBankai2").GetComponent<TextMesh>().text = string.Empty + Nombre_Habitants.PrixBankaiSpell;
        }
        int id9 = PlayerPrefs.GetInt("id9");
        // id9 at level 2 sets the restoration price to 200 and the default resource amount to 900.
        if (id9 > 0)
        {
            Nombre_Habitants.Ressources_prix = 100 + (id9 * 50);
            Nombre_Habitants.Nb_Ressources_defaut = 500 + (id9 * 200);
            GameObject.Find("TextPrixResstaurationRess").GetComponent<TextMesh>().text = "x"+Nombre_Habitants.Ressources_prix;
        }
        int quete_actuelle = PlayerPrefs.GetInt("QuestID");
        // Past quest 30 the force spell costs 40, which is 20 plus a bonus of 20. Otherwise it
        // costs 20 plus whatever BonusSpellForce already holds.
        if (quete_actuelle > 30) { Nombre_Habitants.BonusSpellForce = 20; }
        Nombre_Habitants.PrixSpellForce = 20+Nombre_Habitants.BonusSpellForce;
        GameObject.Find("forceprix1").GetComponent<TextMesh>().text = "-" + Nombre_Habitants.PrixSpellForce;
        GameObject.Find("forceprix0").GetComponent<TextMesh>().text = "-" + Nombre_Habitants.PrixSpellForce;
        //End Recherche D
        Check_gain_endurance();

    }

    /// <summary>
    /// Fills the static UI labels from TextManager. Each named object must exist in the scene,
    /// because GameObject.Find returns null otherwise and the GetComponent call throws. '#' becomes
    /// a line break on multi-line labels and a space on the single-line FreeEnergy labels.
    /// </summary>
    public static void translateText() {
        GameObject.Find("AddNewVillagois").GetComponent<TextMesh>().text = TextManager.GetText("Makebaby").Replace('#', '\n');
        GameObject.Find("Magasin_Angel_text1").GetComponent<TextMesh>().text = TextManager.GetText("buyhero1").Replace('#', '\n');
        GameObject.Find("Magasin_Angel_text2").GetComponent<TextMesh>().text = TextManager.GetText("buyhero1").Replace('#', '\n');
        GameObject.Find("Magasin_Angel_text3").GetComponent<TextMesh>().text = TextManager.GetText("buyhero2").Replace('#', '\n');
        GameObject.Find("Magasin_Angel_text4").GetComponent<TextMesh>().text = TextManager.GetText("buyhero2").Replace('#', '\n');
        GameObject.Find("Magasin_Angel_textCado1").GetComponent<TextMesh>().text = TextManager.GetText("NewGiftOnMap").Replace('#', '\n');
        GameObject.Find("Magasin_Angel_textCado2").GetComponent<TextMesh>().text = TextManager.GetText("NewGiftOnMap").Replace('#', '\n');

        GameObject.Find("TextPortail2").GetComponent<TextMesh>().text = TextManager.GetText("Portal").Replace('#', '\n');
        GameObject.Find("TextPortail").GetComponent<TextMesh>().text = TextManager.GetText("Portal").Replace('#', '\n');

        GameObject.Find("freeEndurance2").GetComponent<TextMesh>().text = TextManager.GetText("freeenergy").Replace('#', '\n');
        GameObject.Find("freeEndurance").GetComponent<TextMesh>().text = TextManager.GetText("freeenergy").Replace('#', '\n');
        GameObject.Find("TextMagasin").GetComponent<TextMesh>().text = "Shop";
        GameObject.Find("TextMagasin1").GetComponent<TextMesh>().text = "Shop";
        GameObject.Find("EnergieText").GetComponent<TextMesh>().text = TextManager.GetText("Energy");
        GameObject.Find("EnergieText2").GetComponent<TextMesh>().text = TextManager.GetText("Energy");
        GameObject.Find("AddNewVillagoisBTTEXT").GetComponent<TextMesh>().text = TextManager.GetText("Add");
        GameObject.Find("PUBTXT").GetComponent<TextMesh>().text = TextManager.GetText("ADS");
        GameObject.Find("PUBTXT1").GetComponent<TextMesh>().text = TextManager.GetText("ADS");
        GameObject.Find("PUBTXT2").GetComponent<TextMesh>().text = TextManager.GetText("ADS");

        GameObject.Find("FreeEnergy").GetComponent<TextMesh>().text = TextManager.GetText("freeenergy").Replace('#',' ');
        GameObject.Find("FreeEnergy2").GetComponent<TextMesh>().text = TextManager.GetText("freeenergy").Replace('#',' ');
        GameObject.Find("titreAmis").GetComponent<TextMesh>().text = TextManager.GetText("Friends"); 
        GameObject.Find("titreAmis1").GetComponent<TextMesh>().text = TextManager.GetText("Friends"); 
        GameObject.Find("TextDemande1").GetComponent<TextMesh>().text = TextManager.GetText("AskFriends"); 
        GameObject.Find("TextDemande").GetComponent<TextMesh>().text = TextManager.GetText("AskFriends");

        GameObject.Find("Magasin_Angel_textTech1").GetComponent<TextMesh>().text = TextManager.GetText("Research");
        GameObject.Find("Magasin_Angel_textTech2").GetComponent<TextMesh>().text = TextManager.GetText("Research");
    }

    /// <summary>
    /// Converts the time since the saved "sysString" timestamp into energy points. Whole minutes
    /// elapsed are divided by the interval, so 130 minutes at 4 minutes per point gives 32 points.
    /// The gain is capped at the maximum, then the timestamp resets to now, so the 2 leftover
    /// minutes in that example are not carried forward.
    /// </summary>
    public void Check_gain_endurance()
    {
        currentDate = System.DateTime.Now;
        if (PlayerPrefs.GetInt("endurancesEvery") != 0)
        {
            intervalbonus = PlayerPrefs.GetInt("endurancesEvery");
        }
        
        Debug.Log("DEBUG  MINUTE" + PlayerPrefs.GetString("sysString"));
        // With no timestamp yet, now is saved, so the elapsed time is zero and no energy is
        // granted.
        if (PlayerPrefs.GetString("sysString") == string.Empty)
        {
            Debug.Log("DEBUG RESET MINUTE" + PlayerPrefs.GetString("sysString"));
            PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
            extimer = System.Convert.ToInt64(PlayerPrefs.GetString("sysString"));
        }

        long temp = System.Convert.ToInt64(PlayerPrefs.GetString("sysString"));
        DateTime oldDate1 = DateTime.FromBinary(temp);

        TimeSpan difference = currentDate.Subtract(oldDate1);


        // Combining days, hours and minutes gives the same whole-minute count as truncating
        // TotalMinutes, and the seconds are dropped.
        int minute_passe = difference.Days * 1440 +
            difference.Hours * 60 +
            difference.Minutes;  
        // Integer division truncates, and Abs makes a timestamp that lies in the future still
        // yield a positive gain.
        int gainend = Mathf.Abs(minute_passe / (int)intervalbonus);
        if (difference.Seconds == 59)
        {
            gainend = gainend + 1;
        }
        
        Debug.Log("GAIN ENDURANCE : " + gainend);
        if (gainend > 0)
        {
            int nouveaugainr = gainend;
            Debug.Log(Nombre_endurances.quantity + ">+GAIN ENDURANCE" + nouveaugainr);
            Nombre_endurances.quantity_max = Nombre_endurances.CheckMaxEndurance();
            // For example, with energy 55 and maximum 60, a gain of 8 becomes 5.
            if ((nouveaugainr + Nombre_endurances.quantity) > Nombre_endurances.quantity_max)
            {
                nouveaugainr = Nombre_endurances.quantity_max - Nombre_endurances.quantity;
            }
            // The message appears only for gains of two or more.
            if (nouveaugainr > 1)
            {
                WarningBulle.actualisation_info(TextManager.GetText("Energy") + " : +" + nouveaugainr, Color.green);
            }
            Nombre_endurances.AddPoint(nouveaugainr);
            PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
            extimer = System.Convert.ToInt64(PlayerPrefs.GetString("sysString"));
        }
    }

    // save array function
    public static void SaveStringArray(string keyid, string[] value)
    {
        // Stores the array length under an "L:" key, and each element under the slot id followed
        // directly by the element index, with no separator. That is why CreateKeyId_sav skips 11,
        // 21 and so on up to 91: slot 1 element 10 and slot 11 element 0 would both use the key
        // ending in "110".
        PlayerPrefs.SetInt("VillageoisArray:String:L:" + keyid, value.Length);
        for (int i = 0; i < value.Length; i++)
        {
            PlayerPrefs.SetString("VillageoisArray:String:" + keyid + i.ToString(), value[i]);
        }
    }
    public static void supprimerSave(int keyid)
    {
        // Deleting only the length key frees the slot, because loading and id allocation test only
        // that key. The element keys are overwritten when the slot is reused.
        PlayerPrefs.DeleteKey("VillageoisArray:String:L:" + keyid);
    }

    public static void SaveGameObject_Hab(GameObject hab)
    {
        // Writes one villager's eleven fields to its slot; villagers with id_save -1 are not
        // saved. Floats use the invariant culture, so they are always written with '.', matching
        // the invariant parsing in GetStringArray on any device locale.
        ScriptVillageois habscripttemp = hab.GetComponent<ScriptVillageois>();
        if (habscripttemp.id_save == -1) { return; }
        string[] savhabtemp = new string[11];
        savhabtemp[0] = habscripttemp.nom;
        savhabtemp[1] = habscripttemp.GetComponentInChildren<perso3>().persoRessourcesName;
        savhabtemp[2] = string.Empty+habscripttemp.SacMax;
        savhabtemp[3] = string.Empty+habscripttemp.speed.ToString(CultureInfo.InvariantCulture);
        savhabtemp[4] = string.Empty+habscripttemp.age;
        savhabtemp[5] = string.Empty+habscripttemp.vie;
        savhabtemp[6] = string.Empty+habscripttemp.transform.position.x.ToString(CultureInfo.InvariantCulture);
        savhabtemp[7] = string.Empty+habscripttemp.transform.position.y.ToString(CultureInfo.InvariantCulture);
        savhabtemp[8] = string.Empty+habscripttemp.lieu_direction;
        savhabtemp[9] = string.Empty + habscripttemp.moveactif;
        savhabtemp[10] = string.Empty + habscripttemp.id_save;

        SaveStringArray(string.Empty + habscripttemp.id_save, savhabtemp);
    }

    public static int CreateKeyId_sav()
    {
        // Returns the lowest free slot from 1 to 99, skipping 11, 21 and so on up to 91. Setting i
        // to 100 ends the loop at the first match, and 0 is returned when every slot is taken.
        int id_Villagois = 0; //---> erreur si plus de 100 hab !!!
        
        for (int i = 1; i < 100; i++)
        {
            if (PlayerPrefs.HasKey("VillageoisArray:String:L:" + i) == false && 
                i != 11 && i != 21 && i != 31 && i != 41 && i != 51 && i != 61 && i != 71 && i != 81 && i != 91)
            {
                //le chiffre est correct, ca peut etre un nouveau chiffre
                id_Villagois = i;
                i = 100;
            }
        }
        return id_Villagois;
    }

    public static void chargement_des_villageois()
    {
        // Scans slots 0 to 99 and recreates each villager whose length key exists.
        for (int i = 0; i < 100; i++)
        {
            if (PlayerPrefs.HasKey("VillageoisArray:String:L:" + i))
            {
                GetStringArray(string.Empty+i);
            }
        }  
    }
    // retrieve array function
    public static void GetStringArray(string keyid)
    {
        // Reads the fields in the order SaveGameObject_Hab writes them and passes them to
        // Nombre_Habitants.New_Villageois. Field 10 is not read; the slot id comes from keyid
        // instead. int.Parse and float.Parse throw on a missing or malformed field, which
        // propagates out of chargement_des_villageois and stops the loading of later slots.
        String VillagoisNom = PlayerPrefs.GetString("VillageoisArray:String:" + keyid + "0");
        String VillagoisYmg = PlayerPrefs.GetString("VillageoisArray:String:" + keyid + "1");
        String VillagoesSacMax = PlayerPrefs.GetString("VillageoisArray:String:" + keyid + "2");
        int Sacmax = int.Parse(VillagoesSacMax);
        float VillagoisVitesse = float.Parse(PlayerPrefs.GetString("VillageoisArray:String:" + keyid + "3"), CultureInfo.InvariantCulture);
        int VillagoisAge = int.Parse(PlayerPrefs.GetString("VillageoisArray:String:" + keyid + "4"));
        int VillagoisVieMax = int.Parse(PlayerPrefs.GetString("VillageoisArray:String:" + keyid + "5"));
        float VillagoisPosX = float.Parse(PlayerPrefs.GetString("VillageoisArray:String:" + keyid + "6"), CultureInfo.InvariantCulture);
        float VillagoisPosY = float.Parse(PlayerPrefs.GetString("VillageoisArray:String:" + keyid + "7"), CultureInfo.InvariantCulture);
        String VillagoisLocation = PlayerPrefs.GetString("VillageoisArray:String:" + keyid + "8");
        int moveactifsave = int.Parse(PlayerPrefs.GetString("VillageoisArray:String:" + keyid + "9"));
        int idsaveint = int.Parse(keyid);
        Debug.Log(keyid+"Chargenemt perso" + VillagoisNom + " >SavMetier : "+VillagoisLocation);
        Nombre_Habitants.New_Villageois(VillagoisNom, VillagoisYmg, Sacmax, VillagoisVitesse, VillagoisAge, VillagoisVieMax, VillagoisPosX, VillagoisPosY, VillagoisLocation, moveactifsave, idsaveint);
    }

	/// <summary>
	/// Runs every physics step but does its work only when the wall-clock second changes. It builds
	/// the countdown to the next energy point from the saved timestamp. Once the countdown drops
	/// below zero, it calls Check_gain_endurance, which grants energy and resets the timestamp.
	/// </summary>
	void FixedUpdate () {
            SecondNow = DateTime.Now.Second;
            if (SecondNow != lastsecond)
            {
                lastsecond = SecondNow;
                currentDate = System.DateTime.Now;
                long temp = System.Convert.ToInt64(PlayerPrefs.GetString("sysString"));
                DateTime oldDate1 = DateTime.FromBinary(temp);

                // The difference is old minus now, so it is negative. With 1 minute 25 seconds
                // elapsed and a 4-minute interval, Seconds is -25, so the seconds part is 35.
                // TotalMinutes is about -1.42 and truncates to -1, so min is -1 + 4 - 1 = 2,
                // giving "2:35", the time left.
                TimeSpan difference = oldDate1.Subtract(currentDate);
                float sec = difference.Seconds + 60;
                secondsS = sec.ToString("00");
                int min = (int)difference.TotalMinutes + (int)intervalbonus - 1;
                TimerEndurance = string.Empty +min + ":" + secondsS;

                // min drops below zero once a full interval has passed.
                if (min < 0)
                {
                    Check_gain_endurance();
                }
            }
	}
}
