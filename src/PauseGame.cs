/*
 * Handles an NGUI button click as pause, resume or resume-for-purchase according to action, using
 * GameState's saved movement situation and Time.timeScale.
 */
using UnityEngine;

public class PauseGame : MonoBehaviour
{
    public enum PauseAction
    {
        Pause,
        Resume,
        ResumeForPurchase
    }
    public PauseAction action;

    void Start()
    {

    }

    void OnClick()
    {
        if (action == PauseAction.Pause)
        {
            Pause();
        }
        else if (action == PauseAction.Resume)
        {
            Resume();
        }
        else
        {
            ResumeForPurchase();
        }
    }

    private void Pause()
    {
        // Checking for Paused stops a second pause from overwriting the saved situation with
        // Paused itself.
        if (GameState.CurrentMovementSituation != GameState.MovementSituation.Paused)
        {
            GameState.PauseSaveMovementSituation = GameState.CurrentMovementSituation;
            GameState.CurrentMovementSituation = GameState.MovementSituation.Paused;
			
			AudioListener.volume = 0.0f;
			
            Time.timeScale = 0;
        }
    }

    private void Resume()
    {
        GameState.CurrentMovementSituation = GameState.PauseSaveMovementSituation;
		
		// A SoundToggle of 0, which is also the value when the key is unset, means sound is on.
		if (PlayerPrefs.GetInt("SoundToggle") == 0){
			AudioListener.volume = 1.0f;
			
			ChangeMusic.FadeGameMusicBackIn();
			
		} else {
			AudioListener.volume = 0.0f;
		}

        Time.timeScale = 1;
    }

    private void ResumeForPurchase()
    {
        // Only restarts time; the movement situation stays Paused and the audio stays muted.
        Time.timeScale = 1;
    }
}
