/*
 * Runs one villager's life: wandering as a baby, walking to a chosen place, harvesting there, and
 * aging until death. While moveactif is 1, FixedUpdate moves the villager through
 * animation_direction. OnTriggerEnter2D stops the walk at a matching spot, reserves a slot with
 * place_dispo-- and sets action, after which FixedUpdate's harvest countdown fills Sac. Once Sac
 * reaches SacMax + SacMaxBonus, the handler frees the slot and goto_direction sends the villager
 * to "hoteldeville". Each LIFETIMECYCLE seconds the villager ages, Check_vie may mark it dead
 * (id_save -1) and the object is destroyed. Spells from Utilisation_Pouvoir add bonuses that are
 * cleared on a later trigger contact once timer_Spell has passed.
 */
using UnityEngine;

public class ScriptVillageois : MonoBehaviour {

	public string nom = "Unknown";
	public float speed = 1.0f;
	/// <summary>
	/// Recomputed as speed + speedbonus on each harvest tick, and also used as the tool animator's
	/// playback speed.
	/// </summary>
	public float speed_with_bonus = 1.0f;
	public Vector2 direction = new Vector2( -1.0f, 0.0f );
	public GameObject hache;
	public static GameObject villageois_selected;
	Animator anim;
	/// <summary>
	/// Amount carried. Harvest ticks add to it and the portal drains it. It can pass capacity for
	/// one tick before goto_direction clamps it to SacMax + SacMaxBonus.
	/// </summary>
	public int Sac;
	public int SacMaxBonus;
	/// <summary>
	/// Set to 0 while working, settled at rest, or dead. FixedUpdate only walks the villager while
	/// this is 1.
	/// </summary>
	public int moveactif = 1; // si 1 peut bouger
	/// <summary>
	/// Save slot index, also used to spread villagers into rows at the rest spot. The value -1
	/// marks the villager as dead, and the aging block in FixedUpdate then destroys the object.
	/// </summary>
	public int id_save;
	/// <summary>
	/// Destination name. Trigger branches only react when the touched spot matches it, and
	/// goto_direction leaves it unchanged when given "rien".
	/// </summary>
	public string lieu_direction;
	/// <summary>
	/// Tag or name of the spot being worked. An empty value means no harvest ticks run, and
	/// goto_direction reads it to know which slot to free.
	/// </summary>
	string action = string.Empty;
	/// <summary>
	/// Countdown of FixedUpdate steps between harvest ticks. With vitesserecolte 65, speed 1 and no
	/// bonus, it resets to 65 - 3 = 62, so the next tick comes 63 steps later.
	/// </summary>
	int vitesserecolte_temp = 30;
	public int vitesserecolte = 65;
	public int SacMax = 10;
	public int age = 20;
	public int ageMax = 60;
	public int vie = 100;
	public string metier = "repos"; // metier exercé en fonction de l'air
	public string directionString = "droite";
	GameObject actionobject;
	/// <summary>
	/// Time.time at which the current spell ends. Ten seconds before that, the spell sprite fades
	/// to 0.6 alpha, and the bonuses are cleared on the first trigger contact after it.
	/// </summary>
	public float timer_Spell = 1.5f;
	public bool FouetActif = false;
	/// <summary>
	/// Camera x + y at mouse press, compared at release to tell a click from a camera drag.
	/// </summary>
	float movingcam;
	public float speedbonus = 0.0f;
	public GameObject hand;

	public GameObject hoteldeville_pos;
	/// <summary>
	/// X coordinate where a villager walking to rest settles. It is set on touching "repos" and
	/// checked each FixedUpdate.
	/// </summary>
	float stop_in_x = 0.0f;
	public Animator animator;
	public Animator hacheanim;
	public float animSpeed = 1f;

	/// <summary>
	/// Seconds per year of age. LIFETIME holds the absolute Time.time of the next birthday, and
	/// setting it to 0 makes the next FixedUpdate run the aging block at once.
	/// </summary>
	public float LIFETIMECYCLE = 65f;
	public float LIFETIME;

	/// <summary>
	/// Next Time.time at which a baby draws a new random direction and speed.
	/// </summary>
	float TIME1s = 1F;//compteur annee
	/// <summary>
	/// Wander box set in Start: spawn x ± maxdeplacementX, and from spawn y up to spawn y +
	/// maxdeplacementY.
	/// </summary>
	public float LimitXmin;
	public float LimitXmax;
	public float LimitYmin;
	public float LimitYmax;

	/// <summary>
	/// Random directions for babies. "stop" fills two of the six entries, so on average one draw in
	/// three leaves the baby standing still.
	/// </summary>
	string[] Titles = new string[]{"haut", "bas", "gauche", "droite","stop","stop"};
	public bool baby = false; // 0 adult 1 baby
	public float maxdeplacementX = 1.1f;
	public float maxdeplacementY = 0.5f;
	public float speedbaby = 0.2f;

