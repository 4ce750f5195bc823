/*
 * Debug tools wired to buttons and arrow keys: time-scale steps, a profiler toggle, a forced GC, a
 * save wipe, a forced gravity flip or burst, and a jump to the last level. A static flag makes the
 * SDK install in Start run once per process, across scene reloads.
 */
using UnityEngine;

[RequireComponent(typeof(ProfileStats))]
public class MyDebug : MonoBehaviour {
	
	static bool isInstalled = false;
	void Start (){
		if (isInstalled) return;
		isInstalled = true;
		DeployGateSDK.Install ();
	}

	public void TimeScalePlus (){
		Time.timeScale += 0.5f;
		Debug.Log (Time.timeScale);
	}

	public void TimeScaleMinus (){
		// Stepping stops once the scale reaches 0; from 1, two presses pause the game.
		if (Time.timeScale > 0) {
			Time.timeScale -= 0.5f;
			Debug.Log (Time.timeScale);
		}
	}

	public void ProfileStatsSwitch (){
		ProfileStats stats = GetComponent<ProfileStats> ();
		stats.enabled = ! stats.enabled;
		Debug.Log ("ShowProf");
	}

	public void SystemGC (){
		System.GC.Collect ();
		Debug.Log ("GC.Collect");
	}
	
	public void SaveDelete (){
		PlayerPrefs.DeleteAll ();
		Debug.Log ("DeleteALL SAVE");
	}

	public void Gravity(){
		GameObject.FindWithTag ("GameController").GetComponent<Gravity>().InverseGravity ();
		Debug.Log ("Gravity Inverse");
	}

	public void Burst(){
		GameObject.FindWithTag ("Player").GetComponent <Burst>().DebugBurst ();
		Debug.Log ("Burst!");
	}

	public void LevelMax (){
		// The index of the last param entry. ScoreAdd only scans down to the current level, so the
		// level stays here.
		SingletonMonoBehaviour<Level>.Instance.level = SingletonMonoBehaviour<Level>.Instance.data.param.Count - 1;
	}

	void Update (){
		/* debug codes */
		if (Input.GetKeyDown (KeyCode.RightArrow)){
			TimeScalePlus ();
		}
		if (Input.GetKeyDown (KeyCode.LeftArrow)){
			TimeScaleMinus ();
		}
		if (Input.GetKeyDown (KeyCode.UpArrow)){
			this.Gravity ();
		}
		if (Input.GetKeyDown (KeyCode.DownArrow)){
			this.Burst ();
		}
	}

}
