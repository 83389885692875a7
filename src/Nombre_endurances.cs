/*
 * Tracks the player's stamina in static counters that the whole game shares, and saves every
 * change to PlayerPrefs under "endurances". CheckMaxEndurance works out the cap from stored
 * values. AddPoint and SubPoint change the count and switch scene effects on or off around zero:
 * the sleep particles, the shop animators and a rewarded-video button. SubPoint also starts
 * interstitial ads or scripted events at certain stamina values. Each instance's FixedUpdate
 * redraws its TextMesh only when the count changes, and shows a green bonus line after a gain.
 */
using UnityEngine;

public class Nombre_endurances : MonoBehaviour {
    /// <summary>
    /// Holds the last non-zero amount passed to AddPoint. SubPoint resets it to zero, and
    /// FixedUpdate shows it as a "+n" line.
    /// </summary>
    public static int Bonusquantity;

    /// <summary>
    /// Holds the count that FixedUpdate last drew. It is set to zero while stamina is empty, so the
    /// next positive value always causes a redraw.
    /// </summary>
    int exquantity;

    public static int quantity = 100;
    public static int quantity_max = 100;

    /// <summary>
    /// The cap is id0 × 25, plus 50 with more than six partner friends, plus endurancesBonus1, plus
    /// 100. For example id0 = 2, seven friends and a bonus of 10 give 50 + 50 + 10 + 100 = 210. The
    /// value is stored in quantity_max but quantity is not clamped to it.
    /// </summary>
    public static int CheckMaxEndurance() {
        int bonus_partenaire = 0;
        int idbonus = PlayerPrefs.GetInt("endurancesBonus1", 0);

        if (PlayerPrefs.GetInt("USER_NB_FRIENDS_PARTENAIRE") > 6) {
            bonus_partenaire = 50;
        }

        quantity_max = ((PlayerPrefs.GetInt("id0") * 25) + bonus_partenaire + idbonus + 100);
        return quantity_max;
    }
    

    /// <summary>
    /// pts defaults to 0, so AddPoint() only saves again and stops the shop animators, and it keeps
    /// the previous Bonusquantity. The animators stop whatever the resulting count.
    /// </summary>
    public static void AddPoint(int pts = 0) {
        quantity += pts;
        PlayerPrefs.SetInt("endurances", quantity);

        if (pts != 0) {
            Bonusquantity = pts;
        }


        GameObject.Find("Bt_Shop").GetComponent<Animator>().speed = 0;
        GameObject.Find("AchatEndurance").GetComponent<Animator>().speed = 0;

        // Any stamina left stops the sleep effect.
        if (quantity > 0) {
            GameObject sleepGameobject = GameObject.Find("Sleep_effect");
            sleepGameobject.particleEmitter.emit = false;
        }
    }
    
    
    
    /// <summary>
    /// Events fire only on exact values, so a subtraction that jumps past one of them triggers
    /// nothing. The first roll passes on 71–99 (29 in 100) and shows an ad unless NoPub is 1.
    /// Otherwise a second roll above 60 starts the DemonFouet event.
    /// </summary>
    public static void SubPoint(int pts) {
        quantity -= pts;
        PlayerPrefs.SetInt("endurances", quantity);
        Bonusquantity = 0;

        if (quantity == 25 || quantity == 115 || quantity == 205) {
            if (Random.Range(0, 100) > 70) {
                if (PlayerPrefs.GetInt("NoPub") != 1)
                    AndroidAdMobController.instance.StartInterstitialAd();
            } else if (Random.Range(0, 100) > 60) {
                GameObject.Find("EVENT_FLEAUX").gameObject.GetComponent<FleauxScript>().active_Fleau("DemonFouet");
            }
        }

        // Random events at these exact counts only start after quest 31.
        if (Quest_bt_script.Quest_current > 31) {
            if (quantity == 51 || quantity == 101 || quantity == 151 ||
                quantity == 201 || quantity == 251 || quantity == 301 ||
                quantity == 351 || quantity == 500) {
                    GameObject EventFleaux = GameObject.Find("EVENT_FLEAUX");
                    FleauxScript script_fleaux = EventFleaux.gameObject.GetComponent<FleauxScript>();
                    script_fleaux.active_Fleau("random");                
                }
        }

        // Only exactly zero starts sleep particles, restarts the shop animators and brings the
        // video button into view when a rewarded video is ready. A negative result skips all of
        // this.
        if (quantity == 0) {
            GameObject sleepGameobject = GameObject.Find("Sleep_effect");
            sleepGameobject.particleEmitter.emit = true;

			GameObject.Find("Bt_Shop").GetComponent<Animator>().speed = 1;
        	GameObject.Find("AchatEndurance").GetComponent<Animator>().speed = 1;

            if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo")) {
                GameObject.Find("VideoEnduranceBouton").transform.localPosition = new Vector3(3.75f, -1.32f, 8);
            }
        }
    }

    void Start() {

        // Updates the cap before the first FixedUpdate draws "quantity/max".
        CheckMaxEndurance();
        if (quantity > 0 ) {
            GameObject sleepGameobject = GameObject.Find("Sleep_effect");
            sleepGameobject.particleEmitter.emit = false;
        }

        if (quantity == 0 && UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo")) {
            GameObject.Find("VideoEnduranceBouton").transform.localPosition = new Vector3(3.75f, -1.32f, 8);
        }
    }

    void OnDestroy() {
    }

    void FixedUpdate() {

        // Below 1 the label shows the refill timer text instead of the counts.
        if (quantity < 1) {
            this.GetComponent<TextMesh>().text = SauvegardeScript.TimerEndurance;
            exquantity = 0;
        } else {
            if (exquantity != quantity) {
                exquantity = quantity;
                this.GetComponent<TextMesh>().text = string.Empty + quantity + "/" + quantity_max;

                // A change while Bonusquantity is positive and the text is white turns it green
                // with the bonus added. The next change while it is green turns it back to white.
                // Bonusquantity stays set until SubPoint runs.
                if (Bonusquantity > 0 && this.GetComponent<TextMesh>().color == Color.white) { 
                    this.GetComponent<TextMesh>().color = Color.green;
                    this.GetComponent<TextMesh>().text += "\n+" + Bonusquantity;
                }else if(this.GetComponent<TextMesh>().color == Color.green) {
                    this.GetComponent<TextMesh>().color = Color.white;
                }
            }
        }
    }
}
