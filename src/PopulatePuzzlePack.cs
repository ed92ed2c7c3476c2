/*
 * Fills a scrolling list with one pooled row per entry in the static `puzzlePacks`. `_createList`
 * makes the build run once each time the panel becomes visible and the teardown run once each time
 * it hides. Each row shows a pack's name, price and completion count. Its buttons are pointed at
 * the puzzle panel or the purchase panel depending on whether the pack is purchased. The static
 * helpers change a pack's completion count and re-save the whole list as JSON under "PuzzlePacks".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class PopulatePuzzlePack : MonoBehaviour
{
	/// <summary>
	/// Shared by every instance. List order is row order, and `PackNumber` is the lookup key for
	/// the helpers.
	/// </summary>
	public static List<PuzzlePack> puzzlePacks = new List<PuzzlePack>();
	public GameObject puzzlePackListObject;
	public GameObject puzzleList;
	private UIButtonScaleOnEnablePanel uiBS;
	
	/// <summary>
	/// True means the rows must be rebuilt the next time the panel is visible.
	/// </summary>
	public bool _createList = true;
	
	public void Start() {
		uiBS = transform.GetComponent<UIButtonScaleOnEnablePanel>();
	}
	
	private void Update() {
		
		// if the panel is visible and reset flag is set, build list
		if( uiBS.visible ) {
			if( _createList ) {
				StartCoroutine(CreateListItems());
				_createList = false;
			}
		} else {
			// if the panel is not visible and the list items need to be removed, remove the list items
			if( !_createList ) {
				foreach (Transform child in puzzleList.transform) {
					// Each row goes back to the pool 0.28 seconds later. If the panel reopens
					// within that window, the new rows are built while the old ones are still
					// children of the list.
					StartCoroutine(RemoveListItems(child, 0.28f));
				}
				_createList = true;
			}
		}
	}
	
	public static void AddCompletedPuzzleToPack(string packNumber) {
		// Find returns null for an unknown pack number, and the next line then throws.
		var pack = puzzlePacks.Find(p => p.PackNumber == packNumber);
		// Adds one to the stored count, for example 4 becomes 5. The full list is then saved
		// again.
		pack.TotalCompleted++;
		PlayerPrefs.SetString("PuzzlePacks", JsonSerializer.SerializeToString(puzzlePacks));
	}
	
	public static void ReplaceTotalCompletedPuzzles(string packNumber, int numberCompleted) {
		var pack = puzzlePacks.Find(p => p.PackNumber == packNumber);
		// Sets the count outright instead of adding to it, and then saves the full list.
		pack.TotalCompleted = numberCompleted;
		PlayerPrefs.SetString("PuzzlePacks", JsonSerializer.SerializeToString(puzzlePacks));
	}
	
	private IEnumerator RemoveListItems(Transform t, float time) {
		yield return new WaitForSeconds(time);
		ObjectPoolManager.DestroyPooled(t.gameObject);
	}
	
	public void BuildListItems() {
		
		Vector3 position = puzzleList.transform.position;
		Vector3 localPosition = new Vector3(0f, 0f, 0f);
		
		foreach (var puzzlePack in puzzlePacks) {         
			
			// Created at the list's world position, then reparented and placed by local position
			// below.
			GameObject listItem = ObjectPoolManager.CreatePooled(puzzlePackListObject, position, Quaternion.identity);
			listItem.name = "Item";
			
			Transform[] childTransform = listItem.GetComponentsInChildren<Transform>();
			foreach (Transform child in childTransform) {
				if(child.name == "Button (Play)"){
					if(puzzlePack.Purchased) {
						child.GetComponentInChildren<UILabel>().text = puzzlePack.PackName;
					}else{
						// Locked packs show their name wrapped in NGUI colour markup.
						child.GetComponentInChildren<UILabel>().text = "[C11B17]"+puzzlePack.PackName+"[-]";
					}
					child.GetComponent<UIButtonMessagePanelButton_PuzzlePack>().puzzlePack = puzzlePack.PackNumber;
					if(puzzlePack.Purchased) {
						//tween target
						UIButtonTween[] uiTweens = child.GetComponents<UIButtonTween>();
						foreach(UIButtonTween ut in uiTweens) {
							if( ut.tweenGroup == 1 ) {
								// Group 1 always targets Panel (Puzzle1). Group 2 goes to Panel
								// (Puzzle2) for purchased packs and to Panel (Purchase
								// Consumables) for locked ones.
								ut.tweenTarget = GameObject.Find("Panel (Puzzle1)");
							} else if( ut.tweenGroup == 2 ) {
								ut.tweenTarget = GameObject.Find("Panel (Puzzle2)");
							}
						}
					}else{
						//tween target
						UIButtonTween[] uiTweens = child.GetComponents<UIButtonTween>();
						foreach(UIButtonTween ut in uiTweens) {
							if( ut.tweenGroup == 1 ) {
								ut.tweenTarget = GameObject.Find("Panel (Puzzle1)");
							} else if( ut.tweenGroup == 2 ) {
								ut.tweenTarget = GameObject.Find("Panel (Purchase Consumables)");
							} 
						}
					}
				}else if(child.name == "Button (Purchase)"){
					// The price label is filled in for every pack, but the button is shown only
					// for locked packs.
					child.GetComponentInChildren<UILabel>().text = "Unlock w/ "+puzzlePack.PurchasePrice+" Coins";
					child.GetComponent<UIButtonMessagePanelButton_PuzzlePack>().puzzlePack = puzzlePack.PackNumber;
					if(puzzlePack.Purchased) {
						child.gameObject.SetActiveRecursively(false);
					}else{
						child.gameObject.SetActiveRecursively(true);
						//tween target
						UIButtonTween[] uiTweens = child.GetComponents<UIButtonTween>();
						foreach(UIButtonTween ut in uiTweens) {
							if( ut.tweenGroup == 1 ) {
								ut.tweenTarget = GameObject.Find("Panel (Puzzle1)");
							} else if( ut.tweenGroup == 2 ) {
								ut.tweenTarget = GameObject.Find("Panel (Purchase Consumables)");
							} 
						}
					}
				}else if(child.name == "Label (Summary)"){
					// Reads like "3 of 12 Complete" and is shown only for purchased packs.
					child.GetComponent<UILabel>().text = puzzlePack.TotalCompleted+" of "+puzzlePack.TotalNumberOfPuzzles+" Complete";
					if(puzzlePack.Purchased) {
						child.gameObject.SetActiveRecursively(true);
					}else{
						child.gameObject.SetActiveRecursively(false);
					}
				}
			}
			
			listItem.transform.parent = puzzleList.transform;
			listItem.transform.localScale = new Vector3(1f, 1f, 1f);
			listItem.transform.localPosition = localPosition;
			// Rows are stacked 45 units apart downward: 0, -45, -90 and so on.
			localPosition.y -= 45f;
		}
		
		float total = localPosition.y;
		// The list's height minus 40. Three packs leave y at -135, giving 135 - 40 = 95.
		total = total*-1f-40f;
		//(total)? yes - correct positioning
		if(puzzleList.transform.parent.localPosition.y > total ) {
			// If the scroll parent sits higher than that value, the draggable panel is snapped
			// back to its start.
			puzzleList.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
		}
	}
	
	/// <summary>
	/// Plain per-pack data. The whole list of these is serialized to JSON when a count changes.
	/// </summary>
	public class PuzzlePack
	{
		public string PackNumber { get; set; }
		
		public string PackName { get; set; }
		
		public int TotalNumberOfPuzzles { get; set; }
		
		public int TotalCompleted { get; set; }
		
		public int PurchasePrice { get; set; }
		
		public bool Purchased { get; set; }
		
		public string PurchaseName { get; set; }
	}
}
