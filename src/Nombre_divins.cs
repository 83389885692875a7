using UnityEngine;

/// <summary>
/// Divine points counter; like stone, AddPoint applies no cap and going over the storage only
/// turns the label red.
/// </summary>
public class Nombre_divins : MonoBehaviour {

	public static int quantity = 20;
	public static int quantity_max = 100;

	public static void AddPoint ( int pts = 0 ) {
		quantity += pts;
		PlayerPrefs.SetInt ( "divins2" , quantity );
		if (Quest_bt_script.Quest_current == 43 && quantity >= 2000) {
			Quest_bt_script.NextQuest();
		}
	}
	public static void SubPoint ( int pts ) {
		quantity -= pts;
		PlayerPrefs.SetInt ( "divins2" , quantity );
	}

	void FixedUpdate () {
		this.GetComponent<TextMesh>().text = string.Empty + quantity + "/" + quantity_max;

		if(quantity > quantity_max){
			this.renderer.material.color = Color.red;
		}else{
			this.renderer.material.color = Color.white;
		}
	}
}
