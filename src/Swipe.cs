using UnityEngine;

/// <summary>
/// Reads a flick from the mouse press to its release.
/// </summary>
public class Swipe : MonoBehaviour {

	public enum Direction { NONE, UP, DOWN, LEFT, RIGHT }

	/// <summary>
	/// A drag shorter than this many pixels on both axes is no flick.
	/// </summary>
	const float MIN_DISTANCE = 50f;
	Vector3 startPosition;

	/// <summary>
	/// On the release, the direction of the drag's larger axis; NONE on every other frame.
	/// </summary>
	public Direction Detect () {
		if (Input.GetMouseButtonDown (0)) {
			startPosition = Input.mousePosition;
		}
		if (! Input.GetMouseButtonUp (0)) {
			return Direction.NONE;
		}
		Vector3 drag = Input.mousePosition - startPosition;
		if (Mathf.Abs (drag.x) < MIN_DISTANCE && Mathf.Abs (drag.y) < MIN_DISTANCE) {
			return Direction.NONE;
		}
		if (Mathf.Abs (drag.x) > Mathf.Abs (drag.y)) {
			return drag.x > 0 ? Direction.RIGHT : Direction.LEFT;
		}
		return drag.y > 0 ? Direction.UP : Direction.DOWN;
	}
}
