using UnityEngine;

/// <summary>
/// Sets one coordinate of a transform, and reads a transform's edges along x.
/// </summary>
public static class MyTransform {

	public static void SetLocalPositionX (Transform t, float x) {
		Vector3 p = t.localPosition;
		p.x = x;
		t.localPosition = p;
	}

	public static void SetLocalPositionY (Transform t, float y) {
		Vector3 p = t.localPosition;
		p.y = y;
		t.localPosition = p;
	}

	public static void SetPositionX (Transform t, float x) {
		Vector3 p = t.position;
		p.x = x;
		t.position = p;
	}

	public static void SetPositionY (Transform t, float y) {
		Vector3 p = t.position;
		p.y = y;
		t.position = p;
	}

	public static void SetEulerAngleZ (Transform t, float z) {
		Vector3 e = t.eulerAngles;
		e.z = z;
		t.eulerAngles = e;
	}

	public static float GetLocalScaleHalfX (Transform t) {
		return t.localScale.x / 2;
	}

	public static float GetLocalPositionLeft (Transform t) {
		return t.localPosition.x - GetLocalScaleHalfX (t);
	}

	public static float GetLocalPositionRight (Transform t) {
		return t.localPosition.x + GetLocalScaleHalfX (t);
	}

	/// <summary>
	/// Whether the x spans of a and b overlap.
	/// </summary>
	public static bool OverlapX (Transform a, Transform b) {
		return GetLocalPositionLeft (a) < GetLocalPositionRight (b) && GetLocalPositionLeft (b) < GetLocalPositionRight (a);
	}
}
