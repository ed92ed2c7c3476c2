/*
 * Puzzle server requests run as Unity coroutines, and their encrypted replies are decoded here.
 * Each request sets its static result to NoDataReturned and normalizes the SendDataPuzzle. It then
 * posts the JSON as form field "Data", waits on the WWW download, and reads the ErrType into a
 * static property callers can poll. DecryptResultToString derives an AES-CBC key by PBKDF2 from
 * the shared password and the reply's salt. It strips the IV prefix, checks the SHA-256 hash, and
 * always returns ReturnData JSON, substituting a Failure reply on any error. All result fields are
 * static, so they are shared by every instance.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using System;
using System.Collections.Generic;
public class ServerInteractions : MonoBehaviour
{
	
	/// <summary>
	/// Static and set to a new empty UserInfo, so it is never null unless a caller assigns null.
	/// </summary>
	private static DataContracts.UserInfo _localUserInfo = new DataContracts.UserInfo();
	public static DataContracts.UserInfo LocalUserInfo
	{
		get { return _localUserInfo ; }
		set {_localUserInfo = value;}
	}
	private static DataContracts.SendDataPuzzle _localUserInfoTemp = new DataContracts.SendDataPuzzle();
	public static DataContracts.SendDataPuzzle LocalUserInfoTemp
	{
		get { return _localUserInfoTemp; }
		set {_localUserInfoTemp = value;}
	}

    /// <summary>
    /// Length in bytes of a SHA-256 digest, used to split the hash prefix from the message.
    /// </summary>
    private const int HASH_SIZE = 32;
    /// <summary>
    /// Shared secret fed into createAes; replies only decrypt if the server derived its key from
    /// the same value.
    /// </summary>
    private const string password = "YOUR_SHARED_PASSWORD";

    private const string postPage = "https://www.puzzleserver.example/Unity/VexBlocks/VexPuzzles.aspx";
    /// <summary>
    /// Each coroutine resets its property to NoDataReturned first, so that value means the request
    /// has not finished yet.
    /// </summary>
    public static DataContracts.ErrorType UploadPuzzleReturn {get; set;}
    public static DataContracts.ErrorType RequestPuzzlesFromServerReturn {get; set;}
    public static DataContracts.ErrorType MapPuzzleReturn {get; set;}

    /// <summary>
    /// Stays null until the first RequestPuzzlesFromServer run, which clears or replaces it.
    /// </summary>
    public static List<DataContracts.PuzzleData> RequestPuzzleDataFromServerList {get; set;}
	public void Awake()
	{
		
	}

    // Use this for initialization
    public void Start()
    {
		
		
    }

    IEnumerator SampleCall()
    {
        yield return null;
    }
    /// <summary>
    /// The request only runs when Unity iterates it through StartCoroutine; callers then poll
    /// UploadPuzzleReturn.
    /// </summary>
    public IEnumerator SubmitPuzzle(DataContracts.SendDataPuzzle sd)
    {
		UploadPuzzleReturn = DataContracts.ErrorType.NoDataReturned;
		//Takes security into account
		sd = ValidateSendDataObject(sd, DataContracts.RequestTypePuzzle.UploadPuzzle);

        string json = JsonSerializer.SerializeToString(sd);
        WWWForm form = new WWWForm();
        form.AddField("Data", json);
        // Supplying a WWWForm makes this a POST request.
        WWW download = new WWW(postPage, form);
        yield return download;
		//Decrypt response
		DataContracts.EncryptedData ed = new DataContracts.EncryptedData();
		// DecryptResultToString reassigns its own parameter, so ed stays empty here; only the
		// returned string carries the reply.
		string result = DecryptResultToString(download.text, ed);
		DataContracts.ReturnData rd = JsonSerializer.DeserializeFromString<DataContracts.ReturnData>(result);
		
		if(rd.ErrType == DataContracts.ErrorType.Success)
		{
			UploadPuzzleReturn = DataContracts.ErrorType.Success;
		}
		else
		{
			UploadPuzzleReturn = rd.ErrType;
		}
    }


    /// <summary>
    /// ServerListStatus goes to listFilling first and to listFilled at the end, so other code can
    /// wait for the list. The list is cleared before the request, so a failed request leaves it
    /// empty.
    /// </summary>
    public IEnumerator RequestPuzzlesFromServer(DataContracts.SendDataPuzzle sd)
    {
		SetupPuzzlePacksGlobal.ServerListStatus = SetupPuzzlePacksGlobal.FillListStatus.listFilling;
		RequestPuzzlesFromServerReturn = DataContracts.ErrorType.NoDataReturned;
		if(RequestPuzzleDataFromServerList == null)
		{
			RequestPuzzleDataFromServerList = new List<DataContracts.PuzzleData>();
		}
		RequestPuzzleDataFromServerList.Clear();
		//Takes security into account
		sd = ValidateSendDataObject(sd, DataContracts.RequestTypePuzzle.RequestPuzzleList);

        string json = JsonSerializer.SerializeToString(sd);
        WWWForm form = new WWWForm();
        form.AddField("Data", json);
        WWW download = new WWW(postPage, form);
        yield return download;
		//Decrypt response
		DataContracts.EncryptedData ed = new DataContracts.EncryptedData();
		string result = DecryptResultToString(download.text, ed);
		DataContracts.ReturnData rd = JsonSerializer.DeserializeFromString<DataContracts.ReturnData>(result);
		
		if(rd.ErrType == DataContracts.ErrorType.Success)
		{
			RequestPuzzlesFromServerReturn = DataContracts.ErrorType.Success;
			// "-1" means no puzzles, and the cleared list stays empty. An empty ReturnString
			// deserializes to null and would replace the list with null.
			if(rd.ReturnString != "-1")
			{
				RequestPuzzleDataFromServerList = JsonSerializer.DeserializeFromString<List<DataContracts.PuzzleData>>(rd.ReturnString);
			}
		}
		else
		{
			RequestPuzzlesFromServerReturn = rd.ErrType;
		}
		// Set even when the request failed, so waiters always stop waiting.
		SetupPuzzlePacksGlobal.ServerListStatus = SetupPuzzlePacksGlobal.FillListStatus.listFilled;
    }


    public IEnumerator MapPuzzle(DataContracts.SendDataPuzzle sd)
    {
		MapPuzzleReturn = DataContracts.ErrorType.NoDataReturned;
		//Takes security into account
		sd = ValidateSendDataObject(sd, DataContracts.RequestTypePuzzle.MapPuzzleToGameObject);
		
        string json = JsonSerializer.SerializeToString(sd);
        WWWForm form = new WWWForm();
        form.AddField("Data", json);
        WWW download = new WWW(postPage, form);
        yield return download;
		//Decrypt response
		DataContracts.EncryptedData ed = new DataContracts.EncryptedData();
		string result = DecryptResultToString(download.text, ed);
		DataContracts.ReturnData rd = JsonSerializer.DeserializeFromString<DataContracts.ReturnData>(result);
		
		if(rd.ErrType == DataContracts.ErrorType.Success)
		{
			MapPuzzleReturn = DataContracts.ErrorType.Success;
		}
		else
		{
			MapPuzzleReturn = rd.ErrType;
		}
    }



	/// <summary>
	/// Always returns ReturnData JSON. Any reply of length 0 or 1, or any exception (bad JSON,
	/// missing salt, wrong key, hash mismatch), yields Failure with "-1". For example, an empty
	/// reply "" comes back as that Failure object.
	/// </summary>
	string DecryptResultToString(string result, DataContracts.EncryptedData ed)
	{
		if(result.Length > 1)
			{
				// An error page or any reply that isn't the encrypted form reads as a failure below.
				try
				{
					ed = JsonSerializer.DeserializeFromString<DataContracts.EncryptedData>(result);
					byte[] r = Decrypt(password, ed.Salt, ed.Payload);
					return Encoding.UTF8.GetString(r);
				}
				catch (Exception) { }
			}
		return JsonSerializer.SerializeToString(new DataContracts.ReturnData
		                                        {
			ErrType = DataContracts.ErrorType.Failure,
			ReturnString = "-1"
		});
		
	}

	//Below are all save functions and helper methods
	//They deal with encryption and are generic for all puzzle uploading and downloading
	DataContracts.SendDataPuzzle ValidateSendDataObject(DataContracts.SendDataPuzzle sd, DataContracts.RequestTypePuzzle requestType)
	{
		// Mutates and returns the same object that was passed in.
		if(sd.RequestTypePuzzle != requestType)
		{
			sd.RequestTypePuzzle = requestType;
		}
		//The next 3 all need to make sure something is in them, cannot be null
		//And cannot be default .net value for strings and ints
		if(sd.PlayerGUID == null)
		{
			// Only null or a one-character PlayerGUID is replaced; for example "7" becomes "0"
			// while "" stays "".
			sd.PlayerGUID = "0";
		}
		else if (sd.PlayerGUID.Length == 1)
		{
			sd.PlayerGUID = "0";
		}
		if(sd.Payload == null)
		{
			sd.Payload = "0";
		}
		if(sd.LocalGUID == null)
		{
			// LocalGUID values that are null, empty or a single character all become the empty
			// string.
			sd.LocalGUID = string.Empty;
		}
		else if (sd.LocalGUID.Length <= 1)
		{
			sd.LocalGUID = string.Empty;
		}

		return sd;
	}
	
	/// <summary>
	/// Output is the IV, then AES-CBC of the hash followed by the message. For a 100-byte message,
	/// 132 bytes pad to 144 under the default PKCS7 padding, plus a 16-byte IV, for 160 in total.
	/// </summary>
	byte[] Encrypt(string password, byte[] passwordSalt, byte[] plainText)
	{
		// Prepend the SHA256 hash of the message to the message.
		var cipherText = new byte[HASH_SIZE + plainText.Length];
		var messageHash = computeHash(plainText, 0, plainText.Length);
		Buffer.BlockCopy(messageHash, 0, cipherText, 0, HASH_SIZE);
		Buffer.BlockCopy(plainText, 0, cipherText, HASH_SIZE, plainText.Length);
		
		// Encrypt the hash + message using AES encryption.
		using (var aes = createAes(password, passwordSalt)) {
			// A fresh random IV per message goes in clear as the prefix, and Decrypt reads it back
			// from there.
			aes.GenerateIV();
			using (ICryptoTransform crypto = aes.CreateEncryptor())
			{
				var encrypted = crypto.TransformFinalBlock(cipherText, 0, cipherText.Length);
				var cipherId = new byte[aes.IV.Length + encrypted.Length];
				Buffer.BlockCopy(aes.IV, 0, cipherId, 0, aes.IV.Length);
				Buffer.BlockCopy(encrypted, 0, cipherId, aes.IV.Length, encrypted.Length);
				return cipherId;
			}
		}
	}
	/// <summary>
	/// Reverses Encrypt, throwing CryptographicException on a hash mismatch; DecryptResultToString
	/// catches that exception.
	/// </summary>
	public byte[] Decrypt(string password, byte[] passwordSalt, byte[] cipherText)
	{
		using (var aes = createAes(password, passwordSalt)) {
			// aes.IV.Length equals the block size (16 bytes), which sizes the prefix that is read
			// off.
			var iv = new byte[aes.IV.Length];
			Buffer.BlockCopy(cipherText, 0, iv, 0, iv.Length);
			aes.IV = iv;
			using (ICryptoTransform crypto = aes.CreateDecryptor()) {
				var decrypted = crypto.TransformFinalBlock(cipherText, iv.Length, cipherText.Length - iv.Length);
				// The hash covers only the message part after the 32-byte stored hash.
				var computedMessageHash = computeHash(decrypted, HASH_SIZE, decrypted.Length - HASH_SIZE);
				var receivedMessageHash = new byte[HASH_SIZE];
				Buffer.BlockCopy(decrypted, 0, receivedMessageHash, 0, HASH_SIZE);
				if (!compareBytes(receivedMessageHash, computedMessageHash)) {
					throw new CryptographicException("Message hash incorrect.");
				}
				var plainText = new byte[decrypted.Length - HASH_SIZE];
				Buffer.BlockCopy(decrypted, HASH_SIZE, plainText, 0, plainText.Length);
				return plainText;
			}
		}
	}
	
	
	/// <summary>
	/// Returns 10 random bytes from the cryptographic generator.
	/// </summary>
	private byte[] CreateRandomSalt()
	{
		var r = new RNGCryptoServiceProvider();
		var buff = new byte[10];
		r.GetBytes(buff);
		return buff;
	}
	/// <summary>
	/// Returns false on unequal lengths or at the first differing byte.
	/// </summary>
	private bool compareBytes(byte[] a1, byte[] a2) {	
		if (a1.Length != a2.Length) {
			return false;
		}
		for (int i = 0; i < a1.Length; i++) {
			if (a1[i] != a2[i]) {
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Same password, salt and iteration count give the same key on both sides. The default 256-bit
	/// KeySize takes 32 derived bytes. The IV is left for the caller to set.
	/// </summary>
	private Aes createAes(string password, byte[] salt) {
		// 129 PBKDF2 iterations.
		var keygen = new Rfc2898DeriveBytes(password, salt, 129);
		var aes = Aes.Create();
		aes.Mode = CipherMode.CBC;
		aes.Key = keygen.GetBytes(aes.KeySize / 8);
		return aes;
	}
	
	private byte[] computeHash(byte[] data, int offset, int count)
	{
		using (var hasher = SHA256.Create()) {
			return hasher.ComputeHash(data, offset, count);
		}
	}
	
	/// <summary>
	/// Returns the SHA-1 digest of the UTF-8 bytes as lower-case hex, two characters per byte: 20
	/// bytes give 40 characters.
	/// </summary>
	private string HashSHA1(string stringToHash)
	{
		
		UTF8Encoding ue = new UTF8Encoding();
		byte[] bytes = ue.GetBytes(stringToHash);
		
		// This is one implementation of the abstract class SHA1.
		SHA1CryptoServiceProvider sha = new SHA1CryptoServiceProvider();
		byte[] hashBytes = sha.ComputeHash(bytes);
		
		string output = string.Empty;
		
		for (int i=0; i < hashBytes.Length; i++)
		{ 
			// PadLeft keeps small bytes two characters wide: 0x0a is written as "0a", not "a".
			output += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}
		return output.PadLeft(HASH_SIZE, '0');
	}

}
