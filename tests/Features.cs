using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a feature of the game, as a player runs it through the example's commands.
/// </summary>
public class Features : Game {
	[Fact]
	public void StartSlidesTheWallInThenStartsTheGame ()
	{
		Run ("click StartButton");
		Assert.Equal (1, Count ("sound: wall"));
		Assert.Equal (new[] { "Main" }, Scene.panels.Where (p => p.activeSelf).Select (p => p.name));
		Assert.True (GameObject.Find ("ReadySprite") != null && State (Scene.player.GetComponent<Animator> (), "Ready"));
		Run ("wait 1.1");
		Assert.Equal (1, Count ("sound: bgm"));
		Assert.True (State (Scene.player.GetComponent<Animator> (), "Run"));
		Assert.Null (GameObject.Find ("ReadySprite"));
		TweenPosition wall = Find<TweenPosition> ("WallTrap");
		Assert.Equal (new Vector3 (-7, 0, 0), wall.from);
		Assert.Equal (new Vector3 (9, -5, 9), wall.to);
		Assert.Empty (wall.onFinished);
	}

	[Fact]
	public void RunMovesPlayerAndCameraAndFillsGaugesAndLevel ()
	{
		StartGame ();
		float x = PlayerPosition.x, cameraX = Camera.main.transform.position.x;
		Run ("wait 10");
		Assert.InRange (PlayerPosition.x - x, 64, 67);
		Assert.InRange (Camera.main.transform.position.x - cameraX, 64, 66);
		Assert.Equal (Single<Level> ().score.ToString ("N1"), Scene.scoreLabel.text);
		Assert.Equal (1, Single<Level> ().level);
		Assert.Equal (1, Scene.kickGauge.value);
		Assert.InRange (Scene.burstGauge.value, 0.49f, 0.51f);
		AudioSource footstep = Single<SoundManager> ().GetComponentsInChildren<AudioSource> () [3];
		Assert.False (footstep.mute);
		Run ("click Jump", "wait 0.1");
		Assert.True (footstep.mute);
	}

	[Fact]
	public void JumpTwiceUntilLanding ()
	{
		StartGame ();
		Run ("click Jump", "click Jump", "click Jump");
		Assert.Equal (2, Count ("sound: se5"));
		Assert.True (PlayerPosition.y > 1);
		Run ("wait 2", "click Jump");
		Assert.Equal (3, Count ("sound: se5"));
	}

	[Fact]
	public void KickNeedsGaugeAndLaunchesCubeHitFromTheSide ()
	{
		StartGame ();
		Run ("click Kick");
		Assert.Equal (1, Count ("sound: se9"));
		Assert.Equal (0, Count ("sound: se0"));
		Run ("wait 1.5");
		float gauge = Scene.kickGauge.value;
		Rigidbody cube = Column (1.5f, 1) [0];
		Run ("click Kick");
		Assert.True (State (Scene.player.GetComponent<Animator> (), "Kick"));
		Assert.InRange (Scene.kickGauge.value, gauge - 0.2f, gauge - 0.19f);
		Assert.Equal (1, Count ("sound: se0"));
		Run ("wait 0.2");
		Assert.Equal (1, Count ("sound: se1"));
		Assert.True (Scene.player.kick.HitParticle.isPlaying);
		Assert.True (cube.transform.position.x > PlayerPosition.x + 2);
	}

	[Fact]
	public void BurstWhenFullLaunchesCubesForItsTime ()
	{
		StartGame ();
		Run ("click Burst");
		Assert.Equal (0, Count ("sound: se2"));
		Scene.burstGauge.value = 1;
		Run ("wait 0.1");
		Assert.True (Find<TweenAlpha> ("BurstGauge").enabled || Find<TweenAlpha> ("BurstGauge").value == 1);
		Assert.Equal (1, Count ("sound: se10"));
		Run ("click Burst");
		Burst burst = Scene.player.GetComponent<Burst> ();
		Assert.True (burst.IsBurst && burst.particle.isPlaying);
		Assert.Equal (1, Count ("sound: se2"));
		Rigidbody cube = Column (1.5f, 1) [0];
		Run ("wait 0.3");
		Assert.Equal (1, Count ("sound: se3"));
		Assert.Equal (30, cube.velocity.x);
		Assert.Equal (0, Scene.burstGauge.value);
		Run ("wait 7.5");
		Assert.False (burst.IsBurst || burst.particle.isPlaying);
	}

