/*
 * Static food stock saved under "nourritures". AddPoint moves quest 29 forward once the stock
 * passes 499. Each instance colours its label red when over the cap, or, with alert set, below 30.
 */
using UnityEngine;

public class Nombre_nourritures : MonoBehaviour {
    public static int quantity = 90;
    public static int quantity_max = 100;
    public bool alert = false;


    public static void AddPoint ( int pts = 0 ) {
		
		quantity += pts;
        PlayerPrefs.SetInt ( "nourritures" , quantity );

        if (Quest_bt_script.Quest_current == 29 && quantity > 499) {
			Quest_bt_script.NextQuest();
		}
	}
    public static void SubPoint ( int pts ) {
        quantity -= pts;
        PlayerPrefs.SetInt ( "nourritures" , quantity );

	}

    void Start () {
     	 
    }
    
    
    void FixedUpdate () {

        // The low-stock check comes first, and both red cases fall back to white otherwise.
        if (alert && quantity < 30) { this.renderer.material.color =  Color.red; }
        else if (quantity > quantity_max) { this.renderer.material.color =  Color.red;  }
        else { this.renderer.material.color =  Color.white; }

        this.GetComponent<TextMesh>().text = string.Empty + quantity + "/" + quantity_max;
	
	}
    

}
