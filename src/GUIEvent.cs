/*
 * Drives the game's menus and screen flow. On load it applies the saved sound and control
 * settings, and it pauses the game by setting the time scale to zero while the quit or settings
 * panel is open. It also runs the wall tween that opens and closes each run. A static flag
 * survives a scene reload, so the restart button can reload the level and go straight into
 * GameStart without showing the title. GameController calls wallTrapReset when a run starts and
 * EndingUI when it ends.
 */
using UnityEngine;

public class GUIEvent : MonoBehaviour {

	/// <summary>
	/// Static so it outlives the scene reload in RestartButton; Start on the fresh instance reads
	/// it and clears it.
	/// </summary>
	static bool isRestart = false;
	public GameObject titlePanel, mainPanel, deadPanel, confirmPanel, settingPanel;
	public TweenPosition wallTrapTween;
	public GameObject readySprite;
	public GameObject flickTutorial;

	void Awake () {
		Time.timeScale = 1;

		// Both saved settings default to 1, so a first launch has sound on and button control.
		SingletonMonoBehaviour<SoundManager>.Instance.AllMute(PlayerPrefs.GetInt("Sound",1) == 0 );
		bool isButton = PlayerPrefs.GetInt ("Control", 1) == 1;
		mainPanel.transform.FindChild ("ButtonControl").gameObject.SetActive (isButton);
		CharactorSetup.isButtonControl = isButton;
		flickTutorial.SetActive(!isButton);

		System.GC.Collect ();
	}

	void Start () {
		System.GC.Collect ();
		if (isRestart){
			isRestart = false;
			Restart ();
		}
	}
	
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape )){
			ConfirmActive();
		}
	}

	void ConfirmActive (){
		settingPanel.SetActive (false);
		confirmPanel.SetActive (true);
		Pause (true);
	}
	
	public void ExitYes (){
		Application.Quit ();
	}
	
	public void ExitNo (){
		Pause (false);
		confirmPanel.SetActive (false);
	}
	
	public void SettingOpen (){
		confirmPanel.SetActive (false);
		settingPanel.SetActive (true);
		Pause (true);
	}

	public void SettingClose (){
		settingPanel.SetActive (false);
		Pause (false);
	}

	public void SoundSetting (){
		// The toggle's value means sound on, so muting uses its negation.
		if (UIToggle.current.value){
			UIToggle.current.GetComponent<UISprite>().spriteName = "soundOn";
			UIToggle.current.transform.FindChild ("onofflabel").GetComponent<UILabel> ().text = "[FFFFFF]ON / [949494]OFF";
		} else {
			UIToggle.current.GetComponent<UISprite>().spriteName = "soundOff";
			UIToggle.current.transform.FindChild ("onofflabel").GetComponent<UILabel> ().text = "[949494]ON[FFFFFF] / OFF";
		}
		SingletonMonoBehaviour<SoundManager>.Instance.AllMute (! UIToggle.current.value);
	}

	public void ControlSetting (){
		if (UIToggle.current.value){
			UIToggle.current.transform.FindChild ("flickbuttonlabel").GetComponent<UILabel> ().text = "[FFFFFF]BUTTON / [949494]FLICK";
		} else {
			UIToggle.current.transform.FindChild ("flickbuttonlabel").GetComponent<UILabel> ().text = "[949494]BUTTON[FFFFFF] / FLICK";
		}
		flickTutorial.SetActive (! UIToggle.current.value);

		// EndingUI hides the button controls at death, so switching here leaves them hidden until
		// the scene reloads.
		if (! deadPanel.activeSelf){
			mainPanel.transform.FindChild ("ButtonControl").gameObject.SetActive (UIToggle.current.value);
		}
		CharactorSetup.isButtonControl = UIToggle.current.value;
	}

	public void ReturnButton(){
		SingletonMonoBehaviour<AD>.Instance.BannerHide ();
		// isRestart is not set, so the reloaded scene comes back to the title panel.
		Application.LoadLevel(Application.loadedLevel);
		SingletonMonoBehaviour<AD>.Instance.InterstitialShow ();
	}

	public void RestartButton(){
		SingletonMonoBehaviour<AD>.Instance.BannerHide ();
		isRestart = true;
		Application.LoadLevel (Application.loadedLevel);
	}

	void Restart (){
		// Places the wall at X -7 at once instead of playing the entry tween that StartButton
		// uses, then starts the run directly.
		MyTransform.SetLocalPositionX (wallTrapTween.gameObject.transform, -7f);
		titlePanel.SetActive (false);
		mainPanel.SetActive (true);
		GetComponent<GameController>().GameStart ();
	}
	
	/// <summary>
	/// A time scale of zero also halts WaitForSeconds and Invoke timers, so Gravity's events wait
	/// while paused.
	/// </summary>
	void Pause (bool isPause){
		if (isPause){
			System.GC.Collect ();
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
	}
	
	public void StartButton(){
		SingletonMonoBehaviour<SoundManager>.Instance.PlayWall ();
		titlePanel.SetActive (false);
		wallTrapTween.PlayForward ();
		mainPanel.SetActive (true);
		readySprite.SetActive (true);
	}

	/// <summary>
	/// Counts presses. Every third press flips the main camera between orthographic and perspective
	/// and resets the count, so the byte stays small.
	/// </summary>
	byte secretCount = 0;
	public void SecretButton(){
		secretCount ++;
		if (secretCount >= 3){
			Camera.main.orthographic = ! Camera.main.orthographic;
			secretCount = 0;
		}
	}

	public void wallTrapReset(){
		readySprite.SetActive (false);

		// The current position becomes the tween's start and (9, -5, 9) becomes its end, so the
		// PlayForward in EndingUI moves the wall on from here. Removing GameStart from the finish
		// callbacks keeps that later play from starting another run.
		wallTrapTween.SetStartToCurrentValue ();
		wallTrapTween.to.x = 9f;
		wallTrapTween.to.y = -5f;
		wallTrapTween.to.z = 9f;
		wallTrapTween.RemoveOnFinished (new EventDelegate (GetComponent<GameController>(),"GameStart"));

		wallTrapTween.ResetToBeginning ();
	}

	public void EndingUI (){
		mainPanel.transform.FindChild ("ButtonControl").gameObject.SetActive (false);
		deadPanel.SetActive (true);
		TweenPosition deadTween = deadPanel.GetComponentInChildren<TweenPosition>();
		// Both durations become the dead tween's duration minus a fifth of the level's speedUp.
		// For example, 3 s with speedUp 5 gives 2 s for each.
		wallTrapTween.duration = 
			deadTween.duration -= SingletonMonoBehaviour<Level>.Instance.data.param [SingletonMonoBehaviour<Level>.Instance.level].speedUp / 5f;
		wallTrapTween.PlayForward ();
		deadTween.PlayForward ();
	}

	public void wallEnded (){
		// Closes the ending: shows the banner, stops the wall sound and its particles, then fades
		// in the ranking display.
		SingletonMonoBehaviour<AD>.Instance.BannerShow ();
		SingletonMonoBehaviour<SoundManager>.Instance.StopWall();
		ParticleSystem[] particles = wallTrapTween.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem p in particles){
			p.Stop();
		}
		deadPanel.transform.FindChild ("RankingThree").GetComponent<TweenAlpha>().PlayForward ();
	}

}
