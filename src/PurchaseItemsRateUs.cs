/*
 * On click, starts a coroutine that yields one frame and does nothing more, so the click has no
 * effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PurchaseItemsRateUs : MonoBehaviour
{
    private void Start()
    {
    }
    
	private void OnClick () 
	{ 
	    StartCoroutine(ButtonClicked());
    }
    
	private IEnumerator ButtonClicked()
	{	
        yield return null;
    }
}
