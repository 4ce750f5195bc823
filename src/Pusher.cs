/*
 * When armed, launches cubes tagged 1BoxCube forward and against the current gravity direction.
 */
using UnityEngine;

public class Pusher : MonoBehaviour {

	public bool isPush = false;

	void OnCollisionEnter (Collision col){
		if (! isPush) return ;

		if (col.gameObject.CompareTag ("1BoxCube")){
			col.rigidbody.velocity = new Vector3 (col.rigidbody.velocity.x +3f, 10f * Gravity.gravityPower, 0);
		}
	}
}
