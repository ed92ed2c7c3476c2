/*
 * Builds a puzzle request from the pack-setup panel's popups and input labels, sends it as JSON
 * through WebInteractions, and reports the outcome on the status label. The outcome is read from
 * static fields on ServerInteractions after the web call is yielded. This code only reports the
 * error state and the record count; it does not handle the records itself.
 */
using UnityEngine;
using System.Collections;
using System;
using ServiceStack;

public class ButtonGetPuzzlesFromServer : MonoBehaviour
{
    private void OnClick()
    {
        StartCoroutine(RetrievePuzzlesFromServer());
    }

    private IEnumerator RetrievePuzzlesFromServer()
    {
		UILabel status = GameObject.Find("Panel (PuzzlePackSetup)/Label (Submit Status)").GetComponent<UILabel>();
        status.text = "Getting data from Server";    
        // The short wait lets the status text show before the request is built.
        yield return new WaitForSeconds(0.2f);

        var pr = new DataContracts.PuzzleRequest();
        pr.DifficultyLevel = GameObject.Find("Panel (PuzzlePackSetup)/Popup List (DifficultLevel)").GetComponent<UIPopupList>().selection;
		pr.AssignedToGame = GameObject.Find("Panel (PuzzlePackSetup)/Popup List (AssignedToGame)").GetComponent<UIPopupList>().selection;
        // Convert.ToInt32 throws a FormatException if the min or max label does not hold a whole
        // number, which ends the coroutine with the status still reading its first message.
        pr.MinID = Convert.ToInt32(GameObject.Find("Panel (PuzzlePackSetup)/Input (Min)/Label").GetComponent<UILabel>().text);
        pr.MaxID = Convert.ToInt32(GameObject.Find("Panel (PuzzlePackSetup)/Input (Max)/Label").GetComponent<UILabel>().text);
        pr.ColCount = Convert.ToInt32(GameObject.Find("Panel (PuzzlePackSetup)/Popup List (Col)").GetComponent<UIPopupList>().selection);
        pr.RowCount = Convert.ToInt32(GameObject.Find("Panel (PuzzlePackSetup)/Popup List (Row)").GetComponent<UIPopupList>().selection);

        string payload = pr.ToJson();
     
        // The static results below are read only after this yield resumes, so the request must
        // have filled them by then.
        yield return WebInteractions.GetPuzzlesFromServer(payload);
     
        if (ServerInteractions.RequestPuzzlesFromServerReturn == DataContracts.ErrorType.Success)
        {
            if (ServerInteractions.RequestPuzzleDataFromServerList.Count > 0)
            {
                status.text = ServerInteractions.RequestPuzzleDataFromServerList.Count + " Records found. Processing...";
                yield return new WaitForSeconds(0.2f);
            }
            else
                status.text = " No Records Found that match the request.";
        }
        else
            status.text = "Error.  No data returned.";
    }


}
