/*
 * Declares a member-less component; attaching it also attaches RunGameBoardUserFunctions.
 */
using UnityEngine;

[RequireComponent(typeof(RunGameBoardUserFunctions))]
public class PowerUpFireBlock : MonoBehaviour
{
}