	/// <summary>
	/// Reparents under "Personnages" before Start runs, so every villager sits under one scene
	/// object.
	/// </summary>
	void Awake(){
		transform.parent = GameObject.Find ("Personnages").transform;
	}
	// Use this for initialization
	void Start () {
		// LIFETIME is an absolute time. A villager spawned after LIFETIMECYCLE seconds of play
		// therefore ages on its first FixedUpdate.
		LIFETIME = LIFETIMECYCLE;
		// Check_vie compares against Nombre_Habitants.EsperanceVie directly, not this copy.
		ageMax = Nombre_Habitants.EsperanceVie;
		hoteldeville_pos = GameObject.Find ("hotel_de_ville");

		animator = GetComponent<Animator>();

		gameObject.GetComponentInChildren<perso3> ().directionAnim = "bas";
		gameObject.GetComponentInChildren<perso3> ().moving = false;
		hacheanim = hache.GetComponent<Animator>();
		hacheanim.Play ("Rien");

		// The walk animation flag follows moveactif, so a villager saved at rest stays still on
		// load.
		if (moveactif == 1) {
			gameObject.GetComponentInChildren<perso3> ().moving = true;
		}

		// Under 16 the baby setup runs at spawn. Age 0 gets the birth effect and baby sprite; age
		// 15 becomes an adult at once.
		if (age < 16) {
			gestionBaby();
		}
		// The box is anchored at the spawn position, so a baby never walks below where it
		// appeared.
		LimitXmin = transform.position.x - maxdeplacementX;
		LimitXmax = transform.position.x + maxdeplacementX;
		LimitYmin = transform.position.y;
		LimitYmax = transform.position.y + maxdeplacementY;
	}

	/// <summary>
	/// Acts only on specific ages and is called from Start and from each aging cycle while age &lt;
	/// 16. Sex is read from whether persoRessourcesName contains "f"; otherwise the villager is
	/// treated as male for the sprite.
	/// </summary>
	public void gestionBaby(){
		if (age == 0) {
			age++;
			SoundEffectsHelper.Instance.BabyrireF();
			Vector3 anim_position = new Vector3(transform.position.x,transform.position.y + 1.0f,transform.position.z -0.1f);
			SpecialEffectsHelper.Instance.faireBEBEF(anim_position,transform);
			if(gameObject.GetComponentInChildren<perso3>().persoRessourcesName.Contains("f")){
				gameObject.GetComponentInChildren<perso3> ().change_apparence ("Babyf");
			} else {
				gameObject.GetComponentInChildren<perso3> ().change_apparence ("Babym");
			}
		}
		// The age 0 branch has already raised age to 1, so a newborn also plays this effect in the
		// same call.
		if (age == 1 || age == 11 || age == 15) {
			Vector3 anim_position = new Vector3(transform.position.x,transform.position.y - 0.1f,transform.position.z -0.1f);
			SpecialEffectsHelper.Instance.babyloveF(anim_position,transform);
		}
		// Coming of age: adult appearance from Nombre_Habitants.changeAdulte, reset to resting,
		// age moved to 16 so this runs once.
		if (age == 15) {
			string temp;
			if(gameObject.GetComponentInChildren<perso3>().persoRessourcesName.Contains("f")){
				temp = Nombre_Habitants.changeAdulte("f");
			} else {
				temp = Nombre_Habitants.changeAdulte("m");
			}
			gameObject.GetComponentInChildren<perso3> ().change_apparence (temp);
			gameObject.GetComponentInChildren<perso3> ().directionAnim = "bas";
			gameObject.GetComponentInChildren<perso3>().moving = false;					
			lieu_direction = "repos";
			metier = "repos";
			directionString = "droite";
			baby = false;
			if(gameObject.GetComponentInChildren<perso3>().persoRessourcesName.Contains("f")){
				SoundEffectsHelper.Instance.MakeSonFemme();
			}else if(gameObject.GetComponentInChildren<perso3>().persoRessourcesName.Contains("m")){
				SoundEffectsHelper.Instance.MakeSonHomme();
			}
			age++;
		}
		// baby is set false only in the age 15 branch above, so a villager that was a baby keeps
		// wandering until then.
		if (age < 13) {
			baby = true;
		}
	}

