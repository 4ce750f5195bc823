/*
 * Starts and ends each run. GameStart launches the player's running coroutine and the random
 * gravity coroutine and resets the wall. GameEnd is raised through the player's dead event with
 * the score; it stops that work and hands off to the ending UI and the ranking save.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

	public CharactorSetup player;
	Gravity gravityController;
	GUIEvent guiEvent;

	void Awake (){
		gravityController = GetComponent <Gravity>();
		guiEvent = GetComponent<GUIEvent>();
		Application.targetFrameRate = 60;
	}

	void OnEnable (){
		player.dead += GameEnd;
	}
	void OnDisable (){
		player.dead -= GameEnd;
	}

	public void GameStart (){
		SingletonMonoBehaviour<SoundManager>.Instance.StopWall ();
		SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM ();
		player.StartCoroutine (player.Running ());
		gravityController.StartCoroutine (gravityController.GravityRandom ());
		guiEvent.wallTrapReset ();
	}

	public void GameEnd (float score){
		player.StopAllCoroutines ();
		gravityController.StopAllCoroutines ();
		// Also drops a delayed gravity change whose warning is already under way.
		gravityController.CancelInvoke ();
		SingletonMonoBehaviour<SoundManager>.Instance.EndingSound ();
		guiEvent.EndingUI ();
		GetComponent<Ranking>().SaveAndWriteRanking (score);
	}


	public void OnApplicationQuit(){
		PlayerPrefs.Save ();
	}

}
