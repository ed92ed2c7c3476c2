/*
 * On click, records parentPanel in GameState.PurchaseReturnPanel, which PurchaseBackButtonExecute
 * later uses as its tween target.
 */
using UnityEngine;

public class PurchaseBackButtonSet : MonoBehaviour
{
    public Transform parentPanel;
	
	private void Start()
	{
	}

	private void OnClick() 
	{
		GameState.PurchaseReturnPanel = parentPanel;
	}
}
