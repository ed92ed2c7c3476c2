/*
 * Keeps a static record of which pop-up is showing. Also offers a static check for whether the
 * splash screen covers the screen, using the single instance saved in Awake and the nGUI camera
 * found in Start.
 */
using UnityEngine;

public class PopupCheck : MonoBehaviour
{
    public enum ActivePopup
    {
        None,
        UIToolTip,
        UIToolTipPowerup,
        UIToolTipFacebook,
        UIToolTipChallenge,
        UIToolTipChallengeComplete,
        UIToolTipRateUs,
        UIToolTipPauseMenu,
        SplashScreen
    }

    public static ActivePopup CurrentActivePopup { get; set; }

    private static PopupCheck _mInstance;
    private bool _popupDismissCalled;
    private Camera _guiCam;
    private RaycastHit _clickSpot;
    private Ray _clickRay;

    public void Awake()
    {
        _mInstance = this;
    }

    void Start()
    {
        _guiCam = GameObject.Find("nGUI/Camera").GetComponent<Camera>();
    }

    void Update()
    {

    }

    public static bool CheckForSplashScreen()
    {
        // Casts from pixel (200, 200), measured from the bottom-left, and only the first collider
        // hit counts; a call before Start finds _guiCam still unset.
        _mInstance._clickRay = _mInstance._guiCam.ScreenPointToRay(new Vector3(200, 200, 0));
        if (Physics.Raycast(_mInstance._clickRay, out _mInstance._clickSpot))
        {
            if (_mInstance._clickSpot.collider.tag == "Splash Screen")
            {
                CurrentActivePopup = ActivePopup.SplashScreen;
                return true;
            }
        }

        return false;
    }

   
}
