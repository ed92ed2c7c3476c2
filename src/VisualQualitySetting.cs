/*
 * Lets four named checkboxes each pick a Unity quality level by name, and keeps the choice in
 * PlayerPrefs under "VisualQuality". On click, the GameObject's name chooses the level name to
 * look up in QualitySettings.names. When enabled, the checkbox that matches the current level is
 * ticked one frame later. Clicking also clears MenuFpsCounter.FPSBelowThreshold.
 */
using UnityEngine;
using System.Collections;

public class VisualQualitySetting : MonoBehaviour
{
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	
	private void OnClick()
	{
		string[] names = QualitySettings.names;
		// On first use the current level is stored, so the key exists even if this object's name
		// matches none of the checkboxes.
		if ( !PlayerPrefs.HasKey("VisualQuality") )
		{
			for ( int i = 0; i < names.Length; i++ )
			{
				if ( i == QualitySettings.GetQualityLevel() )
				{
					PlayerPrefs.SetInt("VisualQuality", i);
				}
			}
		}
		
		if ( this.gameObject.name == "Checkbox (Awsome)" )
		{
			// Levels are found by name, not index, so if no level is named "Good" nothing changes.
			// The second argument to SetQualityLevel also applies expensive changes such as
			// anti-aliasing.
			for ( int i = 0; i < names.Length; i++ )
			{
				if ( names[i] == "Good" )
				{
					QualitySettings.SetQualityLevel(i, true);
					PlayerPrefs.SetInt("VisualQuality", i);
				}
			}
		}
		else if ( this.gameObject.name == "Checkbox (High)" )
		{
			for ( int i = 0; i < names.Length; i++ )
			{
				if ( names[i] == "Simple" )
				{
					QualitySettings.SetQualityLevel(i, true);
					PlayerPrefs.SetInt("VisualQuality", i);
				}
					
			}
		}
		else if ( this.gameObject.name == "Checkbox (Medium)" )
		{
			for ( int i = 0; i < names.Length; i++ )
			{
				if ( names[i] == "Fast" )
				{
					QualitySettings.SetQualityLevel(i, true);
					PlayerPrefs.SetInt("VisualQuality", i);
				}
			}
		}
		else if ( this.gameObject.name == "Checkbox (Worst)" )
		{
			for ( int i = 0; i < names.Length; i++ )
			{
				if ( names[i] == "Fastest" )
				{
					QualitySettings.SetQualityLevel(i, true);
					PlayerPrefs.SetInt("VisualQuality", i);
				}
			}	
		}
		
		MenuFpsCounter.FPSBelowThreshold = false;
	}
		
	
	private void OnEnable()
	{
		StartCoroutine(SetToggleOnEnable());
	}
		
		
	
	private IEnumerator SetToggleOnEnable()
	{
		// After a one-frame wait, only the checkbox whose name matches the current level is
		// ticked; the others are left as they are.
		yield return null;
		
		if (this.gameObject != null)
		{
			string[] names = QualitySettings.names;
			int level = QualitySettings.GetQualityLevel();
				
			if (names[level] == "Good")
			{
				if (this.gameObject.name == "Checkbox (Awsome)")
				{
					this.gameObject.GetComponent<UICheckbox>().isChecked = true;
				}
			}
			else if (names[level] == "Simple")
			{
				if (this.gameObject.name == "Checkbox (High)")
				{
					this.gameObject.GetComponent<UICheckbox>().isChecked = true;
				}
			}
			else if (names[level] == "Fast")
			{
				if (this.gameObject.name == "Checkbox (Medium)")
				{
					this.gameObject.GetComponent<UICheckbox>().isChecked = true;
				}
			}
			else if (names[level] == "Fastest")
			{
				if (this.gameObject.name == "Checkbox (Worst)")
				{
					this.gameObject.GetComponent<UICheckbox>().isChecked = true;
				}		
			}	
		}	
	}
}
