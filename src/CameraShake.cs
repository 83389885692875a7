using UnityEngine;

/// <summary>
/// LetGo(duree) shakes the camera by up to force for duree seconds, then puts it back.
/// </summary>
public class CameraShake : MonoBehaviour {

	public float force = 0.1f;

	Vector3 positionOrigine;
	float fin;
	bool secoue;

	public void LetGo(float duree) {
		if (!secoue) positionOrigine = transform.localPosition;
		secoue = true;
		fin = Time.time + duree;
	}

	void Update () {
		if (!secoue) return;
		if (Time.time < fin) {
			transform.localPosition = new Vector3(
				positionOrigine.x + Random.Range(-force, force),
				positionOrigine.y + Random.Range(-force, force),
				positionOrigine.z);
		} else {
			transform.localPosition = positionOrigine;
			secoue = false;
		}
	}
}
