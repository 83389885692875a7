/*
 * Moves an arrow marker toward a point chosen from the global quest step
 * Quest_bt_script.Quest_current. Start shrinks the arrow past step 15 and hides its sprite past
 * step 36. Each Update first eases the arrow toward the previously stored targetPosition, then
 * picks this step's target Transform, either an inspector field or an object found by name, and
 * stores a local offset above it converted to world space. Steps 11 to 13 also read a
 * BoutonScriptMenu and can send the quest back to step 10.
 */
using UnityEngine;

public class flecheScript : MonoBehaviour {

	
	/// <summary>
	/// Overwritten on every Update by the branch for the current step, so an inspector value here
	/// is only a starting default.
	/// </summary>
	public Transform target; 
	public Transform target1;
	public Transform target2;
	public Transform target3;
	public Transform target4;
	public Transform target5;
	public Transform target6;
	public Transform target7;
	public Transform target8;
	public Transform target9;
	public Transform target10;
	public Transform target11;
	public Transform target12;
	public Transform target13;
	public Transform target14;
	public Transform target15;
	public Transform target16;
	public Transform target17;
	public Transform target18;
	public Transform target19;
	public Transform target20;
	public Transform target21;
	public Transform target22;
	public Transform target23;
	public Transform target24;
	public Transform target25;
	public Transform target26;
	public Transform target27;
	public Transform target28;
	public Transform target29;
	public Transform target30;
	public Transform target31;
	public Transform target32;
	public Transform target33;
	public Transform target36;
	
	
	/// <summary>
	/// Target used for any step above 36.
	/// </summary>
	public Transform fin;

	/// <summary>
	/// Stays at the world origin until the first Update stores a target, so the first frame eases
	/// toward zero.
	/// </summary>
	Vector3 targetPosition;
	public float smoothTime = 0.3F;
    Vector3 velocity = Vector3.zero;
	
