/*
 * A building purchase button. actualisation_des_champs pops the button in, writes the public text
 * and icon fields onto named children, and turns clicking on or off for locked states. OnMouseUp
 * picks which static resource counters to test from TypedePrix, or from prixCrystal when
 * TypedePrix matches neither named type. If the player can pay, it deducts the cost, calls
 * build_Accord on the Zone_BatimentsScript of Batiments_selected and moves the button away. If
 * not, it plays a bad click and a sad effect at the button, and may turn the price labels red.
 */
using UnityEngine;

public class Achat_BatScript : MonoBehaviour {
	
	public string quelbat;
	public int prixBois;
	public int prixPierre;
	public int prixCrystal;
	public string TypedePrix;
	public string TextTop;
	public string TextUnlock;
	public string iconebat;
	public string textprixBois;
	public string textprixPierre;
	public string textbatachat;
	public string textBatLvlx;
	public GameObject Batiments_selected;
	Sprite SpriteIcone;
	public string SpriteIconeName;
	
	public Color couleur = Color.white;
	public bool requisButton;

	void Start () {
		foreach(Transform child in transform){
			if(child.name == "iconeBAT") 
			{
			}
		}
	}

	void OnMouseUp(){
		Vector3 positioncoal;
		if(TypedePrix=="Bois-Pouvoir")
		{
			if(Nombre_bois.quantity>=prixBois && Nombre_divins.quantity>=prixPierre)
			{
				// Both costs are checked before either is deducted, so a failed purchase never
				// takes part of the price.
				Nombre_bois.SubPoint (prixBois);Nombre_divins.SubPoint(prixPierre);
				Zone_BatimentsScript script_batiment = Batiments_selected.gameObject.GetComponent<Zone_BatimentsScript>();
				script_batiment.build_Accord ();
				// Parking the button at y = -5 hides it after a purchase. actualisation_des_champs
				// resets scale but not position.
				transform.position = new Vector3(transform.position.x,-5,transform.position.z);
			}
			else
			{
				SoundEffectsHelper.Instance.MakeCLIC_BAD();
				// The sad effect reuses the button's x and y but sits at z = 0.5.
				positioncoal = new Vector3 (transform.position.x, transform.position.y,0.5f);
				SpecialEffectsHelper.Instance.Sad(positioncoal);
			}
		}
		
		else if(TypedePrix=="Crystal-Pouvoir")
		{
			// This price type compares the crystal counter with prixBois and the divine counter
			// with prixPierre, so the two price fields stand for crystal and divine here.
			if(Nombre_crystal.quantity>=prixBois && Nombre_divins.quantity>=prixPierre)
			{
				Nombre_crystal.SubPoint (prixBois);Nombre_divins.SubPoint(prixPierre);
				Zone_BatimentsScript script_batiment = Batiments_selected.gameObject.GetComponent<Zone_BatimentsScript>();
				script_batiment.build_Accord ();
				transform.position = new Vector3(transform.position.x,-5,transform.position.z);
			}
			else
			{
				SoundEffectsHelper.Instance.MakeCLIC_BAD();
				positioncoal = new Vector3 (transform.position.x, transform.position.y,0.5f);
				SpecialEffectsHelper.Instance.Sad(positioncoal);
			}
		}
		
		// Only buttons with neither of the two price types above pay here.
		else if(prixCrystal>0)
		{
			// This path uses the separate quantity_crystal counter and SubPointCrystal, not
			// quantity and SubPoint.
			if(Nombre_crystal.quantity_crystal>=prixCrystal)
			{
				Nombre_crystal.SubPointCrystal (prixCrystal);
				Zone_BatimentsScript script_batiment = Batiments_selected.gameObject.GetComponent<Zone_BatimentsScript>();
				script_batiment.build_Accord ();
				transform.position = new Vector3(transform.position.x,-5,transform.position.z);
			}
			else
			{
				SoundEffectsHelper.Instance.MakeCLIC_BAD();
				positioncoal = new Vector3 (transform.position.x, transform.position.y,0.5f);
				SpecialEffectsHelper.Instance.Sad(positioncoal);
				foreach(Transform child in transform){
					// A crystal shortfall turns TextPrixPierre red, so the crystal price is shown
					// on that label.
					if(child.name == "TextPrixPierre"){child.GetComponent<TextMesh>().color=Color.red;}
				}
			}
		}
		else 
		{
			if(Nombre_bois.quantity>=prixBois && Nombre_pierres.quantity>=prixPierre)
			{
				Nombre_bois.SubPoint (prixBois);Nombre_pierres.SubPoint (prixPierre);
				Zone_BatimentsScript script_batiment = Batiments_selected.gameObject.GetComponent<Zone_BatimentsScript>();
				script_batiment.build_Accord ();
				transform.position = new Vector3(transform.position.x,-5,transform.position.z);
			}
			else
			{
				SoundEffectsHelper.Instance.MakeCLIC_BAD();
				positioncoal = new Vector3 (transform.position.x, transform.position.y,0.5f);
				SpecialEffectsHelper.Instance.Sad(positioncoal);
				// Each shortfall reddens only its own label. With 5 wood for a cost of 10 and 20
				// stone for a cost of 10, only TextPrixBois turns red. actualisation_des_champs
				// sets both labels back to white.
				if(Nombre_bois.quantity<prixBois){
					foreach(Transform child in transform){
						if(child.name == "TextPrixBois"){child.GetComponent<TextMesh>().color=Color.red;}
					}
				}
				if(Nombre_pierres.quantity<prixPierre){
					foreach(Transform child in transform){
						if(child.name == "TextPrixPierre"){child.GetComponent<TextMesh>().color=Color.red;}
					}
				}
			}
		}
	}
	
