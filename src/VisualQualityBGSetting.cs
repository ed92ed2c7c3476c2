/*
 * Keeps a checkbox and the ActiveBackground preference in step. Clicking writes Y or N and
 * switches the background; enabling reads the preference back into the checkbox.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VisualQualityBGSetting : MonoBehaviour
{
    private void Start()
    {

    }

    void OnClick()
    {
        // Unchecked stores N and sets the background to none; checked stores Y and sets it to
        // blue. The background changes only when an object named Background exists.
        if(!gameObject.GetComponent<UICheckbox>().isChecked)
        {
            PlayerPrefs.SetString("ActiveBackground", "N");
            if(GameObject.Find("Background") != null)
            {
                BackgroundController.SetBackground("none");
            }
        }
        else
        {
            PlayerPrefs.SetString("ActiveBackground", "Y");
            if(GameObject.Find("Background") != null)
            {
                BackgroundController.SetBackground("blue");
            }
        }

        // The low-FPS flag is cleared after either choice.
        MenuFpsCounter.FPSBelowThreshold = false;
    }

    private void OnEnable() 
    {
        StartCoroutine(SetToggleOnEnable());
    }

    private IEnumerator SetToggleOnEnable()
    {
        yield return null;

        if(gameObject != null)
        {
            // A missing preference defaults to Y, so the checkbox starts checked. Any stored value
            // other than N also counts as checked.
            if(!PlayerPrefs.HasKey("ActiveBackground"))
            {
                PlayerPrefs.SetString("ActiveBackground", "Y");
            }

            if(PlayerPrefs.GetString("ActiveBackground") == "N")
            {
                gameObject.GetComponent<UICheckbox>().isChecked = false;
            }
            else
            {
                gameObject.GetComponent<UICheckbox>().isChecked = true;
            }
        }
    }
}
