/*
 * Shows banner texts for game results and power-ups through the LabelVex popup. Direct
 * announcements show one string at once. The Clear Color, Blast and X Block announcements run a
 * coroutine instead: it shows the power-up name, waits for that popup to finish, and then shows
 * the select prompt if any of four power-up flags on RunGameBoardObjects is set.
 */
using UnityEngine;
using System.Collections;

public class DisplayAccomplishmentText : MonoBehaviour 
{
	#region Variables and Props

	public GameObject textPanel;
	private UIPanel _textPanelUIPanel;

	private ParticleSystem _lightningEffects;

	private string TextPuzzleWin = "COMPLETED";
	private string TextPuzzleLoss = "INCOMPLETE";
	private string TextGameOver = "GAME OVER";
	private string TextSelectBlock = "SELECT BLOCK";
	private string TextPUpBlast = "BLAST";
	private string TextPUpNuke = "N U K E";
	private string TextPUpClear = "CLEAR COLOR";
	private string TextPUpXblock = "X BLOCK";
	private string TextPUpBlackHole = "BLACK HOLE";
	private string TextCollected = "COLLECTED";

	public static bool SetText 
	{
		get;
		set;
	}
	
	private static int ChainLength 
	{
		get;
		set;
	}

	#endregion

	
	#region Standard Unity Functions

	void Awake () 
	{
		
	}


	#endregion


	#region Functions

	public IEnumerator ShowBeginText() 
	{
		yield return null;
	}

	


	IEnumerator ShowSelectBlockText () 
	{
		yield return new WaitForSeconds(0.5f);
		
		LabelVex.ShowPopupText(TextSelectBlock);
	}
	
	IEnumerator ShowSelectBlockText (string blockText) 
	{
		LabelVex.ShowPopupText(blockText, 0.75f);

		// Polled once per frame so the select prompt never overlaps the power-up name.
		while(LabelVex.PopupDisplaying == true)
		{
			yield return null;
		}
		
		// Only these four flags trigger the prompt; if none is set by the time the name popup
		// ends, nothing more is shown.
		if(RunGameBoardObjects.Powerup_PickOneColour || RunGameBoardObjects.Powerup_Xblocks || 
			RunGameBoardObjects.Powerup_BombBlock || RunGameBoardObjects.Powerup_FireBlock)
		{
			LabelVex.ShowPopupText(TextSelectBlock, 1.0f, true);
		}

	}
	
	public void ShowGameOverText () 
	{
		LabelVex.ShowPopupText(TextGameOver);
	}
	
	public void ShowPuzzleWinText () 
	{
		LabelVex.ShowPopupText(TextPuzzleWin);
	}
	
	public void ShowPuzzleLossText () 
	{
		LabelVex.ShowPopupText(TextPuzzleLoss);
	}

	public void ShowNoMovesText()
	{
		
	}
	
	/// <summary>
	/// Clear Color, Blast and X Block go through the coroutine so their name can be followed by the
	/// select prompt; the other banners show immediately.
	/// </summary>
	public void ShowPUpTextClear () 
	{
		StartCoroutine(ShowSelectBlockText(TextPUpClear));
	}
	
	public void ShowPUpTextBlackHole () 
	{
		LabelVex.ShowPopupText(TextPUpBlackHole);
	}

	public void ShowPUpTextBlast () 
	{
		StartCoroutine(ShowSelectBlockText(TextPUpBlast));
	}
	
	public void ShowCollectedText () 
	{
		LabelVex.ShowPopupText(TextCollected);
	}

	public void ShowPUpTextFire()
	{
	
	}
	
	public void ShowPUpTextNuke () 
	{
		LabelVex.ShowPopupText(TextPUpNuke);
	}
	
	public void ShowPUpTextXBlock () 
	{
		StartCoroutine(ShowSelectBlockText(TextPUpXblock));
	}
	
	#endregion


	public void ShowPuzzleMoves()
	{
		
	}
}
