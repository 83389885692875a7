using UnityEngine;

/// <summary>
/// Town hall: villagers heading here drop off their bag, eat, pay energy and are sent back to their
/// job.
/// </summary>
public class HotelVilleScript : MonoBehaviour {

	Animator animator;

	void Start () {
	animator = GetComponent<Animator> ();
		// The animation is held still until the first villager arrives.
		animator.speed = 0;
	}

	public void animation_hotel(){
		animator.Play ("bigup", 0, 0.1f);
	}

	void OnTriggerStay2D (Collider2D coll)
	{
		if (coll.tag == "Player")
		{
			ScriptVillageois shvs_screp = coll.gameObject.GetComponent<ScriptVillageois>();
			if(shvs_screp!=null)
			{
				// OnTriggerStay2D fires every physics step; changing lieu_direction here makes
				// each visit count once.
				if(shvs_screp.lieu_direction == "hoteldeville")
				{ 
					shvs_screp.directionString = "droite"; 
					shvs_screp.lieu_direction = shvs_screp.metier; 
					animator.speed=1;
					animation_hotel();				

					if (Nombre_nourritures.quantity < 0) 
					{
						//DEFAITE FAMINE
						WarningBulle.actualisation_info(shvs_screp.nom+" "+TextManager.GetText("hungry"),Color.red);
						// Hunger damage is between level/4 and level/2. Integer division runs
						// before Ceil, so level 10 gives Range(2, 5), which is 2 to 4.
						int valeurdegatfaim=UnityEngine.Random.Range((int)Mathf.Ceil(PlayerPrefs.GetInt ("lvl")/4),(int)Mathf.Ceil(PlayerPrefs.GetInt ("lvl")/2));
						shvs_screp.Check_vie(valeurdegatfaim,"faim");
						// A villager killed by hunger skips the gain, energy cost and save below.
						if(shvs_screp.vie<1){ return;}
					}
					else 
					{
						//VITAL EAT
						Nombre_nourritures.SubPoint(Nombre_Habitants.ConsommationNourriture); 
						// Each meal gives "id10" + 1 experience, so 1 when the key is unset.
						int malus_amerique = PlayerPrefs.GetInt ("id10")+1;
						Nombre_lvlxp.AddPoint(malus_amerique); 
						//bulle faim
						if (Nombre_nourritures.quantity < 30 && Nombre_nourritures.quantity > 3) {
							WarningBulle.actualisation_info(TextManager.GetText("Needfood"),Color.red);
							Vector3 posituonSAdness = 	new Vector3(shvs_screp.transform.position.x, shvs_screp.transform.position.y + 0.9f, shvs_screp.transform.position.z + 0.5f);
							SpecialEffectsHelper.Instance.Animation_faim (posituonSAdness, shvs_screp.transform);
						}
					}

	
					//MAX PUB FEE	
					if(Nombre_endurances.quantity==0)
					{
						SauvegardeScript.FairyPUB++; 
						if(SauvegardeScript.FairyPUB==6 && PlayerPrefs.GetInt("NoPub")!=1) {WarningBulle.actualisation_info(TextManager.GetText ("PubSansEnergy"),Color.red);}
						if(Random.Range(1,20)>15 &&SauvegardeScript.FairyPUB>10){}
					}

					//GAIN RESSOURCES
					if(shvs_screp.metier=="bois") {Nombre_bois.AddPoint(shvs_screp.Sac); SpecialEffectsHelper.Instance.Animation_Enerv (transform.position, transform, "PlusBois", shvs_screp.Sac);}
					else if(shvs_screp.metier=="prier") {Nombre_divins.AddPoint(shvs_screp.Sac); SpecialEffectsHelper.Instance.Animation_Enerv (transform.position, transform, "PlusDivin", shvs_screp.Sac);}
					else if(shvs_screp.metier=="pierres") {Nombre_pierres.AddPoint(shvs_screp.Sac); SpecialEffectsHelper.Instance.Animation_Enerv (transform.position, transform, "PlusPierre", shvs_screp.Sac);}
					else if(shvs_screp.metier=="poissons") {Nombre_nourritures.AddPoint(shvs_screp.Sac); SpecialEffectsHelper.Instance.Animation_Enerv (transform.position, transform, "PlusNourriture", shvs_screp.Sac); shvs_screp.directionString="gauche";}
					// The bag is emptied once its content is credited, so it is not counted twice.
					shvs_screp.Sac=0;





					//ACTION ENDURANCE/DIVIN
					if(shvs_screp.nom=="Lily"){
						Nombre_endurances.SubPoint(2);
						Vector3 posituonSAdness = 	new Vector3(shvs_screp.transform.position.x, shvs_screp.transform.position.y + 0.9f, shvs_screp.transform.position.z + 0.5f);
						SpecialEffectsHelper.Instance.Animation_Enerv (posituonSAdness, shvs_screp.transform, "CoutEnd", -2);
					}else if(shvs_screp.FouetActif || shvs_screp.nom=="Fairy"){
						Vector3 posituonSAdness = 	new Vector3(shvs_screp.transform.position.x, shvs_screp.transform.position.y + 0.9f, shvs_screp.transform.position.z + 0.5f);
						SpecialEffectsHelper.Instance.Animation_Enerv (posituonSAdness, shvs_screp.transform, "CoutEnd", 0);
					}else if(Nombre_endurances.quantity<1){
						Vector3 posituonSAdness = 	new Vector3(shvs_screp.transform.position.x, shvs_screp.transform.position.y + 0.9f, shvs_screp.transform.position.z + 0.5f);
						SpecialEffectsHelper.Instance.Animation_Enerv (posituonSAdness, shvs_screp.transform, "ZZZ", 1);
						shvs_screp.metier="repos"; shvs_screp.goto_direction("repos",0);
					}else {
						Nombre_endurances.SubPoint(1);
						Vector3 posituonSAdness = 	new Vector3(shvs_screp.transform.position.x, shvs_screp.transform.position.y + 0.9f, shvs_screp.transform.position.z + 0.5f);
						SpecialEffectsHelper.Instance.Animation_Enerv (posituonSAdness, shvs_screp.transform, "CoutEnd", -1);
					}
					
					if(shvs_screp.metier=="portail"){
						int Sac_stock=shvs_screp.SacMax+shvs_screp.SacMaxBonus;
						int Sac_conso=0;
						// Crystal fill in percent: 30 of 120 gives 25, which takes wood.
						// quantity_max of zero would divide by zero.
						int netat =  ((Nombre_crystal.quantity*100)/Nombre_crystal.quantity_max);
						if (netat>0 && netat<25)
						{
							// Sac_conso holds the stock left after the cost: a stock that can't pay
							// sends the villager to rest.
							Sac_conso=Nombre_nourritures.quantity-Sac_stock;
							Nombre_nourritures.SubPoint(Sac_stock);
							SpecialEffectsHelper.Instance.Animation_Enerv (transform.position, transform, "MoinsNourriture", Sac_stock);
						}
						if (netat>24 && netat<50)
						{
							Sac_conso=Nombre_bois.quantity-Sac_stock;
							Nombre_bois.SubPoint(Sac_stock);
							SpecialEffectsHelper.Instance.Animation_Enerv (transform.position, transform, "MoinsBois", Sac_stock);
						}
						if (netat>49 && netat<75)
						{
							Sac_conso=Nombre_pierres.quantity-Sac_stock;
							Nombre_pierres.SubPoint(Sac_stock);
							SpecialEffectsHelper.Instance.Animation_Enerv (transform.position, transform, "MoinsPierre", Sac_stock);
						}
						if (netat>74)
						{
							Sac_conso=Nombre_divins.quantity-Sac_stock;
							Nombre_divins.SubPoint(Sac_stock);
							SpecialEffectsHelper.Instance.Animation_Enerv (transform.position, transform, "MoinsDivin", Sac_stock);
						}
						if(Sac_conso<0){shvs_screp.lieu_direction="repos";}
						shvs_screp.Sac = Sac_stock;
					}
					
		
					// Saved after every change above so the stored villager matches.
					SauvegardeScript.SaveGameObject_Hab(coll.gameObject);
				}
			} 
		}
	}

}
