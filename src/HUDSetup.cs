/*
 * Shifts the HUD panel 100 units left in local x, once, when this component starts.
 */
using UnityEngine;

public class HUDSetup : MonoBehaviour
{
    public HUDSetup()
    {

    }

    void Start()
    {
        Vector3 pos = GameObject.Find("Panel (HUD)").transform.localPosition;
        pos.x -= 100;
        GameObject.Find("Panel (HUD)").transform.localPosition = pos;
    }
}
