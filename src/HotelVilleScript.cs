/*
 * The town hall trigger that handles each villager sent to it. When a Player-tagged villager
 * heading to "hoteldeville" stays inside, it sends the villager back toward its job and plays the
 * hall animation. It then feeds the villager or deals hunger damage, deposits the carried Sac into
 * the job's counter, charges endurance, and loads portal workers with resources. Finally it saves
 * the villager. The animator is frozen at speed 0 until the first visit.
 */
using UnityEngine;

public class HotelVilleScript : MonoBehaviour {

	Animator animator;

	void Start () {
	animator = GetComponent<Animator> ();
		animator.speed = 0;
	}

	public void animation_hotel(){
		animator.Play ("bigup", 0, 0.1f);
	}

	void OnTriggerStay2D (Collider2D coll)
	{
		if (coll.tag == "Player")
		{
			ScriptVillageois villageois = coll.gameObject.GetComponent<ScriptVillageois>();
			if(villageois!=null)
			{
				// Changing lieu_direction right away means the villager is handled only once per
				// visit, even though the trigger fires every frame.
				if(villageois.lieu_direction == "hoteldeville")
				{ 
					villageois.directionString = "droite"; 
					villageois.lieu_direction = villageois.metier; 
					animator.speed=1;
					animation_hotel();				

					if (Nombre_nourritures.quantity < 0) 
					{
						//DEFAITE FAMINE
						WarningBulle.actualisation_info(villageois.nom+" "+TextManager.GetText("hungry"),Color.red);
						// Integer division runs before Ceil, and the int Range excludes its
						// maximum. Level 10 gives Range(2, 5), so 2 to 4 damage.
						int valeurdegatfaim=UnityEngine.Random.Range((int)Mathf.Ceil(PlayerPrefs.GetInt ("lvl")/4),(int)Mathf.Ceil(PlayerPrefs.GetInt ("lvl")/2));
						villageois.Check_vie(valeurdegatfaim,"faim");
						// A villager that dies here gets no deposit, endurance charge or save.
						if(villageois.vie<1){ return;}
					}
					else 
					{
						//VITAL EAT
						Nombre_nourritures.SubPoint(Nombre_Habitants.ConsommationNourriture); 
						// Each visit with food gives 1 XP plus the PlayerPrefs id10 level.
						int gain_xp = PlayerPrefs.GetInt ("id10")+1;
						Nombre_lvlxp.AddPoint(gain_xp); 
						//bulle faim
						if (Nombre_nourritures.quantity < 30 && Nombre_nourritures.quantity > 3) {
							WarningBulle.actualisation_info(TextManager.GetText("Needfood"),Color.red);
							Vector3 anim_position = 	new Vector3(villageois.transform.position.x, villageois.transform.position.y + 0.9f, villageois.transform.position.z + 0.5f);
							SpecialEffectsHelper.Instance.Animation_faim (anim_position, villageois.transform);
						}
					}

	
					//MAX PUB FEE	
					if(Nombre_endurances.quantity==0)
					{
						SauvegardeScript.FairyPUB++; 
						// The warning shows only on the sixth zero-endurance visit, and only when
						// NoPub is not 1.
						if(SauvegardeScript.FairyPUB==6 && PlayerPrefs.GetInt("NoPub")!=1) {WarningBulle.actualisation_info(TextManager.GetText ("PubSansEnergy"),Color.red);}
						if(Random.Range(1,20)>15 &&SauvegardeScript.FairyPUB>10){}
					}

					//GAIN RESSOURCES
					if(villageois.metier=="bois") {Nombre_bois.AddPoint(villageois.Sac); SpecialEffectsHelper.Instance.Animation_Enerv (transform.position, transform, "PlusBois", villageois.Sac);}
					else if(villageois.metier=="prier") {Nombre_divins.AddPoint(villageois.Sac); SpecialEffectsHelper.Instance.Animation_Enerv (transform.position, transform, "PlusDivin", villageois.Sac);}
					else if(villageois.metier=="pierres") {Nombre_pierres.AddPoint(villageois.Sac); SpecialEffectsHelper.Instance.Animation_Enerv (transform.position, transform, "PlusPierre", villageois.Sac);}
					else if(villageois.metier=="poissons") {Nombre_nourritures.AddPoint(villageois.Sac); SpecialEffectsHelper.Instance.Animation_Enerv (transform.position, transform, "PlusNourriture", villageois.Sac); villageois.directionString="gauche";}
					// Sac is emptied after every visit, even when the job deposits nothing.
					villageois.Sac=0;





					//ACTION ENDURANCE/DIVIN
					if(villageois.nom=="Lily"){
						Nombre_endurances.SubPoint(2);
						Vector3 anim_position = 	new Vector3(villageois.transform.position.x, villageois.transform.position.y + 0.9f, villageois.transform.position.z + 0.5f);
						SpecialEffectsHelper.Instance.Animation_Enerv (anim_position, villageois.transform, "CoutEnd", -2);
					}else if(villageois.FouetActif || villageois.nom=="Fairy"){
						Vector3 anim_position = 	new Vector3(villageois.transform.position.x, villageois.transform.position.y + 0.9f, villageois.transform.position.z + 0.5f);
						SpecialEffectsHelper.Instance.Animation_Enerv (anim_position, villageois.transform, "CoutEnd", 0);
					}else if(Nombre_endurances.quantity<1){
						Vector3 anim_position = 	new Vector3(villageois.transform.position.x, villageois.transform.position.y + 0.9f, villageois.transform.position.z + 0.5f);
						SpecialEffectsHelper.Instance.Animation_Enerv (anim_position, villageois.transform, "ZZZ", 1);
						villageois.metier="repos"; villageois.goto_direction("repos",0);
					}else {
						Nombre_endurances.SubPoint(1);
						Vector3 anim_position = 	new Vector3(villageois.transform.position.x, villageois.transform.position.y + 0.9f, villageois.transform.position.z + 0.5f);
						SpecialEffectsHelper.Instance.Animation_Enerv (anim_position, villageois.transform, "CoutEnd", -1);
					}
					
					if(villageois.metier=="portail"){
						int Sac_stock=villageois.SacMax+villageois.SacMaxBonus;
						int Sac_conso=0;
						// The crystal fill sets which resource loads the portal worker. 30 of 100
						// gives 30 %, which takes wood. A fill of 0 matches no band, so nothing is
						// taken.
						int pourcentage =  ((Nombre_crystal.quantity*100)/Nombre_crystal.quantity_max);
						if (pourcentage>0 && pourcentage<25)
						{
							// Sac_conso holds the stock left after the cost: a stock that can't pay
							// sends the villager to rest.
							Sac_conso=Nombre_nourritures.quantity-Sac_stock;
							Nombre_nourritures.SubPoint(Sac_stock);
							SpecialEffectsHelper.Instance.Animation_Enerv (transform.position, transform, "MoinsNourriture", Sac_stock);
						}
						if (pourcentage>24 && pourcentage<50)
						{
							Sac_conso=Nombre_bois.quantity-Sac_stock;
							Nombre_bois.SubPoint(Sac_stock);
							SpecialEffectsHelper.Instance.Animation_Enerv (transform.position, transform, "MoinsBois", Sac_stock);
						}
						if (pourcentage>49 && pourcentage<75)
						{
							Sac_conso=Nombre_pierres.quantity-Sac_stock;
							Nombre_pierres.SubPoint(Sac_stock);
							SpecialEffectsHelper.Instance.Animation_Enerv (transform.position, transform, "MoinsPierre", Sac_stock);
						}
						if (pourcentage>74)
						{
							Sac_conso=Nombre_divins.quantity-Sac_stock;
							Nombre_divins.SubPoint(Sac_stock);
							SpecialEffectsHelper.Instance.Animation_Enerv (transform.position, transform, "MoinsDivin", Sac_stock);
						}
						if(Sac_conso<0){villageois.lieu_direction="repos";}
						// Sac is set to the full stock even when the resource fell short, and a
						// shortfall sends the villager to rest.
						villageois.Sac = Sac_stock;
					}
					
		
					SauvegardeScript.SaveGameObject_Hab(coll.gameObject);
				}
			} 
		}
	}

}
