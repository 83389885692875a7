/*
 * Drives a step-by-step tutorial panel: it keeps the current quest step, shows that step's text on
 * an angel panel, and applies each step's one-off game effects. The step number is the static
 * Quest_current, which is loaded from PlayerPrefs in Start, advanced by NextQuest and saved again
 * whenever Update sees it change. Update compares Quest_current with the step this instance last
 * handled (IdQuest); on a change it slides the panel in, plays the quest effects, records whether
 * this is a fresh step or a restore, and calls updateQuestTextF. Clicks toggle the panel in or
 * out, and a 20-second timer slides it out on its own. The shared backIn and target fields drive a
 * SmoothDamp slide along local x between a shown position near 0 and a hidden one past 4.5.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Quest_bt_script : MonoBehaviour
{
    /// <summary>
    /// TextMesh that receives the composed text in update_text_quest; update_text_quest_en blanks
    /// it and writes to a UI Text instead.
    /// </summary>
    public GameObject textQuest1;
    /// <summary>
    /// Text last composed for the current step; OnMouseDown shows it again when the panel is opened
    /// outside demon mode.
    /// </summary>
    private string text_temp_quest;
    public GameObject AngelInfo;
    /// <summary>
    /// Destination of the panel slide. Only x changes between steps: -1 or 0 to show, 10 to hide,
    /// with y and z copied from the panel's current position.
    /// </summary>
    private Vector3 target;
    public float smoothTime = 0.3F;
    /// <summary>
    /// SmoothDamp carries its speed in this field between frames, so it must stay a field and not a
    /// local.
    /// </summary>
    private Vector3 velocity = Vector3.zero;
    public GameObject IconeQuest;
    public GameObject ZonePtsDivins;
    /// <summary>
    /// -1 means no step has been handled yet, so the first step Update sees is treated as a restore
    /// and gets no announcement and no rewards.
    /// </summary>
    private int IdQuest = -1;
    /// <summary>
    /// Static, so every instance of this script reads the same step and each one reacts in its own
    /// Update when it changes.
    /// </summary>
    public static int Quest_current=0;
   

    /// <summary>
    /// Only increments the shared step; the text, effects and save follow on the next Update of
    /// each instance.
    /// </summary>
    public static void NextQuest(){
		Quest_current++;
	}

    /// <summary>
    /// Sets the 20-second auto-hide deadline and loads the saved step, which is 0 when nothing has
    /// been saved. It also restores effects that the step-change handler would not replay after a
    /// reload.
    /// </summary>
    void Start()
    {
        TIME_AFFICHE = Time.time + 20;
        Quest_current = PlayerPrefs.GetInt("QuestID");
        // Starting local position of the panel, kept so quest step 10 can restart the slide from
        // x=10 at this same height and depth.
        myposOK = AngelInfo.transform.localPosition;
        // Step 31 sets BonusSpellForce to 20 when it runs. A save past that step would not run it
        // again, so the bonus is reapplied here.
        if (Quest_current > 30)
        {
            Nombre_Habitants.BonusSpellForce = 20 ;
        }
        // Beyond step 43 the panel starts hidden: it slides out to x=10 and the auto-hide timer is
        // switched off by setting it to 0.
        if (Quest_current > 43)
        {
            target = new Vector3(10f, AngelInfo.transform.localPosition.y, AngelInfo.transform.localPosition.z);
            backIn = "Cache";
            TIME_AFFICHE = 0;
        }
    }

    /// <summary>
    /// Composes the step's text from strings written in the code and runs the side effects tied to
    /// some steps. It has no fresh-step check, so every call repeats the grants for the current
    /// step.
    /// </summary>
    public void update_text_quest()
    {

        // Each branch tests one exact IdQuest value, so the order of the chain does not matter. An
        // id with no branch, such as 47 to 49 or anything above 50, leaves text_temp_quest as it
        // was on the previous call.
        if (IdQuest == 0)
        { text_temp_quest = "Bonjour Maitre, \n Donne un metier aux villageois. \n Touche le villageois \nsous la flèche jaune."; }
        else if (IdQuest == 1)
        { text_temp_quest = "Trés bien,\n récolte de la pierre \n cette ressources te permettera\n de construire ton village."; }
        else if (IdQuest == 2)
        { text_temp_quest = "Facile non ?\n Clique sur le villageois,\n pour choisir un nouveau métier. \n "; }
        else if (IdQuest == 3)
        { text_temp_quest = "Cette fois-ci,\n il sera bucheron.\n Tu pourras changer \n son metier plus tard. \n "; }
        else if (IdQuest == 4)
        { text_temp_quest = "Choisis ce villageois ,\n Regarde ses statistiques\n en bas a gauche,\n il est fort \n mais pas très rapide. \n "; }
        else if (IdQuest == 5)
        { text_temp_quest = "La nourriture est très importante,\n récolte du poisson \n cela permet de nourrir \n tes villageois."; }
        else if (IdQuest == 6)
        { text_temp_quest = "Déplace la carte pour\nte placer sur la zone indiquée.\nClique et construis la tente.\nVérifie que tu as assez \n de ressources.\n"; }
        else if (IdQuest == 7)
        { text_temp_quest = "Bravo ,\nla tente est finie.Maintenant\nil faut agrandir ta population. \nClique sur ce bouton pour faire\n un jolie bébé."; }
        else if (IdQuest == 8)
        { text_temp_quest = "Tu as assez de nourriture ,\n pour accueillir un nouveau \n villageois (bébé). \nClique sur ce bouton \n"; }
        else if (IdQuest == 9)
        { text_temp_quest = "Le bébé a besoin de grandir\n pour pouvoir travailler.\nil peux devenir adulte,\npour 1 piece d'or (ressource rare).\nFait le grandir ou \nchange le metier d'un villageois"; }
        else if (IdQuest == 10)
        {
            // Step 10 sets the points to 80 outright instead of adding to them, and flashes a
            // light effect at the points area. It then jumps the panel to x=10 and aims it at x=-1
            // so that it slides in from the right.
            text_temp_quest = "Voici 80 points divins.\n Utilise-les pour donner \ndes pouvoir aux villageois. \nChoisi un villageois";
            Nombre_divins.quantity = 80;
            Nombre_divins.AddPoint(0);
            SpecialEffectsHelper.Instance.F_LightEffect(ZonePtsDivins.transform.position, ZonePtsDivins.transform);
            backIn = "Affiche";
            AngelInfo.transform.localPosition=new Vector3(10f, myposOK.y, myposOK.z);
            target = new Vector3(-1f, AngelInfo.transform.localPosition.y, AngelInfo.transform.localPosition.z);
        }
        else if (IdQuest == 11)
        {
            text_temp_quest = "Clique sur l'icone pouvoir ,\nelle te permet de basculer sur \n la liste des pouvoirs disponibles. \n \n";
        }
        else if (IdQuest == 12)
        {
            text_temp_quest = "Le pouvoir de vitesse :\n améliore la vitesse et la récolte.  \n Clique dessus.\n(Durée :" + Nombre_Habitants.timer_Spell + " Sec )  \n";
        }
        else if (IdQuest == 13)
        {
            text_temp_quest = "Mon pouvoir préféré!!\n Transforme un villageois\n en géant ! \n Cela lui permet de récolter plus.";
        }
        else if (IdQuest == 14)
        {
            text_temp_quest = "Accumule des points divins\n grâce à la prière ! \n Pour cela il faut construire: \n Le temple \n";
        }
        else if (IdQuest == 15)
        {
            text_temp_quest = "Bien joué!\n En suite, tu auras\n besoin de mon aide.\n Retrouve-moi,\n et donne-moi le metier prière";
            // The helper is created only when no object named Angel exists, so repeated calls do
            // not add a second one. The camera is moved to x=3.5 and keeps its z so the card
            // effect with the avatar sprite is in view.
            if (GameObject.Find("Angel") == null)
            {
                GameObject cameraObject = GameObject.Find("Camera");
                cameraObject.transform.position = new Vector3(3.5f, 0f, cameraObject.transform.position.z);
                GameObject.Find("CardEffectNew").GetComponent<Animator>().enabled = true;
                GameObject.Find("CardEffectNew").GetComponent<Animator>().Play("EffectCard");
                GameObject.Find("CardEffectNew").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("AngelAv");
                SoundEffectsHelper.Instance.MakeBuildingSoundfini();
                Nombre_Habitants.New_Villageois("Angel", "Bonus2", 20, 2f, 52, 100, 0f, 0f, "repos", 0, 0);
            }
        }
        else if (IdQuest == 16)
        {
            text_temp_quest = "Oh, non ! Il n'y a ,\n plus de ressources sur cet arbre \n mais grace à ma magie nous  \n allons le faire renaitre ! Clique \ndessus et restaure-le";
            // GameObject.Find returns null when no object named Arbre0 exists, and the next line
            // then throws. Setting ressources_dispo to -1 and calling animation_arbre puts the
            // tree into the state the step's text asks the player to restore.
            GameObject arbre = GameObject.Find("Arbre0");
            ArbreScript scriptArbre = arbre.gameObject.GetComponent<ArbreScript>();
            scriptArbre.ressources_dispo = -1;
            scriptArbre.animation_arbre();
            SpecialEffectsHelper.Instance.F_LightEffect(ZonePtsDivins.transform.position, ZonePtsDivins.transform);
            // After the 90-point grant the total is capped: for example, a total of 100 becomes
            // 190 and is then cut to 150. A total that stays at 150 or below is left alone.
            Nombre_divins.AddPoint(90);
            if (Nombre_divins.quantity > 150) Nombre_divins.quantity = 150;
        }
        else if (IdQuest == 17)
        {
            text_temp_quest = "Construis le batiment \n de stockage de pierre, \n il permet d'augmenter \n la quantité maximium \n de pierre";
        }
        else if (IdQuest == 18)
        {
            text_temp_quest = "Construis la 2eme tente \n pour pouvoir créer, \n un nouveau villageois \n qui t'aidera pour \n la récolte";
        }
        else if (IdQuest == 19)
        {
            text_temp_quest = "Bravo, \n augmente le stockage maximum, \n de bois.";

            // The extra gift line is appended only in the same branch that creates the Fairy, so
            // the text mentions the gift only when one was actually given.
            if (GameObject.Find("Fairy") == null)
            {
                GameObject cameraObject = GameObject.Find("Camera");
                cameraObject.transform.position = new Vector3(3.5f, 0f, cameraObject.transform.position.z);
                GameObject.Find("CardEffectNew").GetComponent<Animator>().enabled = true;
                GameObject.Find("CardEffectNew").GetComponent<Animator>().Play("EffectCard");
                GameObject.Find("CardEffectNew").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("FairyAv");
                SoundEffectsHelper.Instance.MakeBuildingSoundfini();
                Nombre_Habitants.New_Villageois("Fairy", "Fairy", 6, 0.7f, 50, 100, 0f, 0f, "repos", 0, 0);
                text_temp_quest += "\nVoici en cadeau un hero,\n** Une fée **\nElle ne consomme pas d'energie.";
            }
        }
        else if (IdQuest == 20)
        {
            text_temp_quest = "Nous avons besoin, d'un  \n meilleur stock de nourriture. \n La pluie augmente la  \nconsommation de nourriture\n des villageois. \n ";
            // Starts the rain event through the FleauxScript found on the EVENT_FLEAUX object;
            // step 24 uses the same path with "fire".
            GameObject evenement_fleaux = GameObject.Find("EVENT_FLEAUX");
            FleauxScript script_fleaux = evenement_fleaux.gameObject.GetComponent<FleauxScript>();
            script_fleaux.active_Fleau("pluie");
        }
        else if (IdQuest == 21)
        {
            text_temp_quest = "Nous avons assez de capacité de  \nstockage pour avoir la \n 1ere maison niveau 2. \n Améliore la maison.  \nEt n'oublie pas de créer\n un villageois. \n ";
        }
        else if (IdQuest == 22)
        {
            text_temp_quest = "Chef, Oui chef !!  \n Encore du travail ?!. \n Allez Hop on construit\n la 2eme maison.  \nEt n'oublie pas de créer\n un villageois. \n ";
        }
        else if (IdQuest == 23)
        {
            text_temp_quest = "Je sens arriver un fléau , \n prépare toi en accumulant , \n 100 points divins. \n  \n ";
        }
        else if (IdQuest == 24)
        {
            text_temp_quest = "Oh, non ! Il y a le feu \n au marché,\n le bois part en fumée. \n Vite, clique dessus \npour l'éteindre ! \n \n ";
            GameObject evenement_fleaux = GameObject.Find("EVENT_FLEAUX");
            FleauxScript script_fleaux = evenement_fleaux.gameObject.GetComponent<FleauxScript>();
            script_fleaux.active_Fleau("fire");
        }
        else if (IdQuest == 25)
        {
            text_temp_quest = "Oh God , \n ce feu a consommé presque tout \n notre bois. Il nous en faut plus. \n Récolte 350 bois.  \n ";
        }
        else if (IdQuest == 26)
        {
            // Resets the NewRecherche object to unit scale for this step.
            GameObject.Find("NewRecherche").transform.localScale = Vector3.one;
            text_temp_quest = "Ton village va très bien.\n Mais j'aime qu'on prie pour moi, \n Obtiens 400 points divin.  \n Et je reviens pour t'aider. ";
        }
        else if (IdQuest == 27)
        {
            if (GameObject.Find("Angel") == null)
            {
                GameObject cameraObject = GameObject.Find("Camera");
                cameraObject.transform.position = new Vector3(3.5f, 0f, cameraObject.transform.position.z);
                GameObject.Find("CardEffectNew").GetComponent<Animator>().enabled = true;
                GameObject.Find("CardEffectNew").GetComponent<Animator>().Play("EffectCard");
                GameObject.Find("CardEffectNew").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("AngelAv");
                SoundEffectsHelper.Instance.MakeBuildingSoundfini();
                Nombre_Habitants.New_Villageois("Angel", "Bonus2", 20, 2f, 51, 100, 0f, 0f, "repos", 0, 0);
            }
            text_temp_quest = "Comme tu peux voir, \n les prochains niveaux des maisons \n demandent d'améliorer le marché. \n Mais avant : \n améliore le batiment de bois.  \n ";
        }
        else if (IdQuest == 28)
        {
            text_temp_quest = "On continue notre progression \n vers un grand village. \n Améliore le batiment de \n stockage de pierre.  \n ";
        }
        else if (IdQuest == 29)
        {
            text_temp_quest = "Tout ces villageois ont besoin \n de plus de nourriture. \n Obtiens 500 de nourriture. \n Peut-etre une amélioration de la \n ferme sera nécessaire.";
        }
        else if (IdQuest == 30)
        {
            text_temp_quest = "Je travaille sur \n un nouveau pouvoir, \n mais j'ai besoin d'une plus \n grande capacité de stockage. \n Améliore le temple\n";
            if (GameObject.Find("Esprit") == null)
            {
                text_temp_quest += " - Voici un Esprit pour t'aider - ";

                GameObject cameraObject = GameObject.Find("Camera");
                cameraObject.transform.position = new Vector3(3.5f, 0f, cameraObject.transform.position.z);
                GameObject.Find("CardEffectNew").GetComponent<Animator>().enabled = true;
                GameObject.Find("CardEffectNew").GetComponent<Animator>().Play("EffectCard");
                GameObject.Find("CardEffectNew").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("EspritAv");
                SoundEffectsHelper.Instance.MakeBuildingSoundfini();
                Nombre_Habitants.New_Villageois("Esprit", "Esprit", 30, 2f, 30, 100, 0f, 0f, "repos", 0, 0);
            }
        }
        else if (IdQuest == 31)
        {

            text_temp_quest = "J'ai amélioré ton pouvoir\n de force de 10.\n Mets à jour le Marché, \n il debloquera \n les niveaux suivants des  \n maisons et du temple.";
            // The price is derived from the bonus: 20 + 20 = 40, so both labels show "-40".
            Nombre_Habitants.BonusSpellForce = 20;
            Nombre_Habitants.PrixSpellForce = 20 + Nombre_Habitants.BonusSpellForce;
            GameObject.Find("forceprix1").GetComponent<TextMesh>().text = "-" + Nombre_Habitants.PrixSpellForce;
            GameObject.Find("forceprix0").GetComponent<TextMesh>().text = "-" + Nombre_Habitants.PrixSpellForce; 
        }
        else if (IdQuest == 32)
        {
            text_temp_quest = "Et voilà ! Les prochains  \n niveaux des maisons sont \n débloqués. \n Construis le niveau 3 de  \n cette maison.";
            if (GameObject.Find("Angel") == null)
            {
                GameObject cameraObject = GameObject.Find("Camera");
                cameraObject.transform.position = new Vector3(3.5f, 0f, cameraObject.transform.position.z);
                GameObject.Find("CardEffectNew").GetComponent<Animator>().enabled = true;
                GameObject.Find("CardEffectNew").GetComponent<Animator>().Play("EffectCard");
                GameObject.Find("CardEffectNew").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("AngelAv");
                SoundEffectsHelper.Instance.MakeBuildingSoundfini();
                Nombre_Habitants.New_Villageois("Angel", "Bonus2", 40, 1f, 41, 100, 0f, 0f, "repos", 0, 0);
                text_temp_quest += "\n*** Cadeaux : un angel + *** ";
            }
        }
        else if (IdQuest == 33)
        {
            text_temp_quest = "Continue avec cette maison : \n construis le niveau 3.";
            // The 100-point gift and its note are added only when the player holds fewer than 100
            // points. Step 34 uses the same test with a 150-point gift.
            if (Nombre_divins.quantity < 100)
            {
                Nombre_divins.AddPoint(100);
                text_temp_quest += "\n*** Petit cadeau : des points \n divins pour les pouvoirs !***";
            }
        }
        else if (IdQuest == 34)
        {
            text_temp_quest = "Je te conseille d'améliorer\n le batiment de bois. \n Ca sera très utile pour \ntes prochaines constructions";
            if (Nombre_divins.quantity < 100)
            {
                Nombre_divins.AddPoint(150);
                text_temp_quest += "\n***Petit cadeau : des points \n divins pour les pouvoirs !***";
            }
        }
        else if (IdQuest == 35)
        {
            text_temp_quest = "Et maintenant, \n pour débloquer le nouveau \n pouvoir Transformation, \n construis le temple niveau 3.  \n";
        }
        else if (IdQuest == 36)
        {
            text_temp_quest = "Le nouveau pouvoir : \n BANKAI est pret !\n Transforme un villageois en \n Super héros. Attention :\n le résultat est très variable.  \n";
        }
        else if (IdQuest == 37)
        {
            text_temp_quest = "Dorénavant, la flèche \n d'aide n'apparaitra plus !\n Et oui, tu es un pro maintenant !\n Mission: améliore \nle stock de pierre.";
        }
        else if (IdQuest == 38)
        {
            text_temp_quest = "La mission, si tu l'acceptes, \n jeune dieu,\n est d'avoir 10 villageois.\n (Améliore peut-etre une maison).";
            if (GameObject.Find("Esprit") == null)
            {
                text_temp_quest += "\nJe te donne un Esprit Rare \n pour t'aider  !";
                GameObject cameraObject = GameObject.Find("Camera");
                cameraObject.transform.position = new Vector3(3.5f, 0f, cameraObject.transform.position.z);
                GameObject.Find("CardEffectNew").GetComponent<Animator>().enabled = true;
                GameObject.Find("CardEffectNew").GetComponent<Animator>().Play("EffectCard");
                GameObject.Find("CardEffectNew").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("EspritAv");
                SoundEffectsHelper.Instance.MakeBuildingSoundfini();
                Nombre_Habitants.New_Villageois("Esprit", "Esprit", 50, 1f, 40, 100, 0f, 0f, "repos", 0, 0);
            }
        }
        else if (IdQuest == 39)
        {
            text_temp_quest = "Le batiment de recherche, \n m'interesse beaucoup !\n Mais avant :\n Améliore le marché.";
        }
        else if (IdQuest == 40)
        {
            text_temp_quest = "Construis\n le batiment de recherche, \nil te permet de faire beaucoup\n d'améliorations dans ton village \n (énergie,force,vitesse...)";
        }
        else if (IdQuest == 41)
        {
            text_temp_quest = "Maintenant, fais une recherche. \n Choisis celle que tu veux,\n mais je pense que\n l'énergie et la force \n seront trés bénéfiques pour  \nla prosperité de ton village.";
        }
        else if (IdQuest == 42)
        {
            text_temp_quest = "Le niveau suivant du temple\nva ouvrir un portail cosmique,\n il faudra l'alimenter \n en ressources pour gagner : \ndu Crystal noir, villageois Rare...\nMission : améliore le temple.";
        }
        else if (IdQuest == 43)
        {
            text_temp_quest = "Pour créer le nouveau métier \n ** Serviteur du portail **\n j'ai besoin de 2000 pts divins.\nLe Crystal noir te servira pour \nles nouveaux batiments\net autres suprises.";
        }
        else if (IdQuest == 44)
        {
            text_temp_quest = "Donne le nouveau metier \n,a plusieurs villageois \n et regarde l'evolution du portail.\nRécolte ton premier  \n*** Crystal noir ***\n";
        }
        else if (IdQuest == 45)
        {

            text_temp_quest = "Le champ de blé \n,peux etre récolté une fois \n par jour, il évolue avec\nle batiment de nourriture  \n*** recolte-le et gagne 10 or ***\n";
        }
        else if (IdQuest == 50)
        {

            text_temp_quest = "les crystaux noirs \n, te serviront pour \n les futur améliorations.\net pour les nouveaux batiment \n \n ";
        }
        else if (IdQuest == 46)
        {
            // With integer arguments Random.Range excludes its upper bound, so it returns 1, 2, 3
            // or 4 and each of the four messages is equally likely. A new message is picked on
            // every call.
            int pick_quest =  UnityEngine.Random.Range(1,5);
            if (pick_quest == 1)
            {
                text_temp_quest = "Maintenat que tu as les bases\n de la gestion,\n je te laisse continuer\n à agrandir ton village. \nEssaie d'avoir + de 20 villageois.";
            }
            if (pick_quest == 2)
            {
                text_temp_quest = "Il n'y plus de quetes\n pour le moment. \nEncourage Celtic Village\n, en notant le jeu sur\n Google Play.";
            }
            if (pick_quest == 3)
            {
                text_temp_quest = "Merci d'avoir joué \n à Celtic Village II. \nBeaucoup des mises à jour \n arrivent prochainement !\nSi tu aimes, note le jeu.";
            }
            if (pick_quest == 4)
            {
                text_temp_quest = "Tu as tout les bases\nmais tu n'es pas encore premier\ndu classement online. \n essai d'arriver 1er !";
            }
        }



       
        // Shows the composed text on the TextMesh. Because of the fallthrough, an unmatched id
        // shows whatever text was there before.
        textQuest1.GetComponent<TextMesh>().text = text_temp_quest;
    }

    /// <summary>
    /// Takes the step's text from TextManager and replays only the game effects. Grants of points
    /// and events are gated by nouelleEtape, so a reload restores state without paying out again.
    /// </summary>
    public void update_text_quest_en()
    {
        // The lookup key is "IdQuest" followed by the step number, for example "IdQuest12" for
        // step 12.
        string key_quest = "IdQuest"+ IdQuest;
        Debug.Log("IDQUEST TEXT "+ key_quest);
        // '#' in the stored text marks a line break and is turned into a newline here.
        this.text_temp_quest =(TextManager.GetText(key_quest)).Replace("#","\n");
        // The points reset and the slide-in for step 10 run only on a fresh step, not when the
        // step is reloaded or handled by the demon instance.
        if(IdQuest == 10 && nouvelleEtape)
        {
            Nombre_divins.quantity = 80;
            Nombre_divins.AddPoint(0);
            SpecialEffectsHelper.Instance.F_LightEffect(ZonePtsDivins.transform.position, ZonePtsDivins.transform);
            backIn = "Affiche";
            AngelInfo.transform.localPosition = new Vector3(10f, myposOK.y, myposOK.z);
            target = new Vector3(-1f, AngelInfo.transform.localPosition.y, AngelInfo.transform.localPosition.z);
        }
        else if(IdQuest == 11)
        {
            // Tops the points up to 80 only when they are below 80 on a fresh step: 50 becomes 80,
            // while 120 is left as it is.
            if (Nombre_divins.quantity < 80 && nouvelleEtape)
            {
                Nombre_divins.quantity = 80;
                Nombre_divins.AddPoint(0);
            }
        }
        else if (IdQuest == 12)
        {
            // Appends the spell duration with a seconds suffix, so a timer_Spell of 30 adds "30s"
            // to the text.
            this.text_temp_quest += "" + Nombre_Habitants.timer_Spell+"s";
        }
        else if (IdQuest == 15)
        {
            if (Nombre_divins.quantity < 80 && nouvelleEtape)
            {
                Nombre_divins.quantity = 80;
                Nombre_divins.AddPoint(0);
            }
            // Unlike the points above, the helper spawn is gated only by its absence from the
            // scene, so a reload creates it again if it is missing.
            if (GameObject.Find("Angel") == null)
            {
                GameObject cameraObject = GameObject.Find("Camera");
                cameraObject.transform.position = new Vector3(3.5f, 0f, cameraObject.transform.position.z);
                GameObject.Find("CardEffectNew").GetComponent<Animator>().enabled = true;
                GameObject.Find("CardEffectNew").GetComponent<Animator>().Play("EffectCard");
                GameObject.Find("CardEffectNew").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("AngelAv");
                SoundEffectsHelper.Instance.MakeBuildingSoundfini();
                Nombre_Habitants.New_Villageois("Angel", "Bonus2", 20, 2f, 52, 100, 0f, 0f, "repos", 0, 0);
            }
        }
        else if (IdQuest == 16)
        {
            GameObject arbre = GameObject.Find("Arbre0");
            ArbreScript scriptArbre = arbre.gameObject.GetComponent<ArbreScript>();
            // The tree reset runs on every call, including restores; only the 90-point grant and
            // its 150 cap below depend on a fresh step.
            scriptArbre.ressources_dispo = -1;
            scriptArbre.animation_arbre();
            SpecialEffectsHelper.Instance.F_LightEffect(ZonePtsDivins.transform.position, ZonePtsDivins.transform);
            if (nouvelleEtape) Nombre_divins.AddPoint(90);
            if (nouvelleEtape && Nombre_divins.quantity > 150) Nombre_divins.quantity = 150;
        }
        else if (IdQuest == 19)
        {
            if (GameObject.Find("Fairy") == null)
            {
                GameObject cameraObject = GameObject.Find("Camera");
                cameraObject.transform.position = new Vector3(3.5f, 0f, cameraObject.transform.position.z);
                GameObject.Find("CardEffectNew").GetComponent<Animator>().enabled = true;
                GameObject.Find("CardEffectNew").GetComponent<Animator>().Play("EffectCard");
                GameObject.Find("CardEffectNew").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("FairyAv");
                SoundEffectsHelper.Instance.MakeBuildingSoundfini();
                Nombre_Habitants.New_Villageois("Fairy", "Fairy", 6, 0.7f, 30, 100, 0f, 0f, "repos", 0, 0);
            }
        }
        else if (IdQuest == 20 && nouvelleEtape)
        {
            GameObject evenement_fleaux = GameObject.Find("EVENT_FLEAUX");
            FleauxScript script_fleaux = evenement_fleaux.gameObject.GetComponent<FleauxScript>();
            script_fleaux.active_Fleau("pluie");
        }
        else if (IdQuest == 24)
        {
            // Starts the fire event on every call, restores included.
            GameObject evenement_fleaux = GameObject.Find("EVENT_FLEAUX");
            FleauxScript script_fleaux = evenement_fleaux.gameObject.GetComponent<FleauxScript>();
            script_fleaux.active_Fleau("fire");
        }
        else if (IdQuest == 26)
        {
            // Sets NewRecherche to 0.81 on x and y and 1 on z.
            GameObject.Find("NewRecherche").transform.localScale = new Vector3(0.81f, 0.81f, 1f);
           
        }
        else if (IdQuest == 27)
        {
            if (GameObject.Find("Angel") == null)
            {
                GameObject cameraObject = GameObject.Find("Camera");
                cameraObject.transform.position = new Vector3(3.5f, 0f, cameraObject.transform.position.z);
                GameObject.Find("CardEffectNew").GetComponent<Animator>().enabled = true;
                GameObject.Find("CardEffectNew").GetComponent<Animator>().Play("EffectCard");
                GameObject.Find("CardEffectNew").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("AngelAv");
                SoundEffectsHelper.Instance.MakeBuildingSoundfini();
                Nombre_Habitants.New_Villageois("Angel", "Bonus2", 20, 2f, 51, 100, 0f, 0f, "repos", 0, 0);
            }
        }
        else if (IdQuest == 30)
        {
            if (GameObject.Find("Esprit") == null)
            {
                GameObject cameraObject = GameObject.Find("Camera");
                cameraObject.transform.position = new Vector3(3.5f, 0f, cameraObject.transform.position.z);
                GameObject.Find("CardEffectNew").GetComponent<Animator>().enabled = true;
                GameObject.Find("CardEffectNew").GetComponent<Animator>().Play("EffectCard");
                GameObject.Find("CardEffectNew").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("EspritAv");
                SoundEffectsHelper.Instance.MakeBuildingSoundfini();
                Nombre_Habitants.New_Villageois("Esprit", "Esprit", 30, 2f, 30, 100, 0f, 0f, "repos", 0, 0);
            }
        }
        else if (IdQuest == 31)
        {
            Nombre_Habitants.BonusSpellForce = 20;
            Nombre_Habitants.PrixSpellForce = 20 + Nombre_Habitants.BonusSpellForce;
            GameObject.Find("forceprix1").GetComponent<TextMesh>().text = "-" + Nombre_Habitants.PrixSpellForce;
            GameObject.Find("forceprix0").GetComponent<TextMesh>().text = "-" + Nombre_Habitants.PrixSpellForce;
        }
        else if (IdQuest == 32)
        {
            if (GameObject.Find("Angel") == null)
            {
                GameObject cameraObject = GameObject.Find("Camera");
                cameraObject.transform.position = new Vector3(3.5f, 0f, cameraObject.transform.position.z);
                GameObject.Find("CardEffectNew").GetComponent<Animator>().enabled = true;
                GameObject.Find("CardEffectNew").GetComponent<Animator>().Play("EffectCard");
                GameObject.Find("CardEffectNew").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("AngelAv");
                SoundEffectsHelper.Instance.MakeBuildingSoundfini();
                Nombre_Habitants.New_Villageois("Angel", "Bonus2", 40, 1f, 41, 100, 0f, 0f, "repos", 0, 0);
            }
        }
        else if (IdQuest == 33)
        {
            if (Nombre_divins.quantity < 100 && nouvelleEtape)
            {
                Nombre_divins.AddPoint(100);
            }
        }
        else if (IdQuest == 34)
        {
            if (Nombre_divins.quantity < 100 && nouvelleEtape)
            {
                Nombre_divins.AddPoint(150);
            }
        }
        else if (IdQuest == 38)
        {
            if (GameObject.Find("Esprit") == null)
            {
                GameObject cameraObject = GameObject.Find("Camera");
                cameraObject.transform.position = new Vector3(3.5f, 0f, cameraObject.transform.position.z);
                GameObject.Find("CardEffectNew").GetComponent<Animator>().enabled = true;
                GameObject.Find("CardEffectNew").GetComponent<Animator>().Play("EffectCard");
                GameObject.Find("CardEffectNew").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("EspritAv");
                SoundEffectsHelper.Instance.MakeBuildingSoundfini();
                Nombre_Habitants.New_Villageois("Esprit", "Esprit", 50, 1f, 40, 100, 0f, 0f, "repos", 0, 0);
            }
        }
        // Blanks the old TextMesh so that only the UI Text named TextQuest2017 shows the quest.
        textQuest1.GetComponent<TextMesh>().text = "";
        GameObject.Find("TextQuest2017").transform.GetComponent<Text>().text = text_temp_quest;
    }

    /// <summary>
    /// Unity calls this when the object's collider is clicked. When Angelclose is false it first
    /// sets the panel's picture and text; then it toggles the slide in every case.
    /// </summary>
    public void OnMouseDown()
    {
		if(!Angelclose){
        // In demon mode the click restarts the 20-second timer, swaps in the demon sprite at
        // y=-2.5 and marks the panel for showing.
        if (whois == "Demon")
        {
            TIME_AFFICHE = Time.time + 20;
            ImgAngel.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("DemonGirl");
            ImgAngel.transform.localPosition = new Vector3(-1f, -2.5f, 8f);
            backIn = "Affiche";
            // The gold coin and the second demon line are given only when the whip count exactly
            // equals FouetMaxCoup; any other count shows the first line.
            if (FleauxScript.Fleaux_Demon_NB_FOUET == Nombre_Habitants.FouetMaxCoup)
            {
                GameObject.Find("TextQuest2017").transform.GetComponent<Text>().text = TextManager.GetText("DemonFouet2");
                Nombre_gold.AddCoins(1);
            }
            else{
                GameObject.Find("TextQuest2017").transform.GetComponent<Text>().text = TextManager.GetText("DemonFouet");
            }
            FleauxScript.Fleaux_Demon = true;
        }
        else
        {
            // Outside demon mode the angel sprite is placed at y=-2.2 and the last composed quest
            // text is shown again.
            ImgAngel.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("angeltranspe");
            ImgAngel.transform.localPosition = new Vector3(-1f, -2.2f, 8f);
            GameObject.Find("TextQuest2017").transform.GetComponent<Text>().text = text_temp_quest;
        }
		}
		
		Debug.Log("Angelclose"+Angelclose+" "+backIn);
		SoundEffectsHelper.Instance.MakeClicSound();
		// The thresholds 4.5 and 0.1 are the same ones at which Update stops a slide. A click
		// while the panel sits between them, in the middle of a slide, leaves target and backIn
		// unchanged.
		if(AngelInfo.transform.localPosition.x > 4.5f){
			target = new Vector3(-0f, AngelInfo.transform.localPosition.y, AngelInfo.transform.localPosition.z);
			backIn = "Affiche";
		}else if(AngelInfo.transform.localPosition.x < 0.1f){
			target = new Vector3(10f, AngelInfo.transform.localPosition.y, AngelInfo.transform.localPosition.z);
			backIn = "Cache";
		}
		// Update does nothing on an instance whose Angelclose is true, so here the close click
		// sends the hide to the object named Quest. It sets that object's backIn to "Cache" and
		// its target to x=10, and sets the same target on this instance.
		if(this.Angelclose){
			Quest_bt_script scriptquest1 =  GameObject.Find("Quest").GetComponent<Quest_bt_script>();
			scriptquest1.backIn = "Cache";
			scriptquest1.target = this.target = new Vector3(10f, AngelInfo.transform.localPosition.y, AngelInfo.transform.localPosition.z);
		}
    }

    /// <summary>
    /// Captured in Start, before any slide has moved the panel.
    /// </summary>
    Vector3 myposOK;
    /// <summary>
    /// True only when the step changed while this instance had already handled a step and whois is
    /// not "Demon". It gates the one-off grants in update_text_quest_en.
    /// </summary>
    bool nouvelleEtape;
    /// <summary>
    /// Slide state: "Affiche" means sliding in, "Cache" means sliding out, and empty means the
    /// panel is not moving.
    /// </summary>
    string backIn = "";
    /// <summary>
    /// When true, Update is skipped completely and clicks act on the object named Quest instead of
    /// on this panel.
    /// </summary>
    public bool Angelclose = false;

    /// <summary>
    /// The value "Demon" selects the demon sprite and texts on click and stops this instance from
    /// granting step rewards.
    /// </summary>
    public string whois;

    public GameObject ImgAngel;

    /// <summary>
    /// Time after which the panel slides out on its own. 0 turns the timer off.
    /// </summary>
    private float TIME_AFFICHE;
    /// <summary>
    /// Runs only when Angelclose is false: first the auto-hide check, then one slide step, then the
    /// check for a changed quest step.
    /// </summary>
    void Update()
    {
        if (!Angelclose)
        {
            // After firing, the deadline is set to 0, so the timer hides the panel once and then
            // waits for a new step or a demon click to rearm it.
            if (TIME_AFFICHE < Time.time && TIME_AFFICHE != 0)
            {
                target = new Vector3(10f, AngelInfo.transform.localPosition.y, AngelInfo.transform.localPosition.z);
                backIn = "Cache";

                TIME_AFFICHE = 0;
            }
            // A slide stops as soon as it crosses its threshold: hiding stops just past x=4.5, and
            // showing toward -1 stops just under 0.1. The panel therefore rests near these values
            // and not at the targets.
            if (backIn != "")
            {
                AngelInfo.transform.localPosition = Vector3.SmoothDamp(AngelInfo.transform.localPosition, target, ref velocity, smoothTime);
                if (AngelInfo.transform.localPosition.x > 4.5f && backIn == "Cache")
                {
                    backIn = "";
                }
                else
                {
                    if (AngelInfo.transform.localPosition.x < 0.1f && backIn == "Affiche")
                    {
                        backIn = "";
                    }
                }
            }

            // This is the only place that notices a step change made through NextQuest or through
            // the load in Start.
            if (Quest_current != IdQuest)
            {
                // The first sync after IdQuest starts at -1 skips the announcement, so loading a
                // save does not replay the quest-complete effect.
                if (IdQuest != -1)
                {

                    TIME_AFFICHE = Time.time + 20;
                    target = new Vector3(-1f, AngelInfo.transform.localPosition.y, AngelInfo.transform.localPosition.z);
                    // A panel already at x<=0 is pushed right by 1 so the slide back to -1 still
                    // moves and shows. For example, x=-1 becomes 0 and then slides back to -1.
                    if (AngelInfo.transform.localPosition.x <= 0)
                    {
                        AngelInfo.transform.localPosition = new Vector3(AngelInfo.transform.localPosition.x + 1f, AngelInfo.transform.localPosition.y, AngelInfo.transform.localPosition.z);
                    }
                    backIn = "Affiche";
                    SpecialEffectsHelper.Instance.F_QUESTOK(IconeQuest.transform.position);
                    SoundEffectsHelper.Instance.MakeQuestOKSound();
                }
                // Both step counters show the raw step number.
                GameObject.Find("NumQuest").GetComponent<TextMesh>().text = "" + Quest_current;
                GameObject.Find("NumQuest2").GetComponent<TextMesh>().text = "" + Quest_current;
                // The step is saved as soon as it changes. Its points and rain are granted once, by
                // the quest panel on a finished step; a reload restores only the step's state (the
                // fallen tree, the fire, a missing helper).
                PlayerPrefs.SetInt("QuestID", Quest_current);
                // This must be computed before IdQuest is overwritten on the next line, because it
                // depends on the old value being -1 or not.
                nouvelleEtape = IdQuest != -1 && whois != "Demon";
                IdQuest = Quest_current;
                // Runs after IdQuest is updated, since both text methods branch on it.
                updateQuestTextF();
            }
        }

    }

	/// <summary>
	/// Both branches call update_text_quest_en, which looks up the text in TextManager by step key.
	/// </summary>
	public void updateQuestTextF(){
        if (SauvegardeScript.Langue == "French")
        {
            update_text_quest_en();
        }
        else
        {
            update_text_quest_en();
        }
        
	}
}
