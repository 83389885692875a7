using UnityEngine;

/// <summary>
/// Wood counter; like stone, AddPoint applies no cap and going over the storage only turns the
/// label red.
/// </summary>
public class Nombre_bois : MonoBehaviour {

	public static int quantity = 80;
	public static int quantity_max = 100;

	public static void AddPoint ( int pts = 0 ) {
		quantity += pts;
		PlayerPrefs.SetInt ( "bois" , quantity );
	}
	public static void SubPoint ( int pts ) {
		quantity -= pts;
		PlayerPrefs.SetInt ( "bois" , quantity );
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