	public void actualisation_des_champs(){
		// Starts at 0.8 scale and tweens once to 1 over 0.2 s, which gives a pop-in each time the
		// fields are refreshed.
		gameObject.transform.localScale=new Vector3(0.8f,0.8f,0);
		Debug.Log(">>C QuI "+gameObject.name+" cryInfo :"+prixCrystal+"");
		// Any button other than Info_Rien that has no crystal price hides the object named
		// bouttonRien by scaling it to zero.
		if(gameObject.name != "Info_Rien" && prixCrystal==0){Debug.Log("Bloque>> "+gameObject.name);GameObject.Find("bouttonRien").transform.localScale=Vector3.zero;}
		
		TweenScale tweenPos = TweenScale.Begin(gameObject, 0.2f, new Vector3(1f,1f,0.1f));
		tweenPos.method = UITweener.Method.EaseInOut;tweenPos.style = UITweener.Style.Once;
		
		SpriteIcone = Resources.Load <Sprite> (SpriteIconeName);
		foreach(Transform child in transform){
			
			if(child.name == "textunlock"){child.GetComponent<TextMesh>().text=TextUnlock;child.GetComponent<TextMesh>().color=couleur;}
			if(child.name == "TextPrixBois"){child.GetComponent<TextMesh>().text=textprixBois;
				child.GetComponent<TextMesh>().color=Color.white;}
			if(child.name == "TextPrixPierre"){child.GetComponent<TextMesh>().text=textprixPierre;
				child.GetComponent<TextMesh>().color=Color.white;}
			if(child.name == "TextLvlBat"){child.GetComponent<TextMesh>().text=textBatLvlx;}
			if(child.name == "TextLvlBat2"){child.GetComponent<TextMesh>().text=textBatLvlx;}
			if(child.name == "iconeBAT") {child.GetComponent<SpriteRenderer>().sprite=SpriteIcone;
			}
			if(child.name == "TextBatAchat"){
				// A level of "0" turns "Améliorer" into "Construire". The field itself is
				// overwritten, so later refreshes keep "Construire".
				if(textbatachat == "Améliorer" && textBatLvlx == "0"){ textbatachat="Construire"; }
				child.GetComponent<TextMesh>().text=textbatachat;
				child.GetComponent<TextMesh>().color=Color.white;
			}
			
			// The lock test below runs for every child after this line, so even when boutton1 is
			// visited last it is disabled again in the same pass. A locked state therefore always
			// ends with the collider off.
			if(child.name == "boutton1"){child.GetComponent<SpriteRenderer>().enabled=true;GetComponent<Collider2D>().enabled=true;}
			if(textbatachat == "Prérequis" || textbatachat == "Locked" || requisButton == true){
				if(child.name == "boutton1"){child.GetComponent<SpriteRenderer>().enabled=false;}
				GetComponent<Collider2D>().enabled=false;
			}
		}
	}
}
