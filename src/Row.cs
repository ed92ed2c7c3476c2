/*
 * Holds five Transform references, serialized so Unity's inspector can edit them as a group.
 */
using UnityEngine;

[System.Serializable]
public class Row
{

	public Transform C1;
	public Transform C2;
	public Transform C3;
	public Transform C4;
	public Transform C5;
}
