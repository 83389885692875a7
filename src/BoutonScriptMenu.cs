using UnityEngine;

public class BoutonScriptMenu : MonoBehaviour {
	
	Vector3 target;
    public int position_icone;
    int moving;         // 1 = on - // 2 haut mais on doit mettre bas avant d'aller à siutevalue
    int position_futur; // vue qu'un seul bouton possible visible on gère
    public float smoothTime = 0.3F;
	private Vector3 velocity = Vector3.zero;

    public string metier_bouton = "bois";

    public GameObject BoutonColor;  

    float position_topY = -2.5f; //position du bouton en haut, attention si change, voir aussi TechnoMenuScript une modif à faire
	
	
    public void Start () {
		target = new Vector3(-1.4f, -4, this.transform.position.z);
	} 


    /// <summary>
    /// pos 0 sends the button down to y -4, 1 up to position_topY. Asking for a non-zero position
    /// it already holds makes it drop fast first, then rise again from Update. Other values start
    /// moving without changing the target.
    /// </summary>
    public void placement_icone(int pos)
    {

        if (position_icone == pos && pos != 0)
        {// si le bouton est encore visible mais encore visible en haut on monte en BAs
            moving = 2;
            smoothTime = 0.1f;
            position_futur = pos; //position a atteindre seront placé plus bas, pour l'instant on va en BAS
            pos = 0;
        }
        else
        {
            moving = 1;
        }
        
        if (pos == 0)
        {
            position_icone = 0;
            target = new Vector3(transform.localPosition.x, -4, transform.localPosition.z);
        }
        if (pos == 1)
        {
            position_icone = 1;
       
            target = new Vector3(transform.localPosition.x, position_topY, transform.localPosition.z);
        }
      
    
    }
	
	// Update is called once per frame
	void Update () {

       if (moving > 0)
        {
            transform.localPosition = Vector3.SmoothDamp(transform.localPosition, target, ref velocity, smoothTime);
            // Arrival is judged on y to the hundredth: -2.496 and -2.5 both round to -250.
            if (Mathf.RoundToInt(transform.localPosition.y * 100) == Mathf.RoundToInt(target.y * 100))
            {
                if (moving == 2) { moving = 1; placement_icone(position_futur); }
                else
                {
                    // After any finished move smoothTime settles at 0.2, not the 0.3 set in the
                    // field.
                    smoothTime = 0.2f;
                    moving = 0;
                }
            }
        }

   
	}
	
	 void OnMouseUp() {
		 MenuScript metier= gameObject.GetComponentInParent<MenuScript>();
		 metier.change_metier(metier_bouton);

	 }
	
	  /// <summary>
	  /// Scales 0-255 channels to 0-1, e.g. 137 gives about 0.537.
	  /// </summary>
	  public static Vector4 hexColor(float r,float g,float b,float a) {
		Vector4 myColor = new Vector4 (r / 255, g / 255, b / 255, a / 255);
		return myColor;
	}
	
	void OnMouseDown() {   
		if ( BoutonColor != null )
		{BoutonColor.renderer.material.color = hexColor(137,177,255,255);
		}else{
		renderer.material.color=hexColor(137,177,255,255);
		}
	}
	
	void OnMouseEnter() {
		if ( BoutonColor != null )
		{BoutonColor.renderer.material.color = hexColor(255,169,169,255);
		}else{
		renderer.material.color=hexColor(255,169,169,255);
		}
	}
	
	void OnMouseExit() {
		if ( BoutonColor != null )
		{BoutonColor.renderer.material.color = hexColor(255,255,255,255);
		}else{
		renderer.material.color=hexColor(255,255,255,255);
		}
	}
	
}
