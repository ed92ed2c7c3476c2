/*
 * A click switches the music from the game track to the main menu track.
 */
using UnityEngine;

public class QuitToMainFromSummary : MonoBehaviour {

	public QuitToMainFromSummary()
	{
		
	}
	
	void Start () {
	
	}
	
	private void OnClick ()
	{
		ChangeMusic.ChangeMusicTrack(ChangeMusic.MusicFromTo.fromGameToMain);
	}
}
