/*
 * Crossfades between a menu source, a level source and a temporary source, choosing the level clip
 * from the background color. Awake stores the one instance that every static call uses, so Awake
 * must run before any call. ChangeGameLoopMusic first copies the outgoing level clip and its play
 * position onto the temp source, then swaps the level clip, so the old track can fade out while
 * the new one fades in. ChangePuzzleMusic clears the shared _fadingIn/_fadingOut flags to cancel
 * running fades, waits two frames, then starts a paired fade-out and fade-in.
 */
using UnityEngine;
using System.Collections;

public class ChangeMusic : MonoBehaviour {
	public enum MusicFromTo {
		fromMainToGame,
		fromGameToMain,
		fromGameToGame
	}
	
	/// <summary>
	/// Minimum seconds between two volume steps in every fade loop.
	/// </summary>
	private const float Music_FADE_TIME = 0.1f;

	private static ChangeMusic _instance;

	/// <summary>
	/// True while the menu source is the active one; it decides whether a color change must also
	/// fade the menu out.
	/// </summary>
	private bool 		_menuMusic = true;
	private float		_fTimeCounter;

	/// <summary>
	/// Shared by all fade coroutines; clearing either flag makes the matching loop exit at its next
	/// check.
	/// </summary>
	private bool 		_fadingIn;
	private bool 		_fadingOut;

	public AudioSource 	mainMenuMusic;
	public AudioSource 	gameLevelMusic;
	public AudioSource	tempCurrentMusic;
	public AudioClip	gameMusicBlue;
	public AudioClip	gameMusicDark;
	public AudioClip	gameMusicGreen;
	public AudioClip	gameMusicPurple;
	public AudioClip	gameMusicRed;
	public AudioClip	gameMusicSmall;
	
	public bool quitButton;

	public void Awake () {
		_instance = this;
	}

	public void Start() {
		quitButton = false;
	}

	/// <summary>
	/// fromGameToGame has no branch here, so it starts no fade.
	/// </summary>
	public static void ChangeMusicTrack (MusicFromTo changeType) {
		if (changeType == MusicFromTo.fromMainToGame) {
			_instance.StartCoroutine(_instance.ChangePuzzleMusic(_instance.mainMenuMusic, _instance.gameLevelMusic));
			_instance._menuMusic = false;
		}
		else if (changeType == MusicFromTo.fromGameToMain ) {
			_instance.StartCoroutine(_instance.ChangePuzzleMusic(_instance.gameLevelMusic, _instance.mainMenuMusic));
			_instance._menuMusic = true;
		}
	}
	
	public static void ChangeMusicTrack (BackgroundController.BackgroundColors bgColor) {
		if (GameState.CurrentGameMode != GameState.GameMode.MainMenu) {
		
			// Runs before any fade starts, so the temp source already holds the old track when the
			// crossfade begins.
			_instance.ChangeGameLoopMusic(bgColor);
		
			// Coming from the menu, the menu source fades out instead, and the temp source keeps
			// playing at zero volume.
			if (_instance._menuMusic) {
				_instance.StartCoroutine(_instance.ChangePuzzleMusic(_instance.mainMenuMusic, _instance.gameLevelMusic));
				_instance._menuMusic = false;
			}
			else {
				// The clips are equal when the new color maps to the track already playing, so no
				// crossfade is started.
				if (_instance.tempCurrentMusic.clip != _instance.gameLevelMusic.clip) {
					_instance.StartCoroutine(_instance.ChangePuzzleMusic(_instance.tempCurrentMusic, _instance.gameLevelMusic));
				}
			}
		}
	}
	
	public static void FadeGameMusicBackIn () {
		_instance.StartCoroutine(_instance.FadeBackInGameMusic(_instance.gameLevelMusic));
	}
	