	/// <summary>
	/// Applies damage, slows the villager below 30 life, and handles death. Example: vie 35 and
	/// degat 10 give vie 25, so speed drops to 0.6. Age 999 is exempt from death by age, and
	/// FixedUpdate never increments it.
	/// </summary>
	public void Check_vie(int degat = 0,string infodead = "")
	{
		if (degat > 0) {
			vie = vie - degat;
			Vector3 anim_position = new Vector3(transform.position.x,transform.position.y +0.9f,0.5f);
			SpecialEffectsHelper.Instance.Animation_Enerv(anim_position,transform,"coeurdead",degat);
			SoundEffectsHelper.Instance.MakeHITMEN();
		}
		if (vie < 30) {
			speed = 0.6f;
		}
		if (age > Nombre_Habitants.EsperanceVie && age != 999) {
			vie = 0;
			infodead = "OLD";
		}
		// The death message is the first match in this order: old age, "monstre" plague, FOUET,
		// faim, then any other death.
		if (vie < 1) {
			bool isDead = true;
			if (infodead == "OLD") {
				WarningBulle.actualisation_info (nom + " " + TextManager.GetText("die1") + age, Color.white);
			} else if (FleauxScript.Fleaux_current == "monstre") {
				WarningBulle.actualisation_info (nom + " " + TextManager.GetText("die2"), Color.white);
			} else if (infodead == "FOUET") {
				WarningBulle.actualisation_info (nom + " " + TextManager.GetText("die3"), Color.white);
			} else if (infodead == "faim") {
				WarningBulle.actualisation_info (nom + " " + TextManager.GetText("die4"), Color.white);
			} else if (vie < 1) {
				WarningBulle.actualisation_info (nom + " " + TextManager.GetText("die5"), Color.white);
			} else if (age != 999) {
				WarningBulle.actualisation_info (nom + " " + TextManager.GetText("die6"), Color.white);
			}
			if (isDead) {
				Nombre_Habitants.Historiquedead += nom + " dead=" + infodead + "\n";
				if (SauvegardeScript.USER_NOM == "debug") {
					TextMesh tempTEXT = GameObject.Find ("textlog").GetComponent<TextMesh> ();
					string AncientTXT = tempTEXT.text;
			
					tempTEXT.text = AncientTXT + nom + " dead=" + infodead + "\n";
				}
				// Runs before action is cleared below, because goto_direction reads action to free
				// the slot of the spot being worked.
				goto_direction(metier, 1);
			
				Vector3 anim_position2 = new Vector3(transform.position.x, transform.position.y, 0.5f);
				SpecialEffectsHelper.Instance.F_Dead_ame(anim_position2);

				moveactif = 0;
				action = string.Empty;
				gameObject.GetComponentInChildren<perso3> ().moving = false;
				// Deletes the save, decrements the population, and marks the villager dead.
				// LIFETIME 0 makes the next FixedUpdate run the aging block, which destroys the
				// object.
				SauvegardeScript.supprimerSave (id_save);
				Nombre_Habitants.SubPoint (1, nom);
				id_save = -1;
				LIFETIME = 0;
			}
		}
	}

