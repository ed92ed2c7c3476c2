/*
 * On click, shows one of four fixed tooltip texts at the ToolTipPosition object, chosen by
 * functionName, and marks the tooltip as the active popup. Presses are forwarded to a
 * UIDraggablePanel found among the parents, so that panel still receives presses made on this
 * control.
 */
using UnityEngine;

public class ToolTipShow : MonoBehaviour
{
    public string displayText = string.Empty;
    public string functionName;

    private UIDraggablePanel _draggablePanel;

    private void Start ()
    {
        if(_draggablePanel == null)
        {
            // Found once at Start. When no parent has a draggable panel, the field stays null and
            // presses are not forwarded.
            _draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
        }
    }

    private void OnPress(bool pressed)
    {
        if (enabled && NGUITools.GetActive(gameObject) )
        {
            if(_draggablePanel != null)
            {
                _draggablePanel.Press(pressed);
            }
        }
    }

    private void OnDrag(Vector2 delta)
    {
        // Drag deltas are not forwarded; only presses reach the panel.
        if (enabled && NGUITools.GetActive(gameObject))
        {
            if(_draggablePanel != null)
            {
            }
        }
    }

	private void OnClick () 
	{
        PopupCheck.CurrentActivePopup = PopupCheck.ActivePopup.UIToolTip;
        Vector3 position = GameObject.Find("ToolTipPosition").transform.position;

        // Any functionName outside these four cases shows nothing, although the popup flag has
        // already been set.
        switch(functionName)
        {
            case "TooltipSettings" :
                // Bracketed hex codes are NGUI colour tags, which colour the text up to the
                // closing [-].
                UITooltip.ShowText("[A1C9DF]FPS[-] \n\nTarget your video quality\nfor a minimum of 30\nframes per second.\n\n[FFDE00]FPS below 30\nwill result in\nlower quality gameplay.[-]\n\nTap to close.", position, "FPSHelpBlock");
                break;
            case "TooltipFPSLow" :
                UITooltip.ShowText("[A1C9DF]FPS Low[-] \n\nYour frames per second\nare consistantly below 30.\n\n[FFDE00]FPS below 30 will result in\nlower quality gameplay.[-]\n\nGo to the Settings page\nfrom the Main Menu and \nadjust the Visual Quality \nSettings to achieve a better \nframe rate.\n\nTap to close.", position, "FPSHelpBlock");
                break;
            case "TooltipBlockSelection_Help":
                UITooltip.ShowText("[A1C9DF]Draw Mode[-]\nDrag your finger from block \nto block to make chains\n\n[A1C9DF]Tap Mode[-]\nTap on adjacent blocks\nto make chains.\n\nTap to close.", position, "QuestionBlock");
                break;
            case "OtherSettings_Help":
                UITooltip.ShowText("[A1C9DF]Other Settings[-]\nHigh Contrast Colors \nhelp color blind users. \n\nUse Sound On to \ntoggle the game sound \non or off.\n\nTap to close.", position, "QuestionBlock");
                break;
        }
    }
}
