/*
 * Static helpers around the "coins" PlayerPrefs key. Each change writes the new total and copies
 * it into three scene TextMesh labels. AddCoins also plays a buy sound for positive amounts and
 * always spawns a star effect at the gold label.
 */
using UnityEngine;

public class Nombre_gold {
    public static int coins {
        get {
            // An absent key reads as 0.
            if (PlayerPrefs.HasKey("coins"))
                return PlayerPrefs.GetInt("coins");
            return 0;
        }
    }

    public static void AddCoins(int amount) {
        
        int newamount = amount + PlayerPrefs.GetInt("coins");
        PlayerPrefs.SetInt("coins", newamount);

        GameObject Goldtext = GameObject.Find("Goldtext");
        Goldtext.GetComponent<TextMesh>().text = ": " + newamount;
        GameObject.Find("goldZoneText").GetComponent<TextMesh>().text = string.Empty + newamount;
        GameObject.Find("goldZoneTextN").GetComponent<TextMesh>().text = string.Empty + newamount;

        // A zero or negative amount changes the total silently, but the star below still plays.
        if (amount > 0) SoundEffectsHelper.Instance.MakebuySound();

        SpecialEffectsHelper.Instance.Star(Goldtext.transform.position);
    }
    public static void SubCoins(int amount) {
        int newamount = PlayerPrefs.GetInt("coins") - amount;
        PlayerPrefs.SetInt("coins", newamount);

        GameObject Goldtext = GameObject.Find("Goldtext");
        Goldtext.GetComponent<TextMesh>().text = ": " + newamount;

        GameObject.Find("goldZoneText").GetComponent<TextMesh>().text = string.Empty + newamount;
        GameObject.Find("goldZoneTextN").GetComponent<TextMesh>().text = string.Empty + newamount;
    }

    /// <summary>
    /// Refreshes only the Goldtext label, not the two zone labels.
    /// </summary>
    public static void UpdateAFF() {
        GameObject Goldtext = GameObject.Find("Goldtext");
        Goldtext.GetComponent<TextMesh>().text = ": " + PlayerPrefs.GetInt("coins");
    }
}
