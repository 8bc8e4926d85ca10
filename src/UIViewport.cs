/*
 * Each frame fits this camera's viewport to the screen rectangle between topLeft and bottomRight
 * as seen by sourceCamera, which falls back to the main camera, and scales its orthographic size
 * by that rectangle's height fraction.
 */
using UnityEngine;

/// <summary>
/// Very simple script that matches the camera's size to the specified target.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera  sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;
        if (sourceCamera == null)
		    sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Rect is in normalized viewport units from the bottom-left, so bottomRight gives the
			// bottom edge. Example: on a 1000-pixel-high screen, tl.y 800 and br.y 300 give y 0.3
			// and height 0.5, so fullSize 1 yields size 0.5.
			Rect rect = new Rect(tl.x / Screen.width,
				br.y / Screen.height,
				(br.x - tl.x) / Screen.width,
				(tl.y - br.y) / Screen.height);

			float size = fullSize *rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
