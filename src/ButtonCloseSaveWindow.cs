/*
 * Closes the save panel by running the save button's HideSubmitPanel coroutine on this object.
 */
using UnityEngine;

public class ButtonCloseSaveWindow : MonoBehaviour
{
    private void OnClick()
    {
        StartCoroutine(GameObject.Find("Panel (GUI)/Button (Save)").GetComponent<ButtonSave>().HideSubmitPanel());
    }
}
