using UnityEngine;

public class DestroyObject : MonoBehaviour {
	
	public int durée = 5;
	// Use this for initialization
	void Start () {
		// Removes the whole GameObject, children included, durée seconds after Start.
		Destroy (gameObject, durée);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