	/// <summary>
	/// Each step runs in this order: baby wander, yearly aging, out-of-bounds recovery, walking or
	/// settling at rest, then the harvest countdown.
	/// </summary>
	void FixedUpdate()
	{
		if (age <= 15) {
			// Every 0.5 to 5 seconds, a baby picks a speed of 0.05 to 0.4 and a random entry of
			// Titles.
			if(TIME1s < Time.time && baby){
				speedbaby = Random.Range(0.05f,0.4f);
				TIME1s = Time.time + Random.Range(0.5f,5f);
				directionString = Titles[Random.Range(0,Titles.Length)];
			}
			// Runs for every villager aged 15 or less, and forces lieu_direction and metier to
			// "repos" each step.
			animation_baby(directionString);
		}
		// animation vieillissement
		if (LIFETIME < Time.time) {
			
			// Schedules the next birthday LIFETIMECYCLE seconds from now.
			LIFETIME = Time.time + LIFETIMECYCLE;
			// Under 16 a cycle adds two years plus whatever gestionBaby adds. Example: age 3
			// becomes 5, and age 15 becomes 18.
			if(age < 16){
				gestionBaby();
				age++;
			}
			if(age != 999){
				age++;
			}
			// Check_vie can set id_save to -1 here, so the check below destroys a villager in the
			// same step it dies.
			if(id_save != -1){
				Check_vie();
			}
			if(id_save == -1){
				Destroy(gameObject);
				Debug.Log("TRY DO DESTROY "+nom);
				DestroyImmediate(gameObject);
				return;
			}else{
				// A living villager is saved once per year.
				SauvegardeScript.SaveGameObject_Hab(gameObject);
			}
		}
		// Outside ±15 on either axis, the villager is moved to the rest area in rows by id_save.
		// Example: id 3 goes to repos.x + 1.1; id 20 goes to repos.x + 3.4 with y+0.2 and z+1; id
		// 30 goes to repos.x + 3.1 with y+0.4 and z+2. Above 38 the spot is random.
		if (gameObject.transform.position.x > 15.0f || 
		    gameObject.transform.position.x < -15.0f ||
		    gameObject.transform.position.y > 15.0f ||
		    gameObject.transform.position.y < -15.0f
		    ) {
			gameObject.transform.position = GameObject.Find("repos").transform.position;
			
			float xVector = GameObject.Find("repos").transform.position.x - 0.4f +id_save* 0.5f;
			float yVector = GameObject.Find("repos").transform.position.y;
			float zVector = GameObject.Find("repos").transform.position.z;
			if(id_save > 13){
				xVector = GameObject.Find("repos").transform.position.x + 0.4f +(id_save-14)* 0.5f;
				yVector = GameObject.Find("repos").transform.position.y+0.2f;
				zVector = GameObject.Find("repos").transform.position.z + 1.0f;
			}
			if(id_save > 25){
				xVector = GameObject.Find("repos").transform.position.x + 1.1f +(id_save-26)* 0.5f;
				yVector = GameObject.Find("repos").transform.position.y + 0.4f;
				zVector = GameObject.Find("repos").transform.position.z + 2.0f;
			}
			if(id_save > 38){
				xVector = GameObject.Find("repos").transform.position.x + 3.0f + Random.Range(-2.5f,2.5f);
				yVector = GameObject.Find("repos").transform.position.y - 0.2f + Random.Range(-0.5f,0.1f);
				zVector = GameObject.Find("repos").transform.position.z + 0.2f;
			}
			transform.position = new Vector3(
				xVector,
				yVector,
				zVector);
			// Stopped and set to resting, so the villager stays put until given a new job.
			moveactif = 0;
			gameObject.GetComponentInChildren<perso3> ().moving = false;
			
			lieu_direction = "repos";
			metier = "repos";
			directionString = "droite";
			WarningBulle.actualisation_info(nom + " " + TextManager.GetText("teleportelost") ,Color.white);
		}

		if (moveactif == 1) {

			animation_direction(directionString);



			// The villager settles once it is right of stop_in_x. The checks below overwrite each
			// other, so only the highest matching row offset applies.
			if (action == "repos" && lieu_direction == "repos") {// calage sur place de repos lors de la veille du spellf
				if (stop_in_x < transform.position.x) {
					transform.position = new Vector3 (stop_in_x, transform.position.y, transform.position.z);
					if(id_save > 14){// si plus de 15 villageois, alors les mettre en fond
						transform.position = new Vector3 (stop_in_x, transform.position.y+0.2f, transform.position.z + 1.0f);
					}
					if(id_save > 29){// si plus de 30 villageois, alors les mettre en fond
						transform.position = new Vector3 (stop_in_x, transform.position.y+0.4f, transform.position.z + 2.0f);
					}
					if(id_save > 38){// si plus de 39 villageois, alors les mettre en fond
						transform.position = new Vector3 (stop_in_x,GameObject.Find("repos").transform.position.y - 0.2f + Random.Range(-0.5f,0.1f), transform.position.z + 0.5f);
					

					}
					action = string.Empty;
					moveactif = 0;
					gameObject.GetComponentInChildren<perso3> ().moving = false;
					gameObject.GetComponentInChildren<perso3> ().directionAnim = "bas";
					// The settled position is saved so the villager reloads in its row.
					SauvegardeScript.SaveGameObject_Hab(gameObject);
				} //calage sur place de repos lors de la veille du spellf
			}
		}

		// Runs only while action is set, that is after a trigger has claimed a spot.
		if (action != string.Empty) {
			vitesserecolte_temp--;
			if (vitesserecolte_temp  < 0) {
				speed_with_bonus = speed + speedbonus;

				// A faster villager waits fewer steps. Example: speed 1 with speedbonus 1 gives 65
				// - 6 = 59.
				vitesserecolte_temp = vitesserecolte - (int)(speed_with_bonus * 3.0f);// ajouter un bonus de speed
				int ressources_Amount = 1;

				// Diablesse gathers 4 per tick instead of 1.
				if(nom == "Diablesse" ){
					ressources_Amount = 4;
				}

				// Queen and King fill to SacMax in one tick at any spot except city hall, portal
				// or rest.
				if(nom == "Queen" || nom == "King" ){
					if (lieu_direction != "hoteldeville" && action != "portail" && lieu_direction != "repos") {
						ressources_Amount = SacMax;
						Vector3 anim_position = new Vector3(transform.position.x,transform.position.y + 0.1f,transform.position.z -0.5f);
						SpecialEffectsHelper.Instance.babyloveF(anim_position,null);
					}
				}

				// On an exhausted tree, the handler frees the slot and sets off toward "bois" to
				// find another. Otherwise it takes resources, and when Sac is full it frees the
				// slot and heads to "hoteldeville". Example: Diablesse with cap 10 goes from 8 to
				// 12, and goto_direction clamps Sac to 10.
				if (action == "Arbres" && lieu_direction == "bois") {
					hacheanim.Play ("hachen");
					ArbreScript script_arbre = actionobject.GetComponent<ArbreScript> ();
					hacheanim.speed = speed_with_bonus;
					if (script_arbre.ressources_dispo < 1) {
						script_arbre.place_dispo++;
						script_arbre.animation_arbre ();
						goto_direction ("bois");
						action = string.Empty;
					} else {
						script_arbre.SubPoint (ressources_Amount);
						script_arbre.animation_arbre ();
						Sac += ressources_Amount;
						if(Sac >= (SacMax + SacMaxBonus) ){
							script_arbre.place_dispo++;
							goto_direction ("hoteldeville");
						}
					}

				} else if (action == "pierres" && lieu_direction == "pierres") {
					hacheanim.Play ("pioche");
					PierreScript script_pierre = actionobject.GetComponent<PierreScript> ();

					hacheanim.speed = speed_with_bonus;
					if (script_pierre.ressources_dispo < 1) {
						script_pierre.place_dispo++;
						script_pierre.animation_verif ();
						goto_direction ("pierres");
					} else {
						script_pierre.SubPoint (ressources_Amount);
						script_pierre.animation_verif ();
						Sac += ressources_Amount;
						Vector3 anim_position = new Vector3(transform.position.x,transform.position.y + 0.8f,transform.position.z +0.5f);
						SpecialEffectsHelper.Instance.HitStone(anim_position);
						if(Sac >= (SacMax + SacMaxBonus) ){
							script_pierre.place_dispo++;
							goto_direction ("hoteldeville");
						}
					}// fin escape case execpt
				} else if (action == "poissons" && lieu_direction == "poissons") {
					hacheanim.Play ("Canne_a_peche");
					hacheanim.speed = speed_with_bonus;
					PoissonScript script_poisson = actionobject.GetComponent<PoissonScript> ();
					if (script_poisson.ressources_dispo < 1) {
						script_poisson.place_dispo++;
						script_poisson.animation_verif ();
						goto_direction ("poissons");
					} else {
						script_poisson.SubPoint (ressources_Amount);
						script_poisson.animation_verif ();
						Sac += ressources_Amount;
						if(Sac >= (SacMax + SacMaxBonus) ){
							script_poisson.place_dispo++;
							goto_direction ("hoteldeville");
						}
					}
				} else if (action == "prier" && lieu_direction == "prier") {
					JobPlace script_prier = actionobject.GetComponent<JobPlace> ();
					if(Sac == 0){
						Vector3 anim_position = new Vector3(transform.position.x,transform.position.y,transform.position.z+0.5f);
						SpecialEffectsHelper.Instance.JobDivinsF(anim_position);
					}
					Sac += ressources_Amount;
					if(Sac >= (SacMax + SacMaxBonus) ){
						script_prier.place_dispo++;
						goto_direction ("hoteldeville");
					}
				} else if (action == "portail" && lieu_direction == "portail") {
					JobPlace script_prier = actionobject.GetComponent<JobPlace> ();
					if (Sac > 0) {
						// Integer fill percentage that chooses the effect shown. Example: 30 of
						// 100 gives 30, which shows "bois".
						int temp_pourcent = (Nombre_crystal.quantity * 100) / Nombre_crystal.quantity_max;
						int verse = Mathf.Min(Sac, ressources_Amount); Sac = Sac-verse;


						Vector3 anim_position = new Vector3(transform.position.x,transform.position.y+0.8f,transform.position.z -0.1f);

						if (temp_pourcent >= 0 && temp_pourcent < 25) {//nourriture d'abord
							SpecialEffectsHelper.Instance.Animation_GainRessource (anim_position, transform, "nourritures",0);
						}
						if(temp_pourcent > 24 && temp_pourcent < 50){//bois puis
							SpecialEffectsHelper.Instance.Animation_GainRessource (anim_position, transform, "bois",0);
						}
						if(temp_pourcent > 49 && temp_pourcent < 75){//pierres puis
							SpecialEffectsHelper.Instance.Animation_GainRessource (anim_position, transform, "pierres",0);
						}
						if(temp_pourcent > 74){//divins
							SpecialEffectsHelper.Instance.Animation_GainRessource (anim_position, transform, "divins",0);
						}
						Nombre_crystal.AddPoint (verse);

					}else if(Sac < 1){
						goto_direction("hoteldeville");
						script_prier.place_dispo++;
					}
				}// fin escape case execpt
			}
		}
	}
	
