/*
 * Closes the set-puzzles panel by starting that button's HideSetPanel coroutine on this object.
 */
using UnityEngine;

public class ButtonCloseSetPuzzleWindow : MonoBehaviour
{
    private void OnClick()
    {
        StartCoroutine(GameObject.Find("Panel (GUI)/Button (Set Puzzles)").GetComponent<ButtonSetPuzzles>().HideSetPanel());
    }
}
