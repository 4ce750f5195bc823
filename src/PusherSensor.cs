/*
 * Plays a pusher animation when something enters its zone, and runs the animation faster at higher
 * speedUp. An up pusher fires only if the entering object's Z rotation matches its parent's. While
 * armed, it marks the player as bound and lets its Pusher launch cubes until the object leaves.
 */
using UnityEngine;

public class PusherSensor : MonoBehaviour {

	[SerializeField] 
	bool isUpPusher;
	Animator animator;
	Pusher pusherCol;

	void Awake (){
		animator = GetComponent<Animator>();
		if (isUpPusher){
			pusherCol = transform.FindChild("grounds").GetComponent<Pusher>();
		}
	}

	void OnTriggerEnter (Collider col){
		// For example, speedUp 5 gives an animation speed of 2.
		animator.speed = SingletonMonoBehaviour<Level>.Instance.data.param [SingletonMonoBehaviour<Level>.Instance.level].speedUp *0.2f + 1;	//スピードアップに応じてアニメ―ションの速度も上昇させる
		if (! isUpPusher){
			animator.SetTrigger("Push");
		} else {
			if (Mathf.Approximately(col.transform.eulerAngles.z , transform.parent.eulerAngles.z)){	//プレイヤーの角度とギミックの角度相違チェック
				col.GetComponent<CharactorSetup>().isBound = true;
				pusherCol.isPush = true;
				animator.SetTrigger("UpPush");
			}
		}
	}

	void OnTriggerExit (Collider col){
		if (! isUpPusher) return;
		col.GetComponent<CharactorSetup>().isBound = false;
		pusherCol.isPush = false;
	}

}
