/*
 * At Start, sets this object's UILabel to the installed game version followed by the word Version.
 */
using UnityEngine;

public class VersionDisplay : MonoBehaviour
{
    private void Start()
    {
        transform.GetComponent<UILabel>().text = PurchaseItems.InstallGameVersion + " Version";
    }
}
