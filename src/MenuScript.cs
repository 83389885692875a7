/*
 * Runs the action menu of the selected villager. Affiche_menu_metier opens it,
 * Affiche_pouvoirSpell swaps button groups and stores the group name in Menu_current, and
 * change_metier handles each press that BoutonScriptMenu forwards with its metier_bouton string.
 * Every show or hide goes through deplace_icone to BoutonScriptMenu.placement_icone, where 1
 * slides an icon up and 0 slides it down. villageois must be assigned before these calls, and
 * FixedUpdate refreshes the stat texts while it is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuScript : MonoBehaviour {
	
	/// <summary>
	/// The villager every action applies to; most methods dereference it without a check, and only
	/// FixedUpdate tolerates null.
	/// </summary>
	public ScriptVillageois villageois;
    public static GameObject villageois_current;
	private GameObject menu_current;
	public Animator animator2;
	/// <summary>
	/// Names the shown group: "metier", "metier2", "pouvoir" or "baby"; Affiche_pouvoirSpell shows
	/// the job group for any other value.
	/// </summary>
	public string Menu_current = "metier";
	BoutonScriptMenu Boutonscript;
	

	string Nomduvillageois;
	string colorvie ="white";
	string colorage ="white";
	string AgeString ="X";

	void Start () {

	}
    
    /// <summary>
    /// Started by the FOUET branch; the half-second wait lets the whip effect play first. A resting
    /// villager is sent back to work at "poissons" with the job group shown, and any other villager
    /// just gets the buttons closed.
    /// </summary>
    IEnumerator CheckVillageoisAfterFouet() {
        
        yield return new WaitForSeconds(0.5f);
        if(villageois.metier=="repos") {
            villageois.metier="poissons";
            villageois.goto_direction("poissons",0); 
            Affiche_pouvoirSpell("metier");
        }else{
        Desactive_icone();
        }
        
        // int Random.Range excludes its max: with lvl 8 and a whip count of 2 the bounds are 8/4+2
        // = 4 and 8+2 = 10, so damage is 4 to 9.
        int RandomDegat = Random.Range(Mathf.CeilToInt(PlayerPrefs.GetInt("lvl")/4)+FleauxScript.Fleaux_Demon_NB_FOUET, Mathf.CeilToInt(PlayerPrefs.GetInt("lvl")+FleauxScript.Fleaux_Demon_NB_FOUET));
        villageois.Check_vie( RandomDegat,"FOUET");//FOUET c'est pour partir dans les nuage et réinitaliser la magie
        villageois.Utilisation_Pouvoir("fouet");
    }
   
    
	
	/// <summary>
	/// Dispatches on the button string. "PersoRare" returns first, then the endurance gate rejects
	/// jobs before any cost or job change, then there is one branch per spell, and any other string
	/// is assigned as the villager's job.
	/// </summary>
	public void change_metier(string boispierrenourriture) {
        // Only plays the star animation, and only when a sprite named after the villager plus "Av"
        // loads.
        if (boispierrenourriture == "PersoRare" ){
            string ResourceRare = villageois.nom+"Av";
            if(Resources.Load<Sprite>((ResourceRare))!=null){ 
            SoundEffectsHelper.Instance.MakeBuildingSoundfini();
            GameObject.Find("Etoile").GetComponent<Animator>().enabled=true;
            GameObject.Find("Etoile").GetComponent<SpriteRenderer>().sprite =  Resources.Load<Sprite>((ResourceRare));
            GameObject.Find("Etoile").GetComponent<Animator>().Play("UpDown2",0,0.01f); 
            }
            return;
        }

		// With no endurance left, every remaining request is refused, except for the Fairy, the
		// pouvoir and FOUET buttons, or while the whip is active. The shop button animates faster
		// and a sleep effect shows.
		if (Nombre_endurances.quantity < 1 && (villageois.nom != "Fairy" && boispierrenourriture != "pouvoir" && boispierrenourriture != "FOUET" && villageois.FouetActif == false)) {
			GameObject.Find ("Bt_Shop").GetComponent<Animator> ().speed = 2.0f;
			Vector3 vilgeoisY = new Vector3 (villageois.transform.position.x, villageois.transform.position.y + 0.9f, 0.5f);
			SpecialEffectsHelper.Instance.Animation_Enerv (vilgeoisY, villageois.transform, "ZZZ", 1);

				// Range(1, 5) gives 1 to 4, so exactly one of the four messages appears.
				int repos = Random.Range (1, 5);
					if (repos == 1) {
		WarningBulle.actualisation_info (TextManager.GetText ("villagerrepos1"), Color.blue);
					}
					if (repos == 2) {
		WarningBulle.actualisation_info (TextManager.GetText ("villagerrepos2"), Color.blue);
					}
						if (repos == 3) {
		WarningBulle.actualisation_info (TextManager.GetText ("villagerrepos3"), Color.blue);
						}
							if (repos == 4) {
		WarningBulle.actualisation_info (TextManager.GetText ("villagerrepos4"), Color.blue);
							}

			return;
		}



		if (boispierrenourriture == "pouvoir") {
			SoundEffectsHelper.Instance.MakeClicSound ();
			// Opening the spells needs more than 29 divin points and a villager who is not a baby;
			// otherwise only the annoyed effect shows.
			if (Nombre_divins.quantity > 29 & !villageois.baby) {
				if (Quest_bt_script.Quest_current == 11) {
					Quest_bt_script.NextQuest ();
				}

				 // Cycles the groups: pouvoir goes to metier2 once the quest passes 445 and to
				 // metier otherwise, metier2 goes to metier, and anything else goes to pouvoir.
				 if (Menu_current == "pouvoir") {
                     if(Quest_bt_script.Quest_current>445){
                     Affiche_pouvoirSpell ("metier2");
                     }else{
                     Affiche_pouvoirSpell ("metier");
                     }
				}else 
                if (Menu_current == "metier2") {
					Affiche_pouvoirSpell ("metier");
				} else 
				Affiche_pouvoirSpell ("pouvoir");
				
				
			} else {
				Vector3 vilgeoisY = new Vector3 (villageois.transform.position.x, villageois.transform.position.y + 0.8f, 0.5f);
				SpecialEffectsHelper.Instance.Animation_Enerv (vilgeoisY, villageois.transform, null, 1);
			}
		
		} 		else  if (boispierrenourriture == "SPEEDUP") {
			if (Quest_bt_script.Quest_current == 12) {
				Quest_bt_script.NextQuest ();
				
			}
			Debug.Log("villageois.transform.localScale.x"+villageois.transform.localScale.x);
			// Speed is refused while a speed bonus runs, the x scale is 1.1 or more, or the whip
			// is active. Otherwise it costs 30 points, and too few points show the sad effect at
			// the menu.
			if (villageois.speedbonus > 0 || villageois.transform.localScale.x >= 1.1f  || villageois.FouetActif) {
				Vector3 vilgeoisY = new Vector3 (villageois.transform.position.x, villageois.transform.position.y + 0.9f, 0.5f);
				SpecialEffectsHelper.Instance.Animation_Enerv (vilgeoisY, villageois.transform, null, 1);
			} else if (Nombre_divins.quantity >= 30) {
				SoundEffectsHelper.Instance.MakeBoostSound ();
				Nombre_divins.SubPoint (30);
				villageois.Utilisation_Pouvoir ("speed");
			} else {
				Vector3 coul = new Vector3 (this.transform.position.x, this.transform.position.y + 0.2f, 0.5f);
				SpecialEffectsHelper.Instance.Sad (coul);
			}
		

		} else if (boispierrenourriture == "BANKAI") {
            if (Quest_bt_script.Quest_current == 36) {
                Quest_bt_script.NextQuest ();
            }


				string ResourceString = villageois.nom+"Av";
            // Allowed only when points cover PrixBankaiSpell and no villager-plus-"Av" sprite
            // loads, the same test that PersoRare uses.
            if (Nombre_divins.quantity >= Nombre_Habitants.PrixBankaiSpell && Resources.Load<Sprite>((ResourceString))==null) {
				SoundEffectsHelper.Instance.MakeBoostSound ();
				Nombre_divins.SubPoint (Nombre_Habitants.PrixBankaiSpell);
				villageois.Utilisation_Pouvoir ("BANKAI");
				
			} else {
				Vector3 vilgeoisY = new Vector3 (villageois.transform.position.x, villageois.transform.position.y + 0.9f, 0.5f);
				SpecialEffectsHelper.Instance.Animation_Enerv (vilgeoisY, villageois.transform, null, 1);
			}

		}else if (boispierrenourriture == "STRONGUP") {

				if (Quest_bt_script.Quest_current == 13) {
					Quest_bt_script.NextQuest ();

				}
				// Strength is refused while the x scale is above 1 or the whip is active.
				if (villageois.transform.localScale.x > 1 || villageois.FouetActif) {
					Vector3 vilgeoisY = new Vector3 (villageois.transform.position.x, villageois.transform.position.y + 0.9f, 0.5f);
					SpecialEffectsHelper.Instance.Animation_Enerv (vilgeoisY, villageois.transform, null, 1);
				} else if (Nombre_divins.quantity >= Nombre_Habitants.PrixSpellForce) {
                    SoundEffectsHelper.Instance.MakeBoostSound();
                    Nombre_divins.SubPoint(Nombre_Habitants.PrixSpellForce);
					villageois.Utilisation_Pouvoir ("force");
				} else {
					Vector3 coul = new Vector3 (this.transform.position.x, this.transform.position.y + 0.2f, 0.5f);
					SpecialEffectsHelper.Instance.Sad (coul);
				}

		}else if (boispierrenourriture == "FOUET") {
              // The static count also widens the coroutine's damage range. Reaching FouetMaxCoup
              // ends the demon event: DemonGirl's quest click runs, the spell group closes, the
              // flag clears and DemonGirl moves to x -15.8.
              FleauxScript.Fleaux_Demon_NB_FOUET+=1;
                if(FleauxScript.Fleaux_Demon_NB_FOUET == Nombre_Habitants.FouetMaxCoup){
                    Quest_bt_script script = GameObject.Find("DemonGirl").GetComponent<Quest_bt_script>();
                    script.OnMouseDown();
                    OnOff_MenuPouvoir(0);//close menu spell
                    FleauxScript.Fleaux_Demon =false;
                    GameObject.Find("DemonGirl").transform.position = new Vector3(-15.8f,GameObject.Find("DemonGirl").transform.position.y,GameObject.Find("DemonGirl").transform.position.z);
                }
                
                Vector3 vilgeoisX = new Vector3 (villageois.transform.position.x, villageois.transform.position.y + 0.4f, villageois.transform.position.z - 0.5f );
                SpecialEffectsHelper.Instance.Animation_FouetF (vilgeoisX, villageois.transform);
                SoundEffectsHelper.Instance.MakeFouetF();
                
                // The effect and sound play now, and the damage follows half a second later.
                StartCoroutine(CheckVillageoisAfterFouet());
                
                
		} else if (boispierrenourriture == "Grandir") {
            		if (Quest_bt_script.Quest_current == 9) {
					Quest_bt_script. NextQuest ();
				}
			// Costs one gold, sets age to 15, lowers the grow button and shows the job group.
			// Quest 9 advances above whether or not gold suffices.
			if (Nombre_gold.coins >= 1) {
				Nombre_gold.SubCoins (1);
				villageois.age = 15;
                villageois.gestionBaby();
				deplace_icone (GameObject.Find ("PouvoirGrandir"),0);
                Affiche_pouvoirSpell ("metier");
				
				Vector3 coord = new Vector3 (villageois.transform.position.x + 0.5f, villageois.transform.position.y + 0.5f, villageois.transform.position.z - 1.5f);
				SpecialEffectsHelper.Instance.Animation_Enerv (coord, villageois.transform, "MoinsOr", 1);
				SoundEffectsHelper.Instance.MakebuySound ();
				
			} else {
				Vector3 coul = new Vector3 (this.transform.position.x, this.transform.position.y + 0.2f, 0.5f);
				SpecialEffectsHelper.Instance.Sad (coul);
			}
        
            }else{
		

		if (boispierrenourriture=="laine"){
		// Adds a villager with fixed stats, then falls through to the normal job assignment.
		Nombre_Habitants.New_Villageois("Lily","Lily",140,2.8f,12,150,0,0,"repos",0,0);
    	} 
	
		// A full store only shows the annoyed effect, and the job is still assigned below. The
		// portal uses >= and the others use >, so 10 of a max of 10 triggers the effect for
		// crystals but not for wood.
		Vector3 vilgeoisY = new Vector3 (villageois.transform.position.x, villageois.transform.position.y + 0.9f, villageois.transform.position.z - 1.5f);
			if (boispierrenourriture == "bois" & Nombre_bois.quantity > Nombre_bois.quantity_max) {
				SpecialEffectsHelper.Instance.Animation_Enerv (vilgeoisY, villageois.transform, null, 1);
			}
			if (boispierrenourriture == "pierres" & Nombre_pierres.quantity > Nombre_pierres.quantity_max) {
				SpecialEffectsHelper.Instance.Animation_Enerv (vilgeoisY, villageois.transform, null, 1);
			}
			if (boispierrenourriture == "nourritures" & Nombre_nourritures.quantity > Nombre_nourritures.quantity_max) {
				SpecialEffectsHelper.Instance.Animation_Enerv (vilgeoisY, villageois.transform, null, 1);
			}
			if (boispierrenourriture == "portail" & Nombre_crystal.quantity >= Nombre_crystal.quantity_max) {
				SpecialEffectsHelper.Instance.Animation_Enerv (vilgeoisY, villageois.transform, null, 1);
			}
			if (boispierrenourriture == "prier" & Nombre_divins.quantity > Nombre_divins.quantity_max) {
				SpecialEffectsHelper.Instance.Animation_Enerv (vilgeoisY, villageois.transform, null, 1);
			}

		
		// Changing job empties the carried load.
		villageois.Sac=0;
		villageois.metier=boispierrenourriture;
		villageois.goto_direction(boispierrenourriture,1);
		
		Desactive_icone();


		if(villageois.metier=="bois"){ SoundEffectsHelper.Instance.MakeboisSound();}
		else if (villageois.metier=="pierres"){ SoundEffectsHelper.Instance.MakePierreSound();}
		else if (villageois.metier=="poissons"){ SoundEffectsHelper.Instance.MakefishSound();}
		else  SoundEffectsHelper.Instance.MakeClicSound();
	
		// The voice is chosen from the sprite resource name, testing "f" before "m", so a name
		// containing both gets the female voice and a name with neither gets none.
		if(villageois.GetComponentInChildren<perso3>().persoRessourcesName.Contains("f")){
			SoundEffectsHelper.Instance.MakeSonFemme();
		}else if (villageois.GetComponentInChildren<perso3>().persoRessourcesName.Contains("m")){
			SoundEffectsHelper.Instance.MakeSonHomme();
		}

				// These quest steps advance on any job choice, while step 15 needs the prier job.
				if (Quest_bt_script.Quest_current == 1 || Quest_bt_script.Quest_current == 3 || Quest_bt_script.Quest_current == 5 || Quest_bt_script.Quest_current == 9) {
						Quest_bt_script.NextQuest ();
				}
				if (Quest_bt_script.Quest_current == 15 & boispierrenourriture == "prier") {
						Quest_bt_script.NextQuest ();
				}
			}
	
	}




	/// <summary>
	/// Plays a voice and the job sound, fills the info text, raises the spell button, then shows
	/// the baby group for a baby or anyone under 16 and the job group otherwise. FixedUpdate later
	/// rewrites the first line with the plain name.
	/// </summary>
	public void Affiche_menu_metier() {

	    Menu_current="metier";
		Debug.Log(villageois.id_save+ " IDPERSO "+villageois.nom);
        
        if(villageois.GetComponentInChildren<perso3>().persoRessourcesName.Contains("f")){
			SoundEffectsHelper.Instance.MakeSonFemme();
		}else if (villageois.GetComponentInChildren<perso3>().persoRessourcesName.Contains("m")){
			SoundEffectsHelper.Instance.MakeSonHomme();
		}else if (villageois.GetComponentInChildren<perso3>().persoRessourcesName.Contains("B")){
			SoundEffectsHelper.Instance.MakeSonFemme();
		}else   SoundEffectsHelper.Instance.MakeClicSound();
        
		if(villageois.metier=="bois"){ SoundEffectsHelper.Instance.MakeboisSound();}
		else if (villageois.metier=="pierres"){ SoundEffectsHelper.Instance.MakePierreSound();}
		else if (villageois.metier=="poissons"){ SoundEffectsHelper.Instance.MakefishSound();}
		else  SoundEffectsHelper.Instance.MakeClicSound();
		GameObject InfoPerso=  GameObject.Find("info_perso_menu");
        string Ansname="Ans";
        if(SauvegardeScript.Langue!="French"){Ansname="Yrs";}//Ans ou Yrs
		Nomduvillageois="XXX"+villageois.nom;
        if(villageois.nom=="Fairy" && SauvegardeScript.Langue=="French"){Nomduvillageois="Fée";}
        

		Debug.Log("PERSOINFO:"+Nomduvillageois+"Langue"+SauvegardeScript.Langue);
		InfoPerso.GetComponent<TextMesh>().text="    "+Nomduvillageois+"\n   "+villageois.vie+"      "+villageois.age+" "+Ansname+" \n     "+(villageois.speed+villageois.speedbonus)+"        "+villageois.Sac+"/"+(villageois.SacMax+villageois.SacMaxBonus);
		Debug.Log("MENUSCRIPT INFO VILLAGEOIS"+villageois.name);
		deplace_icone (GameObject.Find ("bouton_spell"),1);

		if(villageois.baby || villageois.age <16){
            Affiche_pouvoirSpell("baby");
        }else{
            Affiche_pouvoirSpell("metier");
        } 
		
}
	
		/// <summary>
		/// A null Choix keeps Menu_current and just reapplies it. Each branch sets the emblem from
		/// the sprite sheet and slides groups, and any group a branch does not touch stays where it
		/// is.
		/// </summary>
		public void Affiche_pouvoirSpell(string Choix=null) {
        if(Choix!=null){Menu_current=Choix;}
		SoundEffectsHelper.Instance.MakeClicSound();
	    
        if (Menu_current=="baby"){
            GameObject.Find("emblem_Icon_change").GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("01-Stuff2016")[2];
    		OnOff_MenuPouvoir(0);
    		OnOff_MenuMetier1(0);
            OnOff_MenuMetier2(0);
            deplace_icone (GameObject.Find ("PouvoirGrandir"),1);
        }else	if (Menu_current=="pouvoir"){
			GameObject.Find("emblem_Icon_change").GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("01-Stuff2016")[2];
			OnOff_MenuPouvoir(1);
			OnOff_MenuMetier1(0);
            OnOff_MenuMetier2(0);
		}else	if (Menu_current=="metier2"){
			// bouton_sheep belongs to both the spell group and the metier2 group. Lowering the
			// spell group first and raising metier2 second leaves it up, because placement_icone
			// keeps the last target.
			GameObject.Find("emblem_Icon_change").GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("01-Stuff2016")[0];
			OnOff_MenuPouvoir(0);
			OnOff_MenuMetier2(1);
		} else {
			GameObject.Find("emblem_Icon_change").GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("01-Stuff2016")[1];
			OnOff_MenuPouvoir(0);
			OnOff_MenuMetier2(0);
			OnOff_MenuMetier1(1);
		}
		
		Debug.Log("INFO Menu_current : "+Menu_current);
	

	}
	
	void OnOff_MenuMetier2(int OnOff=0) {
        deplace_icone (GameObject.Find ("bouton_sheep"),OnOff);
	}
	/// <summary>
	/// PouvoirGrandir is only lowered here; the baby branch raises it. Prier needs a divin capacity
	/// above 199, and the portal needs a quest past 43.
	/// </summary>
	void OnOff_MenuMetier1(int OnOff=0) {
			if(OnOff==0){
            deplace_icone (GameObject.Find ("PouvoirGrandir"),OnOff);
        	}
            
            deplace_icone (GameObject.Find ("bouton_wood"),OnOff);
			deplace_icone (GameObject.Find ("bouton_nourritures"),OnOff);
			deplace_icone (GameObject.Find ("bouton_pierres"),OnOff);
			if(Nombre_divins.quantity_max>199){deplace_icone (GameObject.Find ("bouton_prier"),OnOff);}


			if (Quest_bt_script.Quest_current>43){
				deplace_icone (GameObject.Find ("bouton_portail"),OnOff);
			}

	}
	
	/// <summary>
	/// Transformation shows after quest 35 or when the id8 pref is positive, and the whip shows
	/// only while the demon event runs.
	/// </summary>
	void OnOff_MenuPouvoir(int OnOff=0) {
		deplace_icone (GameObject.Find ("bouton_sheep"),OnOff);
		deplace_icone (GameObject.Find ("PouvoirSpeed"),OnOff);
		deplace_icone (GameObject.Find ("PouvoirForce"),OnOff);
	   if (Quest_bt_script.Quest_current > 35 || PlayerPrefs.GetInt("id8") >0){
			deplace_icone (GameObject.Find ("PouvoirTransformation"),OnOff);
		}
        if(FleauxScript.Fleaux_Demon){deplace_icone (GameObject.Find ("PouvoirFouet"),OnOff);}
	}
	
	
	/// <summary>
	/// Static, so it must find an object named Menu_Perso that carries this script.
	/// </summary>
	public static void Desactive_icone() {
		GameObject MENUINFOBOUTON=  GameObject.Find("Menu_Perso");
		MenuScript metiers= MENUINFOBOUTON.gameObject.GetComponent<MenuScript>();
        metiers.deplace_icone (GameObject.Find ("bouton_spell"),0);
	    metiers.OnOff_MenuMetier1(0);
        metiers.OnOff_MenuMetier2(0);
		metiers.OnOff_MenuPouvoir(0);
	}
	
	/// <summary>
	/// GameObject.Find returns null for absent or inactive objects, so those icons are skipped.
	/// </summary>
	public void deplace_icone(GameObject obj, int pos) {
		if (obj != null) {
			BoutonScriptMenu BT_script = obj.gameObject.GetComponent<BoutonScriptMenu> ();
			BT_script.placement_icone (pos);
		}
	}

	/// <summary>
	/// Rebuilds the three info texts with rich-text color tags on each physics step. Life under 30
	/// turns red. Age turns red within five years of ageMax, so age 56 with ageMax 60 gives 61 &gt;
	/// 60, but the value 999 is excluded. Speed is shown times ten.
	/// </summary>
	void FixedUpdate( ) {

		if (villageois!=null) {
				colorvie="white";
				colorage="white";
				AgeString="Ans";

				string AGEPERSO=string.Empty+villageois.age;
               
                if(SauvegardeScript.Langue!="French"){AgeString="Yrs";}//Ans ou Yrs

                Nomduvillageois=villageois.nom;
                if(villageois.nom=="Fairy" && SauvegardeScript.Langue=="French"){Nomduvillageois="Fée";}

				if (villageois.vie<30) { colorvie="red";}
				if (villageois.age+5>villageois.ageMax && villageois.age!=999) { colorage="red";}
				if (villageois.age==999) { AGEPERSO="999"; }

				GameObject perso_nom=  GameObject.Find("info_perso_menu");
				perso_nom.GetComponent<TextMesh> ().text="    "+Nomduvillageois;

				GameObject perso_stat1=  GameObject.Find("info_perso_menu1");
				perso_stat1.GetComponent<TextMesh> ().text="<color="+colorvie+">"+villageois.vie+"</color>\n"+(villageois.speed+villageois.speedbonus)*10+"";

				GameObject perso_stat2=  GameObject.Find("info_perso_menu2");
				perso_stat2.GetComponent<TextMesh> ().text="<color="+colorage+">"+AGEPERSO+"</color> "+AgeString+"\n"+villageois.Sac+"/"+(villageois.SacMax+villageois.SacMaxBonus);


		}

	}

}
