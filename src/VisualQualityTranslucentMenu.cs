/*
 * Switches menu backgrounds between two materials from a checkbox, saving the choice in
 * PlayerPrefs under "TransMenu" as "Y" or "N". On enable, it ticks the checkbox from the saved
 * value, which defaults to "Y". On click, SetBackground activates the whole menu tree and shifts
 * the HUD and text popup panels aside. It then swaps the material on every child named "Background
 * Panel" under the three panels, restores their positions and deactivates the listed sub-panels.
 */
using UnityEngine;
using System.Collections;

public class VisualQualityTranslucentMenu : MonoBehaviour
{
	public Transform panelParent;
	public Transform panelHUD;
	public Transform panelTextPopup;

	public Material menuBG;
	public Material menuBGSimple;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	
	private void OnClick()
	{
		StartCoroutine(SetBackground());
	}
		
	
	private void OnEnable()
	{
		StartCoroutine(SetToggleOnEnable());
	}
		
		
	
	private IEnumerator SetToggleOnEnable()
	{
		yield return null;
		
		if (this.gameObject != null)
		{
			// A missing key is written as "Y" first, so menuBG is the default and the checkbox
			// starts ticked.
			if ( !PlayerPrefs.HasKey ( "TransMenu" ) )
			{
				PlayerPrefs.SetString ( "TransMenu", "Y" );
			}

			if ( PlayerPrefs.GetString ( "TransMenu" ) == "N" )
			{
				this.gameObject.GetComponent<UICheckbox>().isChecked = false;
			}
				
			else
			{
				this.gameObject.GetComponent<UICheckbox>().isChecked = true;
			}
		}	
	}
	
	
	private IEnumerator SetBackground()
	{
		// The whole tree is activated first because GetComponentsInChildren<Transform>() without
		// includeInactive skips inactive children, so hidden backgrounds would otherwise keep
		// their old material.
		panelParent.gameObject.SetActiveRecursively(true);
		Vector3 hudPos = panelHUD.localPosition;
		Vector3 textPos = panelTextPopup.localPosition;
		
		// While everything is active, the HUD moves 100 units left and the popup moves 100 up in
		// local space. The original positions are kept in hudPos and textPos and put back after
		// the swap.
		Vector3 hudHidePos = hudPos;
		hudHidePos.x -= 100.0f;
		panelHUD.localPosition = hudHidePos;
		
		Vector3 textHidePos = textPos;
		textHidePos.y += 100.0f;
		panelTextPopup.localPosition = textHidePos;	
		
		yield return null;

		// Unticked means menuBGSimple is applied and "N" is saved; ticked means menuBG is applied
		// and "Y" is saved. The same name search runs over each of the three panel trees in turn.
		if ( !this.gameObject.GetComponent<UICheckbox>().isChecked )
		{
			PlayerPrefs.SetString( "TransMenu", "N" );

			Transform[] allChildren = panelParent.GetComponentsInChildren<Transform>();

			foreach(Transform child in allChildren)
			{
			
				if( child.name == "Background Panel" )
				{
					child.gameObject.renderer.material = menuBGSimple;
				}
			}
			
			allChildren = panelHUD.GetComponentsInChildren<Transform>();

			foreach(Transform child in allChildren)
			{
			
				if( child.name == "Background Panel" )
				{
					child.gameObject.renderer.material = menuBGSimple;
				}
			}
			
			allChildren = panelTextPopup.GetComponentsInChildren<Transform>();

			foreach(Transform child in allChildren)
			{
			
				if( child.name == "Background Panel" )
				{
					child.gameObject.renderer.material = menuBGSimple;
				}
			}
		}
			
		else
		{
			PlayerPrefs.SetString( "TransMenu", "Y" );

			Transform[] allChildren = panelParent.GetComponentsInChildren<Transform>();

			foreach(Transform child in allChildren)
			{
			
				if( child.name == "Background Panel" )
				{
					child.gameObject.renderer.material = menuBG;
				}
			}
			
			allChildren = panelHUD.GetComponentsInChildren<Transform>();

			foreach(Transform child in allChildren)
			{
			
				if( child.name == "Background Panel" )
				{
					child.gameObject.renderer.material = menuBG;
				}
			}
			
			allChildren = panelTextPopup.GetComponentsInChildren<Transform>();

			foreach(Transform child in allChildren)
			{
			
				if( child.name == "Background Panel" )
				{
					child.gameObject.renderer.material = menuBG;
				}
			}
		}
		
		yield return null;
		
		//position still needs to be reset from the hide
		panelHUD.localPosition = hudPos;
		panelTextPopup.localPosition = textPos;	

		// Each name is looked up only among panelParent's direct children, and panelParent itself
		// stays active.
		panelParent.Find("Panel (About)").gameObject.SetActiveRecursively(false);
		panelParent.Find("Panel (Instructions)").gameObject.SetActiveRecursively(false);
		panelParent.Find("Panel (Settings)").gameObject.SetActiveRecursively(false);
		
		panelParent.Find("Panel (Puzzle Starter 1)").gameObject.SetActiveRecursively(false);
		panelParent.Find("Panel (Puzzle Starter 2)").gameObject.SetActiveRecursively(false);
		panelParent.Find("Panel (Puzzle Starter 3)").gameObject.SetActiveRecursively(false);
		panelParent.Find("Panel (Puzzle Starter 4)").gameObject.SetActiveRecursively(false);
		panelParent.Find("Panel (Pause)").gameObject.SetActiveRecursively(false);
		panelParent.Find("Panel (Instructions Pause Menu)").gameObject.SetActiveRecursively(false);
		panelParent.Find("Panel (Solve)").gameObject.SetActiveRecursively(false);
		panelParent.Find("Panel (Game Summary)").gameObject.SetActiveRecursively(false);
		
		panelParent.Find("Panel (Puzzle Packs)").gameObject.SetActiveRecursively(false);	
		panelParent.Find("Panel (Purchases 1)").gameObject.SetActiveRecursively(false);	
		panelParent.Find("Panel (Purchases Solves)").gameObject.SetActiveRecursively(false);			
		
				
		//in case the HUD blob was clicked and the hide / show was left
		MenuFPSDisplayHUD.HideFPSButtonForTutorial();
		
		// As in VisualQualitySetting, a menu change also clears MenuFpsCounter.FPSBelowThreshold.
		MenuFpsCounter.FPSBelowThreshold = false;
	}
}
