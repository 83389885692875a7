/*
 * Moves a randomly sized object upward at a random speed. The first time it rises above y = 0 it
 * may subtract a random number of stones and shows an effect, and above y = 8 it destroys itself.
 * Clicking it plays a sound and an effect, may take one divine point, and destroys it.
 */
using UnityEngine;

public class HitHarpie : MonoBehaviour {
    private float size;
    private int cout;
    private float vitesse = 1f;
    /// <summary>
    /// Cleared at the first crossing of y = 0, so stones are taken only once.
    /// </summary>
    private bool sacvide = true;

    // Use this for initialization
    void Start () {
		
        vitesse = Random.Range(1f, 3.7f);
        size = Random.Range(0.9f, 2.6f);
        transform.localScale = new Vector3(size, size,transform.localScale.z);

        // Spawn is offset up to 3.5 sideways and 20 below to 1 above the placed position.
        transform.position = new Vector3(Random.Range(transform.position.x - 3.5f, transform.position.x + 3.5f), Random.Range(transform.position.y - 20f, transform.position.y + 1f), transform.position.z);
    }
	
	// Update is called once per frame
	void Update () {
        Vector3 Temp = new Vector3(0f, vitesse, 0f);
        Temp *= Time.deltaTime;	   
		transform.Translate(Temp);

        if (transform.position.y > 0 && sacvide == true)
        {
            sacvide = false;
            // The integer Random.Range excludes its maximum, so lvl 2 gives 2 to 5.
            cout = Random.Range(Nombre_lvlxp.lvl, Nombre_lvlxp.lvl*3);
            if (Nombre_pierres.quantity > 50)
            {
                Nombre_pierres.SubPoint(cout);
            }
            SpecialEffectsHelper.Instance.Animation_Enerv(transform.position, transform, "MoinsPierre", cout);
        }
        else if (transform.position.y > 8 )
        {
            Destroy(gameObject);            
        }
    }

    
        void OnMouseUp()
    {
        SoundEffectsHelper.Instance.MakeFouetF();
        if (Nombre_divins.quantity > 0)
        {
            Nombre_divins.SubPoint(1);
        }
        Vector3 Temp = new Vector3(transform.position.x - 0.6f, transform.position.y, transform.position.z + 0.5f);
    
        SpecialEffectsHelper.Instance.BoomF(Temp, null);
       
        vitesse = 0;
        Destroy(gameObject);
    }

}
