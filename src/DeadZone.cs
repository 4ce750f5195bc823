using UnityEngine;

/// <summary>
/// A trigger that kills the player entering it: the wall trap and the pits.
/// </summary>
public class DeadZone : MonoBehaviour {

	void OnTriggerEnter (Collider col) {
		if (col.CompareTag ("Player")) {
			col.GetComponent<CharactorSetup> ().Death ();
		}
	}
}
