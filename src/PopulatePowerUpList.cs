/*
 * Empty MonoBehaviour with no fields or methods, so attaching it adds no behaviour.
 */
using UnityEngine;
using DataContracts;

public class PopulatePowerUpList : MonoBehaviour {
}