	[Fact]
	public void FlickControlSwipesJumpKickAndBurst ()
	{
		Run ("click SettingButton", "click Control", "click SettingClose");
		Assert.Null (GameObject.Find ("ButtonControl"));
		Assert.False (CharactorSetup.isButtonControl);
		StartGame ();
		Assert.NotNull (GameObject.Find ("FlickTutorial"));
		Run ("swipe up");
		Assert.Equal (1, Count ("sound: se5"));
		Run ("wait 2", "swipe right");
		Assert.Equal (1, Count ("sound: se0"));
		Scene.burstGauge.value = 1;
		Run ("wait 0.1", "swipe left");
		Assert.True (Scene.player.GetComponent<Burst> ().IsBurst);
	}

	[Fact]
	public void GravityChangesAfterTwelveThenTenToFifteenSecondsWithWarning ()
	{
		StartGame ();
		Immortal ();
		float start = Time.time;
		while (Physics.gravity.y == -9.81f && Time.time - start < 30) {
			Run ("wait 0.1");
		}
		Assert.InRange (Time.time - start, 24, 29.2f);
		Assert.Equal (1, Count ("sound: se7"));
		if (Physics.gravity.y == 0) {
			Assert.Equal (1, Gravity.gravityPower);
			while (Physics.gravity.y == 0 && Time.time - start < 50) {
				Run ("wait 0.1");
			}
		}
		Assert.Equal (-1, Gravity.gravityPower);
		Assert.Equal (9.81f, Physics.gravity.y, 3);
		Run ("wait 1.5");
		Assert.InRange (PlayerPosition.y, 8.9f, 9.1f);
		Assert.Equal (180, Scene.player.transform.eulerAngles.z);
	}

	[Fact]
	public void GravityChangeWarnedBeforeDeathNeverComes ()
	{
		StartGame ();
		Run ("key UpArrow");
		Scene.player.transform.position = Find<Transform> ("Pit").position;
		Run ("wait 3");
		Assert.False (Scene.player.gameObject.activeSelf);
		Assert.Equal (1, Gravity.gravityPower);
		Assert.Equal (0, Count ("sound: se7"));
	}

	[Fact]
	public void CourseMovesThePassedTileAheadWithCubes ()
	{
		Transform bottom = Find<Transform> ("downGround").FindChild ("tile0");
		StartGame ();
		Run ("wait 0.5");
		Assert.Equal (70, bottom.position.x);
		Assert.Equal (70, Find<Transform> ("topGround").FindChild ("tile0").position.x);
		Assert.Contains (Single<ObjectGeneretor> ().GetComponentsInChildren<Rigidbody> (), c => c.transform.position.x > 66.5f && c.transform.position.x < 73.5f);
	}

	[Fact]
	public void BoardsMoveAheadWithPushersAndHidePassedObjects ()
	{
		PushersOnFirstBoard ();
		Transform board = Find<Transform> ("Board0");
		Assert.Equal (40, board.position.x);
		Assert.Null (GameObject.Find ("TitleArt"));
		Transform pusher = Find<Transform> ("Pusher0"), upPusher = Find<Transform> ("UpPusher0");
		Assert.InRange (pusher.position.x, 30, 50);
		Assert.Equal (2, pusher.position.y);
		Assert.InRange (upPusher.position.x, 30, 50);
		Assert.False (MyTransform.OverlapX (pusher, upPusher));
		Immortal ();
		while (Camera.main.transform.position.x < upPusher.position.x + 11) {
			Run ("wait 0.1");
		}
		Assert.Null (GameObject.Find ("UpPusher0"));
	}

