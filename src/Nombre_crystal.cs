using UnityEngine;

/// <summary>
/// Portal counter: crystal energy brought by the portal workers (quantity/quantity_max) and the
/// black crystals harvested from a full portal. Also hands out the rare villagers.
/// </summary>
public class Nombre_crystal : MonoBehaviour {

	public static int quantity;
	public static int quantity_max = 120;
	public static int quantity_crystal;

	static string[] VillageoisRares = new string[]{"Queen","King","Diablesse","Druide","Viking","Ninja","Pirate","Samurai","Vampire"};

	public static void AddPoint ( int pts ) {
		quantity += pts;
		PlayerPrefs.SetInt ( "crystalress" , quantity );
	}
	public static void SubPoint ( int pts ) {
		quantity -= pts;
		PlayerPrefs.SetInt ( "crystalress" , quantity );
	}

	public static void AddPointCrystal ( int pts ) {
		quantity_crystal += pts;
		PlayerPrefs.SetInt ( "crystal" , quantity_crystal );
		if (Quest_bt_script.Quest_current == 44) {
			Quest_bt_script.NextQuest();
		}
	}
	public static void SubPointCrystal ( int pts ) {
		quantity_crystal -= pts;
		PlayerPrefs.SetInt ( "crystal" , quantity_crystal );
	}

	/// <summary>
	/// One of the first n rare villagers, at random, shown on its card. A price above 0 is paid in
	/// black crystals.
	/// </summary>
	public static void VillageoisRare ( int n, int prix = 0 ) {
		GameObject card = GameObject.Find("CardEffectNew");
		if (prix > 0) {
			if (quantity_crystal < prix) {
				SpecialEffectsHelper.Instance.Sad(new Vector3(card.transform.position.x, card.transform.position.y, 0.5f));
				return;
			}
			SubPointCrystal(prix);
		}
		string nom = VillageoisRares[Random.Range(0, n)];

		card.GetComponent<Animator>().enabled = true;
		card.GetComponent<Animator>().Play("EffectCard");
		card.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(nom + "Av");
		SoundEffectsHelper.Instance.MakeBuildingSoundfini();
		SpecialEffectsHelper.Instance.Animation_VillageoisRARE(card.transform.position, null);

		Nombre_Habitants.New_Villageois(nom, nom, Random.Range(30, 61), Random.Range(15, 26) / 10f, 20, Random.Range(150, 251));
	}

	void Awake () {
		if (PlayerPrefs.GetInt("crystalressMax") < 1) {
			PlayerPrefs.SetInt("crystalressMax", quantity_max);
		}
	}

	void FixedUpdate () {
		this.GetComponent<TextMesh>().text = string.Empty + quantity + "/" + quantity_max + "\n" + quantity_crystal;
	}
}
