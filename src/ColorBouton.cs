/*
 * Tints an object's material on hover, press and exit, using target or, when none is set, this
 * object. On press it also plays an optional sound and runs effects keyed on this object's name: a
 * firework for Christmas and a camera shake for halloween or DemonGirl.
 */
using UnityEngine;

public class ColorBouton : MonoBehaviour {
	
	public GameObject target;
	public AudioClip Sound;

	/// <summary>
	/// Scales 0–255 channel values to Unity's 0–1 range, so 255 becomes 1.
	/// </summary>
	public static Vector4 hexColor(float r,float g,float b,float a) {
		Vector4 myColor = new Vector4 (r / 255, g / 255, b / 255, a / 255);
		return myColor;
	}
    
	void Start () {
		if (target == null)
		target = this.gameObject;
	}
	
	
	void OnMouseDown() {
		target.renderer.material.color = hexColor(137,177,255,255);
        if (Sound!=null)
        {
        AudioSource.PlayClipAtPoint(Sound,transform.position);
        }

		if (name == "Christmas")
		{
				SpecialEffectsHelper.Instance.FireworkF( target.transform.position);
		}
		
		if (name == "halloween" || name == "DemonGirl"){
			GameObject.Find("Camera").GetComponent<CameraShake>().LetGo(1);
		}

	}
	
	void OnMouseEnter() {
		target.renderer.material.color = hexColor(255,169,169,255);
	}
	
	void OnMouseExit() {
		target.renderer.material.color = hexColor(255,255,255,255);
	}

}
