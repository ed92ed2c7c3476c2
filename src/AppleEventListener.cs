/*
 * An empty component with no fields or methods; it only lets a GameObject carry this component
 * type.
 */
using UnityEngine;

public class AppleEventListener : MonoBehaviour
{
}
