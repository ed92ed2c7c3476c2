/*
 * Each time the page object is enabled, it waits one frame, reads its page number from the
 * sub-title label, and sets each numbered puzzle button on the page to enabled or greyed out. Star
 * sprites are filled from saved results. The saved results come from
 * GameState.PuzzlePackButtonData, which StartPuzzlePack loads from PlayerPrefs. The page number is
 * written to GameState.PuzzlePageNumber, which StartPuzzleGame uses to turn a button label into a
 * pack-wide puzzle number. Tutorial labels are also recoloured according to the current pack name.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DataContracts;

public class PuzzlePackSetButtons : MonoBehaviour
{
	private void Start()
	{
	}
	
	private void OnEnable() 
	{
		StartCoroutine(SetButtons());
	}
	
	private IEnumerator SetButtons()
	{
        // Deferred by one frame. Nothing runs if, by then, the object is inactive or no pack data
        // has been loaded.
        yield return null;

		if(gameObject.active == true && GameState.PuzzlePackButtonData != null)
        {
            // Takes the single character at index 5 of the sub-title text as the page number. A
            // sub-title whose sixth character is 3 gives page 3, and a non-digit there makes
            // Convert throw.
            int pageNumber = Convert.ToInt32(transform.Find("Label (Sub Title)").GetComponent<UILabel>().text.Substring(5, 1));
            GameState.PuzzlePageNumber = pageNumber;
            // Collects only this page's saved records, each holding a page, a puzzle number and a
            // star count.
            List<PuzzlePackButtonData> pageData = GameState.PuzzlePackButtonData.FindAll(prop => prop.PageNumber == pageNumber);

            // A first page with no saved records is treated as fresh: buttons 1 to 5 are enabled,
            // the rest are greyed out, and every star sprite is emptied.
            if(pageData.Count == 0 && pageNumber == 1)
            {
                int highestEnabledButton = 5;
                int puzzleNumber = 0;
                foreach(Transform t in transform)
                {
                    // The button number is parsed from index 6 of the child's name onward.
                    // Children whose remainder is not an integer are left untouched.
                    if(Int32.TryParse(t.name.Substring(6), out puzzleNumber))
                    {
                        if(puzzleNumber > highestEnabledButton)
                        {
                            t.GetComponent<UIButton>().isEnabled = false;
                            t.Find("Label").GetComponent<UILabel>().color = Color.gray;
                        }
                        else
                        {
                            t.GetComponent<UIButton>().isEnabled = true;
                            t.Find("Label").GetComponent<UILabel>().color = Color.white;
                        }

                        // Only children whose names start with this prefix are star sprites; a
                        // fillAmount of 0 leaves them with no visible fill.
                        foreach(Transform s in t)
                        {
                            if(s.name.StartsWith("Sprite (star)"))
                            {
                                s.GetComponent<UISprite>().fillAmount = 0;
                            }
                        }
                    }
                }
            }
            else
            {
                // Page 1 is always open. A later page opens only when the previous page has at
                // least 15 saved records.
                bool enablePage = false;
                if(pageNumber == 1)
                {
                    enablePage = true;
                }
                else
                {
                    List<PuzzlePackButtonData> previousPageData = GameState.PuzzlePackButtonData.FindAll(prop => prop.PageNumber == (pageNumber - 1));        
                    if(previousPageData.Count >= 15)
                    {
                        enablePage = true;
                    }
                }

                int maxPuzzleComplete = 0;
                foreach(PuzzlePackButtonData d in pageData)
                {
                    if(d.PuzzleNumber > maxPuzzleComplete)
                    {
                        maxPuzzleComplete = d.PuzzleNumber;
                    }
                }

                // Unlock rule: if the record count exceeds the highest saved number minus 4, the
                // four puzzles after it open; otherwise only the next one does. For example,
                // records for puzzles 1 to 6 give 6 > 2, so puzzles up to 10 open. A lone record
                // for puzzle 9 gives 1 > 5, which is false, so again up to 10 open. An empty later
                // page gives 0 > -4, so puzzles 1 to 4 open if the page itself is open.
                int highestEnabledPuzzle = maxPuzzleComplete;
                if(pageData.Count > (maxPuzzleComplete - 4))
                {
                    highestEnabledPuzzle += 4;
                }
                else
                {
                    highestEnabledPuzzle++; 
                }

                int puzzleNumber = 0;
                foreach(Transform t in transform)
                {
                    if(Int32.TryParse(t.name.Substring(6), out puzzleNumber))
                    {
                        // Locked buttons are greyed out and lose their stars, whether the puzzle
                        // number is too high or the whole page is closed.
                        if(puzzleNumber > highestEnabledPuzzle || enablePage == false)
                        {
                            t.GetComponent<UIButton>().isEnabled = false;
                            t.Find("Label").GetComponent<UILabel>().color = Color.gray;
                            foreach(Transform s in t)
                            {
                                if(s.name.StartsWith("Sprite (star)"))
                                {
                                    s.GetComponent<UISprite>().fillAmount = 0;
                                }
                            }
                        }
                        else
                        {
                            t.GetComponent<UIButton>().isEnabled = true;
                            t.Find("Label").GetComponent<UILabel>().color = Color.white;

                            foreach(Transform s in t)
                            {
                                if(s.name.StartsWith("Sprite (star)"))
                                {
                                    // Looks up this puzzle's record. A missing record, or a star
                                    // count outside 1 to 3, leaves the sprite empty.
                                    PuzzlePackButtonData buttonData = pageData.Find(p => p.PuzzleNumber == puzzleNumber);
                                    if(buttonData != null)
                                    {
                                        // Stars map to thirds of the fill: 1 gives 0.33, 2 gives
                                        // 0.66 and 3 fills the whole sprite.
                                        switch(buttonData.Stars)
                                        { 
                                        case 1:
                                            s.GetComponent<UISprite>().fillAmount = 0.33f;
                                            break;
                                        case 2:
                                            s.GetComponent<UISprite>().fillAmount = 0.66f;
                                            break;
                                        case 3:
                                            s.GetComponent<UISprite>().fillAmount = 1;
                                            break;
                                        default:
                                            s.GetComponent<UISprite>().fillAmount = 0;
                                            break;
                                        }  
                                    }
                                    else 
                                    {
                                        s.GetComponent<UISprite>().fillAmount = 0;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            Transform tutorialLabel;
            // Tutorial labels turn green in the pack named Casual_Pack and black in every other
            // pack.
            if(GameState.PuzzlePackName == "Casual_Pack")
            {
                foreach(Transform t in transform)
                {
                    tutorialLabel = t.Find("Label Tutorial");
                    if(tutorialLabel != null)
                    {
                        tutorialLabel.GetComponent<UILabel>().color = Color.green;
                    }
                }
            }
            else
            {
                foreach(Transform t in transform)
                {
                    tutorialLabel = t.Find("Label Tutorial");
                    if(tutorialLabel != null)
                    {
                        tutorialLabel.GetComponent<UILabel>().color = Color.black;
                    }
                }
            }
        }
    }
}
