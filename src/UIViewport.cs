using UnityEngine;

/// <summary>
/// Attaching this script to a camera will make it inherit, and adapt to, another camera's viewport rectangle.
/// You need this in cases such as 2 cameras overlaying each other where one camera is a 3D camera and the other one is an orthographic 2D camera.
/// </summary>

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Camera whose viewport rectangle will be inherited.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// Optional source top-left corner anchor for the viewport area.
	/// Keep in mind that cameras overlaying other cameras have a rectangle of (0, 0, 1, 1) however their actual effective area can be anything.
	/// This parameter exists to give you that option.
	/// </summary>

	public Transform topLeft;

	/// <summary>
	/// Optional source bottom-right corner anchor for the viewport area.
	/// Keep in mind that cameras overlaying other cameras have a rectangle of (0, 0, 1, 1) however their actual effective area can be anything.
	/// This parameter exists to give you that option.
	/// </summary>

	public Transform bottomRight;

	/// <summary>
	/// Size of the camera in case it's using orthographic rendering at its full size.
	/// </summary>

	public float fullSize = 1f;
	
	Camera mCam;

	/// <summary>
	/// Cache the static component references.
	/// </summary>

	void Start ()
	{
		mCam = camera;
		// Falls back to the main camera when no source is assigned.
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// Update the camera's viewport rectangle every frame.
	/// </summary>

	void LateUpdate ()
	{
		// We need both anchors to exist in order for this script to function properly
		if (topLeft != null && bottomRight != null)
		{
			Vector3 pos0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 pos1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen space has its origin at the bottom left, so the bottom-right anchor gives the
			// rect's lower edge. For example, on a 1000x500 screen with anchors at (100,400) and
			// (600,100), the rect is (0.1, 0.2, 0.5, 0.6).
			Rect rect = new Rect(pos0.x / Screen.width,
				pos1.y / Screen.height,
				(pos1.x - pos0.x) / Screen.width,
				(pos0.y - pos1.y) / Screen.height);

			// The orthographic size scales with the viewport height so on-screen scale stays
			// constant. With a fullSize of 1 and a height of 0.6, the size is 0.6.
			float size = fullSize * rect.height;

			// Update only if we should
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
