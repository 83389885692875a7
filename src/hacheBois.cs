using UnityEngine;

public class hacheBois : MonoBehaviour {

	/// <summary>
	/// May stay null; moving_arbre checks for it.
	/// </summary>
	public ArbreScript arbre;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
	}
	
	void OnTriggerStay2D(Collider2D coll) {

    }
	

	
	public void moving_arbre() 
	{
		if(arbre!=null){			
		}
	}
	
}
