/*
 * Recycles floor and ceiling segments. When a trigger hits a segment, that segment and its ceiling
 * twin move to just past the previous segment, sometimes with a random gap. New cubes are then
 * spawned on it, following the current level's probabilities and the gravity direction. The
 * segment lists are built once in Awake and sorted by X, so list order matches track order.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapController : MonoBehaviour {

	int groundNumber = 0;
	const int MAX_WIDTH = 7, WALL_HEIGHT = 8, WALL_WIDTH = 1;
	[SerializeField]
	ObjectGeneretor cubeGeneretor;

	/* Unityの仕様を理解はしているがあえて記述してきました。
	 * 何度も参照するのであらかじめ登録してGetComponentを省略しました。 */
	Dictionary<byte, List<Transform>> grounds = new Dictionary<byte, List<Transform>>();

	void Awake(){
		grounds.Add(0, new List<Transform>());
		grounds.Add(1, new List<Transform>());

		GameObject ground;
		ground = GameObject.Find ("downGround");
		// GetComponentsInChildren includes the parent itself, hence the Remove that follows.
		ground.GetComponentsInChildren (grounds [0]);
		grounds [0].Remove (ground.transform);

		ground = GameObject.Find ("topGround");
		ground.GetComponentsInChildren (grounds [1]);
		grounds [1].Remove (ground.transform);

		// Sorting by X makes index minus one the segment just behind, which SetGround relies on.
		for (byte i = 0; i < grounds.Count; i++) {
			grounds[i].Sort(SortPostionX);
		}
	}

	int SortPostionX(Transform a ,Transform b){
		return a.position.x.CompareTo (b.position.x);
	}

	void SetGround (){
		int SpaceCount = 0;
		if (MyUtility.Lottery( SingletonMonoBehaviour<Level>.Instance.data.param [SingletonMonoBehaviour<Level>.Instance.level].spaceProb)){
			// Integer Range, so the gap runs from 2 up to spaceMax - 1.
			SpaceCount = Random.Range (2, SingletonMonoBehaviour<Level>.Instance.data.param [SingletonMonoBehaviour<Level>.Instance.level].spaceMax);
		}
		// Index 0 wraps to the last segment, treating the list as a ring.
		int prevNumber = (groundNumber == 0) ? grounds [0].Count -1 : groundNumber - 1;

		// If the previous segment's right value is 20 and the half X scale is 3.5, a gap of 3
		// gives X 26.5.
		float posX = MyTransform.GetLocalPositionRight(grounds [0][prevNumber]) + MyTransform.GetLocalScaleHalfX(grounds [0][0]) + SpaceCount;
		for (byte i = 0; i < grounds.Count; i++) {
			MyTransform.SetPositionX (grounds [i][groundNumber], posX);
		}
	}

	void RandomCube (){
		if (MyUtility.Lottery (SingletonMonoBehaviour<Level>.Instance.data.param [SingletonMonoBehaviour<Level>.Instance.level].wallCubeProb)){
			// With inverted gravity the cubes go on the top ground with offset -10; otherwise they
			// go on the bottom ground.
			if (Gravity.gravityPower < 0){
				cubeGeneretor.FullGenerate (grounds [1][groundNumber], WALL_HEIGHT, WALL_WIDTH, Random.Range (0, MAX_WIDTH), -10);
			} else {
				cubeGeneretor.FullGenerate (grounds [0][groundNumber], WALL_HEIGHT, WALL_WIDTH, Random.Range (0, MAX_WIDTH), 0);
			}
		} else {
			int cubeHeight = 0;
			if (MyUtility.Lottery (25)){
				cubeHeight = 0;
			} else {
				// Height runs from 1 to cubeHeight - 1. The top offset -(2 + height) is -5 for
				// height 3.
				cubeHeight = Random.Range (1, SingletonMonoBehaviour<Level>.Instance.data.param [SingletonMonoBehaviour<Level>.Instance.level].cubeHeight);
			}

			if (Gravity.gravityPower < 0){
				cubeGeneretor.RandomGenerate (grounds [1][groundNumber], cubeHeight, MAX_WIDTH, 0 ,-(2+cubeHeight));
			} else {
				cubeGeneretor.RandomGenerate (grounds [0][groundNumber], cubeHeight, MAX_WIDTH, 0 ,0);
			}
		}
	}

	void OnTriggerEnter (Collider col){
		// Bottom and top lists share indexes, so the bottom index also picks the matching ceiling
		// segment.
		groundNumber = grounds [0].IndexOf (col.transform);
		SetGround ();
		RandomCube ();
	}
}
