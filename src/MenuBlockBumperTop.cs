/*
 * Component with empty Start and Update; it adds no behaviour.
 */
using UnityEngine;

public class MenuBlockBumperTop : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
