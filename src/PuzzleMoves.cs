/*
 * Holds inspector-set move counts and a lightning material; it defines no behaviour.
 */
using UnityEngine;

public class PuzzleMoves : MonoBehaviour 
{
	#region Variables and Props

	public Material lightningEffectMaterial;

	public int startMoves;
	public int _currentMoves;

	private bool _enabled;
	
	#endregion
}
