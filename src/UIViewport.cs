/*
 * Each LateUpdate, sets this camera's viewport to the screen rectangle between two world markers
 * as the source camera sees them, and scales its orthographic size with that rectangle's height.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to the camera allows it sample the secondary camera's properties on every LateUpdate.
/// </summary>

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 temp = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 bottomLeft = sourceCamera.WorldToScreenPoint(bottomRight.position);
			
			// Builds a normalized viewport; on a 1000-pixel-high screen, markers at y 750 and 250
			// give a height of 0.5, so the size becomes fullSize*0.5.
			Rect rect = new Rect(temp.x / Screen.width, bottomLeft.y / Screen.height,
				(bottomLeft.x - temp.x) / Screen.width,
				(temp.y - bottomLeft.y) / Screen.height);

			float size = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
		
	}
}
