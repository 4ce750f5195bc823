/*
 * Keeps a local top list in PlayerPrefs under the keys "0", "1" and so on, and reports the best
 * score to the Google Play Games leaderboard.
 */
using UnityEngine;
using GooglePlayGames;

public class Ranking : MonoBehaviour {

	private const string ID_LEADERBOARD = "YOUR_LEADERBOARD_ID";	//ランキングをアップロードするLeaderBoardのID
	public UILabel[] rankingLabel;
	public TweenAlpha newLabel;
	public GameObject bestScoreObj;

	void Awake (){
		float pref = GetScore(0);
		// A best score above 100 is marked in the world at an X equal to that score.
		if (pref > 100){
			bestScoreObj.SetActive(true);
			MyTransform.SetPositionX (bestScoreObj.transform, pref);
		}
	}

	void Start (){
		PlayGamesPlatform.Activate();
	}

	public void SaveAndWriteRanking (float score){

		// A new score is inserted and the displaced entries shift down. With ranks 50, 30, 10 and
		// a score of 40, the list becomes 50, 40, 30.
		for (int i = 0; i < rankingLabel.Length; i++) {
			float pref = PlayerPrefs.GetFloat (i.ToString ());
			if (score > pref) {
				// Only the first rank beaten places the new-record label.
				if(! newLabel.gameObject.activeSelf){
					newLabel.gameObject.SetActive (true);
					newLabel.PlayForward ();
					MyTransform.SetPositionY (newLabel.transform, rankingLabel[i].transform.position.y);
				}
				PlayerPrefs.SetFloat (i.ToString (), score);
				rankingLabel [i].text = score.ToString ("N1") + "m";
				score = pref;
			} else {
				rankingLabel [i].text = pref.ToString ("N1") + "m";
			}
		}

		PlayRankingReport ();
	}

	private float GetScore (int rankNumber){
		return PlayerPrefs.GetFloat (rankNumber.ToString ());
	}

	public void PlayRankingButton (){
		if (! Social.localUser.authenticated){
			Social.localUser.Authenticate ((bool success) => {
				if (success){
					PlayRankingReport ();
					((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(ID_LEADERBOARD); 
				}
			});
		} else {
			PlayRankingReport ();
			((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(ID_LEADERBOARD); 
		}
	}
	
	private void PlayRankingReport(){
		if (! Social.localUser.authenticated) return;
		float pref = GetScore (0);
		// Rounds to one decimal and scales by 10 to get an integer score: 123.46 becomes 1235.
		pref = float.Parse( pref.ToString("N1") ) * 10;
		Social.ReportScore ((long)pref, ID_LEADERBOARD, (bool success) => {
		});
	}
}
