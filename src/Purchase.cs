/*
 * Handles a pack's purchase button. It matches `puzzlePackName` to a store item, and that item's
 * EZName to an unlockable entry. On release over a locked pack that still shows "Label Buy", it
 * turns the background green after 0.22 seconds. On click of a locked pack, Google Play targets
 * open the Android purchase manager and request the pack by PackName. The button is then refreshed
 * through `PuzzlePacksSetButtons` on its parent once the purchase state leaves None.
 */
using UnityEngine;
using System.Collections;
using DataContracts;

public class Purchase : MonoBehaviour
{
	public string puzzlePackName;
	
	private void Start() {
	}
	
	private void OnPress(bool isDown) {
		
		if( !isDown ) {
			Transform t = transform.Find("Label Buy");
			if( t != null ) {
				
				StoreItem storeItem = PurchaseItems.StoreItems.Find(s => s.PuzzlePackName == puzzlePackName);
				if( storeItem != null ) {
					var item = PurchaseItems.UnlockableItems.Find(s => s.Name == storeItem.EZName);
					if( item != null && !item.Unlocked ) {			
						StartCoroutine(ResetColour());
					}
				}
			}
		}
	}
	
	private void OnClick() {
		
		// A store item with no matching unlockable entry counts as locked.
		bool isUnlcoked = false;
		StoreItem storeItem = PurchaseItems.StoreItems.Find(s => s.PuzzlePackName == puzzlePackName);
		if( storeItem != null ) {
			var item = PurchaseItems.UnlockableItems.Find(s => s.Name == storeItem.EZName);
			if( item != null && item.Unlocked ) {
				isUnlcoked = true;
			}
		} else {
			// With no store item the pack counts as unlocked. This also keeps the null storeItem
			// from reaching the purchase call.
			isUnlcoked = true; //item is null so the unlocked list isn't correct
		}
		
		//pack is still locked
		if( !isUnlcoked ) {
			// Other targets make no purchase call, but the button reset below still runs.
			if( PurchaseItems.AppTartet == ApplicationTarget.GooglePlayFree || PurchaseItems.AppTartet == ApplicationTarget.GooglePlayFull || PurchaseItems.AppTartet == ApplicationTarget.GooglePlayPromo) {
				GameObject.Find("PurchaseManager").GetComponent<AndroidPurchaseManager>().ActivateAndroidPurchaseTools();
				GameObject.Find("PurchaseManager").GetComponent<AndroidPurchaseManager>().MakePurchase(storeItem.PackName);

			}
			StartCoroutine(ResetButton()); //reset the local button
		}
	}
	
	private IEnumerator ResetButton() {
		
		// After 0.25 seconds the button needs a "Label Buy" or "Label Purchased" child, or the
		// reset ends there.
		yield return new WaitForSeconds(0.25f); // wait for response - possibly will not acquire
		
		Transform t = transform.Find("Label Buy");
		if( t == null) {
			t = transform.Find("Label Purchased");
		}
		
		if( t != null ) {
			
			//This is used to stop this button from reseting before an actual error has occured
			//if the error does not occur just let it flow through and the button will reset
			while(GameState.CurrentPurchaseState == GameState.PurchaseState.PurchaseProcessing) {
				yield return null;
			}
			
			//local status of purchase
			PuzzlePacksSetButtons pp = transform.parent.GetComponent<PuzzlePacksSetButtons>();
			if( pp != null ) {
				StartCoroutine(pp.SetButtons());
			}
			
		}
	}
	
	private IEnumerator ResetColour() {
		yield return new WaitForSeconds( 0.22f );
		transform.Find("Background").GetComponent<UISlicedSprite>().color = Color.green;
	}
}
