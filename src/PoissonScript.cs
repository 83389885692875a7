/*
 * A single fish resource that follows the same save, restore and tap-to-menu flow as the rock.
 * Depletion shows by freezing its Animator and blackening the material rather than by swapping
 * sprites. A stock of 1 to 199 halves the animation speed, yet the menu opens only below 150. Only
 * "POIS5" is gated, and it is revealed when id3 is above 2. verif_pour_work returns false on every
 * call.
 */
using UnityEngine;

public class PoissonScript : MonoBehaviour {

    public string IdNomRessources;
    GameObject Menu;
    Animator animator;
    float movingcam;

    public int ressources_dispo = 500;
    public int place_dispo = 1;

    void Start() {

        if (this.IdNomRessources == "POIS5") {
            if (PlayerPrefs.GetInt("id3") > 2) {
                NewRESSOURCE();
            }
        }
        
        this.place_dispo = Nombre_Habitants.Place_dispo_ressources;

        // Keeps the collider and child markers hidden until animation_verif reports the fish gone.
        this.collider2D.enabled = false;
        foreach (Transform child in this.transform) {
            child.renderer.enabled = false;
        }
        // After quest 3 the saved stock replaces the inspector value; earlier, the inspector value
        // is written to the key.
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

    public bool verif_pour_work() {
        return false;
    }

    /// <summary>
    /// Only saves the stock. The animation state changes only when animation_verif is called again.
    /// </summary>
    public void SubPoint(int pts) {
        this.ressources_dispo -= pts;

        PlayerPrefs.SetInt(IdNomRessources, this.ressources_dispo);
    }

    
    public void animation_verif() {
        // Below 1 the stock is clamped to zero, the animation stops, the material turns black, the
        // collider and markers are enabled and a warning appears. At 200 or above the speed is
        // left unchanged.
        if (this.ressources_dispo < 1) {
            this.ressources_dispo = 0;
            this.animator = this.GetComponent<Animator>();
            this.animator.speed = 0;
            this.animator.renderer.material.color = Color.black;
            
            SoundEffectsHelper.Instance.MakepoissonDownSound();
            this.collider2D.enabled = true;
            foreach (Transform child in this.transform) {
                child.renderer.enabled = true;
            }

            WarningBulle.actualisation_info(TextManager.GetText("Fishdead"), Color.red);
        } else {
            if (this.ressources_dispo < 200) {
                this.animator = this.GetComponent<Animator>();
                this.animator.speed = 0.5f;
            }
        }
    }

    /// <summary>
    /// Above level 9 this grants 10 xp. It refills to Nb_Ressources_defaut, resets speed to 1 and
    /// the colour to white, and hides the markers.
    /// </summary>
    public void Restauration_ress() {
        if (Nombre_lvlxp.lvl > 9) {
            SpecialEffectsHelper.Instance.Animation_Enerv(this.transform.position, this.transform, "PlusXp", 10);
            Nombre_lvlxp.AddPoint(10);
        }
        this.collider2D.enabled = false;
        this.ressources_dispo = Nombre_Habitants.Nb_Ressources_defaut;

        Vector3 v3 = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.5f);
        
        SpecialEffectsHelper.Instance.Spawn_hab_Fon(v3);
        SpecialEffectsHelper.Instance.F_LightEffect(v3, null);

        this.animator = this.GetComponent<Animator>();
        this.animator.speed = 1;
        this.animator.renderer.material.color = Color.white;
        foreach (Transform child in this.transform) {
            child.renderer.enabled = false;
        }

        PlayerPrefs.SetInt(IdNomRessources, this.ressources_dispo);
    }

    /// <summary>
    /// Saves the camera's x + y so that a release after panning can be ignored.
    /// </summary>
    void OnMouseDown() {
        GameObject cameraMenu = GameObject.Find("Camera");
        this.movingcam = cameraMenu.transform.localPosition.x + cameraMenu.transform.localPosition.y;
    }

    void OnMouseUp() {

        if (this.ressources_dispo < 150) {
            GameObject cameraMenu = GameObject.Find("Camera");
            float cameraMenupos = cameraMenu.transform.localPosition.x + cameraMenu.transform.localPosition.y;

            float calc = Mathf.Abs(cameraMenupos - this.movingcam);
            // A camera move above 0.4 between press and release counts as a drag, not a tap.
            if (calc > 0.4) { return; }

            Menu = GameObject.Find("Menu_ressources");
            Cree_hab_sort menures_data = Menu.gameObject.GetComponent<Cree_hab_sort>();

            // Fills the shared menu for this fish with the restore action and "stock/default"
            // text, then places it one unit above.
            menures_data.NOMBAT = "POISSON";
            menures_data.Batiments_selected = this.gameObject;
            menures_data.Quelle_Action = "renaitreB";
            menures_data.Nb_Hab = string.Empty + this.ressources_dispo + "/" + Nombre_Habitants.Nb_Ressources_defaut;

            menures_data.texttop = TextManager.GetText("Fishreserve");
            menures_data.TextBatAchat = TextManager.GetText("restoreit");

            SoundEffectsHelper.Instance.MakeclicZoneSound();

            LancerUnMenu.CacherAllFenetre();
            menures_data.actualisation_des_champs();
            Menu.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 1, Menu.gameObject.transform.position.z);
        }
    }
}
