using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example's scene afresh, with PlayerPrefs cleared and Random seeded.
/// </summary>
public abstract class Game {
	protected readonly StringWriter log = new StringWriter ();

	protected Game ()
	{
		Console.SetOut (log);
		PlayerPrefs.DeleteAll ();
		Load ();
	}

	protected void Load (bool isEditor = false)
	{
		UnityEngine.Random.seed = 1;
		Application.isEditor = isEditor;
		Application.quitRequested = Commands.quit = false;
		PlayerLoop.Start (Scene.Build);
	}

	protected void Run (params string[] commands)
	{
		foreach (string command in commands) {
			Commands.Run (command);
		}
	}

	protected void StartGame ()
	{
		Run ("click StartButton", "wait 1.1");
	}

	/// <summary>
	/// Starts a game in which every board gets a pusher and an up-pusher, and runs until board 0
	/// has moved ahead with them.
	/// </summary>
	protected LevelData.Param PushersOnFirstBoard ()
	{
		LevelData.Param param = Single<Level> ().data.param [0];
		param.pusherProb = param.upPusherProb = 100;
		StartGame ();
		Run ("wait 3.5");
		return param;
	}

	protected int Count (string text)
	{
		return Regex.Matches (log.ToString (), Regex.Escape (text)).Count;
	}

	protected void ClearLog ()
	{
		log.GetStringBuilder ().Clear ();
	}

	protected static T Find<T> (string name) where T : Component
	{
		return GameObject.Find (name).GetComponent<T> ();
	}

	protected static T Single<T> () where T : Component
	{
		return (T)UnityEngine.Object.FindObjectOfType (typeof(T));
	}

	protected static Vector3 PlayerPosition {
		get { return Scene.player.transform.position; }
	}

	protected static bool State (Animator animator, string state)
	{
		return animator.GetCurrentAnimatorStateInfo (0).nameHash == Animator.StringToHash ("Base Layer." + state);
	}

	/// <summary>
	/// A column of cubes from the floor, dx ahead of the player, put there by the game's generator.
	/// </summary>
	protected static Rigidbody[] Column (float dx, int height)
	{
		GameObject ground = new GameObject ("ground");
		ground.transform.position = new Vector3 (PlayerPosition.x + dx, 0, 0);
		Single<ObjectGeneretor> ().FullGenerate (ground.transform, height, 1, 0, 0);
		return Single<ObjectGeneretor> ().GetComponentsInChildren<Rigidbody> ().Where (c => Mathf.Abs (c.transform.position.x - ground.transform.position.x) < 0.01f).ToArray ();
	}

	/// <summary>
	/// Takes the dead zones' scripts, the gaps and the walls away and bursts through cubes, for tests that need a long run.
	/// </summary>
	protected static void Immortal ()
	{
		Single<Level> ().data.param.ForEach (p => p.spaceProb = p.wallCubeProb = 0);
		Scene.player.GetComponent<Burst> ().DebugBurst ();
		foreach (string zone in new[] { "WallTrap", "Pit", "TopPit" }) {
			UnityEngine.Object.Destroy (Find<DeadZone> (zone));
		}
	}

	protected static void Die ()
	{
		Commands.Run ("wait 1");
		Column (1.5f, 8);
		Commands.Run ("wait 2");
		Assert.False (Scene.player.gameObject.activeSelf);
	}
}