	// Use this for initialization
	void Start () 
	{
		if(Quest_bt_script.Quest_current>15)
		{
			// Subtracts rather than sets, so scale x and y each drop by 0.1 from the prefab value,
			// for example 1 becomes 0.9.
			transform.localScale -= new Vector3(0.1f, 0.1f, 0f);
		}
		if(Quest_bt_script.Quest_current>36)
		{
			GetComponent<SpriteRenderer>().enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// SmoothDamp eases toward targetPosition over roughly smoothTime seconds and carries its
		// speed in velocity between frames; the target read here was stored by the previous frame.
		transform.position = Vector3.SmoothDamp (transform.localPosition, targetPosition, ref velocity, smoothTime);
		// Pins z at 0.2 after the damp so depth never follows the targets' offsets, which use z of
		// 0, -1 or -2.
		transform.position = new Vector3( transform.localPosition.x,  transform.localPosition.y, 0.2f);

		// Plain if, not else if: step 0 is tested on its own and the chain below is evaluated for
		// every other step.
		if(Quest_bt_script.Quest_current==0)
		{
			// GameObject.Find searches active objects by name on every frame; if none is found it
			// returns null and reading .transform throws.
			target = GameObject.Find("Kristy").transform;
			// TransformPoint applies the target's position, rotation and scale to the offset, so
			// +1 on y means one unit of the target's local space above it, not one world unit.
			targetPosition = target.TransformPoint(new Vector3(0f, +1f, -2f));
		}
		if(Quest_bt_script.Quest_current==1)
		{
			target = target1;
			targetPosition = target.TransformPoint(new Vector3(0f, +0.5f, -2f));
		}
		else if(Quest_bt_script.Quest_current==2)
		{
			target = GameObject.Find("Jeanne").transform;
			targetPosition = target.TransformPoint(new Vector3(0f, +1f, -2f));
		}
		else if(Quest_bt_script.Quest_current==3)
		{
			target = target3;
			targetPosition = target.TransformPoint(new Vector3(0f, +0.5f, +0f));
		}
		else if(Quest_bt_script.Quest_current==4)
		{
			target = GameObject.Find("Herculy").transform;
			targetPosition = target.TransformPoint(new Vector3(0f, +1f, -2f));
		}
		else if(Quest_bt_script.Quest_current==5)
		{
			target = target5;
			targetPosition = target.TransformPoint(new Vector3(0f, +0.5f, -2f));
		}
		else if(Quest_bt_script.Quest_current==6)
		{
			target = target6; 
			targetPosition = target.TransformPoint(new Vector3(0f, +1f, +0f));
		}
		else if(Quest_bt_script.Quest_current==7)
		{
			target = target7; 
			targetPosition = target.TransformPoint(new Vector3(0f, +0.8f, -1f));
		}
		else if(Quest_bt_script.Quest_current==8)
		{
			target = target8; 
			targetPosition = target.TransformPoint(new Vector3(0f, +0.8f, -1f));
		}
		else if(Quest_bt_script.Quest_current==9)
		{
			target = GameObject.Find("AllStuff2_13").transform;
			targetPosition = target.TransformPoint(new Vector3(0f, +1f, -2f));
		}
		else if(Quest_bt_script.Quest_current==10)
		{
			target = GameObject.Find("Kristy").transform;
			targetPosition = target.TransformPoint(new Vector3(0f, +1f, -2f));
		}		
		else if(Quest_bt_script.Quest_current==11)
		{
			target = target11; 
			targetPosition = target.TransformPoint(new Vector3(0f, +0.5f, +0f));
			
			// When the spell button reports position_icone of 0 the quest is set back to step 10,
			// so the next frame follows step 10's target.
			BoutonScriptMenu BT_script = GameObject.Find("bouton_spell").GetComponent<BoutonScriptMenu>();
			Debug.Log("distanceMenu " + BT_script.position_icone);
			if(BT_script.position_icone==0){
				Quest_bt_script.Quest_current=10;
			}

		}
		else if(Quest_bt_script.Quest_current==12)
		{
			target = target12; 
			targetPosition = target.TransformPoint(new Vector3(0f, +0.5f, +0f));
			
			
			// Steps 12 and 13 take the button component from their own target rather than by name,
			// so target12 and target13 must carry a BoutonScriptMenu.
			BoutonScriptMenu BT_script = target12.GetComponent<BoutonScriptMenu>();
			Debug.Log("distanceMenu " + BT_script.position_icone);		
			if(BT_script.position_icone==0){
				Quest_bt_script.Quest_current=10;
			}
		}
		else if(Quest_bt_script.Quest_current==13)
		{
			target = target13; 
			targetPosition = target.TransformPoint(new Vector3(0f, +0.5f, +0f));
			
			
			BoutonScriptMenu BT_script = target13.GetComponent<BoutonScriptMenu>();
			Debug.Log("distanceMenu " + BT_script.position_icone);		
			if(BT_script.position_icone==0){
				Quest_bt_script.Quest_current=10;
			}
		}
		else if(Quest_bt_script.Quest_current==14)
		{
			target = target14; 
			targetPosition = target.TransformPoint(new Vector3(0f, +1f, -2f));
		}
		else if(Quest_bt_script.Quest_current==15)
		{
			target = target15; 
			targetPosition = target.TransformPoint(new Vector3(0f, +0.3f, -2f));
		}
		else if(Quest_bt_script.Quest_current==16)
		{
			target = target16; 
			targetPosition = target.TransformPoint(new Vector3(0f, +0.5f, +0f));
		}
		else if(Quest_bt_script.Quest_current==17)
		{
			target = target17; 
			targetPosition = target.TransformPoint(new Vector3(0f, +1f, -2f));
		}
		else if(Quest_bt_script.Quest_current==18)
		{
			target = target18; 
			targetPosition = target.TransformPoint(new Vector3(0f, +1f, -2f));
		}		
		else if(Quest_bt_script.Quest_current==19)
		{
			target = target19; 
			targetPosition = target.TransformPoint(new Vector3(0f, +1f, -2f));
		}
		else if(Quest_bt_script.Quest_current==20)
		{
			target = target20; 
			targetPosition = target.TransformPoint(new Vector3(0f, +1f, -2f));
		}
		else if(Quest_bt_script.Quest_current==21)
		{
			// Steps 21 to 35 reuse earlier target fields (6, 14, 17, 18, 19, 20, 24); all but
			// steps 24 and 25 use a z offset of 0.
			target = target6; 
			targetPosition = target.TransformPoint(new Vector3(0f, +1f, +0f));
		}
		else if(Quest_bt_script.Quest_current==22)
		{
			target = target18; 
			targetPosition = target.TransformPoint(new Vector3(0f, +1f, +0f));
		}
		else if(Quest_bt_script.Quest_current==23)
		{
			target = target14; 
			targetPosition = target.TransformPoint(new Vector3(0f, +1f, +0f));
		}
		else if(Quest_bt_script.Quest_current==24)
		{
			target = target24; 
			targetPosition = target.TransformPoint(new Vector3(0f, +1f, -2f));
		}
		else if(Quest_bt_script.Quest_current==25)
		{
			target = target19; 
			targetPosition = target.TransformPoint(new Vector3(0f, +1f, -2f));
		}
		else if(Quest_bt_script.Quest_current==26)
		{
			target = target14; 
			targetPosition = target.TransformPoint(new Vector3(0f, +1f, +0f));
		}
		else if(Quest_bt_script.Quest_current==27)
		{
			target = target19; 
			targetPosition = target.TransformPoint(new Vector3(0f, +1f, +0f));
		}
		else if(Quest_bt_script.Quest_current==28)
		{
			target = target17; 
			targetPosition = target.TransformPoint(new Vector3(0f, +1f, +0f));
		}
		else if(Quest_bt_script.Quest_current==29)
		{
			target = target20; 
			targetPosition = target.TransformPoint(new Vector3(0f, +1f, +0f));
		}
		else if(Quest_bt_script.Quest_current==30)
		{
			target = target14; 
			targetPosition = target.TransformPoint(new Vector3(0f, +1f, +0f));
		}			
		else if(Quest_bt_script.Quest_current==31)
		{
			target = target24; 
			targetPosition = target.TransformPoint(new Vector3(0f, +1f, 0f));
		}
		else if(Quest_bt_script.Quest_current==32)
		{
			target = target6; 
			targetPosition = target.TransformPoint(new Vector3(0f, +1f, 0f));
		}
		else if(Quest_bt_script.Quest_current==33)
		{
			target = target18; 
			targetPosition = target.TransformPoint(new Vector3(0f, +1f, 0f));
		}
		else if(Quest_bt_script.Quest_current==34)
		{
			target = target19; 
			targetPosition = target.TransformPoint(new Vector3(0f, +1f, 0f));
		}
		else if(Quest_bt_script.Quest_current==35)
		{
			target = target14; 
			targetPosition = target.TransformPoint(new Vector3(0f, +1f, 0f));
		}
		else if(Quest_bt_script.Quest_current==36)
		{
			target = target36; 
			targetPosition = target.TransformPoint(new Vector3(0f, +0.5f, +0f));
		}	
		else if(Quest_bt_script.Quest_current>=36)
		{
			target = fin; 
			targetPosition = target.TransformPoint(new Vector3(0f,  -25.5f, +0f));
		}	
	}
}
