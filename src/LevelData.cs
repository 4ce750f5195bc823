using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One entry a level, from the score that reaches it: speed, gaps, cubes and pushers.
/// </summary>
public class LevelData : ScriptableObject {

	public List<Param> param = new List<Param> ();

	[System.Serializable]
	public class Param {
		public float score, speedUp, axcelSpeed;
		public int spaceProb, spaceMax, wallCubeProb, cubeHeight, pusherProb, upPusherProb;
	}
}
