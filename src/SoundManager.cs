using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Plays sound effects and music by clip name from sfxClips and musicClips (MenuManager fills them
/// once). Effects go through one source, overlapping unless interrupted; music loops on another.
/// A muted kind does not play, and muting also silences what is already playing.
/// </summary>
public class SoundManager : Singleton<SoundManager> {

	public List<AudioClip> sfxClips = new List<AudioClip>();
	public List<AudioClip> musicClips = new List<AudioClip>();

	private const float fadeOutTime = 1f;

	private AudioSource sfxSource;
	private AudioSource musicSource;

	private bool _muteSfx;
	private bool _muteMusic;

	public bool muteSfx {
		get { return _muteSfx; }
		set {
			_muteSfx = value;
			sfxSource.mute = value;
		}
	}

	public bool muteMusic {
		get { return _muteMusic; }
		set {
			_muteMusic = value;
			musicSource.mute = value;
		}
	}

	void Awake () {
		sfxSource = gameObject.AddComponent<AudioSource>();
		musicSource = gameObject.AddComponent<AudioSource>();
		musicSource.loop = true;
	}

	public void playSfx (string name) {
		playSfx(name, 1f, false);
	}

	public void playSfx (string name, bool loop) {
		playSfx(name, 1f, loop);
	}

	public void playSfx (string name, float volume) {
		playSfx(name, volume, false);
	}

	public void playSfx (string name, SoundInterruptType interrupt) {
		if (interrupt == SoundInterruptType.Interrupt) {
			stopSfxs();
		}
		playSfx(name, 1f, false);
	}

	/// <summary>
	/// A looping effect takes the source over until stopSfxs; others are played as one-shots.
	/// </summary>
	public void playSfx (string name, float volume, bool loop) {
		AudioClip clip = FindClip(sfxClips, name);
		if (clip == null || muteSfx) {
			return;
		}

		if (loop) {
			sfxSource.clip = clip;
			sfxSource.volume = volume;
			sfxSource.loop = true;
			sfxSource.Play();
		} else {
			sfxSource.PlayOneShot(clip, volume);
		}
	}

	public void playSfx (AudioClip clip) {
		if (clip == null || muteSfx) {
			return;
		}
		sfxSource.PlayOneShot(clip, 1f);
	}

	public void stopSfxs () {
		sfxSource.Stop();
		sfxSource.loop = false;
	}

	public void playMusic (string name) {
		playMusic(name, 1f);
	}

	/// <summary>
	/// The same clip already playing keeps playing, at the new volume.
	/// </summary>
	public void playMusic (string name, float volume) {
		AudioClip clip = FindClip(musicClips, name);
		if (clip == null || muteMusic) {
			return;
		}

		StopCoroutine("FadeOut");
		musicSource.volume = volume;
		if (musicSource.clip == clip && musicSource.isPlaying) {
			return;
		}
		musicSource.clip = clip;
		musicSource.Play();
	}

	public void stopMusic () {
		StopCoroutine("FadeOut");
		musicSource.Stop();
	}

	public void fadeOutMusic () {
		if (musicSource.isPlaying) {
			StopCoroutine("FadeOut");
			StartCoroutine("FadeOut");
		}
	}

	/// <summary>
	/// Lowers the music to silence over fadeOutTime, then stops it. Real time, so it also ends when
	/// leaving a paused match (timeScale 0).
	/// </summary>
	private IEnumerator FadeOut () {
		float step = musicSource.volume / fadeOutTime;
		while (musicSource.volume > 0f) {
			musicSource.volume -= step * Time.unscaledDeltaTime;
			yield return null;
		}
		musicSource.volume = 0f;
		musicSource.Stop();
	}

	private AudioClip FindClip (List<AudioClip> clips, string name) {
		foreach (AudioClip clip in clips) {
			if (clip != null && clip.name == name) {
				return clip;
			}
		}
		Debug.Log("SoundManager: no clip named " + name);
		return null;
	}
}
