/*
 * A singleton holding the current score and difficulty level for the other scripts.
 */
using UnityEngine;

public class Level : SingletonMonoBehaviour<Level> {

	public LevelData data;
	[System.NonSerialized]
	public int level = 0;
	[System.NonSerialized]
	public float score = 0f;
	[SerializeField]
	UILabel scoreLabel;

	void Awake () {
		if (this != Instance) {
			Destroy (this);
			return;
		}
	}

	public void ScoreAdd (float _score) {
		score = _score;
		scoreLabel.text = score.ToString("N1");
		// The scan stops at the current level, so the level never drops. With thresholds 0, 100,
		// 250 and a score of 120, index 1 matches first.
		for (int i = data.param.Count - 1; i >=  level; i--) {
			if (score >= data.param[i].score ){
				level = i;
				break;
			}	
		}
	}

}
