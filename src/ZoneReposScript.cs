/*
 * Hides its renderer at start, and on request stores a random offset between -1 and 2.
 */
using UnityEngine;

public class ZoneReposScript : MonoBehaviour {
	public float positionnement;
	public float newplace;

	// Use this for initialization
	void Start () {
		GetComponent<Renderer>().enabled=false;	
	}
	
	public void positionnementRepos (){

		newplace = Random.Range(-1F,2F);

		}
}
