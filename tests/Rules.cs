/*
 * Tests that pin down core rules: how the score raises the level, how the ranking is stored in
 * PlayerPrefs and shown, where the map recycles a passed tile, where the generator puts cubes, and
 * how a drag becomes a swipe. Each test starts from the fresh, seeded scene that Game sets up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the features rest on.
/// </summary>
public class Rules : Game {
	[Fact]
	public void LevelOnlyRises ()
	{
		Level level = Single<Level> ();
		level.ScoreAdd (200);
		Assert.Equal (2, level.level);
		// After 200 and then 10, the label reads 10.0 rather than 210, yet the level stays at 2.
		level.ScoreAdd (10);
		Assert.Equal (2, level.level);
		Assert.Equal ("10.0", Scene.scoreLabel.text);
		level.ScoreAdd (300);
		Assert.Equal (3, level.level);
	}

	[Fact]
	public void RankingShiftsBeatenRowsDownAndMarksTheFirstNew ()
	{
		PlayerPrefs.SetFloat ("0", 50);
		PlayerPrefs.SetFloat ("1", 30);
		PlayerPrefs.SetFloat ("2", 10);
		// 40 beats 30 but not 50, so 30 moves down to key "2" and the old 10 falls off.
		Single<Ranking> ().SaveAndWriteRanking (40);
		Assert.Equal (new[] { 50f, 40, 30 }, new[] { "0", "1", "2" }.Select (k => PlayerPrefs.GetFloat (k)));
		Assert.Equal ("50.0m|40.0m|30.0m", string.Join ("|", Scene.rankingLabels.Select (l => l.text)));
		// The new-entry marker sits on row 1, where 40 landed.
		Assert.Equal (Scene.rankingLabels [1].transform.position.y, Single<Ranking> ().newLabel.transform.position.y);
	}

	[Fact]
	public void MapPutsThePassedTileAfterTheLastWithGapAndCubesOnTopRowWhileInverted ()
	{
		LevelData.Param param = Single<Level> ().data.param [0];
		param.spaceProb = 100;
		param.spaceMax = 3;
		StartGame ();
		// Gravity is inverted, so the test expects cubes above y 7 over the recycled tile at x 72.
		Gravity.gravityPower = -1;
		Run ("wait 0.4");
		Transform tile = Find<Transform> ("downGround").FindChild ("tile0");
		Assert.Equal (72, tile.position.x);
		Assert.Contains (Single<ObjectGeneretor> ().GetComponentsInChildren<Rigidbody> (), c => c.transform.position.y > 7 && MyTransform.OverlapX (c.transform, tile));
	}

	[Fact]
	public void GeneratorFillsColumnsFromTheGroundsLeftEdge ()
	{
		Transform tile = Find<Transform> ("downGround").FindChild ("tile5");
		// Height 3 and width 2 give 6 cubes, at x 29 and 30 and y 1 to 3.
		Single<ObjectGeneretor> ().FullGenerate (tile, 3, 2, 4, 0);
		Vector3[] cubes = Single<ObjectGeneretor> ().GetComponentsInChildren<Rigidbody> ().Select (c => c.transform.position).ToArray ();
		Assert.Equal (6, cubes.Length);
		Assert.All (cubes, c => Assert.Contains (c.x, new[] { 29f, 30 }));
		Assert.Equal (new[] { 1f, 1, 2, 2, 3, 3 }, cubes.Select (c => c.y).OrderBy (y => y));
	}

	[Theory]
	[InlineData (30, 30, Swipe.Direction.NONE)]
	[InlineData (100, -300, Swipe.Direction.DOWN)]
	[InlineData (-300, 100, Swipe.Direction.LEFT)]
	public void SwipeTakesTheLargerAxisOfALongEnoughDrag (float x, float y, Swipe.Direction direction)
	{
		Swipe swipe = Scene.player.GetComponent<Swipe> ();
		Input.mousePosition = Vector3.zero;
		Input.mouseDown = true;
		// Detect on mouse down only records the start point. A 30,30 drag is too short, and for
		// 100,-300 the larger y axis gives DOWN.
		Assert.Equal (Swipe.Direction.NONE, swipe.Detect ());
		Input.mouseDown = false;
		Input.mouseUp = true;
		Input.mousePosition = new Vector3 (x, y, 0);
		Assert.Equal (direction, swipe.Detect ());
	}
}
