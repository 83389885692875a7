/*
 * A single rock resource whose remaining stock is saved in PlayerPrefs under its IdNomRessources
 * key. After quest 3, Start loads the saved stock; before that it seeds the key with the inspector
 * value. animation_verif chooses the look from the stock. Below 1 the stock is clamped to zero,
 * the collider and child markers are enabled and a warning is shown; below 150 the worn sprite
 * appears. A tap with the camera nearly still opens the shared resource menu, whose action leads
 * to Restauration_ress refilling the rock.
 */
using UnityEngine;

public class PierreScript : MonoBehaviour {

    public string IdNomRessources;

    GameObject Menu;
    Animator animator;

    public Sprite rockOK;
    public Sprite rockMED;
    public Sprite rockDEAD;

    public int ressources_dispo = 500;

    public int place_dispo = 1;

    float movingcam;

    void Start () {

        // For the "P4" rock, id3 above 3 enables the prier4 collider and id3 above 1 makes this
        // rock visible.
        if (this.IdNomRessources == "P4") {
            if (PlayerPrefs.GetInt("id3") > 3) {
                GameObject.Find("prier4").GetComponent<BoxCollider2D>().enabled = true;
            }
        }
        if (this.IdNomRessources == "P4") { 
            if (PlayerPrefs.GetInt("id3") > 1) {
                NewRESSOURCE();
            }
        }
        
        
        // The collider and children stay hidden until animation_verif finds the rock empty.
        this.place_dispo = Nombre_Habitants.Place_dispo_ressources;
        this.collider2D.enabled = false;
        foreach (Transform child in this.transform) {
            child.renderer.enabled = false;
        }
        
        if (Quest_bt_script.Quest_current > 3) {
            this.ressources_dispo = PlayerPrefs.GetInt(IdNomRessources);
            this.animation_verif();
        } else {
			PlayerPrefs.SetInt(IdNomRessources, this.ressources_dispo);
		}
    }

    public void NewRESSOURCE() {
        this.renderer.enabled = true;

        BoxCollider2D[] listboxcol;
        listboxcol = this.GetComponents<BoxCollider2D>();

        foreach (BoxCollider2D mesh in listboxcol) {
            mesh.enabled = true;
        }

    }

    /// <summary>
    /// Awake runs before Start, so this checks the inspector value. Start checks again after
    /// loading the saved stock.
    /// </summary>
    void Awake() {

        this.animation_verif();

        if (this.ressources_dispo == 0) {
			this.place_dispo = Nombre_Habitants.Place_dispo_ressources;
		}
	}



    /// <summary>
    /// Only saves the stock. The sprite changes only when animation_verif is called again.
    /// </summary>
    public void SubPoint(int pts) {
        this.ressources_dispo -= pts;

        PlayerPrefs.SetInt(IdNomRessources, this.ressources_dispo);
    }


    public void animation_verif() {
        if (this.ressources_dispo < 1) {
            this.ressources_dispo = 0;
            SoundEffectsHelper.Instance.MakeRockDownSound();
            this.GetComponent<SpriteRenderer>().sprite = rockDEAD;
            this.collider2D.enabled = true;
            foreach (Transform child in this.transform) {
                child.renderer.enabled = true;
            }

            WarningBulle.actualisation_info(TextManager.GetText("StatusDead"), Color.red);
        }else if (this.ressources_dispo < 150) { 
            this.GetComponent<SpriteRenderer>().sprite = rockMED;
            
        }

    }

    /// <summary>
    /// Above level 9, restoring also grants 10 xp, which may level up through AddPoint. The stock
    /// refills to Nb_Ressources_defaut, the sprite returns to rockOK and the markers hide.
    /// </summary>
    public void Restauration_ress() {
        if (Nombre_lvlxp.lvl > 9) {
            SpecialEffectsHelper.Instance.Animation_Enerv(this.transform.position, this.transform, "PlusXp", 10);
            Nombre_lvlxp.AddPoint(10);
        }
        
        this.collider2D.enabled = false;
        this.ressources_dispo = Nombre_Habitants.Nb_Ressources_defaut;

        Vector3 v3 = new Vector3(this.transform.position.x, this.transform.position.y + 0.5f, this.transform.position.z -0.5f);
        
        SpecialEffectsHelper.Instance.Spawn_hab_Fon(v3);
        SpecialEffectsHelper.Instance.F_LightEffect(v3, null);
        this.GetComponent<SpriteRenderer>().sprite = rockOK;
        
        foreach (Transform child in this.transform) {
            child.renderer.enabled = false;
        }


        PlayerPrefs.SetInt(IdNomRessources, this.ressources_dispo);
    }

    /// <summary>
    /// Records the camera's x + y on press, so OnMouseUp can tell a tap from a pan.
    /// </summary>
    void OnMouseDown() {
        GameObject cameraMenu = GameObject.Find("Camera");
        this.movingcam = cameraMenu.transform.localPosition.x + cameraMenu.transform.localPosition.y;
    }
    
    void OnMouseUp() {

        // Only stocks below 150 open the menu.
        if (this.ressources_dispo < 150) {
            GameObject cameraMenu = GameObject.Find("Camera");
            float cameraMenupos = cameraMenu.transform.localPosition.x + cameraMenu.transform.localPosition.y;

            float calc = Mathf.Abs(cameraMenupos - this.movingcam);
            // A change in the summed camera x + y above 0.4 counts as a pan. For example, 2.0 →
            // 2.5 gives 0.5 and the release is ignored.
            if (calc > 0.4) { return; }

            Menu = GameObject.Find("Menu_ressources");
            Cree_hab_sort menures_data = Menu.gameObject.GetComponent<Cree_hab_sort>();

            // Points the shared menu at this rock with the "renaitreB" action and "stock/default"
            // text. It then hides other windows, refreshes the fields and places the menu one unit
            // above the rock.
            menures_data.NOMBAT = "PIERRE";
            menures_data.Batiments_selected = this.gameObject;
            menures_data.Quelle_Action = "renaitreB";
            menures_data.Nb_Hab = string.Empty + this.ressources_dispo + "/" + Nombre_Habitants.Nb_Ressources_defaut;


            menures_data.texttop = TextManager.GetText("StatusStone");
            menures_data.TextBatAchat = TextManager.GetText("restoreit");

            SoundEffectsHelper.Instance.MakeclicZoneSound();

            LancerUnMenu.CacherAllFenetre();
            menures_data.actualisation_des_champs();
            Menu.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 1, Menu.gameObject.transform.position.z);
        }

    }



}
