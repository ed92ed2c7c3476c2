/*
 * When clicked, decides whether the current puzzle may be solved. It is free during a tutorial or
 * if the puzzle is already recorded as purchased; otherwise it spends one stored remaining solve
 * and records the puzzle. When allowed, it waits for the board reset and then the replay to
 * finish. With no solves left, it pauses movement, mutes audio, shows the purchase panel and stops
 * time.
 */
using System.Collections;

using UnityEngine;

	public class SolvePuzzle : MonoBehaviour
	{
		private Transform _panelPurchaseSolves;

		private void Start ()
		{
			_panelPurchaseSolves = GameObject.Find("Panel (Parent)/Panel (Purchases Solves)").transform;
		}

		private void OnClick()
		{
			StartCoroutine(SolveThePuzzle());
		}

		private IEnumerator SolveThePuzzle()
		{
			var purchased = false;

			// Any tutorial level other than None makes the solve free.
			if (Tutorial.level != Tutorial.TutorialLevel.None)
				purchased = true;

			if (SolvePuzzleSelect.SolvePurchasedList != null)
			{
				if (SolvePuzzleSelect.SolvePurchasedList.Contains(GameState.PuzzleNumber))
				{
					purchased = true;
				}
			}

			// Example: with 5 remaining and puzzle 7 not listed, the count drops to 4 and 7 is
			// appended, so later clicks on puzzle 7 take the free path.
			if (purchased == false && SolvePuzzleSelect.RemainingSolves > 0)
			{
				SolvePuzzleSelect.RemainingSolves--;

				var addSolvePurchaseList = SolvePuzzleSelect.SolvePurchasedList; 

				// The stored list reads back null while nothing has been saved for this pack.
				if (addSolvePurchaseList == null)
				{
					addSolvePurchaseList = new System.Collections.Generic.List<int>();
				}
				
				addSolvePurchaseList.Add(GameState.PuzzleNumber);
				// Assigning back is what persists the change, since the getter hands out a fresh
				// list each time.
				SolvePuzzleSelect.SolvePurchasedList = addSolvePurchaseList;
				
				purchased = true;
			}

			if (purchased)
			{
				yield return StartCoroutine(HUDResetPuzzle.ResetThePuzzle());
				yield return StartCoroutine(RunGameBoardPuzzleReplay.RunReplay(RunGameBoardPuzzleReplay.Scene.Scene1));

				yield return new WaitForSeconds(1f);
			}
			else
			{
				yield return null;

				GameState.PurchaseReturnPanel = GameObject.Find("Panel (Parent)/Panel (Solve)").transform;

				// If already paused, nothing is shown, so the saved movement situation is not
				// overwritten by the Paused state.
				if (GameState.CurrentMovementSituation != GameState.MovementSituation.Paused)
				{
					GameState.PauseSaveMovementSituation = GameState.CurrentMovementSituation;
					GameState.CurrentMovementSituation = GameState.MovementSituation.Paused;
					AudioListener.volume = 0;
					// WaitForSeconds runs on scaled time, so this wait has to come before
					// timeScale is set to 0.
					yield return new WaitForSeconds(0.15f);

					_panelPurchaseSolves.gameObject.SetActiveRecursively(true);					

					_panelPurchaseSolves.transform.localPosition = Vector3.zero;
					_panelPurchaseSolves.transform.localRotation = Quaternion.FromToRotation(transform.localRotation.eulerAngles, new Vector3(0, 0, 0));
					_panelPurchaseSolves.transform.localScale = Vector3.one;

					Time.timeScale = 0;
				}
			}
		}
	}
