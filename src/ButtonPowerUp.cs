/*
 * Runs the power-up named on this button. Any pending chain is destroyed first, then after one
 * frame the power-up is executed and consumed, and the button label and name reset to None.
 */
using UnityEngine;
using System.Collections;

public class ButtonPowerUp : MonoBehaviour
{
    public string powerUpName;
    private Transform _gameBoard;

    void Start()
    {
        // Each time this button starts, the shared consume state is set to Complete.
        GameState.ConsumePowerUp =
            DataContracts.ConsumePowerUpState.Complete;
    }

    private void OnClick()
    {
        StartCoroutine(RunPowerup());
    }

    private IEnumerator RunPowerup()
    {
        if (_gameBoard == null)
        {
            _gameBoard = GameObject.Find("Game Board").transform;       
        }

        // The string None marks an empty slot, so clicking one does nothing.
        if (powerUpName != "None")
        {      
            GameObject.Find("Button (Explode)").GetComponent<ButtonExplodeSelectedBlocks>().ExplodeSelectedBlocks();
            //Wait for everything to settle in.
            yield return null;
            PuzzleMenuEvents.ExecutePowerUp(powerUpName);

            StartCoroutine(PuzzleMenuEvents.ConsumePowerUp(powerUpName));
            transform.Find("Label").GetComponent<UILabel>().text = "None";
            powerUpName = "None";
        }
    }
}
