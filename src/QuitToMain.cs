/*
 * Leaves a paused game for the main menu. It restores the saved movement situation, time and
 * sound, then waits until the board is back in Down. Then it sets quitGame and runs the
 * board's game-over effects.
 */
using UnityEngine;
using System.Collections;

public class QuitToMain : MonoBehaviour
{
    public QuitToMain()
    {

    }

    void Start()
    {

    }

	
    private void OnClick()
    {
        StartCoroutine(Quit());
    }

    private IEnumerator Quit()
    {
        GameState.CurrentMovementSituation = GameState.PauseSaveMovementSituation;
        Time.timeScale = 1;
        
		if (PlayerPrefs.GetInt("SoundToggle") == 0){
			AudioListener.volume = 1.0f;
			
			ChangeMusic.FadeGameMusicBackIn();
			
		} else {
			AudioListener.volume = 0.0f;
		}

        yield return null;
        // Polls once per frame; if the situation never becomes Down, the quit never
        // completes.
        while (GameState.CurrentMovementSituation != GameState.MovementSituation.Down)
        {
            yield return null;
        }

        GameObject.Find("Game Board Holder/Game Board").transform.GetComponent<EndOfGameBehaviours>().quitGame = true;
        yield return StartCoroutine(GameObject.Find("Game Board Holder/Game Board").transform.GetComponent<EndOfGameBehaviours>().GameOverEffects());
    }
    
}
