using UnityEngine;

/// <summary>
/// Attaching this script to a camera object will ensure that it never becomes larger than is necessary.
/// Attach this to a camera, then specify the top-left and bottom-right transform. The script will
/// expand the viewable area in a way where the specified area is always visible on screen. This is good
/// for games where aspect ratio can vary significantly (for example 3:2 on an iPad vs a widescreen iPhone 5).
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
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
			Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so the bottom edge comes from bottomRight and the height is
			// v0.y - v1.y. On a 1000x500 screen with v0=(100,400) and v1=(900,100), the rect is
			// (0.1, 0.2, 0.8, 0.6).
			Rect rect = new Rect(
				v0.x / Screen.width,
				v1.y / Screen.height,
				(v1.x - v0.x) / Screen.width,
				(v0.y - v1.y) / Screen.height);

			// Size scales with the viewport height, so a 0.6 rect gives 0.6 * fullSize.
			float size = fullSize * rect.height;

			// Values are assigned only when they change.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
