/*
 * Reacts to clicks by comparing actionType with "OpenDesert"; that branch is empty.
 */
using UnityEngine;

public class LancerAction : MonoBehaviour {
	
	public string actionType;
	void OnMouseUp(){
		if(actionType == "OpenDesert")
		{
		}
	}
}
