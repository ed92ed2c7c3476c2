/*
 * Holds the store catalogue and the player's purchase state for one build target. Pack and solve
 * entries are kept as JSON strings and parsed with ServiceStack when needed. GameVersion, derived
 * from AppTartet, picks which entries apply. Awake stores the instance the static members read
 * from, and Start runs first-install setup and loads owned packs from PlayerPrefs.
 * UnlockPackOrAddSolves applies a finished purchase by unlocking a pack or adding solves, and on
 * any match it turns ads off.
 */
using UnityEngine;
using System.Collections.Generic;
using ServiceStack;

[ExecuteInEditMode]
public class PurchaseItems : MonoBehaviour
{
    #region Properties
	private static DataContracts.ApplicationTarget _appTartet = DataContracts.ApplicationTarget.GooglePlayFull;
	public static DataContracts.ApplicationTarget AppTartet
	{
		get
		{
			return _appTartet;
		}
		set
		{
			_appTartet = value;
		}
	}
	/// <summary>
	/// Maps each build target to the Version string used in the catalogue entries. A target not
	/// listed yields Unknown, which matches no entry, and the empty setter ignores assignments.
	/// </summary>
	public static string GameVersion
	{
		get
		{
			switch (AppTartet)
			{
			case DataContracts.ApplicationTarget.iOSFull:
			case DataContracts.ApplicationTarget.GooglePlayFull:
			case DataContracts.ApplicationTarget.SamsungFull:
			case DataContracts.ApplicationTarget.AmazonFull:
				return "Full";
			case DataContracts.ApplicationTarget.iOSFree:
			case DataContracts.ApplicationTarget.GooglePlayFree:
			case DataContracts.ApplicationTarget.AmazonFree:
				return "Free";
			case DataContracts.ApplicationTarget.iOSPromo:
			case DataContracts.ApplicationTarget.GooglePlayPromo:
				return "Promo Full";
			}
			return "Unknown";
		}
		set {}
	}
	public static List<DataContracts.Unlockable> UnlockableItems
	{
		get
		{
			return _unlockableItems;
		}
		set {}
	}
	public static List<DataContracts.Consumable> ConsumableItems
	{
		get
		{
			return _consumableItems;
		}
		set {}
	}
	/// <summary>
	/// Filled on first read from both arrays, keeping only entries for the current GameVersion,
	/// e.g. GooglePlayFull keeps F4, F5, F6, then F1 and F2. It reads mInstance, so Awake must have
	/// run first. The list is not rebuilt if AppTartet changes later, and if nothing matches it
	/// stays empty and is parsed again on every read.
	/// </summary>
	public static List<DataContracts.StoreItem> StoreItems
	{
		get
		{
			if (_storeItems.Count == 0)
			{
				foreach (var piString in mInstance._allPuzzlePacks)
				{
					var pi = piString.FromJson<DataContracts.StoreItem>();
					if (pi.Version == GameVersion)
						_storeItems.Add(pi);
				}
				
				foreach (var siString in mInstance._allSolvePacks)
				{
					var si = siString.FromJson<DataContracts.StoreItem>();
					if (si.Version == GameVersion)
						_storeItems.Add(si);
				}
			}
			return _storeItems;
		}
		set {}
	}
	/// <summary>
	/// An entry is offered only when its Version matches a GameVersion string exactly. Here Count
	/// acts as a flag: above zero means the pack starts unlocked.
	/// </summary>
	private string[] _allPuzzlePacks = new string[]{
			@"{""PackID"": ""L4"", ""PackName"": ""com.zenvoro.vexpuzzlesfree.easypack"", ""Version"": ""Free"", ""Count"": ""0"", ""EZName"": ""Pack 4"", ""PuzzlePackName"": ""Casual_Pack_2""}",
			@"{""PackID"": ""L5"", ""PackName"": ""com.zenvoro.vexpuzzlesfree.advpack"", ""Version"": ""Free"", ""Count"": ""0"", ""EZName"": ""Pack 5"", ""PuzzlePackName"": ""Advanced_Pack_2""}",
			@"{""PackID"": ""L6"", ""PackName"": ""com.zenvoro.vexpuzzlesfree.expertpack"", ""Version"": ""Free"", ""Count"": ""0"", ""EZName"": ""Pack 6"", ""PuzzlePackName"": ""Expert_Pack_2""}",
			@"{""PackID"": ""F4"", ""PackName"": ""com.zenvoro.vexpuzzles.easypack"", ""Version"": ""Full"", ""Count"": ""1"", ""EZName"": ""Pack 4"", ""PuzzlePackName"": ""Casual_Pack_2""}",
			@"{""PackID"": ""F5"", ""PackName"": ""com.zenvoro.vexpuzzles.advpack"", ""Version"": ""Full"", ""Count"": ""1"", ""EZName"": ""Pack 5"", ""PuzzlePackName"": ""Advanced_Pack_2""}",
			@"{""PackID"": ""F6"", ""PackName"": ""com.zenvoro.vexpuzzles.expertpack"", ""Version"": ""Full"", ""Count"": ""1"", ""EZName"": ""Pack 6"", ""PuzzlePackName"": ""Expert_Pack_2""}",
			@"{""PackID"": ""P4"", ""PackName"": ""com.zenvoro.vexpuzzlesfree.easypack"", ""Version"": ""Promo Full"", ""Count"": ""1"", ""EZName"": ""Pack 4"", ""PuzzlePackName"": ""Casual_Pack_2""}",
			@"{""PackID"": ""P5"", ""PackName"": ""com.zenvoro.vexpuzzlesfree.advpack"", ""Version"": ""Promo Full"", ""Count"": ""1"", ""EZName"": ""Pack 5"", ""PuzzlePackName"": ""Advanced_Pack_2""}",
			@"{""PackID"": ""P6"", ""PackName"": ""com.zenvoro.vexpuzzlesfree.expertpack"", ""Version"": ""Promo Full"", ""Count"": ""1"", ""EZName"": ""Pack 6"", ""PuzzlePackName"": ""Expert_Pack_2""}"
		};
	