	public void ChangeGameLoopMusic (BackgroundController.BackgroundColors bgColor) {
		tempCurrentMusic.clip = gameLevelMusic.clip;
		// Copying timeSamples lets the old track continue from the same sample; volume stays 0
		// until FadeOutMusic raises it to 0.5, which hands it over without a gap.
		tempCurrentMusic.timeSamples = gameLevelMusic.timeSamples;
		tempCurrentMusic.volume = .0f;
		tempCurrentMusic.Play();
		
		switch (bgColor) {
		case BackgroundController.BackgroundColors.blue:
			if (gameLevelMusic.clip != gameMusicBlue) {
				gameLevelMusic.clip = gameMusicBlue;
			}
			break;
		case BackgroundController.BackgroundColors.dark:
			if (gameLevelMusic.clip != gameMusicDark) {
				gameLevelMusic.clip = gameMusicDark;
			}
			break;
		case BackgroundController.BackgroundColors.purple:
			if (gameLevelMusic.clip != gameMusicPurple) {
				gameLevelMusic.clip = gameMusicPurple;
			}
			break;
		case BackgroundController.BackgroundColors.red:
			if (gameLevelMusic.clip != gameMusicRed) {
				gameLevelMusic.clip = gameMusicRed;
			}
			break;
		case BackgroundController.BackgroundColors.green:
			if (gameLevelMusic.clip != gameMusicGreen) {
				gameLevelMusic.clip = gameMusicGreen;
			}
			break;
		case BackgroundController.BackgroundColors.none:
			if (gameLevelMusic.clip != gameMusicSmall) {
				gameLevelMusic.clip = gameMusicSmall;
			}
			break;
		// Blue is also the fallback for any unlisted color.
		default:
			if (gameLevelMusic.clip != gameMusicBlue) {
				gameLevelMusic.clip = gameMusicBlue;
			}
			break;
		}
	}

	private IEnumerator ChangePuzzleMusic (AudioSource sourceFadeOut, AudioSource sourceFadeIn) {
		if (_fadingIn || _fadingOut) {
			_fadingIn = false;
			_fadingOut = false;

			// Allow the threads to cancel and pass control back to the function
			// (they're not instantly aborted - instead we must allow the function to take us back to the 
			// while statements so that they can exit cleanly), try to give two frames (one for current thread/the other for the other fade)
			yield return null;
			yield return null;
		}

		// Both fades run at the same time as separate coroutines.
		StartCoroutine (FadeOutMusic(sourceFadeOut));
		StartCoroutine (FadeInMusic(sourceFadeIn));
		yield return null;
	}
	
	private IEnumerator FadeOutMusic (AudioSource musicToFadeOut) {
		_fadingOut = true;
		if (!musicToFadeOut.isPlaying) {
			musicToFadeOut.audio.volume = .5f;
			musicToFadeOut.Play();
		}

		// This is how the silent temp source gets 0.5 before fading down.
		if (musicToFadeOut.audio.volume == 0) {
			musicToFadeOut.audio.volume = .5f;
		}
		yield return null;
		
		// Each step removes 0.035 and then waits at least 0.1 s, so from 0.5 it takes 15 steps,
		// about 1.5 s.
		while (musicToFadeOut.audio.volume > .0f && _fadingOut) {
			musicToFadeOut.audio.volume -= .035f;
			
			float time = Music_FADE_TIME;
			while (time > 0 && _fadingOut) {
				time -= Time.deltaTime;
				yield return null;
			}
		}
		
		// Also reached on cancel, so a cancelled fade-out always ends silent and stopped.
		musicToFadeOut.audio.volume = .0f;
		musicToFadeOut.Stop();
		_fadingOut = false;
	}
	
	private IEnumerator FadeInMusic (AudioSource musicToFadeIn) {
		_fadingIn = true;
		musicToFadeIn.audio.volume = .0f;
		yield return null;
		musicToFadeIn.Play();
		
		// Each step adds 0.02, so reaching 0.5 takes 25 steps, about 2.5 s.
		while (musicToFadeIn.audio.volume < .5f && _fadingIn) {
			musicToFadeIn.audio.volume += .02f;

			float time = Music_FADE_TIME;
			while (time > 0 && _fadingIn) {
				time -= Time.deltaTime;
				yield return null;
			}
		}
		
		// A finished fade snaps to exactly 0.5; a cancelled one keeps its current volume, except
		// that the temp sources, matched by object name, are silenced.
		if (_fadingIn) {
			musicToFadeIn.audio.volume = .5f;
		}
		// Don't keep multiple temp musics playing:
		else if (musicToFadeIn.name.Equals("TempMusicLoop") || musicToFadeIn.name.Equals("TempCurrentMusic")) {
			musicToFadeIn.audio.volume = .0f;
		}
		_fadingIn = false;
	}
	
	/// <summary>
	/// Raises the level source back to 0.5 without calling Play, and it gives way at once if any
	/// crossfade is running or starts, leaving the volume where it stopped.
	/// </summary>
	private IEnumerator FadeBackInGameMusic (AudioSource musicToFadeIn) {
		musicToFadeIn.audio.volume = .0f;
		
		while (musicToFadeIn.audio.volume < .5f && (!_fadingIn && !_fadingOut)) {
			musicToFadeIn.audio.volume += .02f;

			float time = Music_FADE_TIME;
			while (time > 0 && (!_fadingIn && !_fadingOut)) {
				time -= Time.deltaTime;
				yield return null;
			}
		}
		
		if (!_fadingIn && !_fadingOut) {
			musicToFadeIn.audio.volume = .5f;
		}
	}

}
