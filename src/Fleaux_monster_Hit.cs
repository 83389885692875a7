/*
 * Runs a roaming monster that hurts villagers on contact and that the player wears down by
 * clicking. A trigger hit takes a level-scaled random amount of health from an object tagged
 * Player. Each click costs divine points. Each paid click lowers the shared hit counter
 * viemonstre. When the counter drops below 1, the monster is moved to a fixed parking spot and one
 * gold coin is granted. Start and changeposition are what set the counter, and changeposition also
 * places the monster at one of five fixed spots.
 */
using System;
using UnityEngine;

public class Fleaux_monster_Hit : MonoBehaviour
{
	private void Start()
	{
        animator = GetComponent<Animator>();
        viemonstre = UnityEngine.Random.Range(1, 6);

    }
    public void changeposition()
	{
		// Range's int upper bound is exclusive, so this gives 2 to 7 hits, against 1 to 5 in
		// Start.
		viemonstre = UnityEngine.Random.Range(2, 8);
		// emplacement is 1 to 5, so exactly one branch below always sets the position and the zero
		// vector is never kept.
		int emplacement = UnityEngine.Random.Range(1, 6);
		Vector3 localPosition = Vector3.zero;
		if (emplacement == 1)
		{
			localPosition = new Vector3(-11.5f, -11.8f, 32f);
		}
		if (emplacement == 2)
		{
			localPosition = new Vector3(-13.5f, -9.7f, 32f);
		}
		if (emplacement == 3)
		{
			localPosition = new Vector3(-5.5f, -8.5f, 32f);
		}
		if (emplacement == 4)
		{
			localPosition = new Vector3(-8.4f, -6.1f, 32f);
		}
		if (emplacement == 5)
		{
			localPosition = new Vector3(-7.7f, -12.8f, 32f);
		}
		transform.localPosition = localPosition;
	}
    private Animator animator;
    /// <summary>
    /// Name of the last villager struck. The same villager touching twice in a row takes no second
    /// hit until a different one has been struck.
    /// </summary>
    private string oldcollision;
    private int viemonstre;
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Player")
        {
            ScriptVillageois villageois = coll.gameObject.GetComponent<ScriptVillageois>();
            if (villageois.nom != oldcollision)
            {
                animator = GetComponent<Animator>();
                animator.Play("MonstreFleau", 0, 0.1f);
                oldcollision = villageois.nom;
                // Damage runs from ceil(lvl/4) to ceil(lvl/2) minus one, so at level 8 this is
                // Range(2, 4), giving 2 or 3.
                int degat = UnityEngine.Random.Range((int)Mathf.Ceil(PlayerPrefs.GetInt("lvl") / 4f), (int)Mathf.Ceil(PlayerPrefs.GetInt("lvl") / 2f));
                villageois.vie -= degat;
                villageois.Check_vie(0, string.Empty);
                WarningBulle.actualisation_info(villageois.nom + " " + TextManager.GetText("FleauxMonsterHit"), Color.red);
                Vector3 position = new Vector3(villageois.transform.position.x, villageois.transform.position.y + 0.9f, villageois.transform.position.z - 0.5f);
                SpecialEffectsHelper.Instance.Animation_Enerv(position, villageois.transform, "coeurdead", degat);
                SoundEffectsHelper.Instance.MakeHITMEN();
            }
        }
    }
    private void OnMouseUp()
    {
        int lvlQTE = 5;
        // Cost runs from lvl*5 to lvl*10-1, so level 3 costs 15 to 29 points; a hit needs the
        // points to pay it.
        int prix = UnityEngine.Random.Range(Nombre_lvlxp.lvl * lvlQTE, Nombre_lvlxp.lvl * lvlQTE * 2);

        if (Nombre_divins.quantity >= prix)
        {
            Vector3 position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 0.5f);
            SpecialEffectsHelper.Instance.HIT_MONSTERF(position);
            SoundEffectsHelper.Instance.MakeRockDownSound();
            Nombre_divins.SubPoint(prix);
            Vector3 position2 = new Vector3(transform.position.x + 0.5f, transform.position.y, transform.position.z + 0.5f);
            SpecialEffectsHelper.Instance.Animation_Enerv(position2, transform, "MoinsDivinMonster", prix);
            // Only a paid click counts down. A refused click leaves the counter unchanged.
            viemonstre--;
            if (viemonstre < 1)
            {
                SpecialEffectsHelper.Instance.Animation_Enerv(position2, transform, "GoldMonster", 1);
                SoundEffectsHelper.Instance.MakeRezRessSound();
                SpecialEffectsHelper.Instance.MAGICF(transform.position);
                // The counter is not refilled here, and only Start and changeposition set it
                // again.
                transform.localPosition = new Vector3(15f, 0f, 30f);
                Nombre_gold.AddCoins(1);
                WarningBulle.actualisation_info(TextManager.GetText("FleauxMonsterkill"), Color.green);
            }
        }
        else
        {
            WarningBulle.actualisation_info(TextManager.GetText("FleauxMonsterneeddivin"), Color.red);
        }
    }
}
