/*
 * Drives one button of the research screen, in one of two roles set by BoutonValide. A research
 * button shows its level, its next cost and the points balance, and applies its effect to static
 * game values. Clicking a research button opens the confirmation zone. Clicking the validation
 * button inside that zone buys one level for the linked research button. That purchase checks the
 * points and the maximum level, subtracts the points, writes the new level to PlayerPrefs and
 * calls actualisation_info on the research button, which reads the stored level back and refreshes
 * both the display and the effect.
 */
using UnityEngine;

public class Techno_Bt : MonoBehaviour {

	/// <summary>
	/// PlayerPrefs key that holds this research's level, and the value that selects which effect
	/// branch runs; a validation button overwrites it on each click with the linked button's id.
	/// </summary>
	public string id_Recherche;
	public GameObject TEXT_COUT;
	public GameObject TEXT_NV;
	public GameObject SoldePtsTechno;
	/// <summary>
	/// True for the confirmation button that performs the purchase, false for a research button
	/// that displays its info and opens the confirmation zone.
	/// </summary>
	public bool  BoutonValide;
	/// <summary>
	/// Confirmation panel; its child named "boutonmetier" carries the collider, so enabling or
	/// disabling that collider controls whether the panel can be clicked.
	/// </summary>
	public GameObject ZoneValidation;
	public int niveau_max=3;
	/// <summary>
	/// Copy of the stored level; a research button sets it in actualisation_info and OnMouseUp uses
	/// it to ignore clicks at the maximum.
	/// </summary>
	int niveau_actuel;
	public GameObject GameObject_for_bt_IdRecherche;//pour rÃ©cupÃ©rer le niveau actuel 
	/// <summary>
	/// Cost multiplier: the price is (level+1)*2*Coef_prix, so level 1 with Coef_prix 3 costs 12.
	/// </summary>
	public int Coef_prix=1;