	/// <summary>
	/// Saves, optionally frees the slot of the spot being worked (placedispo 1), stops the tool
	/// animation, clamps Sac, clears action, sets the destination, turns the villager around, and
	/// resumes walking. Harvest handlers free the slot themselves and pass 0, so it is not freed
	/// twice.
	/// </summary>
	public void goto_direction(string lieu_directionTEMP,int placedispo = 0)//1 destroyplace
	{
		SauvegardeScript.SaveGameObject_Hab (gameObject);
		// "portail" is never kept as a destination here; the villager heads to "hoteldeville".
		if (lieu_directionTEMP == "portail") {
			lieu_directionTEMP = "hoteldeville";
		}
		if (placedispo == 1) {
			if (action == "prier" && lieu_direction == "prier") {
				JobPlace script_prier = actionobject.GetComponent<JobPlace> ();
				script_prier.place_dispo++;
			} else if (action == "poissons" && lieu_direction == "poissons") {
				PoissonScript script_poisson = actionobject.GetComponent<PoissonScript> ();
				script_poisson.place_dispo++;
			} else if (action == "pierres" && lieu_direction == "pierres") {
				PierreScript script_pierre = actionobject.GetComponent<PierreScript> ();
				script_pierre.place_dispo++;
			} else if (action == "Arbres" && lieu_direction == "bois") {
				ArbreScript script_arbre = actionobject.GetComponent<ArbreScript> ();
				script_arbre.place_dispo++;
			}else if (action == "portail" && lieu_direction == "portail") {
				JobPlace script_prier = actionobject.GetComponent<JobPlace> ();
				script_prier.place_dispo++;
			}
		}
		hacheanim.Play ("Rien");
		if (Sac > (SacMax + SacMaxBonus) ) {
			Sac = (SacMax + SacMaxBonus);
		}
		action = string.Empty;
		if (lieu_directionTEMP != "rien") {
			lieu_direction = lieu_directionTEMP;
		}
		// Horizontal turns depend on x 0.6. Example: at x 2.0 walking "droite", the villager turns
		// "gauche". Vertical directions simply reverse.
		if (0.6f < transform.position.x && directionString == "droite"){
			directionString = "gauche";
		}else if (0.6f > transform.position.x && directionString == "gauche") {
			directionString = "droite";
		}else if (directionString == "haut"){
			directionString = "bas";
		}else if (directionString == "bas"){
			directionString = "haut";
		}
		moveactif = 1;
		gameObject.GetComponentInChildren<perso3> ().directionAnim = directionString;// animation des pnjs
		gameObject.GetComponentInChildren<perso3> ().moving = true;// animation des pnjs
	}

