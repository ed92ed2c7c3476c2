/*
 * Empty component that marks the shop object and adds no behaviour.
 */
using UnityEngine;

public class ShopController : MonoBehaviour
{
	  public ShopController()
	  {
		  
	  }
}
