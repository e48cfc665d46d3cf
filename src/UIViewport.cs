using UnityEngine;

/// <summary>
/// Attaching this script to a camera will make it render into the specified UI rectangular region.
/// Using this script it becomes trivial to make a picture-in-picture type display of any resolution you want.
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
		// Falls back to the main camera only when none was assigned; the source camera maps the
		// two corner transforms to screen pixels.
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Viewport rect is normalized 0..1 with origin bottom-left, so y starts at the
			// bottom-right corner. Example: tl=(100,500), br=(300,200) on 1000x1000 gives
			// (0.1,0.2,0.2,0.3).
			Rect rect = new Rect(
				tl.x / Screen.width,
				br.y / Screen.height,
				(br.x - tl.x) / Screen.width,
				(tl.y - br.y) / Screen.height);

			float size = fullSize * rect.height;

			// Assigns only on change to avoid touching the camera every frame.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
