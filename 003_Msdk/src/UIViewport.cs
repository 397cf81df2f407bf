using UnityEngine;

/// <summary>
/// Viewport camera is used to draw the backdrop image -- the one that's always present behind everything else.
/// Despite having a depth of 0, it's always drawn first because it has a rect that doesn't cover the full screen.
/// This script will adjust the camera's rectangle to match the specified sourceCamera's view, cropping the edges
/// if needed in order to maintain the aspect ratio of the background texture.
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

	void Start () { mCam = camera; if (sourceCamera == null) sourceCamera = Camera.main; }

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen points have their origin at the bottom left, so the rect starts at the bottom
			// corner's y. At 1000x800 with tl (100,700) and br (900,100), the rect is (0.1, 0.125,
			// 0.8, 0.75).
			Rect rect = new Rect(
				tl.x / Screen.width,
				br.y / Screen.height,
				(br.x - tl.x) / Screen.width,
				(tl.y - br.y) / Screen.height);

			// Scaling by the rect height keeps world units per pixel as at full screen: fullSize 1
			// at height 0.75 gives 0.75.
			float size = fullSize * rect.height;

			// Assign only on change so the camera is not touched every frame.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
