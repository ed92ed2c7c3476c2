/*
 * Empty component that only gives the main menu object a named type.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	
	public MainMenu()
	{
		
	}
}
