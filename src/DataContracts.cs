/*
 * Plain data types for a puzzle game: request and reply shapes for a puzzle server, Facebook JSON
 * shapes, shop, challenge and power-up records, and per-move recorder entries. Apart from the
 * enums, each type holds only data and has no logic. A request travels as a SendDataPuzzle whose
 * RequestTypePuzzle picks the operation. The reply arrives as EncryptedData, which decrypts to a
 * ReturnData, and its ReturnString can itself hold JSON such as a list of PuzzleData. The
 * [Serializable] classes expose public fields and Transform references so Unity can hold them,
 * while the rest are property bags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
namespace DataContracts
{
	/// <summary>
	/// ServerInteractions stores one of these per request. NoDataReturned is set before a request
	/// starts. Failure is also the value it makes up when a reply cannot be decrypted. Explicit
	/// numbers keep each value fixed even if members are reordered.
	/// </summary>
	public enum ErrorType
	{
		Success = 0,
		Failure = 1,
		EmailNotValidated = 2,
		FacebookIDNotFound = 3,
		EmailPasswordComboNotValid = 4,
		NoDataReturned = 5,
		PlayerUpdated = 6
	}
	/// <summary>
	/// Salt is fed to key derivation together with the shared password. Payload is laid out as the
	/// AES IV, then the ciphertext of a 32-byte SHA-256 hash followed by the message, as
	/// ServerInteractions.Decrypt expects.
	/// </summary>
	public class EncryptedData
	{
		public byte[] Salt { get; set; }
		public byte[] Payload { get; set; }
	}
	/// <summary>
	/// Envelope posted to the server. ServerInteractions.ValidateSendDataObject overwrites
	/// RequestTypePuzzle with the operation being run and replaces missing strings before sending.
	/// JsonSerializer writes property names as keys, so renaming a property changes the JSON the
	/// server receives.
	/// </summary>
	public class SendDataPuzzle
	{
		public RequestTypePuzzle RequestTypePuzzle { get; set; }
		public string PlayerGUID { get; set; }
		public string LocalGUID { get; set; }
		public string Payload { get; set; }
	}

	/// <summary>
	/// ReturnString carries operation-specific text. The value "-1" means no content: the failure
	/// reply built after a decryption error uses it, and the puzzle-list request skips
	/// deserializing when it sees it.
	/// </summary>
	public class ReturnData
	{
		public ErrorType ErrType { get; set; }
		public string ReturnString { get; set; }
	}
	/// <summary>
	/// ChallengType keeps its spelling as written; any JSON key written for it uses that exact
	/// spelling.
	/// </summary>
	public class CreateChallenge
	{
		public string ChallengType { get; set; }
		public string GameMode { get; set; }
		public int CoinsBet { get; set; }
		public int CoinsToWinner { get; set; }
		public int SenderScore { get; set; }
		public int RequiredToWin { get; set; }
		public string ReceivingUserEmail { get; set; }
		public string ReceivingUserFacebookID { get; set; }
		public string ReceivingUserName { get; set; }
		/// <summary>
		/// Power-ups attached to the challenge, each a name and a count.
		/// </summary>
		public List<Consumable> PowerUps { get; set;}
	}
	public class CompleteChallenge
	{
		public int GameID {get; set;}
		public int PlayerScore {get; set;}
		public int PlayerID {get; set;}
		public int FriendScore{get; set;}
		public int CoinsToWinner{get; set;}
		public string ChallengType {get; set;}
	}
	/// <summary>
	/// Player fields describe the viewing user and Friend fields the other side, with
	/// IsCreatorPlayer telling which side started the game.
	/// </summary>
	public class RetrieveChallenge
	{
		public int GameID {get; set;}
		public int PlayerID {get; set;}
		public int FriendID {get; set;}
		public bool IsCreatorPlayer {get; set;}
		public string SendingUser {get; set;}
		public string ReceivingUser {get; set;}
		public string GameType {get; set;}
		public string GameMode {get; set;}
		public int CoinsBet{get; set;}
		public int CoinsToWinner{get; set;}
		public int RequiredToWin{get; set;}
		public string GameStatus {get; set;}
		public string Winner{get; set;}
		public int PlayerScore{get; set;}
		public int FriendScore{get; set;}
		public DateTime StatusDate{get; set;}
		public string PlayerFacebookID {get; set;}
		public string FriendFacebookID {get; set;}
		public List<Consumable> PowerUps {get; set;}
		public DateTime LastNudged {get; set;}
	}
	public class FriendList
	{
		public string Email {get; set;}
		public string FacebookID {get; set;}
		public string Name {get; set;}

	}
	/// <summary>
	/// Lower-case property names match the keys in Facebook's JSON, so they must keep this exact
	/// case to be filled.
	/// </summary>
	public class FacebookFriend
	{
		public string name {get; set;}
		public string id {get; set;}
	}
	/// <summary>
	/// Name identifies the item and Count holds how many are owned; DisplayName is the text shown
	/// to the player.
	/// </summary>
	public class Consumable
	{
		public string Name {get; set;}
		public int Count{get; set;}
		public string DisplayName{get; set;}
	}
	public class Unlockable
	{
		public string Name {get; set;}
		public bool Unlocked{get; set;}
	}
	public class NudgeFriend
	{
		public string PlayerFacebookID {get; set;}
		public string FriendFacebookID {get; set;}
		public int GameID {get; set;}

	}

	/// <summary>
	/// List element decoded from ReturnString by ServerInteractions.RequestPuzzlesFromServer. Each
	/// Record field is a string, so any structured move data travels as text inside this object.
	/// </summary>
	public class PuzzleData
	{
		public string PuzzleSetup { get; set; }
		public int Columns { get; set; }
		public int Rows { get; set; }
		public string Difficulty { get; set; }
		public string PuzzlePackName { get; set; }
		public int PuzzleNumber { get; set;}
		public string GamePiecesRecord { get; set;} 
		public string PowerupsRecord { get; set;}
		public string RotationsRecord { get; set;}
		public string ExplodeBlocksRecord {get; set;}
		public string ExplodeBombBlocksRecord {get; set;}
		public int ID {get; set;}
		public string Contributor {get; set;}

	}

	public class PuzzleRequest
	{
		public string DifficultyLevel{get; set;}
		public string AssignedToGame{get; set;}
		public int MinID {get; set;}
		public int MaxID {get; set;}
		public int ColCount {get; set;}
		public int RowCount {get; set;}
	}

	/// <summary>
	/// ServerInteractions forces UploadPuzzle, RequestPuzzleList or MapPuzzleToGameObject,
	/// depending on which coroutine sends the request.
	/// </summary>
	public enum RequestTypePuzzle 
	{
		UploadPuzzle = 0,
		RequestPurchasedConsumables = 1,
		UpdatePurchasedConsumables = 2,
		UpdatePurchasedConsumable = 3,
		RequestPurchasedUnlockables = 4,
		UpdatePurchasedUnlockables = 5,
		MapPuzzleToGameObject = 6,
		RequestPuzzleList = 7
	}

	public class CoinPack 
	{
		public string ShortName {get; set;}
		public string LongName {get; set;}
		public string PurchasedDate  {get; set;}
	}

    /// <summary>
    /// Public fields plus [Serializable] let Unity save and edit this in the inspector; Transform
    /// points at a scene object.
    /// </summary>
    [Serializable]
    public class PowerUpPiece
    {
        public Transform transform;
        public string name; //This is the name of the power up
    }

    /// <summary>
    /// Inspector-editable shop entry. Its public fields are saved by Unity, not by JsonSerializer's
    /// property-based shape.
    /// </summary>
    [Serializable]
	public class ShopItem 
	{
		public Transform transform;
		public string name; //this should match the name in the Shop / Consumables - this should match the TheIndex in StoreDB
		public string displayName;
		public int cost;
		public bool consumable; //Does this need a count, or just a yes / no
		public bool purchased; //if not a consumable - was this purchased yet?
	}

    /// <summary>
    /// Explicit values keep each build target's number fixed if members are reordered.
    /// </summary>
    public enum ApplicationTarget
    {
        Unknown = 0,
        iOSFull = 1,
        GooglePlayFull = 2,
        SamsungFull = 3,
        iOSFree = 4,
        GooglePlayFree = 5,
        iOSPromo = 6,
        GooglePlayPromo = 7,
        AmazonFull = 8,
        AmazonFree = 9
    }

	public enum ConsumePowerUpState
	{
		Consume = 0,
		Waiting = 1,
		Cancel = 2,
		Complete = 3
	}

	//This is all for sending data through for a single Facebook User
	public class UserInfo
	{	
		/// <summary>
		/// ServerInteractions keeps one shared static instance of this type as LocalUserInfo.
		/// </summary>
		public string PlayerGUID {get; set;}
		public string Name {get; set;}
		public string Email {get; set;}
		public string FacebookID {get; set;}
		public string PlayerPassword {get; set;}
		public string PushID {get; set;}
		public string PushOS {get; set;}
		public string LocalGUID {get; set;}
	}
	public class HUDPowerUp
	{
		public Consumable Consumable {get; set;}
		public Transform PowerUpSpot {get; set;} //This is the empty spot in the HUD Power Up Quue
		public Transform PowerUpBlock {get; set;} //This is the power up block that rests at start
		public Transform PowerUpPiece {get; set;} //This is the power up game piece that is shot off to a piece on the grid
		public bool AtSpot {get; set;} //Has this block reached its spot in the HUD?
		public Vector3 StartPosition {get; set;}//Starting position of the power up block
		public string PowerUpName {get; set;} //3 word name, sounds cool, but otherwise no real value		
	}

	public class ShopBackup 
	{
		public string Name {get; set;}
		public int Cost {get; set;}
		public bool Consumable {get; set;}
		public int PurchaseCount {get; set;}
	}

	public class FacebookMeData
	{
		public string id {get; set;}
		public string name {get; set;}
		public string first_name {get; set;}
		public string last_name {get; set;}
		public string link {get; set;}
		public string username {get; set;}
		public string gender {get; set;}
		public string timezone {get; set;}
		public string locale {get; set;}
		public string verified {get; set;}
		public string updated_time {get; set;}
	}

	/// <summary>
	/// The property names are lower case so they match the JSON keys of a Facebook friend list.
	/// </summary>
	public class FacebookFriendListData
	{
		public List<FacebookFriend> data {get; set;}
		public FacebookPagingData next {get; set;}
	}
	public class FacebookPagingData
	{
		public string next {get; set;}
	}


	public class StoreItem
	{
		public string PackID {get; set;}
		public string PackName {get; set;}
		public string Version {get; set;}
		public int Count {get; set;}
		public string EZName {get; set;}
		public string PuzzlePackName {get; set;}
	
	}

	/// <summary>
	/// puzzlePieces lists each starting block by name and grid cell. puzzleConsumableItems lists
	/// the item names available in the puzzle.
	/// </summary>
	public class RecordPuzzleSetup
	{
		public string puzzleName { get; set;}
		public int numberOfMoves { get; set;}
		public bool blocksFall { get; set;}
		public bool blocksCanBeReassigned { get; set;}
		public List<string> puzzleConsumableItems { get; set;}
		public List<RecorderSetupPiece> puzzlePieces { get; set;}
		public int columns {get; set;}
		public int rows {get; set;}
		public string puzzlePack { get; set;}
		public int puzzleNumber{ get; set;}
	}

	public class RecorderSetupPiece
	{
		public string Name {get; set;}
		public int Row {get; set;}
		public int Column {get; set;}
	}

	/// <summary>
	/// Move ties the entry to a step number in a recorded solution; Row and Column name the grid
	/// cell acted on.
	/// </summary>
	public class RecorderPiece
	{
		public int Move {get; set;}
		public int Row {get; set;}
		public int Column {get; set;}
	}

	/// <summary>
	/// The rotation type is an enum nested in PuzzleRecorder.
	/// </summary>
	public class RecorderRotate
	{
		public int Move {get; set;}
		public PuzzleRecorder.PuzzleRotation Rotation {get; set;}
	}

	public class RecorderExplode
	{
		public int Move {get; set;}
		public bool Explode {get; set;}
	}

	public class RecorderExplodeBombBlocks
	{
		public int Move {get; set;}
		public bool Explode {get; set;}
	}
	/// <summary>
	/// SelectedPiece reuses RecorderPiece to record both the move number and the target cell for
	/// the power-up.
	/// </summary>
	public class RecorderPowerup
	{
		public int Move {get; set;}
		public PuzzleRecorder.Powerups Powerup {get; set;}
		public RecorderPiece SelectedPiece {get; set;}
	}

	/// <summary>
	/// Serializable so Unity can store the grid cell together with the block Transform in a
	/// component field.
	/// </summary>
	[Serializable]
	public class PuzzlePiece
	{
		public int Row;
		public int Column;
		public Transform Block;
	}
	public class PuzzlePackButtonData
	{
		public int PageNumber {get; set;}
		public int PuzzleNumber {get; set;}
		public int Stars {get; set;}
	}

	public class PuzzlePackButtonDataSaveVersion
	{
		public int G {get; set;}
		public int Z {get; set;}
		public int S {get; set;}
	}


}
