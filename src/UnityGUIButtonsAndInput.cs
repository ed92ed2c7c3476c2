using UnityEngine;

/// <summary>
/// The developer's name, which picks the folder ReadWritePuzzles uses.
/// </summary>
public class UnityGUIButtonsAndInput : MonoBehaviour
{
	public static string userName = string.Empty;
}
