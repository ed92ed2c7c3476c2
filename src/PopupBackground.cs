/*
 * Empty component that marks a pop-up background and has no behaviour.
 */
using UnityEngine;

public class PopupBackground : MonoBehaviour {

    
    public PopupBackground()
    {

    }
}
