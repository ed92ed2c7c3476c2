/*
 * Builds puzzle requests as SendDataPuzzle objects and passes them to the ServerInteractions
 * component on "Game State Object". Each helper waits for that coroutine to finish and then logs
 * the status left in a static field. All helpers run on the single instance saved in Awake, so a
 * WebInteractions object must have passed Start before any helper is called.
 */
using UnityEngine;
using System.Collections;

public class WebInteractions : MonoBehaviour {
	
	public static bool loginComplete = true;
	public static bool webLoadComplete = false;
	/// <summary>
	/// Set in Awake so that the static helpers can start coroutines. A later instance replaces an
	/// earlier one.
	/// </summary>
	private static WebInteractions mInstance;
	ServerInteractions _serverInteractions;
	Transform _splashScreen;
	
	public void Awake () {
		mInstance = this;
	}
	
	// Use this for initialization
	public void Start () {
		// Found by object name in Start. It stays null until Start runs, so the helpers need Start
		// to have run first.
		_serverInteractions = GameObject.Find("Game State Object").GetComponent<ServerInteractions>();
	}
	
	public static IEnumerator SubmitPuzzle(DataContracts.RecordPuzzleSetup recordPuzzleSetup,
	                                       string difficulty,
	                                       string puzzlePackName, 
	                                       int puzzleNumber,
	                                       string gamePiecesRecord,
	                                       string powerupsRecord,
	                                       string rotationsRecord,
	                                       string explodeBlocksRecord,
	                                       string explodeBombsRecord,
	                                       string contributor)
		
	{
		
		DataContracts.PuzzleData pd = new DataContracts.PuzzleData();
		
		// The setup is JSON-encoded into PuzzleData, and the whole PuzzleData is encoded again as
		// the request payload.
		pd.PuzzleSetup = JsonSerializer.SerializeToString(recordPuzzleSetup);
		pd.Columns = recordPuzzleSetup.columns;
		pd.Rows = recordPuzzleSetup.rows;
		pd.Difficulty = difficulty;
		pd.PuzzlePackName = puzzlePackName;
		pd.PuzzleNumber = puzzleNumber;
		pd.GamePiecesRecord = gamePiecesRecord;
		pd.PowerupsRecord = powerupsRecord;
		pd.RotationsRecord = rotationsRecord;
		pd.ExplodeBlocksRecord = explodeBlocksRecord;
		pd.ExplodeBombBlocksRecord = explodeBombsRecord;

		// Contributor names are cut to their first 30 characters, so a 45-character name is sent
		// as characters 0–29. A null contributor throws here.
		if(contributor.Length > 30){
			contributor = contributor.Substring(0, 30);
		}
		
		pd.Contributor = contributor;
		
		DataContracts.SendDataPuzzle sd = new DataContracts.SendDataPuzzle();
		sd.RequestTypePuzzle = DataContracts.RequestTypePuzzle.UploadPuzzle;
		sd.Payload = JsonSerializer.SerializeToString(pd);

		// Yielding on the nested coroutine makes sure the static result is read only after the
		// server call has finished.
		yield return mInstance.StartCoroutine(mInstance._serverInteractions.SubmitPuzzle(sd));
		
		if(ServerInteractions.UploadPuzzleReturn == DataContracts.ErrorType.Success){
			Debug.Log("SubmitPuzzle: " + ServerInteractions.UploadPuzzleReturn);
		} else {
			Debug.Log("SubmitPuzzle - Error. " + ServerInteractions.UploadPuzzleReturn);
		}
	}

	public static IEnumerator GetPuzzlesFromServer(string payload)
	{
		DataContracts.SendDataPuzzle sd = new DataContracts.SendDataPuzzle();
		sd.RequestTypePuzzle = DataContracts.RequestTypePuzzle.RequestPuzzleList;
		// The caller's payload string is sent unchanged, unlike the other helpers, which build it
		// from PuzzleData.
		sd.Payload = payload;

 		yield return mInstance.StartCoroutine(mInstance._serverInteractions.RequestPuzzlesFromServer(sd));
		
		if(ServerInteractions.RequestPuzzlesFromServerReturn == DataContracts.ErrorType.Success){
			Debug.Log("GetPuzzlesFromServer: " + ServerInteractions.RequestPuzzlesFromServerReturn);
		} else {
			Debug.Log("GetPuzzlesFromServer - Error. " + ServerInteractions.RequestPuzzlesFromServerReturn);
		}
	}
	
	public static IEnumerator MapPuzzle(DataContracts.RecordPuzzleSetup recordPuzzleSetup,
	                                    string puzzlePackName,
	                                    int puzzleNumber,
	                                    int puzzleID,
	                                    string userName,
	                                    string password)
	{
		DataContracts.PuzzleData pd = new DataContracts.PuzzleData();
		
		pd.ID = puzzleID;
		pd.PuzzleSetup = JsonSerializer.SerializeToString(recordPuzzleSetup);
		pd.PuzzlePackName = puzzlePackName;
		pd.PuzzleNumber = puzzleNumber;
		// For this request type, the user name and password go in the PowerupsRecord and
		// RotationsRecord fields.
		pd.PowerupsRecord = userName;
		pd.RotationsRecord = password;
		
		DataContracts.SendDataPuzzle sd = new DataContracts.SendDataPuzzle();
		sd.RequestTypePuzzle = DataContracts.RequestTypePuzzle.MapPuzzleToGameObject;
		sd.Payload = JsonSerializer.SerializeToString(pd);

		yield return mInstance.StartCoroutine(mInstance._serverInteractions.MapPuzzle(sd));
		
		if(ServerInteractions.MapPuzzleReturn == DataContracts.ErrorType.Success){
			Debug.Log("MapPuzzle: " + ServerInteractions.MapPuzzleReturn);
		} else {
			Debug.Log("MapPuzzle - Error. " + ServerInteractions.MapPuzzleReturn);
		}
	}
}
