/*
 * Runs timed plague events. active_Fleau starts one named or random plague, records it in
 * Fleaux_current with an end time in FLEAUXTIME, and applies its effects. FixedUpdate works once
 * per wall-clock second. During fire it drains wood, and once FLEAUXTIME has passed it undoes the
 * plague's effects and clears both fields. Start resets the state and reads PlayerPrefs key id7 to
 * enable the demon whip.
 */
using UnityEngine;
using System;

public class FleauxScript : MonoBehaviour {

	public static string Fleaux_current = "";
	private float FLEAUXTIME;
	public GameObject FleauN1;
	public GameObject FleauN2;
	public GameObject FleauN3;
	public GameObject FleauN4;
	public GameObject FleauN5;
	public GameObject FleauN6;
	public GameObject FleauN7;
	public static bool Fleaux_Demon;
	public static int Fleaux_Demon_NB_FOUET;
	int tempvalint;


	void Start () {
		//Init
		FLEAUXTIME=0;
		Fleaux_current="";
		Fleaux_Demon=false;
		int niveau_fouet=PlayerPrefs.GetInt("id7");
		if(niveau_fouet >0)
		{
			Fleaux_Demon=true;
			// Whip level 2 gives 15 + 20 = 35 maximum strokes.
			Nombre_Habitants.FouetMaxCoup=15+(niveau_fouet*10);
		}
	}


	GameObject TemporaireFLEAUX;
	int SecondNow, lastsecond;
	int Nombre_de_fleaux;
	void FixedUpdate () {
		// The body runs only when DateTime.Now.Second changes, so its effects happen about once
		// per second, not on every physics step.
		SecondNow=System.DateTime.Now.Second;if(SecondNow!=lastsecond){lastsecond=SecondNow;
			//case bois fire
			if(Fleaux_current=="fire" && Nombre_bois.quantity>2)
			{
				// Integer math drops the remainder: 57 wood loses 5. The guard keeps at least 3
				// wood before any drain.
				tempvalint=10*Nombre_bois.quantity/100; 
				Nombre_bois.SubPoint(tempvalint); 
				SpecialEffectsHelper.Instance.Animation_Enerv (transform.position, transform, "MoinsBois", tempvalint);
			}
			// A FLEAUXTIME of 0 means no timed plague. The rain undo subtracts tempvalint, which
			// still holds the level added when rain started, because the fire drain is the only
			// other writer and only one plague runs at a time.
			if(FLEAUXTIME < Time.time && FLEAUXTIME!=0)
			{
				if(Fleaux_current=="pluie"){FleauN1.particleEmitter.emit=false;Nombre_Habitants.ConsommationNourriture-=tempvalint;}
				if(Fleaux_current=="chauve"){}
				if(Fleaux_current=="fire"){Destroy (TemporaireFLEAUX);}
				if(Fleaux_current=="froid"){FleauN3.transform.localPosition = new Vector3(15f, 0f, 30f);Destroy (TemporaireFLEAUX);}
				if(Fleaux_current=="monstre"){FleauN6.transform.localPosition = new Vector3(15f, 0f, 30f);}
				Debug.Log("FLEAUX DISABLE");
				FLEAUXTIME=0f;	
				Fleaux_current="";
			}
		}//timechange
	}
	
	public void active_Fleau(string nomfleau)
	{
		// "0" forces the end time to now. With a plague active, the early return below follows and
		// FixedUpdate clears it on the next tick.
		if(nomfleau=="0"){FLEAUXTIME = Time.time;}
		Debug.Log("LE FLEAUX AV :"+ Fleaux_current+"|");
		// Only one plague can be active at a time; further requests are ignored.
		if(Fleaux_current!="") return;
	
		Nombre_de_fleaux=8;
		if(Quest_bt_script.Quest_current>99) Nombre_de_fleaux++;//fouet demon
		
		if(nomfleau=="random")
		{
			// Range returns 0 to 7, or 0 to 8 past quest 99. Rolls 0 and 1 both give cold. A roll
			// of 7 or 8 leaves the name as "random", so nothing starts.
			int tirage=UnityEngine.Random.Range(0,Nombre_de_fleaux);
			if(tirage==0 || tirage==1){nomfleau="froid";}
			else if(tirage==2){nomfleau="pluie";}
			else if(tirage==3){nomfleau="fire";}
			else if(tirage==4){nomfleau="chauve";}
			else if(tirage==5){nomfleau="DemonFouet";}
			else if(tirage==6){nomfleau="monstre";}
		}
		if(nomfleau=="froid"){
			WarningBulle.actualisation_info(TextManager.GetText("FleauxCold"),Color.red);
			TemporaireFLEAUX =  (GameObject)Instantiate(FleauN4);
			FLEAUXTIME = Time.time+40;
			Fleaux_current=nomfleau;
			FleauN3.transform.localPosition = new Vector3(0f, 0f, 30f);
		}
		if(nomfleau=="pluie"){
			tempvalint=Nombre_lvlxp.lvl; 
			// The warning shows the new total consumption: level 4 with consumption 3 shows 7.
			int consommation=tempvalint+Nombre_Habitants.ConsommationNourriture;
			WarningBulle.actualisation_info(TextManager.GetText("FleauxRain")+consommation,Color.red);
			FLEAUXTIME = Time.time+60;FleauN1.particleEmitter.emit=true;Fleaux_current=nomfleau;
			Nombre_Habitants.ConsommationNourriture+=tempvalint;
			SoundEffectsHelper.Instance.MakePluieSound();
		}
		if(nomfleau=="chauve"){
			WarningBulle.actualisation_info(TextManager.GetText("FleauxBat"),Color.red);
			FLEAUXTIME = Time.time+15;Fleaux_current=nomfleau;
			
			// Spawns 8 plus the player level, so level 3 gives 11 bats under Personnages.
			for (int i = 0; i < 8+Nombre_lvlxp.lvl; i++) 
			{
				GameObject BatFleau=(GameObject) Instantiate(Resources.Load("072-Bird02b_12"));
				BatFleau.transform.parent=GameObject.Find ("Personnages").transform;
			}
								
		}
		if(nomfleau=="fire"){
			WarningBulle.actualisation_info(TextManager.GetText("FleauxFire"),Color.red);
			FLEAUXTIME = Time.time+60;Fleaux_current=nomfleau;
			SoundEffectsHelper.Instance.MakefireSound();
			TemporaireFLEAUX =  (GameObject)Instantiate(FleauN2);
		}
		if(nomfleau=="monstre"){
			WarningBulle.actualisation_info(TextManager.GetText("Fleauxmonster"),Color.red);
			FLEAUXTIME = Time.time+70;Fleaux_current=nomfleau;

			Fleaux_monster_Hit fleaux_monster_Hitscr= FleauN6.gameObject.GetComponent<Fleaux_monster_Hit>();
			fleaux_monster_Hitscr.changeposition();
			
		}
		// DemonFouet sets neither Fleaux_current nor FLEAUXTIME, so it never blocks other plagues
		// and FixedUpdate never undoes it.
		if(nomfleau=="DemonFouet"){
			WarningBulle.actualisation_info(TextManager.GetText("FleauxDemonFouet"),Color.red);
			FleauN7.transform.localPosition = new Vector3(-8.3f, 6.1f, -0.25f);
			Fleaux_Demon_NB_FOUET=0;
		}
	}
}