	/// <summary>
	/// For solve packs, Count is the number of solves added when the pack is bought.
	/// </summary>
	private string[] _allSolvePacks = new string[]{
			@"{""PackID"": ""L1"", ""PackName"": ""com.zenvoro.vexpuzzlesfree.5solve"", ""Version"": ""Free"", ""Count"": ""5"", ""EZName"": ""5 Solve"", ""PuzzlePackName"": ""Solve_5""}",
			@"{""PackID"": ""L2"", ""PackName"": ""com.zenvoro.vexpuzzlesfree.20solve"", ""Version"": ""Free"", ""Count"": ""20"", ""EZName"": ""20 Solve"", ""PuzzlePackName"": ""Solve_20""}",
			@"{""PackID"": ""F1"", ""PackName"": ""com.zenvoro.vexpuzzles.5solve"", ""Version"": ""Full"", ""Count"": ""5"", ""EZName"": ""5 Solve"", ""PuzzlePackName"": ""Solve_5""}",
			@"{""PackID"": ""F2"", ""PackName"": ""com.zenvoro.vexpuzzles.20solve"", ""Version"": ""Full"", ""Count"": ""20"", ""EZName"": ""20 Solve"", ""PuzzlePackName"": ""Solve_20""}",
			@"{""PackID"": ""P1"", ""PackName"": ""com.zenvoro.vexpuzzlesfree.5solve"", ""Version"": ""Promo Full"", ""Count"": ""5"", ""EZName"": ""5 Solve"", ""PuzzlePackName"": ""Solve_5""}",
			@"{""PackID"": ""P2"", ""PackName"": ""com.zenvoro.vexpuzzlesfree.20solve"", ""Version"": ""Promo Full"", ""Count"": ""20"", ""EZName"": ""20 Solve"", ""PuzzlePackName"": ""Solve_20""}"
		};
	
	/// <summary>
	/// Pairs each consumable key with a prefab name, one pair per row.
	/// </summary>
	private string[,] _allConsumablesWithPrefabNames = new string[,]
	   {
		   {"clearonecolor","PowerUpClearColor"},
		   {"blackhole","PowerUpBlackHole"},
		   {"xblock","PowerUpXBlock"},
		   {"bombblock","PowerUpBomb"},
		   {"nuke","PowerUpNuke"}
	   };
	 
	public string[,] AllConsumablesWithPrefabNames
	{
		get { return _allConsumablesWithPrefabNames; }
		set {}
	}
    /// <summary>
    /// The stored ISU value is inverted. The default 1 reads as false, so setup runs on a first
    /// install, and writing true stores 0.
    /// </summary>
    private static bool InstallSetup 
	{
	    get
		{
			if (PlayerPrefs.GetInt("ISU", 1) == 1)
				return false;
			
			return true;
		}
		set
		{
			if (value)
				PlayerPrefs.SetInt("ISU", 0);
			else
				PlayerPrefs.SetInt("ISU", 1);
		}
	}
	
