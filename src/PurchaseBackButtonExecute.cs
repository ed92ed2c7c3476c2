/*
 * Each time the object is enabled, a coroutine waits a few frames. It then points the back
 * button's group-2 UIButtonTween components at the panel stored in GameState.PurchaseReturnPanel,
 * or disables them when no panel is stored. That panel is written by PurchaseBackButtonSet's click
 * handler, so the back button's tween target follows whichever panel was last recorded.
 */
using UnityEngine;
using System.Collections;

public class PurchaseBackButtonExecute : MonoBehaviour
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
        // Waits one frame after enabling. When the component sits somewhere other than the back
        // button itself, it waits three more frames before reading any state.
        yield return null;

        if(transform.name != "Button (Back)")
        {
            yield return null;
            yield return null;
            yield return null;
        }
		
		if(gameObject.active == true)
        {
            // The back button is either a child with this name or, when the component is on the
            // button, the object itself.
            Transform backButton = transform.Find("Button (Back)");
            if(backButton == null && transform.name == "Button (Back)")
            {
                backButton = transform;
            }

            if(GameState.PurchaseReturnPanel != null)
            {
                UIButtonTween[] tweens = backButton.GetComponents<UIButtonTween>();
                foreach(UIButtonTween t in tweens)
                {
                    if(t.tweenGroup == 2)
                    {
                        t.enabled = true;
                        t.tweenTarget = GameState.PurchaseReturnPanel.gameObject;
                    }
                }
            }
            else
            {
                UIButtonTween[] tweens = backButton.GetComponents<UIButtonTween>();
                foreach(UIButtonTween t in tweens)
                {
                    if(t.tweenGroup == 2)
                    {
                        t.enabled = false;
                    }
                }
            }
        }
	}
}
