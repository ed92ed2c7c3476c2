/*
 * Plays the attached audio at half pitch and 0.75 volume, or stops it, without restarting.
 */
using UnityEngine;

public class HumSoundEffect : MonoBehaviour {
	
	public void HumPlay () {
		if (!audio.isPlaying) {
			audio.pitch = .5f;
			audio.volume = .75f;
			audio.Play();
		}
	}

	public void HumStop () {
		if (audio.isPlaying) {
			audio.Stop();
		}
	}
	
}