	[Fact]
	public void PushersPlayAndUpPusherAtPlayersAngleBouncesAndLaunchesCubes ()
	{
		LevelData.Param param = PushersOnFirstBoard ();
		Transform pusher = Find<Transform> ("Pusher0"), upPusher = Find<Transform> ("UpPusher0");
		pusher.position = upPusher.position = PlayerPosition + new Vector3 (3, -1, 0);
		MyTransform.SetEulerAngleZ (upPusher, 180);
		Run ("wait 1");
		Animator push = pusher.FindChild ("Sensor").GetComponent<Animator> ();
		Assert.True (State (push, "Push"));
		Assert.Equal (1 + param.speedUp * 0.2f, push.speed);
		Assert.Equal (0, Count ("sound: se6"));
		upPusher.position = PlayerPosition + new Vector3 (3, -1, 0);
		MyTransform.SetEulerAngleZ (upPusher, 0);
		Rigidbody cube = Column (3.5f, 1) [0];
		Run ("wait 0.5");
		Assert.True (State (upPusher.FindChild ("Sensor").GetComponent<Animator> (), "UpPush"));
		Assert.Equal (1, Count ("sound: se6"));
		Assert.True (PlayerPosition.y > 2);
		Assert.True (cube.transform.position.y > 2);
	}

	[Fact]
	public void GameOverShowsTableAndEndsWithTheWallSweep ()
	{
		StartGame ();
		Die ();
		Assert.True (State (Scene.player.GetComponent<Animator> (), "Death"));
		Assert.Equal (1, Count ("sound: se4"));
		Assert.Equal (2, Count ("sound: wall"));
		Assert.NotNull (GameObject.Find ("Dead"));
		Assert.NotNull (GameObject.Find ("CFXM3 Rays"));
		float score = PlayerPrefs.GetFloat ("0");
		Assert.True (score > 0);
		Assert.Equal (score.ToString ("N1") + "m", Scene.rankingLabels [0].text);
		Assert.Equal (Scene.rankingLabels [0].transform.position.y, Find<Transform> ("New").position.y);
		Assert.Equal (1, Count ("ad: banner shown"));
		Assert.False (Find<ParticleSystem> ("WallParticle").isPlaying);
		Assert.True (Find<TweenAlpha> ("RankingThree").value > 0);
	}

	[Fact]
	public void BestAboveHundredMarksItsPlaceInTheNextGame ()
	{
		Assert.Null (GameObject.Find ("BestScore"));
		PlayerPrefs.SetFloat ("0", 150);
		Load ();
		Assert.Equal (150, Find<Transform> ("BestScore").position.x);
	}

	[Fact]
	public void RankingSignsInReportsAndShowsBoard ()
	{
		PlayerPrefs.SetFloat ("0", 123.46f);
		StartGame ();
		Die ();
		Run ("click Ranking");
		Assert.True (Social.localUser.authenticated);
		Assert.Equal (1, Count ("reported 1235 to YOUR_LEADERBOARD_ID"));
		Assert.Equal (1, Count ("play games: leaderboard YOUR_LEADERBOARD_ID"));
		Run ("click Restart", "wait 0.1");
		Die ();
		Assert.Equal (2, Count ("reported 1235"));
	}

