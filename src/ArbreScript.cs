/*
 * Tracks how many resources one harvestable tree has left, and saves that count in PlayerPrefs
 * under the key IdNomRessources. Start either loads the saved count or stores the starting one,
 * depending on quest progress. SubPoint and Restauration_ress write the count back to PlayerPrefs.
 * animation_arbre turns the count into what the tree shows: vibrating, exposed with children shown
 * below 10, or felled at zero. A tap with little camera movement opens the shared resource menu
 * for restoring the tree, but only while it holds under 150.
 */
using UnityEngine;

public class ArbreScript : MonoBehaviour {
	
	public int ressources_dispo = 500;
	public string IdNomRessources;
	public int place_dispo = 1;
	private GameObject Menu;
	private float movingcam;
	private Animator animator;

	void Start () {
		
		// Only the tree with id "A4" is revealed here, and only when the "id3" preference is
		// positive. NewRESSOURCE then turns on its renderer and box colliders.
		if (IdNomRessources=="A4" && PlayerPrefs.GetInt("id3")>0) {NewRESSOURCE();}
		
		place_dispo=Nombre_Habitants.Place_dispo_ressources;
		animator = GetComponent<Animator>();	//controller de animation
		
		collider2D.enabled = false;
		foreach (Transform child in transform) {
			child.renderer.enabled = false ; // disable all childs
		}
		// Past quest 3, the saved count is loaded and its visual state reapplied. Before that, the
		// starting value is stored, overwriting any saved one.
		if(Quest_bt_script.Quest_current>3){
			ressources_dispo=PlayerPrefs.GetInt(IdNomRessources);	
			animation_arbre();		
		}else{
			PlayerPrefs.SetInt(IdNomRessources,ressources_dispo);			
		}
	}
	
    public void NewRESSOURCE() {
		//création du nouvelle arbre

        renderer.enabled = true;
		BoxCollider2D[] coldArray = GetComponents<BoxCollider2D>();
		foreach (BoxCollider2D col in coldArray) {
			col.enabled = true;
		}
    }
	
	//AJOUT DES RESSOURCES DE L'ARNRE
	public void AddPoint(int pts) {
		 // This only changes the in-memory count; unlike SubPoint, it does not write PlayerPrefs.
		 ressources_dispo+=pts;
	}
	//RETRAIT DES RESSOURCES DE L'ARNRE
	public void SubPoint(int pts) {
		ressources_dispo-=pts;		
		PlayerPrefs.SetInt(IdNomRessources,ressources_dispo);		
	}

	public void animation_arbre() {
		
		// Counts below 1, negatives included, clamp to 0 and fell the tree. For example, 5
		// vibrates and shows the children with the collider on, while 40 only vibrates.
		if(ressources_dispo<1){
			ressources_dispo=0;
			SoundEffectsHelper.Instance.MakeArbreDownSound();
			animator = GetComponent<Animator>();//controller de animation						
			collider2D.enabled=true;
			animator.Play("arbredead");
			
			foreach (Transform child in transform) {
				child.renderer.enabled = true ; // enable all childs
			}
			WarningBulle.actualisation_info(TextManager.GetText("treefall"),Color.red);
		}else{
			animator = GetComponent<Animator>();//controller de animation
			animator.Play("arbre_vibre");
			
			if(ressources_dispo<10){
				collider2D.enabled = true;
				foreach (Transform child in transform) {
					child.renderer.enabled = true ; // enable all childs
				}
			}
		}
	}
	
	//RESTAURer TOUT LES POINTS DISPO
	public void Restauration_ress() {
		// Players above level 9 earn 10 XP for each restoration.
		if(Nombre_lvlxp.lvl>9){
			SpecialEffectsHelper.Instance.Animation_Enerv(transform.position,transform,"PlusXp",10);
			Nombre_lvlxp.AddPoint(10);
		}
		
		if(Quest_bt_script.Quest_current==16){
			Quest_bt_script.NextQuest();			
		}
		
		animator = GetComponent<Animator>();//controller de animation
		collider2D.enabled = false;
		animator.Play("arbre_vibre");
		// Resets to the shared default count, then hides the children and disables the collider
		// that the low-count states turned on, and saves.
		ressources_dispo=Nombre_Habitants.Nb_Ressources_defaut;		
		
		// Effects appear with x and z shifted by -0.5 from the tree.
		var position = new Vector3(transform.position.x-0.5f,transform.position.y,transform.position.z-0.5f);
		SpecialEffectsHelper.Instance.Spawn_hab_Fon(position);
		SpecialEffectsHelper.Instance.F_LightEffect(position,null);		
		
		foreach (Transform child in transform) {
			child.renderer.enabled = false ; // Off all childs
		}
		
		PlayerPrefs.SetInt(IdNomRessources,ressources_dispo);
	}
		
	void OnMouseDown() {
		var Camera = GameObject.Find ("Camera");
		// Stores the camera's x+y position sum so that OnMouseUp can tell a tap from a drag.
		movingcam=Camera.transform.localPosition.x +Camera.transform.localPosition.y;
		if (SauvegardeScript.USER_NOM=="debug"){var debug=GameObject.Find("textlog").GetComponent<TextMesh>();debug.text+="\nRess"+ressources_dispo+"-Place:"+place_dispo;}
	}//THE END	void OnMouseDown

    void OnMouseUp()
    {
		if( ressources_dispo<150 ) {
			var Camera = GameObject.Find ("Camera");
			var final_cam=Camera.transform.localPosition.x +Camera.transform.localPosition.y;
			// For example, a sum of 3.0 at press and 3.5 at release differs by 0.5, which is above
			// 0.4, so it counts as a drag and no menu opens.
			var movecam = Mathf.Abs(final_cam-movingcam);if (movecam>0.4){return;}
			
			Menu = GameObject.Find("Menu_ressources");
			var C_sort= Menu.gameObject.GetComponent<Cree_hab_sort>();C_sort.NOMBAT = "ARBRE";C_sort.Batiments_selected = this.gameObject; C_sort.Quelle_Action = "renaitreB"; C_sort.Nb_Hab =""+ressources_dispo+"/"+Nombre_Habitants.Nb_Ressources_defaut;
			C_sort.texttop=TextManager.GetText("treehealth");C_sort.TextBatAchat=TextManager.GetText("restoreit");
			SoundEffectsHelper.Instance.MakeclicZoneSound();			
			LancerUnMenu.CacherAllFenetre();C_sort.actualisation_des_champs();
			// The menu moves to the tree's x and y but keeps its own z.
			Menu.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, Menu.gameObject.transform.position.z);
		}//fin s'il y a des ressources à couper
    }//THE END	void OnMouseUp
}
