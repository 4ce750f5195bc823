// The host's part: builds the scene's objects from the game's classes, with their fields wired as
// the Unity scene would hold them. Art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

public static class Scene {
	/// <summary>
	/// Layers: sensors and dead zones meet only the player, the map sensor only bottom tiles, the
	/// clip sensor only boards and clipped objects.
	/// </summary>
	public const int DEFAULT = 0, SENSOR = 8, PLAYER = 9, MAP_SENSOR = 10, BOTTOM_TILE = 11, CLIP_SENSOR = 12, CLIP = 13;
	/// <summary>
	/// Tile i is centred at (i - 1) * 7, so the 11 tiles of a row run from x -10.5 (tile 0 at -7)
	/// to 66.5 (tile 10 at 63); 40 cubes form the generator's pool.
	/// </summary>
	public const int TILES = 11, TILE_WIDTH = 7, CUBES = 40;

	public static CharactorSetup player;
	public static UISlider kickGauge, burstGauge;
	public static UILabel scoreLabel;
	public static GameObject[] panels;
	public static UILabel[] rankingLabels;

	public static void Build ()
	{
		// Each call sets all 32 pairs of its first layer, letting only the listed layers meet it;
		// layer 0 is ignored unless listed, so the player meets default objects but sensors do
		// not.
		Layers (SENSOR, PLAYER);
		Layers (PLAYER, DEFAULT, BOTTOM_TILE, SENSOR);
		Layers (MAP_SENSOR, BOTTOM_TILE);
		Layers (CLIP, CLIP_SENSOR);
		Layers (CLIP_SENSOR, CLIP);

		SoundManager sound = Make ("SoundManager").AddComponent<SoundManager> ();
		// Eleven effects, se0 to se10, so PlaySE takes indexes 0 to 10.
		sound.se = Enumerable.Range (0, 11).Select (i => new AudioClip { name = "se" + i }).ToArray ();
		sound.bgm = new AudioClip { name = "bgm" };
		sound.wall = new AudioClip { name = "wall" };
		sound.footstep = new AudioClip { name = "footstep" };
		Make ("AD").AddComponent<AD> ();

		// The camera sits at y 5, midway between the ground rows at 0 and 10; the wall trap, pits
		// and sensors are its children, so their positions below are relative to it.
		GameObject cameraObject = Make ("Main Camera", null, 0, 5);
		cameraObject.tag = "MainCamera";
		Transform cam = cameraObject.transform;
		cameraObject.AddComponent<Camera> ();
		// The wall trap starts 15 units left of the camera and tweens to 7 left; it stays off
		// until played, and a finished run starts the game through the onFinished delegate added
		// further down.
		TweenPosition wallTrap = Box ("WallTrap", cam, -15, 0, 1, 10, SENSOR, true).AddComponent<TweenPosition> ();
		wallTrap.from = wallTrap.transform.localPosition;
		wallTrap.to = new Vector3 (-7, 0, 0);
		wallTrap.enabled = false;
		wallTrap.gameObject.AddComponent<DeadZone> ();
		Make ("WallParticle", wallTrap.transform).AddComponent<ParticleSystem> ().Play ();
		// Camera-relative y -10 and 10 put the pits at world y -5 and 15, outside the two ground
		// rows.
		Box ("Pit", cam, 0, -10, 60, 1, SENSOR, true).AddComponent<DeadZone> ();
		Box ("TopPit", cam, 0, 10, 60, 1, SENSOR, true).AddComponent<DeadZone> ();

		Transform downGround = Make ("downGround").transform, topGround = Make ("topGround").transform;
		for (int i = 0; i < TILES; i++) {
			// Both rows share names and x positions; only the bottom row is on the layer the map
			// sensor meets, and the top row stays on default.
			Box ("tile" + i, downGround, (i - 1) * TILE_WIDTH, 0, TILE_WIDTH, 1, BOTTOM_TILE);
			Box ("tile" + i, topGround, (i - 1) * TILE_WIDTH, 10, TILE_WIDTH, 1, DEFAULT);
		}
		ObjectGeneretor generetor = Make ("Cubes").AddComponent<ObjectGeneretor> ();
		for (int i = 0; i < CUBES; i++) {
			// Cubes start inactive below the map as children of the generator, whose Awake
			// collects them, inactive ones included, into its pool.
			GameObject cube = Box ("cube", generetor.transform, 0, -20, 1, 1, DEFAULT);
			cube.tag = "1BoxCube";
			cube.AddComponent<Rigidbody> ();
			cube.SetActive (false);
		}
		// Set writes the field by name, private ones included; the map sensor sits 12 left of the
		// camera at world y 0, on the bottom row.
		Set (Box ("MapSensor", cam, -12, -5, 1, 1, MAP_SENSOR, true).AddComponent<MapController> (), "cubeGeneretor", generetor);

		Transform[] boards = new Transform[2], pushers = new Transform[2], upPushers = new Transform[2];
		SpriteRenderer[] arts = new SpriteRenderer[2];
		for (int i = 0; i < 2; i++) {
			// Two 20-wide boards at x 0 and 20, spanning y 0 to 10 between the ground rows.
			boards [i] = Box ("Board" + i, null, i * 20, 5, 20, 10, CLIP).transform;
			boards [i].gameObject.tag = "ClipBoard";
			// Each pair gets a hidden pusher with a 1-wide sensor and a hidden up pusher whose
			// 2-wide sensor carries the Pusher box.
			pushers [i] = Clipped ("Pusher" + i, 1, 3);
			Sensor (pushers [i], 1, false);
			upPushers [i] = Clipped ("UpPusher" + i, 2, 1);
			Box ("grounds", Sensor (upPushers [i], 2, true), 0, 0, 2, 1, DEFAULT).AddComponent<Pusher> ();
			// The art holders are clipped objects too; the clip controller receives their
			// SpriteRenderers and two blank sprites.
			arts [i] = Clipped ("Art" + i, 1, 1).gameObject.AddComponent<SpriteRenderer> ();
		}
		Box ("TitleArt", null, 0, 5, 4, 4, CLIP).tag = "OnceWallArt";
		ClipController clip = Box ("ClipSensor", cam, -12, 0, 1, 10, CLIP_SENSOR, true).AddComponent<ClipController> ();
		clip.transform.localScale = new Vector3 (1, 10, 10);
		Set (clip, "clipBoard", boards);
		Set (clip, "pusher", pushers);
		Set (clip, "upPusher", upPushers);
		Set (clip, "arts", arts);
		Set (clip, "artSprite", new[] { new Sprite { name = "art0" }, new Sprite { name = "art1" } });

		Transform ui = Make ("UI Root").transform;
		// Title comes first in panels because every later panel is hidden at the end of Build.
		GameObject title = Make ("Title", ui), main = Make ("Main", ui), dead = Make ("Dead", ui), confirm = Make ("Confirm", ui), setting = Make ("Setting", ui);
		panels = new[] { title, main, dead, confirm, setting };
		scoreLabel = Make ("ScoreLabel", main.transform).AddComponent<UILabel> ();
		kickGauge = Make ("KickGauge", main.transform).AddComponent<UISlider> ();
		burstGauge = Make ("BurstGauge", main.transform).AddComponent<UISlider> ();
		// This alpha tween on the burst gauge is handed to Burst below as its gauge effect.
		TweenAlpha gaugeEffect = Tween<TweenAlpha> (burstGauge.gameObject);
		GameObject readySprite = Make ("ReadySprite", main.transform), flickTutorial = Make ("FlickTutorial", main.transform);
		readySprite.SetActive (false);
		TweenAlpha warning = Tween<TweenAlpha> (Make ("Warning", main.transform));
		UISprite[] warningSprites = { Make ("WarningUp", warning.transform).AddComponent<UISprite> (), Make ("WarningDown", warning.transform).AddComponent<UISprite> () };
		Transform buttonControl = Make ("ButtonControl", main.transform).transform;

		Transform deadTween = Make ("DeadTween", dead.transform).transform;
		Transform rankingThree = Make ("RankingThree", dead.transform).transform;
		Tween<TweenAlpha> (rankingThree.gameObject);
		// Rank1 to Rank3 sit at local y 2, 1 and 0 (3 - i), top to bottom; Status prints them in
		// this order.
		rankingLabels = Enumerable.Range (1, 3).Select (i => Make ("Rank" + i, rankingThree, 0, 3 - i).AddComponent<UILabel> ()).ToArray ();
		TweenAlpha newLabel = Tween<TweenAlpha> (Make ("New", rankingThree));
		newLabel.gameObject.SetActive (false);
		GameObject bestScore = Make ("BestScore", null, 0, 0.5f);
		bestScore.SetActive (false);

		// The player starts 3 left of the origin and one unit up, above the bottom tile row, whose
		// top is at 0.5.
		GameObject playerObject = Make ("Player", null, -3, 1);
		playerObject.tag = "Player";
		playerObject.layer = PLAYER;
		playerObject.AddComponent<CharacterController> ().stepOffset = 0.3f;
		playerObject.AddComponent<Animator> ().lengths ["Kick"] = 0.4f;
		Tween<TweenRotation> (playerObject).to = new Vector3 (0, 0, 180);
		playerObject.AddComponent<MeleeWeaponTrail> ();
		Burst burst = playerObject.AddComponent<Burst> ();
		Set (burst, "burstGauge", burstGauge);
		burst.gaugeEffect = gaugeEffect;
		burst.particle = Make ("BurstParticle", playerObject.transform).AddComponent<ParticleSystem> ();
		Make ("CFXM3_Hit_Misc_B", playerObject.transform).SetActive (false);
		Make ("CFXM3 Rays", playerObject.transform).SetActive (false);
		player = playerObject.AddComponent<CharactorSetup> ();
		player.kick = new CharactorSetup.Kick { gauge = kickGauge, HitParticle = Make ("HitParticle", playerObject.transform).AddComponent<ParticleSystem> () };

		GameObject controller = Make ("GameController");
		controller.tag = "GameController";
		controller.AddComponent<GameController> ().player = player;
		GUIEvent gui = controller.AddComponent<GUIEvent> ();
		gui.titlePanel = title;
		gui.mainPanel = main;
		gui.deadPanel = dead;
		gui.confirmPanel = confirm;
		gui.settingPanel = setting;
		gui.wallTrapTween = wallTrap;
		gui.readySprite = readySprite;
		gui.flickTutorial = flickTutorial;
		Gravity gravity = controller.AddComponent<Gravity> ();
		gravity.warningTween = warning;
		gravity.warningSprite = warningSprites;
		Ranking ranking = controller.AddComponent<Ranking> ();
		ranking.rankingLabel = rankingLabels;
		ranking.newLabel = newLabel;
		ranking.bestScoreObj = bestScore;
		Level level = controller.AddComponent<Level> ();
		// LevelData.json is read from the program's folder; IncludeFields is needed because Param
		// keeps its values in public fields, and a missing file throws here.
		level.data = JsonSerializer.Deserialize<LevelData> (File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "LevelData.json")), new JsonSerializerOptions { IncludeFields = true });
		Set (level, "scoreLabel", scoreLabel);
		// A finished wall-trap run calls GameController.GameStart, and a finished dead tween calls
		// the GUI's wallEnded.
		wallTrap.onFinished.Add (new EventDelegate (controller.GetComponent<GameController> (), "GameStart"));
		Tween<TweenPosition> (deadTween.gameObject).onFinished.Add (new EventDelegate (gui, "wallEnded"));

		// Delegates run in the order added: the GUI's StartButton first, then the player's
		// ReadyAnimation.
		Button ("StartButton", title.transform, gui, "StartButton").onClick.Add (new EventDelegate (player, "ReadyAnimation"));
		Button ("Jump", buttonControl, player, "JumpAction");
		Button ("Kick", buttonControl, player, "KickAction");
		burst.button = Button ("Burst", buttonControl, player, "BurstAction");
		burst.button.gameObject.AddComponent<UIButtonScale> ();
		Button ("Return", dead.transform, gui, "ReturnButton");
		Button ("Restart", dead.transform, gui, "RestartButton");
		Button ("Ranking", dead.transform, ranking, "PlayRankingButton");
		// With a null target Button adds no delegate, so this button's own click runs nothing;
		// only the Offerwall component is attached.
		Button ("Offerwall", dead.transform, null, null).gameObject.AddComponent<Offerwall> ();
		Button ("ExitYes", confirm.transform, gui, "ExitYes");
		Button ("ExitNo", confirm.transform, gui, "ExitNo");
		Button ("SettingButton", ui, gui, "SettingOpen");
		Button ("SettingClose", setting.transform, gui, "SettingClose");
		Button ("Secret", ui, gui, "SecretButton");
		// The toggle's object name becomes its saved key, so these settings persist under Sound
		// and Control.
		Toggle ("Sound", setting.transform, gui, "SoundSetting", "onofflabel").AddComponent<UISprite> ();
		Toggle ("Control", setting.transform, gui, "ControlSetting", "flickbuttonlabel");

		GameObject debugObject = Make ("MyDebug", ui);
		MyDebug debug = debugObject.AddComponent<MyDebug> ();
		// Each debug button is named Debug plus the method it calls, as in DebugLevelMax.
		foreach (string method in new[] { "TimeScalePlus", "TimeScaleMinus", "ProfileStatsSwitch", "SystemGC", "SaveDelete", "Gravity", "Burst", "LevelMax" }) {
			Button ("Debug" + method, debugObject.transform, debug, method);
		}

		UIViewport viewport = Make ("UI Camera").AddComponent<UIViewport> ();
		// The viewport's corners are 8 units left and right and 4 up and down from the camera.
		viewport.topLeft = Make ("TopLeft", cam, -8, 4).transform;
		viewport.bottomRight = Make ("BottomRight", cam, 8, -4).transform;
		// Skip(1) leaves Title, the first panel, as the only one shown.
		foreach (GameObject panel in panels.Skip (1)) {
			panel.SetActive (false);
		}
	}

	static void Layers (int layer, params int[] meets)
	{
		for (int other = 0; other < 32; other++) {
			Physics.IgnoreLayerCollision (layer, other, !meets.Contains (other));
		}
	}

	static GameObject Make (string name, Transform parent = null, float x = 0, float y = 0)
	{
		GameObject g = new GameObject (name);
		// The parent is set first so the position below is local to it; a null parent leaves it in
		// world space.
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3 (x, y, 0);
		return g;
	}

	static GameObject Box (string name, Transform parent, float x, float y, float width, float height, int layer, bool trigger = false)
	{
		GameObject g = Make (name, parent, x, y);
		// The collider's unit box scales with the transform, so width and height become its size.
		g.transform.localScale = new Vector3 (width, height, 1);
		g.layer = layer;
		g.AddComponent<BoxCollider> ().isTrigger = trigger;
		return g;
	}

	/// <summary>
	/// A hidden object that the clip sensor hides again once passed.
	/// </summary>
	static Transform Clipped (string name, float width, float height)
	{
		GameObject g = Box (name, null, 0, 0, width, height, CLIP);
		g.tag = "ClippedObject";
		g.SetActive (false);
		return g.transform;
	}

	static Transform Sensor (Transform parent, float width, bool isUpPusher)
	{
		// A 3-tall trigger on the sensor layer, so only the player sets it off.
		GameObject g = Box ("Sensor", parent, 0, 0, width, 3, SENSOR, true);
		g.AddComponent<Animator> ();
		Set (g.AddComponent<PusherSensor> (), "isUpPusher", isUpPusher);
		return g.transform;
	}

	static T Tween<T> (GameObject g) where T : UITweener
	{
		T tween = g.AddComponent<T> ();
		// Disabled at once, so a tween moves only after PlayForward or PlayReverse enables it.
		tween.enabled = false;
		return tween;
	}

	static UIButton Button (string name, Transform parent, MonoBehaviour target, string method)
	{
		GameObject g = Make (name, parent);
		g.AddComponent<ClickedSound> ();
		UIButton button = g.AddComponent<UIButton> ();
		button.defaultColor = new Color (1, 1, 1, 1);
		button.disabledColor = new Color (0.5f, 0.5f, 0.5f, 1);
		if (target != null) {
			button.onClick.Add (new EventDelegate (target, method));
		}
		return button;
	}

	static GameObject Toggle (string name, Transform parent, MonoBehaviour target, string method, string label)
	{
		GameObject g = Make (name, parent);
		g.AddComponent<ClickedSound> ();
		g.AddComponent<UIToggle> ().onChange.Add (new EventDelegate (target, method));
		g.AddComponent<UISavedOption> ().keyName = name;
		Make (label, g.transform).AddComponent<UILabel> ();
		return g;
	}

	static void Set (object target, string field, object value)
	{
		// GetField returns null for an unknown name, so a misspelt field throws a
		// NullReferenceException while the scene is built.
		target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue (target, value);
	}
}
