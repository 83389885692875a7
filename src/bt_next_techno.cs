/*
 * Pages the technology screen between two sets: page 0 holds TECHNO1 to TECHNO3, and page 1 holds
 * TECHNO4 and TECHNO5. Each arrow carries this script with its own page value, and a click swaps
 * the visible set and which arrow renders. Hiding a set turns off each root's renderer, 2D
 * collider and child renderers and calls desactive_validation on its Techno_Bt. Showing turns
 * these back on but leaves children named OMBRE_EST_VOUS hidden.
 */
using UnityEngine;

public class bt_next_techno : MonoBehaviour {
	
	/// <summary>
	/// 1 moves forward and -1 moves back; with any other value a click only plays the sound.
	/// </summary>
	public int page;

    public GameObject OBJ_BT_NEXT; 
    public GameObject OBJ_BT_PREVIOUS; 

    public GameObject TECHNO1;
    public GameObject TECHNO2;
    public GameObject TECHNO3;
    public GameObject TECHNO4;
    public GameObject TECHNO5;
    public GameObject TECHNO6;
    
	/// <summary>
	/// Starts on page 0: the back arrow is hidden and page 1 is disabled, so its buttons cannot be
	/// clicked.
	/// </summary>
	void Start () {
		//DEBUT
		OBJ_BT_PREVIOUS.renderer.enabled=false;	
		desactive_page1();
	}
	
	void OnMouseUp () {
		SoundEffectsHelper.Instance.MakeClicSound();			
		
		Debug.Log("CLICK NEXT");
		
		// Going forward hides page 0 before showing page 1, then hides this forward arrow and
		// reveals the back arrow.
		if(page==1){
			OBJ_BT_PREVIOUS.renderer.enabled=true;	
			
			desactive_page0();
			
			active_page1();
			OBJ_BT_NEXT.renderer.enabled=false;	

		}
		
		if(page==-1){
			OBJ_BT_PREVIOUS.renderer.enabled=false;	
			
			active_page0();
			
			desactive_page1();
			OBJ_BT_NEXT.renderer.enabled=true;	
		}
	
	}


	void active_page0(){
		TECHNO1.transform.renderer.enabled = true;
		TECHNO1.collider2D.enabled = true;
		foreach (Transform child in TECHNO1.transform)
		{
            if(child.name!="OMBRE_EST_VOUS"){
		    child.transform.renderer.enabled=true;
            }
		}
		
		TECHNO2.transform.renderer.enabled = true;
		TECHNO2.collider2D.enabled = true;
		foreach (Transform child in TECHNO2.transform)
		{
            if(child.name!="OMBRE_EST_VOUS"){
		    child.transform.renderer.enabled=true;
            }
		}
		
		TECHNO3.transform.renderer.enabled = true;
		TECHNO3.collider2D.enabled = true;
		foreach (Transform child in TECHNO3.transform)
		{
            if(child.name!="OMBRE_EST_VOUS"){
		    child.transform.renderer.enabled=true;
            }
		}
	}
	

	
	/// <summary>
	/// Unlike the show methods, this hides every child, including OMBRE_EST_VOUS.
	/// </summary>
	void desactive_page0(){
		
		TECHNO1.transform.renderer.enabled = false;
		TECHNO1.collider2D.enabled = false;
		TECHNO1.gameObject.GetComponent<Techno_Bt>().desactive_validation();
		foreach (Transform child in TECHNO1.transform)
		{
    		child.transform.renderer.enabled=false;
			Debug.Log("NAME CHILD :"+child.name);
		}	
		
		TECHNO2.gameObject.GetComponent<Techno_Bt>().desactive_validation();
		TECHNO2.transform.renderer.enabled = false;
		TECHNO2.collider2D.enabled = false;
		foreach (Transform child in TECHNO2.transform)
		{
    		child.transform.renderer.enabled=false;
		}	
		
		TECHNO3.gameObject.GetComponent<Techno_Bt>().desactive_validation();
		TECHNO3.transform.renderer.enabled = false;
		TECHNO3.collider2D.enabled = false;
		foreach (Transform child in TECHNO3.transform)
		{
    		child.transform.renderer.enabled=false;
		}		

	}
	/// <summary>
	/// Page 1 stops at TECHNO5; none of the page methods touch TECHNO6.
	/// </summary>
	void desactive_page1(){


		TECHNO4.collider2D.enabled = false;
		TECHNO4.transform.renderer.enabled = false;

		TECHNO4.gameObject.GetComponent<Techno_Bt>().desactive_validation();
		
    		foreach (Transform child in TECHNO4.transform)
    		{
    			child.transform.renderer.enabled=false;
    		}

    
		TECHNO5.collider2D.enabled = false;
		TECHNO5.transform.renderer.enabled = false;
			TECHNO5.gameObject.GetComponent<Techno_Bt>().desactive_validation();
		foreach (Transform child in TECHNO5.transform)
		{
    		child.transform.renderer.enabled=false;
		}		

	}
	void active_page1(){


		TECHNO4.collider2D.enabled = true;
		TECHNO4.transform.renderer.enabled = true;


		foreach (Transform child in TECHNO4.transform)
		{
            if(child.name!="OMBRE_EST_VOUS"){
		    child.transform.renderer.enabled=true;
            }
		}

		TECHNO5.collider2D.enabled = true;
		TECHNO5.transform.renderer.enabled = true;
		foreach (Transform child in TECHNO5.transform)
		{
            if(child.name!="OMBRE_EST_VOUS"){
		    child.transform.renderer.enabled=true;
            }
		}		

	}
	
	
	
	
	
	
	
}