	[Fact]
	public void SettingsPauseAndKeepSoundAndControl ()
	{
		Run ("click SettingButton");
		Assert.Equal (0, Time.timeScale);
		Run ("click Sound", "click Control");
		Assert.Equal ("soundOff", Find<UISprite> ("Sound").spriteName);
		Run ("click SettingClose");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (0, PlayerPrefs.GetInt ("Sound"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Control"));
		Load ();
		Assert.All (Single<SoundManager> ().GetComponentsInChildren<AudioSource> (), s => Assert.True (s.mute));
		Assert.Null (GameObject.Find ("ButtonControl"));
		Run ("click SettingButton", "click Sound");
		Assert.False (Single<SoundManager> ().GetComponentsInChildren<AudioSource> () [0].mute);
	}

	[Fact]
	public void EscapeAsksToExit ()
	{
		Run ("key Escape");
		Assert.NotNull (GameObject.Find ("Confirm"));
		Assert.Equal (0, Time.timeScale);
		Run ("click ExitNo");
		Assert.Null (GameObject.Find ("Confirm"));
		Assert.Equal (1, Time.timeScale);
		Run ("key Escape", "click ExitYes");
		Assert.True (Commands.quit);
	}

	[Fact]
	public void ReturnReloadsToTitleAndRestartStartsAgain ()
	{
		StartGame ();
		Die ();
		CharactorSetup before = Scene.player;
		Run ("click Return");
		Assert.Equal (1, Count ("ad: interstitial shown"));
		Assert.NotSame (before, Scene.player);
		Assert.NotNull (GameObject.Find ("Title"));
		StartGame ();
		Die ();
		Run ("click Restart", "wait 1");
		Assert.Null (GameObject.Find ("Title"));
		Assert.Equal (-7, Find<Transform> ("WallTrap").localPosition.x);
		Assert.True (PlayerPosition.x > 2);
	}

	[Fact]
	public void SecretTogglesOrthographicEveryThirdClick ()
	{
		Run ("click Secret", "click Secret");
		Assert.True (Camera.main.orthographic);
		Run ("click Secret");
		Assert.False (Camera.main.orthographic);
	}

	[Fact]
	public void AdsPersistAndShowOfferWallAndGameFeat ()
	{
		AD ad = Single<AD> ();
		Assert.Equal (1, Count ("ad: banner loaded"));
		Assert.Equal (1, Count ("activateGF"));
		Run ("pause");
		Assert.Equal (1, Count ("activateGF"));
		Run ("resume");
		Assert.Equal (2, Count ("activateGF"));
		StartGame ();
		Die ();
		Run ("click Offerwall");
		Assert.Equal (1, Count ("GameFeatAppController.show(currentActivity)"));
		int destroyed = Count ("ad: interstitial destroyed");
		Run ("click Return");
		Assert.Same (ad, Single<AD> ());
		Assert.Equal (1, Count ("ad: banner loaded"));
		Assert.Equal (2, Count ("ad: interstitial loaded"));
		Assert.Equal (destroyed + 1, Count ("ad: interstitial destroyed"));
		ClearLog ();
		Load (true);
		Assert.Equal (0, Count ("ad:"));
	}

	[Fact]
	public void DebugPanelChangesTimeGravityBurstLevelAndSaves ()
	{
		Run ("key RightArrow");
		Assert.Equal (1.5f, Time.timeScale);
		Run ("key LeftArrow", "click DebugTimeScaleMinus", "click DebugTimeScaleMinus", "click DebugTimeScaleMinus");
		Assert.Equal (0, Time.timeScale);
		Run ("click DebugTimeScalePlus", "click DebugTimeScalePlus", "click DebugProfileStatsSwitch");
		Assert.False (Single<MyDebug> ().GetComponent<ProfileStats> ().enabled);
		Run ("key UpArrow", "wait 2.1");
		Assert.Equal (-1, Gravity.gravityPower);
		Run ("key DownArrow");
		Assert.True (Scene.player.GetComponent<Burst> ().IsBurst);
		Run ("click DebugLevelMax");
		Assert.Equal (3, Single<Level> ().level);
		PlayerPrefs.SetInt ("Sound", 0);
		Run ("click DebugSaveDelete");
		Assert.Equal (1, PlayerPrefs.GetInt ("Sound", 1));
		ClearLog ();
		Run ("click DebugSystemGC", "click Return");
		Load ();
		Assert.Equal (0, Count ("DeployGate"));
	}

	[Fact]
	public void ButtonsClickSound ()
	{
		Run ("click Secret");
		Assert.Equal (1, Count ("sound: se8"));
	}

	[Fact]
	public void ViewportFitsTheUICamera ()
	{
		Camera camera = Find<Camera> ("UI Camera");
		Assert.Equal (new Rect (0.05f, 0.1f, 0.9f, 0.8f).ToString (), camera.rect.ToString ());
	}

	[Fact]
	public void QuitSavesPlayerPrefs ()
	{
		File.Delete ("PlayerPrefs.txt");
		PlayerPrefs.SetFloat ("0", 42.5f);
		Run ("quit");
		Assert.Contains ("0\tf\t42.5", File.ReadAllText ("PlayerPrefs.txt"));
	}
}
