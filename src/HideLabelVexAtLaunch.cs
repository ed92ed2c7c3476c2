/*
 * Lifts the child Label Offset 100 units up for the first two seconds after start, then puts it
 * back where it was.
 */
using UnityEngine;
using System.Collections;

public class HideLabelVexAtLaunch : MonoBehaviour
{

    public HideLabelVexAtLaunch()
    {

    }


    void Start()
    {
        StartCoroutine(HideLabel());
    }

    private IEnumerator HideLabel()
    {
        Vector3 pos = transform.Find("Label Offset").localPosition;

        Vector3 hidePos = pos;
        hidePos.y += 100;
        transform.Find("Label Offset").localPosition = hidePos;
        yield return new WaitForSeconds(2);
        transform.Find("Label Offset").localPosition = pos;
    }
}
