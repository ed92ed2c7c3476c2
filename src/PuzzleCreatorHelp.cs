/*
 * On click, shows or hides the info panel by moving it between two local positions, chosen by
 * displayType.
 */
using UnityEngine;

public class PuzzleCreatorHelp : MonoBehaviour
{
    public enum PuzzleCreatorHelpDisplay
    {
        show,
        hide,
    }

    public PuzzleCreatorHelpDisplay displayType;
    private Transform _infoPanel;
    /// <summary>
    /// Resting position used by hide: 700 units along x from the display position, at the same z of
    /// -3.
    /// </summary>
    private Vector3 _homePosition = new Vector3 (700, 0, -3);
    private Vector3 _displayPosition = new Vector3 (0, 0, -3);

	private void Start ()
    {
	}
	
	private void OnClick () 
	{	
        if(_infoPanel == null)
        {
            // Looked up by name on the first click and cached for later clicks.
            _infoPanel = GameObject.Find("Panel (Splash Info)").transform; 
        }

        if(displayType == PuzzleCreatorHelpDisplay.show)
        {
            _infoPanel.localPosition = _displayPosition;
        }
        else if (displayType == PuzzleCreatorHelpDisplay.hide)
        {
            _infoPanel.localPosition = _homePosition;
        }
    }
}
