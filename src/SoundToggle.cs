using UnityEngine;
using System.Collections;

public class SoundToggle : MonoBehaviour {
	#region Drag and Drop Variables

	#endregion

	#region Other Variables
	
    #endregion

	#region Global Function
	
	void Start () {
	}
	
	// Checks the toggle value when clicked
	// and turns the sound on or off to match
	void OnClick()
	{
        if (!gameObject.GetComponent<UICheckbox>().isChecked)
        {
            PlayerPrefs.SetInt("SoundToggle", 1);
            AudioListener.volume = 0f;

        } else {
            PlayerPrefs.SetInt("SoundToggle", 0);
            AudioListener.volume = 1f;
        }
	}
    #endregion

	/// <summary>
	/// When the toggle is enabled, we set it to its current value
	///  this is done so the code is not triggered when the toggle
	///  value is changed in code
	/// </summary>
	void OnEnable()
	{
		StartCoroutine(SetToggleOnEnable());
	}

	IEnumerator SetToggleOnEnable()
	{
		yield return null;

        if (gameObject != null)
        {
            if (!PlayerPrefs.HasKey("SoundToggle"))
            {
                PlayerPrefs.SetInt("SoundToggle", 0);
            }

            if (PlayerPrefs.GetInt("SoundToggle") == 0)
            {
               gameObject.GetComponent<UICheckbox>().isChecked = true;
            } else 
            {
                gameObject.GetComponent<UICheckbox>().isChecked = false;
            }
        }
	}
}
