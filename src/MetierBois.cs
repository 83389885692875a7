using UnityEngine;

public class MetierBois : MonoBehaviour {
	
	public string zonename = "ZoneBois";
	// Use this for initialization
	void Start () {
		// Only the renderer is switched off; the zone object stays active and unseen.
		renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
