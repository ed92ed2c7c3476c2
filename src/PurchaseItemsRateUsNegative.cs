/*
 * Click handler with an empty body; clicks on this object do nothing.
 */
using UnityEngine;

public class PurchaseItemsRateUsNegative : MonoBehaviour
{
    private void OnClick () 
	{   
    }
}
