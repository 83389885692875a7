using UnityEngine;

/// <summary>
/// Population counter and the villager rules that research, spells and quests change. New
/// villagers are created here from the "Villageois" prefab.
/// </summary>
public class Nombre_Habitants : MonoBehaviour {

	public static int quantity = 0;
	public static int quantity_max = 3;

	public static int SacMax = 10;
	public static float Vitesse = 1f;
	public static int EsperanceVie = 60;
	public static int VieMax = 100;
	public static int timer_Spell = 80;
	public static int FouetMaxCoup = 15;
	public static int PrixBankaiSpell = 99;
	public static int Ressources_prix = 100;
	public static int Nb_Ressources_defaut = 500;
	public static int BonusSpellForce = 10;
	public static int PrixSpellForce = 20 + BonusSpellForce;
	public static int Place_dispo_ressources = 2;
	public static int ConsommationNourriture = 1;
	public static int PrixNewVillageois = 50;
	public static string Historiquedead = "";
	public static int Niveau_max_batiments = 8;
	public static int Nb_ressources_add_4 = 0;

	static string[] Prenoms = new string[]{"Camille","Dominique","Claude","Sacha","Alix","Morgan","Charlie","Eden"};

	/// <summary>
	/// Position (0, 0) is the rest area. An adult that ends up resting walks right into "repos"
	/// and takes its slot there, while a baby wanders where it is. id_save 0 gives a new save slot.
	/// </summary>
	public static void New_Villageois(string nom, string skin, int sacMax, float speed, int age, int vie, float posX = 0, float posY = 0, string lieu = "repos", int moveactif = 0, int id_save = 0) {
		if (nom == null) nom = Prenoms[Random.Range(0, Prenoms.Length)];
		if (skin == null) skin = changeAdulte(Random.Range(0, 2) == 0 ? "f" : "m");
		if (lieu == "hoteldeville") lieu = "repos";
		if (lieu == "repos" && age > 15) moveactif = 1;

		if (posX == 0 && posY == 0) {
			Vector3 repos = GameObject.Find("repos").transform.position;
			posX = repos.x;
			posY = repos.y;
		}

		GameObject hab = Instantiate(Resources.Load("Villageois")) as GameObject;
		hab.name = nom;
		hab.transform.position = new Vector3(posX, posY, hab.transform.position.z);

		ScriptVillageois villageois = hab.GetComponent<ScriptVillageois>();
		villageois.nom = nom;
		villageois.SacMax = sacMax;
		villageois.speed = speed;
		villageois.age = age;
		villageois.vie = vie;
		villageois.lieu_direction = lieu;
		villageois.metier = lieu;
		villageois.moveactif = moveactif;
		if (lieu == "poissons") villageois.directionString = "gauche";
		hab.GetComponentInChildren<perso3>().persoRessourcesName = skin;

		if (id_save == 0) {
			villageois.id_save = SauvegardeScript.CreateKeyId_sav();
			SauvegardeScript.SaveGameObject_Hab(hab);
		} else {
			villageois.id_save = id_save;
		}
		quantity++;
		if (Quest_bt_script.Quest_current == 38 && quantity >= 10) {
			Quest_bt_script.NextQuest();
		}
	}

	public static void SubPoint(int n, string nom) {
		quantity -= n;
	}

	public static string changeAdulte(string sexe) {
		if (sexe == "f") return "femme" + Random.Range(1, 7);
		return "male" + Random.Range(1, 7);
	}

	void FixedUpdate () {
		this.GetComponent<TextMesh>().text = string.Empty + quantity + "/" + quantity_max;
	}
}
