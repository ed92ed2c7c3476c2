/*
 * When enabled, waits one frame, then shows the current pack name on this object's UILabel with
 * underscores turned into spaces, so Casual_Pack displays as Casual Pack.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PuzzlePackSetTitle : MonoBehaviour
{
	private void Start()
	{
	}
	
	private void OnEnable() 
	{
		StartCoroutine(SetLabel());
	}
	
	private IEnumerator SetLabel()
	{
        yield return null;

        if(GameState.PuzzlePackName == null)
        {
            // A missing pack name is replaced in GameState with a single space, so Replace has a
            // string to work on.
            GameState.PuzzlePackName = " ";
        }

        if(gameObject.active == true)
        {
            gameObject.GetComponent<UILabel>().text = GameState.PuzzlePackName.Replace("_", " ");
        }
    }
}
