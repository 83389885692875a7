/*
 * Hides its renderer and copies its free-slot count from Nombre_Habitants.Place_dispo_ressources.
 */
using UnityEngine;

public class JobPlace : MonoBehaviour {

	public int place_dispo=1;

	void Start () {
		place_dispo = Nombre_Habitants.Place_dispo_ressources;
		renderer.enabled = false;
	}

}
