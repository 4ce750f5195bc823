/*
 * Plays the game's sounds from one object. Awake adds one source for one-shot effects and three
 * looping sources for music, wall and footsteps, and each looping source takes whatever clip its
 * field holds when Awake runs. AllMute mutes every source on the object and remembers that state,
 * so a later FootstepOFF (false) cannot unmute the footsteps.
 */
using UnityEngine;

public class SoundManager : SingletonMonoBehaviour<SoundManager> {

	public AudioClip[] se;
	public AudioClip bgm, wall, footstep;
	AudioSource seSource, bgmSource, wallSource, footstepSource;
	bool isMute;

	void Awake () {
		seSource = gameObject.AddComponent<AudioSource> ();
		bgmSource = LoopSource (bgm);
		wallSource = LoopSource (wall);
		footstepSource = LoopSource (footstep);
	}

	AudioSource LoopSource (AudioClip clip) {
		AudioSource source = gameObject.AddComponent<AudioSource> ();
		source.clip = clip;
		source.loop = true;
		return source;
	}

	public void PlaySE (int index, float volume = 1f) {
		seSource.PlayOneShot (se [index], volume);
	}

	public void PlayBGM () {
		bgmSource.Play ();
	}

	public void PlayWall () {
		wallSource.Play ();
	}

	public void StopWall () {
		wallSource.Stop ();
	}

	public void PlayFootstep (float pitch) {
		footstepSource.pitch = pitch;
		footstepSource.Play ();
	}

	/// <summary>
	/// Silences the footsteps while off is true; they stay silent while everything is muted.
	/// </summary>
	public void FootstepOFF (bool off) {
		footstepSource.mute = off || isMute;
	}

	public void EndingSound () {
		bgmSource.Stop ();
		footstepSource.Stop ();
		wallSource.Play ();
	}

	public void AllMute (bool mute) {
		isMute = mute;
		// GetComponentsInChildren includes this object's own components, so the effect source and
		// the three looping sources all change together.
		foreach (AudioSource source in GetComponentsInChildren<AudioSource> ()) {
			source.mute = mute;
		}
	}
}