	void Start (){
		//les boutons valides ont un sprite actualisÃ©e
		if (!BoutonValide){
			// A validation button has no level of its own to show; it reads the level when
			// clicked.
			actualisation_info();	}
	}
	
	
	/// <summary>
	/// Runs at Start and again after each purchase, so the static effect values are always rebuilt
	/// from the stored level rather than incremented.
	/// </summary>
	public void actualisation_info()
	{
		//cherche le niveau actuel grace Ã  la refenrece du bouton validation !!!		
		niveau_actuel=PlayerPrefs.GetInt(id_Recherche);
		//affiche le niveau actuel 
		TEXT_NV.GetComponent<TextMesh>().text="Niveau : "+niveau_actuel+"/"+niveau_max;
		
		// This line checks the system language, while the max-level text below checks
		// SauvegardeScript.Langue; an empty Langue keeps the French max text.
		if (Application.systemLanguage.ToString() !="French") {TEXT_NV.GetComponent<TextMesh>().text="Level : "+niveau_actuel+"/"+niveau_max;}
		//actualiser le prix acutel 
		if(niveau_actuel==niveau_max){TEXT_NV.GetComponent<TextMesh>().text="Niveau : Max"; 
			if (SauvegardeScript.Langue !="French" &&  SauvegardeScript.Langue !=string.Empty){TEXT_NV.GetComponent<TextMesh>().text="Level Max ";}}
		// Computed even at the maximum level; for example, level 2 with Coef_prix 1 gives 6.
		int prixactuel=((niveau_actuel+1)*2)*Coef_prix;
		TEXT_COUT.GetComponent<TextMesh>().text="X"+prixactuel;	
		//actualiser le solde actuel 
		SoldePtsTechno.GetComponent<TextMesh>().text="X"+Nombre_lvlxp.Pts_techno;	
		//desactive la zone le bouton
		ZoneValidation.GetComponent<SpriteRenderer>().enabled=false;
		// Children tagged "TEXT" are hidden, and "boutonmetier" loses both its sprite and its
		// collider, so the hidden panel cannot take clicks.
		foreach (Transform child in ZoneValidation.transform) 
		{
			if (child.tag=="TEXT") {child.GetComponent<MeshRenderer>().enabled=false;}
			if (child.name=="boutonmetier"){child.GetComponent<SpriteRenderer>().enabled=false;child.GetComponent<Collider2D>().enabled=false;}
		}
		//specifique au pour certain element liÃ© a une ressources 
		if (id_Recherche=="id0"){
			// The maximum energy is recomputed only when the stored friend count is above 6;
			// otherwise quantity_max keeps its current value.
			if (PlayerPrefs.GetInt("USER_NB_FRIENDS_PARTENAIRE")>6){Nombre_endurances.quantity_max=Nombre_endurances.CheckMaxEndurance();}
			if (Application.systemLanguage.ToString() !="French")
			{
				foreach (Transform child in transform) 
				{
					if (child.name=="text1"){ child.GetComponent<TextMesh>().text="Improves the max"; }
					if (child.name=="text2"){ child.GetComponent<TextMesh>().text="energy level :";  }
					if (child.name=="text3"){ child.GetComponent<TextMesh>().text="Cost : ";  }
				}
			}
		}
		if (id_Recherche=="id1"){
			// Carrying capacity grows by 5 per level: level 2 gives 20.
			Nombre_Habitants.SacMax=10+(niveau_actuel*5);
		
			if (Application.systemLanguage.ToString() !="French")
			{
				foreach (Transform child in transform) 
				{
					if (child.name=="text1"){ child.GetComponent<TextMesh>().text="Improves the new"; }
					if (child.name=="text2"){ child.GetComponent<TextMesh>().text="villager strength :";  }
					if (child.name=="text3"){ child.GetComponent<TextMesh>().text="Cost : ";  }
				}
			}
		}
		if (id_Recherche=="id2"){
			// Speed grows by 0.2 per level: level 3 gives 1.6.
			Nombre_Habitants.Vitesse=1f+(niveau_actuel*0.2f);
			if (Application.systemLanguage.ToString() !="French")
			{
				foreach (Transform child in transform) 
				{
					if (child.name=="text1"){ child.GetComponent<TextMesh>().text="Improves the new"; }
					if (child.name=="text2"){ child.GetComponent<TextMesh>().text="villager speed up :";  }
					if (child.name=="text3"){ child.GetComponent<TextMesh>().text="Cost : ";  }
				}
			}
		}
		if (id_Recherche=="id3"){	
			// Equal to the level; the id3 purchase path sets the same value and uses it to choose
			// which resource appears.
			Nombre_Habitants.Nb_ressources_add_4=0+(niveau_actuel);
			if (Application.systemLanguage.ToString() !="French")
			{
				foreach (Transform child in transform) 
				{
					if (child.name=="text1"){ child.GetComponent<TextMesh>().text="Create new ressource for"; }
					if (child.name=="text2"){ child.GetComponent<TextMesh>().text="wood, stone and fish";  }
					if (child.name=="text3"){ child.GetComponent<TextMesh>().text="Cost : ";  }
				}
			}
		}
		if (id_Recherche=="id4"){
			// Lifetime grows by 10 per level: level 1 gives 70.
			Nombre_Habitants.EsperanceVie=60+(niveau_actuel*10);
			if (Application.systemLanguage.ToString() !="French")
			{
				foreach (Transform child in transform) 
				{
					if (child.name=="text1"){ child.GetComponent<TextMesh>().text="Improves lifetime"; }
					if (child.name=="text2"){ child.GetComponent<TextMesh>().text="of villager :";  }
					if (child.name=="text3"){ child.GetComponent<TextMesh>().text="Cost : ";  }
				}
			}
		}

	
	}
	/// <summary>
	/// Closes the confirmation panel in the same way as actualisation_info, without touching any
	/// text or value.
	/// </summary>
	public void desactive_validation()
	{
		ZoneValidation.GetComponent<SpriteRenderer>().enabled=false;
		foreach (Transform child in ZoneValidation.transform) 
		{
			if (child.tag=="TEXT") {child.GetComponent<MeshRenderer>().enabled=false;}
			if (child.name=="boutonmetier"){child.GetComponent<SpriteRenderer>().enabled=false;child.GetComponent<Collider2D>().enabled=false;}
		}
	}
	/// <summary>
	/// For a research button this opens the confirmation; for a validation button it attempts the
	/// purchase for the linked research button.
	/// </summary>
	void OnMouseUp (){


		// The sound plays before the guards, so clicks that are then ignored are still heard.
		SoundEffectsHelper.Instance.MakeClicSound ();

		// A research button at its max opens nothing; a validation button checks the level of the
		// research it buys below.
		if (!BoutonValide && niveau_actuel==niveau_max){return;}
		//bug it responds without being activated
		if (!GetComponent<Renderer>().enabled){return;}

		//les boutons valides ont un sprite actualisÃ©e
		if (BoutonValide){
			//desactive la zone le bouton
			if (GameObject_for_bt_IdRecherche==null)
			{	
				ZoneValidation.GetComponent<SpriteRenderer>().enabled=false;
				foreach (Transform child in ZoneValidation.transform) 
				{
					if (child.tag=="TEXT") {child.GetComponent<MeshRenderer>().enabled=false;}
					if (child.name=="boutonmetier"){child.GetComponent<SpriteRenderer>().enabled=false;child.GetComponent<Collider2D>().enabled=false;}
				}	}
			else
			{
				//recupere l'id pour lequel il va agire sur les points
				id_Recherche=GameObject_for_bt_IdRecherche.GetComponent<Techno_Bt>().id_Recherche;
				//recupere le GUI pour actualiser
				Techno_Bt scriptref_actualisation=GameObject_for_bt_IdRecherche.GetComponent<Techno_Bt>();
				//info sur les prix et les niveaux
				int prixactuel=((niveau_actuel+1)*2)*scriptref_actualisation.Coef_prix;
				niveau_actuel=PlayerPrefs.GetInt(id_Recherche);
				//retire les points de technologies
				//******************************************************
				//****************upgrade cette technologie*************
				//******************************************************

				if (id_Recherche=="id0"){
					// Each branch reads the level and price again from storage and from the linked
					// button's Coef_prix, so the check uses the current saved state.
					niveau_actuel=PlayerPrefs.GetInt(id_Recherche);
					prixactuel=((niveau_actuel+1)*2)*scriptref_actualisation.Coef_prix;
					// Both conditions must hold; otherwise only the sad effect plays and neither
					// points nor level change.
					if(Nombre_lvlxp.Pts_techno>=prixactuel && niveau_actuel<scriptref_actualisation.niveau_max){
						Nombre_lvlxp.SubPointTechno(prixactuel);
						SpecialEffectsHelper.Instance.Star(transform.position);
						// The level is saved before the refresh, because actualisation_info reads
						// it back from PlayerPrefs to update the text and the effect.
						PlayerPrefs.SetInt(id_Recherche,niveau_actuel+1);
						//actualise le niveau actuel
						scriptref_actualisation.actualisation_info();
						// Buying id0 also grants 25 endurance points at once.
						Nombre_endurances.AddPoint(25);
						SoundEffectsHelper.Instance.MakeBuildingSoundfini();
					}
					else{ SpecialEffectsHelper.Instance.Sad(transform.position);}
				}
				if (id_Recherche=="id1"){
					niveau_actuel=PlayerPrefs.GetInt(id_Recherche);
					prixactuel=((niveau_actuel+1)*2)*scriptref_actualisation.Coef_prix;
					if(Nombre_lvlxp.Pts_techno>=prixactuel && niveau_actuel<scriptref_actualisation.niveau_max){
						Nombre_lvlxp.SubPointTechno(prixactuel);
						SpecialEffectsHelper.Instance.Star(transform.position);
						PlayerPrefs.SetInt(id_Recherche,niveau_actuel+1);
						scriptref_actualisation.actualisation_info();
						SoundEffectsHelper.Instance.MakeBuildingSoundfini();
					}
					else{ SpecialEffectsHelper.Instance.Sad(transform.position);}
				}
				if (id_Recherche=="id2"){
					niveau_actuel=PlayerPrefs.GetInt(id_Recherche);
					prixactuel=((niveau_actuel+1)*2)*scriptref_actualisation.Coef_prix;
					if(Nombre_lvlxp.Pts_techno>=prixactuel && niveau_actuel<scriptref_actualisation.niveau_max){
						Nombre_lvlxp.SubPointTechno(prixactuel);
						SpecialEffectsHelper.Instance.Star(transform.position);
						PlayerPrefs.SetInt(id_Recherche,niveau_actuel+1);
						scriptref_actualisation.actualisation_info();
						SoundEffectsHelper.Instance.MakeBuildingSoundfini();
					}
					else{ SpecialEffectsHelper.Instance.Sad(transform.position);}
				}
				if (id_Recherche=="id3"){
					//si on gagne un niveau 
					niveau_actuel=PlayerPrefs.GetInt(scriptref_actualisation.id_Recherche);
					prixactuel=((niveau_actuel+1)*2)*scriptref_actualisation.Coef_prix;
					if(Nombre_lvlxp.Pts_techno>=prixactuel && niveau_actuel<scriptref_actualisation.niveau_max){
						//actualise pour avoir les bonus sur les ressources en temp et en jeux 
						int  temp=niveau_actuel+1;
						Nombre_lvlxp.SubPointTechno(prixactuel);
						SpecialEffectsHelper.Instance.Star(transform.position);
						PlayerPrefs.SetInt(id_Recherche,niveau_actuel+1);
						scriptref_actualisation.actualisation_info();
						//precise la progression des ressources 3&4
						Nombre_Habitants.Nb_ressources_add_4=temp;
						//apparition de bonus !
						//ajoute une ressources bois
						if (temp==1){GameObject scieref=GameObject.Find("Arbre3");
							Vector3 place=new Vector3(scieref.transform.position.x-0.50f,scieref.transform.position.y,scieref.transform.position.z-0.5f);
							SpecialEffectsHelper.Instance.Spawn_hab_Fon(place);
							SpecialEffectsHelper.Instance.F_LightEffect(place, null);
							ArbreScript script_arbre=scieref.gameObject.GetComponent<ArbreScript>();
							script_arbre.NewRESSOURCE();
							//replace la case
							GameObject cameraObject = GameObject.Find("Camera");
							// The camera moves onto the new resource and keeps its own z so the
							// view depth stays the same.
							cameraObject.transform.position=new Vector3(scieref.transform.position.x,scieref.transform.position.y,cameraObject.transform.position.z);}
						//ajoute une ressources pierre
						if (temp==2){GameObject scieref=GameObject.Find("pierres4");
							Vector3 place=new Vector3(scieref.transform.position.x,scieref.transform.position.y+0.2f,scieref.transform.position.z-0.5f);
							SpecialEffectsHelper.Instance.Spawn_hab_Fon(place);
							SpecialEffectsHelper.Instance.F_LightEffect(place, null);
							PierreScript script_pierre=scieref.gameObject.GetComponent<PierreScript>();
							script_pierre.NewRESSOURCE();
							//replace la case
							GameObject cameraObject = GameObject.Find("Camera");
							// For stone the camera x follows the resource and y is fixed at -0.5.
							cameraObject.transform.position=new Vector3(scieref.transform.position.x,-0.5f,cameraObject.transform.position.z);}
						//ajoute une ressources poisson
						if (temp==3){GameObject scieref=GameObject.Find("poissons4");
							Vector3 place=new Vector3(scieref.transform.position.x,scieref.transform.position.y+0.1f,scieref.transform.position.z-0.5f);
							SpecialEffectsHelper.Instance.Spawn_hab_Fon(place);
							SpecialEffectsHelper.Instance.F_LightEffect(place, null);
							PoissonScript script_poisson=scieref.gameObject.GetComponent<PoissonScript>();
							script_poisson.NewRESSOURCE();
							//replace la case
							GameObject cameraObject = GameObject.Find("Camera");
							// For fish the camera goes to a fixed x and y instead of following the
							// resource.
							cameraObject.transform.position=new Vector3(-7.1f,-0.5f,cameraObject.transform.position.z);}
						
						//ramene au booster
						GameObject info_techno = GameObject.Find("Info_technologie");
						// Moves the info panel down to y -10, keeping its x and z, so the spawned
						// resource is in view.
						info_techno.gameObject.transform.position=new Vector3(info_techno.gameObject.transform.position.x,-10,info_techno.gameObject.transform.position.z);
						SoundEffectsHelper.Instance.MakeBuildingSoundfini();
					}
					else{  SpecialEffectsHelper.Instance.Sad(transform.position);}
										
					
				}
				if (id_Recherche=="id4"){
					niveau_actuel=PlayerPrefs.GetInt(id_Recherche);
					prixactuel=((niveau_actuel+1)*2)*scriptref_actualisation.Coef_prix;
					if(Nombre_lvlxp.Pts_techno>=prixactuel && niveau_actuel<scriptref_actualisation.niveau_max){
						Nombre_lvlxp.SubPointTechno(prixactuel);
						SpecialEffectsHelper.Instance.Star(transform.position);
						PlayerPrefs.SetInt(id_Recherche,niveau_actuel+1);
						scriptref_actualisation.actualisation_info();
						SoundEffectsHelper.Instance.MakeBuildingSoundfini();
					}
					else{ SpecialEffectsHelper.Instance.Sad(transform.position);}
				}
				
				
			}
		}
		else {

		//fait apparaitre la zone le bouton

		ZoneValidation.GetComponent<SpriteRenderer>().enabled=true;
		// Shows the panel's texts, switches them to English when the system language is not
		// French, and restores the collider so the validation button can be clicked.
		foreach (Transform child in ZoneValidation.transform) 
		{
			if (child.tag=="TEXT") {child.GetComponent<MeshRenderer>().enabled=true;}
			if (Application.systemLanguage.ToString() !="French"){
				if (child.name=="Text1"){ child.GetComponent<TextMesh>().text="the research";  }
				if (child.name=="Text2"){ child.GetComponent<TextMesh>().text="Yes";  }
				if (child.name=="Text3"){ child.GetComponent<TextMesh>().text="Launch";  }
				if (child.name=="Text4"){ child.GetComponent<TextMesh>().text="No";  }}

			if (child.name=="boutonmetier"){child.GetComponent<SpriteRenderer>().enabled=true;child.GetComponent<Collider2D>().enabled=true;}
		}

		}

	}

}
