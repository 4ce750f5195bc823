/*
 * Lays two clipboard segments end to end and leapfrogs them. Each time this trigger meets a
 * ClipBoard-tagged collider, the other segment moves beyond the current one. The moved segment is
 * then randomly given wall art, a pusher and an up-pusher, with the pusher chances taken from the
 * current level. next selects which slot of every array is being refilled.
 */
using UnityEngine;

public class ClipController : MonoBehaviour {
	[SerializeField] Transform[] clipBoard;
	[SerializeField] Transform[] pusher;
	[SerializeField] Transform[] upPusher;
	[SerializeField] SpriteRenderer[] arts;
	[SerializeField] Sprite[] artSprite;

	/// <summary>
	/// next toggles between 0 and 1. Starting at 1 makes Start place segment 1 beside segment 0,
	/// which sits at x 0.
	/// </summary>
	int next = 1;

	void Start () {
		MyTransform.SetLocalPositionX (clipBoard [0], 0);
		ClipBoardSetUp ();
	}

	void ClipBoardSetUp ()
	{
		// Example: with next 1, before is 0. If segment 0's right value is 5 and segment 1's half
		// X scale is 5, segment 1 goes to x 10.
		int before = next == 1 ? 0 : 1;
		float x = MyTransform.GetLocalPositionRight (clipBoard [before]) + MyTransform.GetLocalScaleHalfX (clipBoard [next]);
		MyTransform.SetLocalPositionX (clipBoard [next], x);
	}

	void NextClip ()
	{
		next = next == 1 ? 0 : 1;
		ClipBoardSetUp ();
		// The three rolls are independent, so a segment can get any combination of art, pusher and
		// up-pusher.
		if (MyUtility.Lottery (50)) {
			ArtClip ();
		}
		if (MyUtility.Lottery (Level.Instance.data.param [Level.Instance.level].pusherProb)) {
			PusherClip ();
		}
		if (MyUtility.Lottery (Level.Instance.data.param [Level.Instance.level].upPusherProb)) {
			UpPusherClip ();
		}
	}

	void OnTriggerEnter (Collider col)
	{
		if (col.CompareTag ("ClipBoard")) {
			NextClip ();
		} else if (col.CompareTag ("ClippedObject")) {
			// Clipped objects are only deactivated, while once-only wall art is destroyed.
			col.gameObject.SetActive (false);
		} else if (col.CompareTag ("OnceWallArt")) {
			Destroy (col.gameObject);
		}
	}

	void PusherClip () {
		// The x range is inset so the pusher stays on the segment. Rounding up and adding 0.5
		// snaps it: a roll of 4.2 becomes 5.5. Y is 8 under negative gravity and 2 otherwise.
		MyTransform.SetLocalPositionX (pusher [next], Mathf.Ceil (Random.Range (MyTransform.GetLocalPositionLeft (clipBoard [next]) + MyTransform.GetLocalScaleHalfX (pusher [next]), MyTransform.GetLocalPositionRight (clipBoard [next]) - pusher [next].localScale.x)) + 0.5f);
		MyTransform.SetLocalPositionY (pusher [next], Gravity.gravityPower < 0 ? 8 : 2);
		pusher [next].gameObject.SetActive (true);
	}

	void UpPusherClip () {
		MyTransform.SetLocalPositionX (upPusher [next], Mathf.Ceil (Random.Range (MyTransform.GetLocalPositionLeft (clipBoard [next]) + MyTransform.GetLocalScaleHalfX (upPusher [next]), MyTransform.GetLocalPositionRight (clipBoard [next]) - upPusher [next].localScale.x)) + 0.5f);
		// The pusher's current position is used here even if it was not placed this round.
		while (MyTransform.OverlapX (upPusher [next], pusher [next])) {
			MyTransform.SetLocalPositionX (upPusher [next], Mathf.Ceil (Random.Range (MyTransform.GetLocalPositionLeft (clipBoard [next]) + MyTransform.GetLocalScaleHalfX (upPusher [next]), MyTransform.GetLocalPositionRight (clipBoard [next]) - upPusher [next].localScale.x)) + 0.5f);
		}
		// Under negative gravity the up-pusher sits at y 10 and is flipped 180 degrees.
		MyTransform.SetLocalPositionY (upPusher [next], Gravity.gravityPower < 0 ? 10 : 0);
		MyTransform.SetEulerAngleZ (upPusher [next], Gravity.gravityPower < 0 ? -180 : 0);
		upPusher [next].gameObject.SetActive (true);
	}

	void ArtClip () {
		arts [next].sprite = artSprite [Random.Range (0, artSprite.Length)];

		// Size sets the scale and also insets the range by half of it on each side, keeping the
		// art inside the segment.
		float size = Random.Range (1f, 2f);

		float min = MyTransform.GetLocalPositionLeft (clipBoard [next]) + size / 2;
		float max = MyTransform.GetLocalPositionRight (clipBoard [next]) - size / 2;

		Transform art = arts [next].transform;
		art.localPosition = new Vector3 (Random.Range (min, max), Random.Range (1.5f, 8.5f), 2.45f);
		MyTransform.SetEulerAngleZ (art, Random.Range(0, 360));
		art.localScale = new Vector3 (size, size, size);
		art.gameObject.SetActive (true);
	}
}
