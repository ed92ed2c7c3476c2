/*
 * On click, moves splashPanel back to the world position recorded at Start, resets its Label text
 * and clears the active popup flag.
 */
using UnityEngine;

public class SplashPurchaseHide : MonoBehaviour
{
    public Transform splashPanel;
    private Vector3 _homePosition;

    private void Start()
	{
        _homePosition = splashPanel.position;
	}
	
	private void OnClick () 
	{
        splashPanel.position = _homePosition;
        splashPanel.Find("Label").GetComponent<UILabel>().text = "Please Wait";
        PopupCheck.CurrentActivePopup = PopupCheck.ActivePopup.None;
    }
}
