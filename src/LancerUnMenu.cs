using UnityEngine;

/// <summary>
/// HUD button that opens the popup named in Fenetre in front of the camera and locks the camera
/// drag. CacherAllFenetre moves every popup down to y -10 and frees the camera again.
/// </summary>
public class LancerUnMenu : MonoBehaviour {

	public string Fenetre;

	static string[] Fenetres = new string[]{"Info_Bat","Info_Rien","Menu_ressources","Info_Portail","Info_lvl","Menu_Amis","Menu_VillageName_Score","Info_Cadeau","Info_gainWeb","Menu_Achat","Menu_Recherche2017","Info_technologie","NewHabitant"};

	public static void CacherAllFenetre() {
		foreach (string nom in Fenetres) {
			GameObject Menu = GameObject.Find(nom);
			if (Menu != null) {
				Menu.transform.position = new Vector3(Menu.transform.position.x, -10, Menu.transform.position.z);
			}
		}
		MoveCam.lockmove = false;
	}

	void OnMouseUp() {
		CacherAllFenetre();
		GameObject Menu = GameObject.Find(Fenetre);
		GameObject Cam = GameObject.Find("Camera");
		Menu.transform.position = new Vector3(Cam.transform.position.x, Cam.transform.position.y, Menu.transform.position.z);
		MoveCam.lockmove = true;

		Menu_Recherche_Bt recherche = Menu.GetComponentInChildren<Menu_Recherche_Bt>();
		if (recherche != null) recherche.actualisation_des_champs();
		foreach (Techno_Bt techno in Menu.GetComponentsInChildren<Techno_Bt>()) {
			if (!techno.BoutonValide) techno.actualisation_info();
		}
		if (Fenetre == "NewHabitant" && Quest_bt_script.Quest_current == 7) {
			Quest_bt_script.NextQuest();
		}
	}
}
