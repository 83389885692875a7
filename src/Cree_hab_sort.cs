/*
 * A multi-purpose action button whose Quelle_Action string picks one of four effects. It can buy a
 * new villager with food, start the fire plague through FleauxScript for divine points, restore a
 * tree, stone or fish spot for divine points, or harvest one crystal from the portal when the
 * crystal counter is full. Each success moves the button to y = -5. A failure shows a sad effect
 * at the button. actualisation_des_champs copies three strings onto same-named child labels.
 */
using UnityEngine;

public class Cree_hab_sort : MonoBehaviour {
	
	public int prix;
	public string typeduprix;
	public string Quelle_Action;
	public GameObject Batiments_selected;
	public string NOMBAT;
	
	public string texttop;
	public string TextBatAchat;
	public string Nb_Hab;
	
	void Start () {
	}
	
	void OnMouseUp(){
		if(Quelle_Action=="NewHabitant")
		{ 
			// Affordability is tested against prix and the population cap, but the amount deducted
			// is Nombre_Habitants.PrixNewVillageois.
			if(Nombre_nourritures.quantity>=prix && Nombre_Habitants.quantity < Nombre_Habitants.quantity_max)
			{
				//Quest
				if(Quest_bt_script.Quest_current==8){Quest_bt_script.NextQuest();}
				
				//Pay
				Nombre_nourritures.SubPoint (Nombre_Habitants.PrixNewVillageois);
				// XP scales with the population before the new villager is added: 5 villagers give
				// 10 XP.
				Nombre_lvlxp.AddPoint(Nombre_Habitants.quantity*2);
				
				//New
				if(Nombre_Habitants.quantity==0){	Nombre_Habitants.New_Villageois ("Hope", null, 20, 3f, 16, 150, 0f, 0f, "repos", 0, 0); }
				else {	Nombre_Habitants.New_Villageois (null, null, 10, 1f, 0, 100, 0f, 0f, "repos", 0, 0);}
				
				// The sound is chosen from the parity of Nombre_Habitants.quantity.
				if(Nombre_Habitants.quantity % 2 == 0 ) SoundEffectsHelper.Instance.MakeNewGirlSound(); else SoundEffectsHelper.Instance.MakenewHommeSound();
				transform.position = new Vector3(transform.position.x,-5,transform.position.z);
			} else { 
				// Quest 8 also advances when the click fails because the cap is reached, even
				// though no villager is bought.
				if(Quest_bt_script.Quest_current==8 && Nombre_Habitants.quantity >= Nombre_Habitants.quantity_max){Quest_bt_script.NextQuest();}
				Vector3 posituon = new Vector3 (transform.position.x, transform.position.y,0.5f); 
				SpecialEffectsHelper.Instance.Sad(posituon);}
		}
		
		if(Quelle_Action=="fire")
		{ 
			if(Nombre_divins.quantity>=prix)
			{
				SoundEffectsHelper.Instance.MakeRezRessSound();
				GameObject evenement_fleaux=GameObject.Find("EVENT_FLEAUX");
					FleauxScript script_fleaux = evenement_fleaux.gameObject.GetComponent<FleauxScript>();
					// Passing "0" makes active_Fleau set FLEAUXTIME to the current time. Any
					// plague already running then ends on FleauxScript's next one-second tick.
					script_fleaux.active_Fleau("0");
				Nombre_divins.SubPoint (prix);
				SpecialEffectsHelper.Instance.MAGICF(transform.position);
				transform.position = new Vector3(transform.position.x,-5,transform.position.z);
				if(Quest_bt_script.Quest_current==24){Quest_bt_script.NextQuest();}
			} else { 
				Vector3 posituon = new Vector3 (transform.position.x, transform.position.y,0.5f); 
				SpecialEffectsHelper.Instance.Sad(posituon);}
		}
		
		if(Quelle_Action=="renaitreB")
		{ 
			// This action's cost comes from Nombre_Habitants.Ressources_prix, not prix. NOMBAT
			// decides which component on Batiments_selected gets Restauration_ress.
			if(Nombre_divins.quantity>=Nombre_Habitants.Ressources_prix)
			{
				SoundEffectsHelper.Instance.MakeRezRessSound();
				Nombre_divins.SubPoint (Nombre_Habitants.Ressources_prix);
				if(NOMBAT=="ARBRE")
				{
					ArbreScript script_arbre = Batiments_selected.gameObject.GetComponent<ArbreScript>();
					script_arbre.Restauration_ress ();
				}
				if(NOMBAT=="PIERRE")
				{
					PierreScript script_pierre = Batiments_selected.gameObject.GetComponent<PierreScript>();
					script_pierre.Restauration_ress ();
				}
				if(NOMBAT=="POISSON")
				{
					PoissonScript script_poisson = Batiments_selected.gameObject.GetComponent<PoissonScript>();
					script_poisson.Restauration_ress ();
				}
				transform.position = new Vector3(transform.position.x,-5,transform.position.z);
			} else { 
				Vector3 posituon = new Vector3 (transform.position.x, transform.position.y,0.5f); 
				SpecialEffectsHelper.Instance.Sad(posituon);}
		}
		
		if(Quelle_Action=="RecoltePortail")
		{ 
			// The harvest only works once the crystal quantity reaches quantity_max. The reward
			// goes to the separate crystal counter through AddPointCrystal.
			if(Nombre_crystal.quantity >= Nombre_crystal.quantity_max)
			{
				SoundEffectsHelper.Instance.MakeRezRessSound();
				Nombre_crystal.AddPointCrystal (1);
				SpecialEffectsHelper.Instance.MAGICF(GameObject.Find("Portail_Particules").transform.position);
				SpecialEffectsHelper.Instance.Star(GameObject.Find("Portail_Particules").transform.position);
				transform.position = new Vector3(transform.position.x,-5,transform.position.z);
			} else { 
				Vector3 posituon = new Vector3 (transform.position.x, transform.position.y,0.5f);
				SpecialEffectsHelper.Instance.Sad(posituon);}
		}
	}

	public void actualisation_des_champs(){
		foreach(Transform child in transform){
			if(child.name == "texttop") {child.GetComponent<TextMesh>().text=texttop;}
			if(child.name == "TextBatAchat") {child.GetComponent<TextMesh>().text=TextBatAchat;}
			if(child.name == "Nb_Hab") {child.GetComponent<TextMesh>().text=Nb_Hab;}
		}
	}
}
