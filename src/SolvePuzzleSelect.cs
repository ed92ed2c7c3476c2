/*
 * Keeps the remaining solve count and, per puzzle pack, the numbers of puzzles already bought in
 * PlayerPrefs, reading and writing storage on every property access. On click it labels the solve
 * button as free or with the remaining count, using the same tutorial and purchase checks as the
 * solve action.
 */
using System.Collections;

using UnityEngine;

	public class SolvePuzzleSelect : MonoBehaviour
	{		
		public static int RemainingSolves
		{
			// Defaults to 5 when no value has been stored.
			get{ return PlayerPrefs.GetInt("PuzzleSolves", 5);}
			set{ PlayerPrefs.SetInt("PuzzleSolves", value);}
		}

		public static System.Collections.Generic.List<int> SolvePurchasedList
		{
			get
			{
				// The key is prefixed with the pack name, so each pack keeps its own list; a
				// missing or empty entry gives null rather than an empty list.
				if (PlayerPrefs.GetString(GameState.PuzzlePackName + "SolvePurchased", string.Empty) != string.Empty)
				{
					// Convert to array to workaround .Net build strict typing issue.
					int[] l = JsonSerializer.DeserializeFromString<int[]>(PlayerPrefs.GetString(GameState.PuzzlePackName + "SolvePurchased"));

					// Each read builds a new list, so edits only persist once assigned back
					// through the setter.
					var r = new System.Collections.Generic.List<int>();

					foreach (int v in l)
					{
						r.Add(v);
					}

					return r;
				}
				else
				{
					return null;
				}
			}
			set
			{
				// The whole list is written as one JSON string, replacing the previous entry.
				PlayerPrefs.SetString(GameState.PuzzlePackName + "SolvePurchased", JsonSerializer.SerializeToString(value));
			}
		}

		private void Start ()
		{	
		}

		private void OnClick()
		{
			StartCoroutine(SetupSolveMenu());
		}

		private IEnumerator SetupSolveMenu()
		{
			yield return null;
			yield return null;

			if (Tutorial.level != Tutorial.TutorialLevel.None)
			{
				GameObject.Find("Panel (Solve)/Button (Solve)/Label").GetComponent<UILabel>().text = "Solve Puzzle FREE";
			}
			else
			{
				if (SolvePurchasedList != null)
				{
					if (SolvePurchasedList.Contains(GameState.PuzzleNumber))
					{
						GameObject.Find("Panel (Solve)/Button (Solve)/Label").GetComponent<UILabel>().text = "Solve Puzzle FREE";
					}
					else
					{
						// For example, with no purchases and the default count, this reads "Solve
						// Puzzle (5)".
						GameObject.Find("Panel (Solve)/Button (Solve)/Label").GetComponent<UILabel>().text = "Solve Puzzle (" + RemainingSolves + ")";
					}
				}
				else
				{
					GameObject.Find("Panel (Solve)/Button (Solve)/Label").GetComponent<UILabel>().text = "Solve Puzzle (" + RemainingSolves + ")";
				}
			}
		}
	}
