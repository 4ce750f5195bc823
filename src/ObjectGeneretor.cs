using UnityEngine;

/// <summary>
/// Puts cubes on a ground tile, taking its child cubes in turn as a pool.
/// </summary>
public class ObjectGeneretor : MonoBehaviour {

	Rigidbody[] cubes;
	int next = 0;

	void Awake () {
		cubes = GetComponentsInChildren<Rigidbody> (true);
	}

	/// <summary>
	/// Fills width columns from column x with height cubes each.
	/// </summary>
	public void FullGenerate (Transform ground, int height, int width, int x, int y) {
		for (int column = x; column < x + width; column++) {
			Stack (ground, height, column, y);
		}
	}

	/// <summary>
	/// Stacks height cubes in one random column from x to x + width - 1.
	/// </summary>
	public void RandomGenerate (Transform ground, int height, int width, int x, int y) {
		Stack (ground, height, Random.Range (x, x + width), y);
	}

	/// <summary>
	/// Column 0 starts at the ground's left edge; row 0 sits one unit above ground.y + y.
	/// </summary>
	void Stack (Transform ground, int height, int column, int y) {
		for (int row = 0; row < height; row++) {
			Rigidbody cube = cubes [next];
			next = (next + 1) % cubes.Length;
			cube.transform.position = new Vector3 (MyTransform.GetLocalPositionLeft (ground) + column + 0.5f, ground.position.y + y + row + 1, cube.transform.position.z);
			cube.transform.eulerAngles = Vector3.zero;
			cube.velocity = Vector3.zero;
			cube.gameObject.SetActive (true);
		}
	}
}
