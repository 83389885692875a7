using UnityEngine;

/// <summary>
/// A drag pans the camera against the finger, so the village follows it, unless lockmove is set
/// (an open popup sets it).
/// </summary>
public class MoveCam : MonoBehaviour {

	public static bool lockmove;
	public float vitesse = 0.01f;

	Vector3 derniereSouris;
	bool glisse;

	void Update () {
		if (Input.GetMouseButton(0) && !lockmove) {
			Vector3 souris = Input.mousePosition;
			if (glisse) {
				transform.position = new Vector3(
					transform.position.x - (souris.x - derniereSouris.x) * vitesse,
					transform.position.y - (souris.y - derniereSouris.y) * vitesse,
					transform.position.z);
			}
			derniereSouris = souris;
			glisse = true;
		} else {
			glisse = false;
		}
	}
}
