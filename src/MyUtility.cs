using UnityEngine;

public static class MyUtility {

	/// <summary>
	/// True with a chance of percent in 100.
	/// </summary>
	public static bool Lottery (int percent) {
		return Random.Range (0, 100) < percent;
	}
}
