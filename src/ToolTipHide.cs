/*
 * On click, clears the active popup flag and hides the tooltip by passing null text.
 */
using UnityEngine;

public class ToolTipHide : MonoBehaviour
{
	private void OnClick() 
	{
        PopupCheck.CurrentActivePopup = PopupCheck.ActivePopup.None;
        UITooltip.ShowText(null);
    }
}