	/// <summary>
	/// Reacts only when the touched object matches lieu_direction. A spot with no free slot, or a
	/// tree, rock or fish spot with no resources, is ignored and the walk continues. When the
	/// matching global stock is over its max, the villager is sent to rest instead.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll){
		if (coll.name == "repos" && lieu_direction == "repos") {
			SauvegardeScript.SaveGameObject_Hab (gameObject);
			action = coll.name;

			// Rest x by id_save row. Example: id 5 gives repos.x + 2.1, and id 20 gives repos.x +
			// 2.9.
			stop_in_x = GameObject.Find("repos").transform.position.x - 0.4f + id_save* 0.5f;
			if(id_save > 14){
				stop_in_x = GameObject.Find("repos").transform.position.x + 0.4f + (id_save-15)* 0.5f;
			}
			if(id_save > 25){// si plus de 26 villageois, alors les mettre en fond
				stop_in_x = GameObject.Find("repos").transform.position.x + 1.1f+(id_save-26) * 0.5f;
			}
			if(id_save > 38){// si plus de 39 villageois, alors les mettre n'importe ou
				stop_in_x =  GameObject.Find("repos").transform.position.x + 3.0f + Random.Range(-2.5f,2.5f);
			}

		} else if (coll.tag == "Arbres" && lieu_direction == "bois") {
			SauvegardeScript.SaveGameObject_Hab (gameObject);
			ArbreScript script_arbre = coll.gameObject.GetComponent <ArbreScript> ();
			if(script_arbre.place_dispo < 1 || script_arbre.ressources_dispo < 1 ){
				return;
			}
			// Bois stock over its max ends the woodcutting job.
			if(Nombre_bois.quantity > Nombre_bois.quantity_max){
				lieu_direction = "repos";
				metier = "repos";
				return;
			}
			if (script_arbre != null) {
				action	= coll.tag;
				actionobject = coll.gameObject;
				script_arbre.place_dispo--;
				// A small step scaled by Time.deltaTime, taken when starting to chop.
				Vector3 deplacement = new Vector3 (script_arbre.transform.position.x -1.0f, direction.y +1.0f , 0f);// TOP
				deplacement *= Time.deltaTime;	
				transform.Translate (deplacement);
				moveactif = 0;

				gameObject.GetComponentInChildren<perso3> ().directionAnim = "haut";
				gameObject.GetComponentInChildren<perso3> ().moving = false;
				hacheanim.speed = speed_with_bonus;
				hacheanim.Play ("hachen");
			}
		} else if (coll.tag == "pierres" && lieu_direction == "pierres") {
			SauvegardeScript.SaveGameObject_Hab (gameObject);
			PierreScript script_pierre = coll.gameObject.GetComponent <PierreScript> ();
			if(script_pierre.place_dispo < 1 || script_pierre.ressources_dispo < 1 ){
				return;
			}
			if(Nombre_pierres.quantity > Nombre_pierres.quantity_max){
				lieu_direction = "repos";
				metier = "repos";
				return;
			}
			script_pierre.place_dispo--;
			action	= coll.tag;
			actionobject = coll.gameObject;
			moveactif = 0;

			gameObject.GetComponentInChildren<perso3> ().directionAnim = "haut";
			gameObject.GetComponentInChildren<perso3> ().moving = false;
			hacheanim.speed = speed_with_bonus;
			hacheanim.Play ("pioche");
		}else if (coll.tag == "poissons" && lieu_direction == "poissons") {
			SauvegardeScript.SaveGameObject_Hab (gameObject);
			PoissonScript script_poisson = coll.gameObject.GetComponent <PoissonScript> ();
			if(script_poisson.place_dispo < 1 || script_poisson.ressources_dispo < 1 ){
				return;
			}
			if(Nombre_nourritures.quantity > Nombre_nourritures.quantity_max){
				lieu_direction = "repos";
				metier = "repos";
				return;
			}
			script_poisson.place_dispo--;
			action	= coll.tag;
			actionobject = coll.gameObject;
			moveactif = 0;

			gameObject.GetComponentInChildren<perso3> ().directionAnim = "bas";
			gameObject.GetComponentInChildren<perso3> ().moving = false;
			hacheanim.speed = speed_with_bonus;
			hacheanim.Play ("Canne_a_peche");
		} else if (coll.tag == "prier" && lieu_direction == "prier") {
			SauvegardeScript.SaveGameObject_Hab (gameObject);
			JobPlace script_prier = coll.gameObject.GetComponent <JobPlace> ();
			if(script_prier.place_dispo < 1 ){
				return;
			}
			if(Nombre_divins.quantity > Nombre_divins.quantity_max){
				lieu_direction = "repos";
				metier = "repos";
				return;
			}
			script_prier.place_dispo--;

			action	= coll.tag;
			actionobject = coll.gameObject;
			moveactif = 0;

			gameObject.GetComponentInChildren<perso3> ().directionAnim = "haut";
			gameObject.GetComponentInChildren<perso3> ().moving = false;
		}else if (coll.name == "portail" && lieu_direction == "portail") {
			SauvegardeScript.SaveGameObject_Hab (gameObject);
			JobPlace script_prier = coll.gameObject.GetComponent <JobPlace> ();
			if(script_prier.place_dispo < 1 ){
				return;
			}
			// The portal refuses at equality too, where the other spots refuse only above the max.
			if(Nombre_crystal.quantity >= Nombre_crystal.quantity_max){
				lieu_direction = "repos";
				metier = "repos";
				return;
			}
			script_prier.place_dispo--;
			action	= coll.name;
			actionobject = coll.gameObject;
			moveactif = 0;

			gameObject.GetComponentInChildren<perso3> ().directionAnim = "haut";
			gameObject.GetComponentInChildren<perso3> ().moving = false;
		}

