/*
 * Flips or removes world gravity at random intervals during a run. Each change first shows a
 * warning tween and icons, and lands two seconds later. gravityPower holds the current sign for
 * other code, and changeGravity lets listeners react after each flip.
 */
using UnityEngine;
using System.Collections;

public class Gravity : MonoBehaviour {

	Vector3 defaultGravity = new Vector3 (0f, -9.81f, 0f); // NOTE: Unityのデフォルトの重力、程よいので流用しました	
	public static ChangeGravityCallback changeGravity;	//重力変化中のみに一時変化する数値を読み込ませる
	public static float gravityPower;
	public TweenAlpha warningTween;
	public UISprite[] warningSprite;

	void Awake () {
		Physics.gravity = defaultGravity;
		gravityPower = 1f;
	}

	public IEnumerator GravityRandom () {

		yield return new WaitForSeconds (12f);

		while (true) {
			// The integer overload is used, so the wait is 10 to 15 seconds.
			yield return new WaitForSeconds (Random.Range (10, 16));	//しばらく待機

			// Under zero gravity prob is 1, so Random.Range(0, 1) gives only 0 and the next event
			// is always an inversion. Otherwise 0 and 1 are equally likely.
			int prob = Physics.gravity == Vector3.zero ?  1 : 2;	//重力が無くなっている時は重力が無くなる因子は抽出しない
			switch (Random.Range (0, prob)) {
			case 0:
				InverseGravity ();
				break;
			case 1:
				ZeroGravity();
				break;
			}
		}
	}	

	public void ZeroGravity (){
		warningTween.enabled = true;
		foreach (UISprite s in warningSprite) {
			s.spriteName = "Hatena_shilhouetteDesign";
			s.flip = UIBasicSprite.Flip.Nothing;
		}
		Invoke ("ZeroGravityOn",2);
	}
	void ZeroGravityOn (){
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (7);
		warningTween.value = 0;
		warningTween.enabled = false;
		Physics.gravity = Vector3.zero;
	}

	public void InverseGravity(){
		warningTween.enabled = true;
		foreach (UISprite s in warningSprite) {
			s.spriteName = "arrow2";
			if (gravityPower < 0){
				s.flip = UIBasicSprite.Flip.Vertically;
			} else {
				s.flip = UIBasicSprite.Flip.Nothing;
			}
		}

		Invoke ("ChangeGravity",2);
	}

	void ChangeGravity(){
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (7);
		warningTween.value = 0;
		warningTween.enabled = false;
		gravityPower *= -1f;
		// Coming out of zero gravity, this restores full strength with the sign flipped from
		// before.
		Physics.gravity = defaultGravity * gravityPower;
		if(changeGravity != null ){
			changeGravity ();
		}
	}

	public delegate void ChangeGravityCallback ();

}