	public static string InstallGameVersion
	{
		get
		{
			return PlayerPrefs.GetString("GameVersion", "Free");
		}
		set	
		{
			PlayerPrefs.SetString("GameVersion", value);
		}
	}
	
	private static List<DataContracts.Unlockable> _unlockableItems = new List<DataContracts.Unlockable>();
	private static List<DataContracts.Consumable> _consumableItems = new List<DataContracts.Consumable>();
	private static List<DataContracts.StoreItem> _storeItems = new List<DataContracts.StoreItem>();
	
	/// <summary>
	/// Like InstallSetup, the stored value is inverted: Ads defaults to 1, which reads as not
	/// ad-free.
	/// </summary>
	public static bool AdFree
	{
		get
		{
			if (PlayerPrefs.GetInt("Ads", 1) == 1)   //default is to tell it is on
				return false;
			
			return true;
		}
		set
		{
            if (value)
				PlayerPrefs.SetInt("Ads", 0);
			else
			    PlayerPrefs.SetInt("Ads", 1);
		}	
	}
	#endregion
	
	private static PurchaseItems mInstance;
	
	/// <summary>
	/// Awake runs before any Start, so the static members that read mInstance can use it once this
	/// object is awake.
	/// </summary>
	public void Awake()
	{
		mInstance = this;
	}
	
	public void Start()
	{
		InitialSetup();
	}
	
	/// <summary>
	/// Looks the purchased name up in the puzzle packs first, matching PackName and then the
	/// unlockable by EZName. A match unlocks that item and saves the list under Packs. Solve packs
	/// are checked only when no unlockable was updated; the first match adds its Count to
	/// RemainingSolves. An unknown name changes nothing.
	/// </summary>
	public static void UnlockPackOrAddSolves(string itemName)
	{
        bool found = false;
		foreach (var upString in mInstance._allPuzzlePacks)
		{
			var up = upString.FromJson<DataContracts.StoreItem>();
			if (itemName == up.PackName)
			{
				var item = UnlockableItems.Find(i => i.Name == up.EZName);
				if (item != null)
				{
                    found = true;
					item.Unlocked = true;
					PlayerPrefs.SetString("Packs", UnlockableItems.ToJson());
				    AdFree = true;
				}
			}
		}
		
		if (!found) //if not found it must be a solve pack
		{
			foreach (var siString in mInstance._allSolvePacks)
			{
				var si = siString.FromJson<DataContracts.StoreItem>();
				if (itemName == si.PackName)
				{
					SolvePuzzleSelect.RemainingSolves += si.Count;
				    AdFree = true;
					break;
				}
			}
		}
	}
	
	//Used for resetting things between releases
	private void InitialSetup()
	{
		// The block runs once per install flag: it records the install's game version, sets ads
		// from it and marks setup done. Owned packs are loaded on every start.
		if (!InstallSetup)
		{	
			InstallGameVersion = GameVersion;
			SetAds();
			InstallSetup = true;
			
		}
		FillOwnedLevelPacks();
	}
	
	private void ResetInitialSetup()
	{
	}
	
	private void SetAds()
	{
		// Full and Promo Full builds start ad-free, while Free and Unknown builds show ads.
		if (GameVersion == "Full" || GameVersion == "Promo Full")
			AdFree = true;
		else
			AdFree = false;
	}
	
	private void FillOwnedLevelPacks()
	{
		// With no saved packs, builds the unlockable list from the current version's puzzle packs
		// and saves it, e.g. Free gives Pack 4 to 6 locked and Full gives them unlocked. Otherwise
		// the saved JSON replaces the list.
		var items = PlayerPrefs.GetString("Packs", "none");
		if (string.Compare(items, "none") == 0 || string.Compare(items, string.Empty)  == 0 )
		{
			foreach (var piString in _allPuzzlePacks)
			{
				var pi = piString.FromJson<DataContracts.StoreItem>();
				if (pi.Version == GameVersion) //only do this once no matter the game version
				{
					var packItem = new DataContracts.Unlockable();
					packItem.Name = pi.EZName;
					if (pi.Count > 0)
					{
						packItem.Unlocked = true;
					}
					else
					{
						packItem.Unlocked = false;
					}
					
					_unlockableItems.Add(packItem);
				}
			}
			
		    PlayerPrefs.SetString("Packs", UnlockableItems.ToJson());	
		}
		else
		{
		    _unlockableItems = PlayerPrefs.GetString("Packs").FromJson<List<DataContracts.Unlockable>>();
		}
	}
}