		// Spell bonuses expire here on the first trigger contact after timer_Spell. The early
		// returns above skip this check.
		if (Time.time > timer_Spell) {
			if (SacMaxBonus != 0 || speedbonus != 0.0f || FouetActif) {
				gameObject.GetComponent<Renderer>().enabled = false;
				speedbonus = 0.0f;
				SacMaxBonus = 0;
				transform.localScale = new Vector3(1.0f ,1.0f ,transform.localScale.z);
				FouetActif = false;
			}
		}
		// Within ten seconds of the end of a spell, the visible spell sprite fades to 0.6 alpha as
		// a warning.
		if (Time.time >(timer_Spell-10f) && gameObject.GetComponent<Renderer>().enabled == true) {
			GetComponent<SpriteRenderer> ().color = new Color (1.0f, 1.0f, 1.0f, 0.6f);
		}
	}

	/// <summary>
	/// "speed" and "force" last Nombre_Habitants.timer_Spell seconds, and "fouet" half that.
	/// "BANKAI" rerolls stats and appearance for good. The info panel is refreshed afterwards for
	/// any input.
	/// </summary>
	public void Utilisation_Pouvoir(string pouvoir){
		if (pouvoir == "speed") {
			speedbonus = 1.0f;
			timer_Spell = Time.time + Nombre_Habitants.timer_Spell;
			Vector3 anim_position = new Vector3(transform.position.x,transform.position.y +0.6f,transform.position.z -0.1f);
			SpecialEffectsHelper.Instance.SpellForceSpeedF (anim_position, transform);
			gameObject.GetComponent<Renderer>().enabled = true;
			gameObject.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("AllStuff2")[1];
			GetComponent<SpriteRenderer> ().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
		} else if (pouvoir == "force") {
			timer_Spell = Time.time + Nombre_Habitants.timer_Spell;
			Vector3 anim_position = new Vector3(transform.position.x,transform.position.y -0.2f,transform.position.z -0.1f);
			SpecialEffectsHelper.Instance.Animation_eclair (anim_position, transform);
			transform.localScale = new Vector3(1.3f ,1.3f ,transform.localScale.z);
			SacMaxBonus = Nombre_Habitants.BonusSpellForce;
		} else if (pouvoir == "BANKAI") {
			Vector3 anim_position = new Vector3(transform.position.x,transform.position.y-0.2f,transform.position.z -0.1f);
			SpecialEffectsHelper.Instance.Animation_eclair (anim_position, transform);
			int niveau_bankai = PlayerPrefs.GetInt ("id8");
			// The integer Random.Range excludes the max. Example: id8 level 2 and
			// Nombre_Habitants.SacMax 10 give 5 to 45.
			SacMax = Random.Range (5, Nombre_Habitants.SacMax + 16 + (niveau_bankai * 10));

			// niveau_bankai / 4 is integer division, so speed only rises in steps every four levels of
			// id8.
			float speedTemp = Random.Range (0.3f, (Nombre_Habitants.Vitesse + 1.3f + (niveau_bankai / 4)));

			// Rerolled life, with the level weighted 30 per step.
			vie = Random.Range (5, Nombre_Habitants.VieMax + 20 + (niveau_bankai * 30));
			// Rounds to one decimal, e.g. 1.26 becomes 1.3.
			speedTemp = Mathf.Round (speedTemp * 10) / 10;
			speed = speedTemp; 

			int max = PlayerPrefs.GetInt("Temple");
			// The appearance index runs from 0 to Temple + 5 and is capped at 14.
			int numero_bankai = Random.Range(0 , ( max + 6 ));
			if(numero_bankai > 14){
				numero_bankai = 14;
			}
			gameObject.GetComponentInChildren<perso3>().change_apparence("Bankai"+numero_bankai.ToString());
			transform.localScale = new Vector3(1.1f ,1.1f ,transform.localScale.z);
		} else if (pouvoir == "fouet") {
			FouetActif = true;
			timer_Spell = Time.time + Nombre_Habitants.timer_Spell/2f;
			gameObject.GetComponent<Renderer>().enabled = true;
			gameObject.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("AllStuff2")[0];
			GetComponent<SpriteRenderer> ().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
		}
		GameObject InfoPerso = GameObject.Find ("info_perso_menu");
		InfoPerso.GetComponent<TextMesh>().text = "    "+nom+"\n   "+vie.ToString()+"      "+ age.ToString()+" Ans \n   "+ (speed + speedbonus).ToString() + "        "+Sac.ToString()+"/"+(SacMax + SacMaxBonus).ToString();
	}

	/// <summary>
	/// Records the camera position so OnMouseUp can ignore presses that turned into drags.
	/// </summary>
	void OnMouseDown() {
		GameObject CAMERAGame = GameObject.Find ("Camera");
		movingcam = CAMERAGame.transform.localPosition.x + CAMERAGame.transform.localPosition.y;
		if (SauvegardeScript.USER_NOM == "debug") {
			TextMesh tempTEXT = GameObject.Find ("textlog").GetComponent<TextMesh> ();
			string AncientTXT = tempTEXT.text;
			tempTEXT.text = AncientTXT + "\nIdperso : " + id_save;
		}
	}

	/// <summary>
	/// Ignores dead villagers and releases after the camera moved more than 0.3. It advances quest
	/// stages 0, 2, 4 and 10, shows the avatar star only when a sprite named nom + "Av" exists, and
	/// opens the job menu for this villager.
	/// </summary>
	void OnMouseUp() {
		if (id_save == -1) {
			return;
		}
		GameObject CAMERAGame = GameObject.Find ("Camera");
		float moveoffsetcam =  CAMERAGame.transform.localPosition.x + CAMERAGame.transform.localPosition.y;
		float sousstractioncam = Mathf.Abs(moveoffsetcam - movingcam);
		if (sousstractioncam > 0.3) {
			return;
		}

		if(Quest_bt_script.Quest_current == 0 || Quest_bt_script.Quest_current == 2 || Quest_bt_script.Quest_current == 4 || Quest_bt_script.Quest_current == 10){
			Quest_bt_script.NextQuest();
		}
		hand = GameObject.Find ("Menu_Perso");
		GameObject.Find("Etoile").GetComponent<SpriteRenderer> ().enabled = false;
		string nom_avatar = nom+"Av";
		if(Resources.Load<Sprite> (nom_avatar) != null){
			GameObject.Find("Etoile").GetComponent<SpriteRenderer> ().enabled = true;
			GameObject.Find("Etoile").GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> (nom_avatar);
		}
		MenuScript script_menu = hand.gameObject.GetComponent <MenuScript> ();
		script_menu.villageois = this;
		script_menu.Affiche_menu_metier ();
	}

	/// <summary>
	/// Maps a direction name to a unit vector; any other name, such as "stop", keeps the previous
	/// vector. Moves by speed + speedbonus per second, e.g. 1 + 1 gives 2 units per second. During
	/// the "froid" plague, 0.5 replaces speed.
	/// </summary>
	public void animation_direction(string orientation)
	{
		gameObject.GetComponentInChildren<perso3> ().directionAnim = orientation;
		if (orientation == "bas") {
			direction = new Vector2( 0.0f, -1.0f );
		}
		if (orientation == "gauche") {
			direction = new Vector2( -1.0f, 0.0f );
		}
		if (orientation == "haut") {
			direction = new Vector2( 0.0f, 1.0f );
		}
		if (orientation == "droite") {
			direction = new Vector2( 1.0f, 0.0f );
		}

		if (FleauxScript.Fleaux_current == "froid") {
			Vector3 deplacement = new Vector3 ((0.5f  + speedbonus) * direction.x, (0.5f + speedbonus) * direction.y, 0f);// bas
			deplacement *= Time.deltaTime;	
			transform.Translate (deplacement);
		} else {
			Vector3 deplacement = new Vector3 ((speed + speedbonus) * direction.x, (speed + speedbonus) * direction.y, 0f);// bas
			deplacement *= Time.deltaTime;	
			transform.Translate (deplacement);
		}
	}

	/// <summary>
	/// Moves at speedbaby only while inside the LimitX/LimitY box. A step that would leave it, or a
	/// "stop" draw, halts the baby and its walk animation.
	/// </summary>
	public void animation_baby(string orientation)
	{
		lieu_direction = "repos";
		metier = "repos";
		direction = new Vector2( 0.0f, 0.0f );
		if (orientation == "gauche" && gameObject.transform.position.x > LimitXmin) {
			direction = new Vector2( -1.0f, 0.0f );
		} else if (orientation == "droite" && gameObject.transform.position.x < LimitXmax) {
			direction = new Vector2( 1.0f, 0.0f );
		} else if (orientation == "bas" && gameObject.transform.position.y > LimitYmin) {
			direction = new Vector2( 0.0f, -1.0f );
		} else if (orientation == "haut" && gameObject.transform.position.y < LimitYmax) {
			direction = new Vector2( 0.0f, 1.0f );
		} else {
			orientation = "stop";
			gameObject.GetComponentInChildren<perso3> ().moving = false;
		}

		if (orientation != "stop") {
			gameObject.GetComponentInChildren<perso3> ().moving = true;
			gameObject.GetComponentInChildren<perso3> ().directionAnim = orientation;
			Vector3 deplacement = new Vector3 (speedbaby * direction.x, speedbaby * direction.y, 0f);// bas
			deplacement *= Time.deltaTime;	
			transform.Translate (deplacement);
		}
	}
}
