/*
 * Static stone stock saved under "pierres". The stock may go over quantity_max, and FixedUpdate
 * then draws it in red. It redraws "quantity/max" on every tick.
 */
using UnityEngine;

public class Nombre_pierres : MonoBehaviour {
 	
	public static int quantity = 80;
    public static int quantity_max = 100;
	
	public static void AddPoint ( int pts = 0 ) {
        quantity += pts;
        PlayerPrefs.SetInt ( "pierres" , quantity );
        // Only additions move quest 26 forward, once the stock is 400 or more.
        if (Quest_bt_script.Quest_current == 26 && quantity >= 400) {
			Quest_bt_script.NextQuest();
		}
	}
    public static void SubPoint (int pts ) {
		
		quantity -= pts;
        PlayerPrefs.SetInt ( "pierres" , quantity );
	}
	
    void Start () {
     	
        
    }
    

    void OnDestroy() {
    }
    

    void FixedUpdate () {

        this.GetComponent<TextMesh>().text = string.Empty + quantity + "/" + quantity_max;
    
        // Si dépassement de la limite du stockage //
		if(quantity > quantity_max){
            this.renderer.material.color =  Color.red;
		}else{
            this.renderer.material.color =  Color.white;
		}
	}
}
