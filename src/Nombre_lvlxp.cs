/*
 * Keeps level, experience, the next-level threshold and research points as statics saved to
 * PlayerPrefs. AddPoint adds experience and calls AddLvl when xp goes over xpnext. AddLvl carries
 * over the leftover xp, raises the threshold, grants a research point and two coins, then calls
 * AddPoint(0), so one large gain can climb several levels. The instance loads saved values in
 * Start. In FixedUpdate it bumps its label up when xp or level changes and eases it back down.
 * OnMouseUp fills the info panel.
 */
using UnityEngine;

public class Nombre_lvlxp : MonoBehaviour {
    public static int lvl = 1;
    public static int xp;
    public static int xpnext;

    public static int Pts_techno;

    Vector3 target;
    Vector3 targetUP;
    public static void AddPoint(int pts) {
        xp += pts;
        PlayerPrefs.SetInt("xp" , xp);

        // The check is strictly greater, so reaching exactly xpnext does not level up.
        if (xp > xpnext) {
            AddLvl();
        }
    }

    public static void SubPointTechno(int pts) {
        Pts_techno -= pts;
        PlayerPrefs.SetInt("Pts_techno", Pts_techno);

		// Any spend moves quest 41 forward. The plus icon hides only at exactly zero.
		if(Quest_bt_script.Quest_current == 41){
			Quest_bt_script.NextQuest();
		}

        if (Pts_techno == 0) {
            GameObject.Find("RechercheIconPlus").transform.localScale = Vector3.zero;
        }
    }

    public static void AddRecherchePts() {
        Pts_techno ++;
        PlayerPrefs.SetInt("Pts_techno", Pts_techno);
    }

    int quantityex;
    int xpex;

    /// <summary>
    /// The old threshold is subtracted before the new one is computed as lvl² × 2 + 100. For
    /// example, level 1 with xp 105 and xpnext 102 becomes level 2 with xp 3 and xpnext 108.
    /// AddPoint(0) then checks again whether the leftover covers another level.
    /// </summary>
    public static void AddLvl() {
        lvl++;
        Pts_techno ++;
        xp -= xpnext;
        xpnext = Mathf.RoundToInt(Mathf.Pow(lvl, 2) * 2 + 100);
        PlayerPrefs.SetInt("Pts_techno", Pts_techno);
        PlayerPrefs.SetInt("xp", xp);
        PlayerPrefs.SetInt("lvl" , lvl);
        AddPoint(0);
        Nombre_gold.AddCoins(2);
        WarningBulle.actualisation_info(TextManager.GetText("lvlup"), Color.green);
        
        
        // From level 5 on, every level up shows the research button and icon and plays the
        // quest-done effect and sound.
        if (lvl >= 5) {
            GameObject.Find("NewRecherche").transform.localScale = new Vector3(0.81f, 0.81f, 1);
            GameObject.Find("RechercheIconPlus").transform.localScale = Vector3.one;

            GameObject iconeRecherche = GameObject.Find("IconRechercheDroite");
            Vector3 v3 = new Vector3(iconeRecherche.transform.position.x + 0.9f, iconeRecherche.transform.position.y, iconeRecherche.transform.position.z - 0.1f);
            SpecialEffectsHelper.Instance.F_QUESTOK(v3);
            
            SoundEffectsHelper.Instance.MakeQuestOKSound();
        }

    }

    void Start() {
        // Missing keys read as 0. A level of 0 is clamped to 1, and xpnext is never saved but
        // always derived from lvl.
        xp = PlayerPrefs.GetInt("xp");
        lvl = PlayerPrefs.GetInt("lvl");
        Pts_techno = PlayerPrefs.GetInt("Pts_techno");

        if (lvl < 1) { lvl = 1; }
        xpnext = Mathf.RoundToInt(Mathf.Pow(lvl, 2) * 2 + 100);

        // target is the resting position and targetUP sits 0.05 higher. FixedUpdate jumps to
        // targetUP and SmoothDamps back.
        target = this.transform.localPosition;
        targetUP = new Vector3(this.transform.localPosition.x, target.y + 0.05f, this.transform.localPosition.z);

        // Setting this to the loaded level stops a bump on the first tick. xpex is left at 0, so a
        // non-zero saved xp still bumps once.
        quantityex = lvl;
    }

    GameObject Menu;

    void OnMouseUp() {

        SoundEffectsHelper.Instance.MakeClicSound();


        // The panel is filled only when Info_lvl exists. '#' in the description becomes a line
        // break, and the panel moves 3 left of and 0.5 above the camera, keeping its own z.
        if (GameObject.Find("Info_lvl")) {
            GameObject cameraMenu = GameObject.Find("Camera");

            GameObject.Find("textlvl").GetComponent<TextMesh>().text = "level : " + lvl;
            GameObject.Find("textxp").GetComponent<TextMesh>().text = "Xp : " + xp + " / " + xpnext;
            GameObject.Find("textgem").GetComponent<TextMesh>().text = TextManager.GetText("ptsresearch") + " " + Pts_techno;

            GameObject.Find("textInfolvl1").GetComponent<TextMesh>().text = TextManager.GetText("ptsresearchDesc").Replace("#", "\n");

            GameObject Info_lvl = GameObject.Find("Info_lvl");
            Info_lvl.gameObject.transform.position = new Vector3(cameraMenu.gameObject.transform.position.x - 3, cameraMenu.gameObject.transform.position.y + 0.5f, Info_lvl.gameObject.transform.position.z);
        }

    }

    float smoothTime = 0.3f;
    Vector3 velocity = Vector3.zero;
    void FixedUpdate() {

        if (xp != xpex) { xpex = xp; transform.localPosition = targetUP; GameObject.Find("textxp").GetComponent<TextMesh>().text = "Xp : " + xp + " / " + xpnext; }
        if (lvl != quantityex) {
            quantityex = lvl;
            transform.localPosition = targetUP;
            GameObject.Find("textlvl").GetComponent<TextMesh>().text = "level : " + lvl;
            SpecialEffectsHelper.Instance.Star(transform.position);
        }

        // Compares y in hundredths, so easing stops once both round to the same hundredth.
        if (Mathf.RoundToInt(transform.localPosition.y * 100) != Mathf.RoundToInt(target.y * 100)) {
            this.transform.localPosition = Vector3.SmoothDamp(transform.localPosition, target, ref velocity, smoothTime);
        }
        // Rewritten on every tick, whether or not the level changed.
        this.GetComponent<TextMesh>().text = string.Empty + lvl;
    }
}
