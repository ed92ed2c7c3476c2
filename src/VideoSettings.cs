/*
 * Applies a saved anti-aliasing level and mirrors it in three settings checkboxes. The level is
 * kept in PlayerPrefs under QualitySettings as 1, 2 or 3 (low, high, mid). Start writes 1 if the
 * key has never been set and then calls SetQuality, which rereads the key and so can be called
 * again after it changes.
 */
using UnityEngine;

public class VideoSettings : MonoBehaviour {

	private int _qualitySettings;
	
	// Use this for initialization
	void Start () {
		
		// First launch
		if(!PlayerPrefs.HasKey("QualitySettings")){
        	PlayerPrefs.SetInt("QualitySettings", 1);
   		}
		
		_qualitySettings = PlayerPrefs.GetInt("QualitySettings");
		SetQuality ();
		
	}
	
	public void SetQuality(){
		
		
		// Rereads PlayerPrefs rather than trusting the field, so a value saved since Start takes
		// effect. Any value other than 1, 2 or 3 leaves anti-aliasing and all the checkboxes as
		// they were.
		_qualitySettings = PlayerPrefs.GetInt("QualitySettings");
		
		// Low
		if(_qualitySettings == 1){
			QualitySettings.antiAliasing = 0;	
		}
		
		// High
		if(_qualitySettings == 2){
			// The stored order is low, high, mid, so 2 gets 4 samples while 3 gets 2.
			QualitySettings.antiAliasing = 4;	
		}
			
		// Mid	
		if(_qualitySettings == 3){
			QualitySettings.antiAliasing = 2;	
		}
		
		
		// update checkbox
		if(_qualitySettings == 1){ // Low
			// GameObject.Find only finds active objects by this full hierarchy path; if the panel
			// is inactive or renamed, it returns null and GetComponent throws. For each valid
			// value exactly one box ends checked.
			GameObject.Find("nGUIHome/nGUI/Camera/Anchor/Panel (Parent)/Panel (Settings)/Video Settings/Checkbox (Low)").GetComponent<UICheckbox>().isChecked = true;
			GameObject.Find("nGUIHome/nGUI/Camera/Anchor/Panel (Parent)/Panel (Settings)/Video Settings/Checkbox (High)").GetComponent<UICheckbox>().isChecked = false;
			GameObject.Find("nGUIHome/nGUI/Camera/Anchor/Panel (Parent)/Panel (Settings)/Video Settings/Checkbox (Mid)").GetComponent<UICheckbox>().isChecked = false;
			}
		if(_qualitySettings == 2){ // High
			GameObject.Find("nGUIHome/nGUI/Camera/Anchor/Panel (Parent)/Panel (Settings)/Video Settings/Checkbox (Low)").GetComponent<UICheckbox>().isChecked = false;
			GameObject.Find("nGUIHome/nGUI/Camera/Anchor/Panel (Parent)/Panel (Settings)/Video Settings/Checkbox (High)").GetComponent<UICheckbox>().isChecked = true;
			GameObject.Find("nGUIHome/nGUI/Camera/Anchor/Panel (Parent)/Panel (Settings)/Video Settings/Checkbox (Mid)").GetComponent<UICheckbox>().isChecked = false;
			
		}
		if(_qualitySettings == 3){ // Mid
			GameObject.Find("nGUIHome/nGUI/Camera/Anchor/Panel (Parent)/Panel (Settings)/Video Settings/Checkbox (Low)").GetComponent<UICheckbox>().isChecked = false;
			GameObject.Find("nGUIHome/nGUI/Camera/Anchor/Panel (Parent)/Panel (Settings)/Video Settings/Checkbox (High)").GetComponent<UICheckbox>().isChecked = false;
			GameObject.Find("nGUIHome/nGUI/Camera/Anchor/Panel (Parent)/Panel (Settings)/Video Settings/Checkbox (Mid)").GetComponent<UICheckbox>().isChecked = true;
		}
	}
}
