/*
 * On Start, begins a shopping-list coroutine that yields one frame and then ends.
 */
using UnityEngine;
using System.Collections;

public class Shop : MonoBehaviour
{
	private void Start()
	{
		SetupShoppingListMenuItems(0.5f);
	}
	
	private void Update()
	{
	}
	
	private void SetupShoppingListMenuItems(float waitTime)
	{
		StartCoroutine(SetupShoppingList(waitTime));
	}
	
	private IEnumerator SetupShoppingList(float waitTime)
	{
		yield return null;
	}
	

}
