/*
 * Loads the scene named in levelName on click, unless it still holds "[name]".
 */
using UnityEngine;

public class MenuLoadLevel : MonoBehaviour {
	
	public string levelName = "[name]";
	
	void Start () {
	
	}
	
	void OnClick () {
		
		if(levelName!="[name]"){
			Application.LoadLevel(levelName);
		}
		
		
	}
}
