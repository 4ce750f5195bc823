/*
 * Opens the ad offer wall when its UI element is clicked.
 */
using UnityEngine;

public class Offerwall : MonoBehaviour {

	void OnClick(){
		SingletonMonoBehaviour<AD>.Instance.ShowOffarWall ();
	}

}
