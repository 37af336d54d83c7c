/*
 * Holds one player's progress, statistics and options as a serializable record, and stores it as
 * XML that is encrypted in place on disk. Save serializes to the path and then encrypts the file.
 * Load decrypts that same file, deserializes it and encrypts it again, so the file is left
 * encrypted after each successful call. LoadAllUsers and SaveAllUsers do the same for a string
 * array of user names. A failed Load deletes the bad file. A failed user-list load wipes every
 * file in the persistent data folder and returns a one-element "_Error" array. Setup and Reset
 * restore defaults, and the getters turn indices and key bindings into display text.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

[System.Serializable]
public class UserInfo
{
	/// <summary>
	/// Saved with the rest of the fields; no method in this class reads or sets it.
	/// </summary>
	public string version = string.Empty;

	/***************
		 * VARIABLES
		 ***************/
	// General stuff
	public string characterName = string.Empty;
	public int level = 1;
	public int wave = 1;
	public int currentGold = 0;
	public int currentXP = 0;
	public int totalXP = 0;
	public int gameOvers = 0;
	/// <summary>
	/// Three completion flags, cleared by Setup and replaced by a fresh array on a full Reset.
	/// </summary>
	public bool[] gameCompleted = new bool[3];
	public int tutorialProgression = 1;

	// Gold stuff
	public int totalGold = 0;
	public int[] goldTiers = new int[4];
	public int goldStacksSeen = 0;
	public int goldStacksPillaged = 0;

	// Mob stuff
	public int bossKills = 0;
	public int mobKills = 0;
	/// <summary>
	/// Indexed in parallel with MasterConstList.MobNameConstants.All_Mob_Names, as are the other
	/// mob-sized arrays below; their length follows that list's length when the object is built.
	/// </summary>
	public int[] individualMobKills = new int[MasterConstList.MobNameConstants.All_Mob_Names.Length];
	public int[] totalDamageEachMobHasDelt = new int[MasterConstList.MobNameConstants.All_Mob_Names.Length];


	// Spells and gear
	public int totalSpellsUsed = 0;
	public int differentSpellsUsed = 0;
	public int obtainedSpells = 0;
	public int totalGearUsed = 0;
	public int differentGearUsed = 0;
	public int obtainedGear = 0;
	public int treesBurntDown = 0;
	public float inchesRainfall = 0f;
	public int mosquitosSpawned = 0;
	public int housesDestroyed = 0;
	public bool[] individualSpellsObtained = new bool[16];
	public int[] passiveSpellsObtained = new int[8];
	/// <summary>
	/// One counter per spell index from 0 to 23, the same range GetSpellName names.
	/// </summary>
	public int[] individualSpellsUsed = new int[24];
	public int[] activeSpellMatches = new int[6];
	public int[] individualGearUsed = new int[11];
	public int[] stockpiledGear = new int[11];



	// spellbook
	public string[] spellButtons = new string[6];
	public string[] gearButtons = new string[6];


	// Bestiary
	public bool firstBestiaryVisit = true;
	public int obtainedBeastScrolls = 0;
	public int beastScrollsSeen = 0;
	public bool[] beastScrolls = new bool[MasterConstList.MobNameConstants.All_Mob_Names.Length];
	public int[] numberBeastScrolls = new int[MasterConstList.MobNameConstants.All_Mob_Names.Length];


	// Rune rune rune rune rune rune rune rune
	public int totalRunesDestroyed = 0;
	public int[] individualRunesDestroyed = new int[5];
	public int goldFromRunes = 0;
	public int gemsFound = 0;
	public int XPFromGems = 0;
	public int coinsFound = 0;
	public int goldFromCoins = 0;
	public int healthRunesFound = 0;
	public int healthFromRunes = 0;
	public int treasureChestsFound = 0;
	public int goldFromTreasureChests = 0;
	public int bombsFound = 0;


	// Options stuff
	public float musicVolume = 0.2f;
	public float soundEffectVolume = 0.5f;
	/// <summary>
	/// Twelve bound keys; InitializeKeyBindings sets their defaults and GetKeyCodeString turns a
	/// slot into display text.
	/// </summary>
	public UnityEngine.KeyCode[] primeKeyBindings = new UnityEngine.KeyCode[12];
	public string difficulty = "Easy";
	public int totalHealed = 0;
	public bool runeSoundOn = true;
	public bool fullscreenOn = true;




	/***************
		 * CONSTRUCTORS
		 ***************/
	public UserInfo()
	{
		// The field initializers already give zeroed arrays; Setup also fills the string arrays
		// and the default key bindings. XmlSerializer runs this constructor before it assigns
		// saved values, so anything missing from a file keeps these defaults.
		Setup();
	}






	/***************
		 * SERIALIZATION METHODS
		 ***************/
	public void Save(string path)
	{
		// A path of just "/.xml" under persistentDataPath is treated as a save with no name, and
		// nothing is written.
		if(path == Application.persistentDataPath + "/.xml") 
		{
			Debug.Log("Tried to save blank file name");
			return;
		}

		XmlSerializer serializer = new XmlSerializer(typeof(UserInfo));
		// FileMode.Create truncates any existing save, so the new XML fully replaces it before
		// encryption.
		using(FileStream file = new FileStream(path,FileMode.Create))
		{
			serializer.Serialize(file,this);
		}

		// Encrypts the written XML in place; the file holds plain XML only between these two
		// steps.
		MasterConstList.SizeConstants.EncryptFile(path,"SAVE_FILE_KEY_PLACEHOLDER");
			
	}
	
	public static UserInfo Load(string path)
	{
		// A nameless path gets a fresh default profile instead of null.
		if(path == Application.persistentDataPath + "/.xml") 
		{
			return new UserInfo();
		}
		if(!File.Exists(path))
		{
			Debug.Log("File does not exist at path: " + path);
			return null;
		}

		// Step 0: Decrypt file
		try
		{
			// Decrypts in place, so every exit after this point either re-encrypts or deletes the
			// file.
			MasterConstList.SizeConstants.DecryptFile(path,"SAVE_FILE_KEY_PLACEHOLDER");
		}
		catch(System.Exception e)
		{
			Debug.Log("Failed to decrypt file at path: " + path + "\n" + e.Message);
			// An undecryptable file is deleted, so the next load of this path reports that the
			// file does not exist and returns null.
			File.Delete(path);
			return null;
		}
			
		// Step 1: Read user info from file
		UserInfo loaded = null;
		try
		{
			XmlSerializer serializer = new XmlSerializer(typeof(UserInfo));
			using(FileStream file = new FileStream(path,FileMode.Open))
			{
				XmlReaderSettings settings = new XmlReaderSettings();
				// With no resolver, the reader does not fetch external resources such as DTDs
				// named in the file.
				settings.XmlResolver = null;
				using(XmlReader reader = XmlReader.Create(file,settings))
				{
					// The as cast yields null rather than throwing if the deserialized object is
					// not a UserInfo.
					loaded = serializer.Deserialize(reader) as UserInfo;
				}
			}
		}
		catch(System.Exception e)
		{
			Debug.Log("Could not deserialize file at path: " + path + "\n" + e.Message);
			File.Delete(path);
			return null;
		}

		// Step 2: Encrypt file again
		try
		{
			// Restores the encrypted form on disk; the loaded object is returned only if this
			// succeeds.
			MasterConstList.SizeConstants.EncryptFile(path,"SAVE_FILE_KEY_PLACEHOLDER");
		}
		catch(System.Exception e)
		{
			Debug.Log("Failed to encrypt file at path: " + path + "\n" + e.Message);
			File.Delete(path);
			return null;
		}

		// Step 3
		return loaded;
	}

	public static string[] LoadAllUsers(string path)
	{
		// Every failure in this method wipes all files in persistentDataPath and returns the
		// one-element array { "_Error" } in place of user names.
		if(!File.Exists(path))
		{
			Debug.Log("File does not exist at path: " + path);
			ClearSaveData("*");
			return new string[] { "_Error" };
		}
		
		// Step 1: Get list of users from file
		string[] allUsers;
		try
		{
			MasterConstList.SizeConstants.DecryptFile(path,"SAVE_FILE_KEY_PLACEHOLDER");
		}
		catch(System.Exception e)
		{
			Debug.Log("Failed to decrypt file at path: " + path + "\n" + e.Message);
			ClearSaveData("*");
			return new string[] { "_Error" };
		}

		try
		{
			// Uses a serializer for string[] rather than UserInfo, matching the format
			// SaveAllUsers writes.
			XmlSerializer serializer = new XmlSerializer(typeof(string[]));
			using(FileStream file = new FileStream(path,FileMode.Open))
			{
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.XmlResolver = null;
				using(XmlReader reader = XmlReader.Create(file,settings))
				{
					allUsers = serializer.Deserialize(reader) as string[];
				}
			}
		}
		catch(System.Exception e)
		{
			Debug.Log("Failed to read from file at path: " + path + "\n" + e.Message);
			ClearSaveData("*");
			return new string[] { "_Error" };
		}

		// Step 2: Encrypt file again
		try
		{
			MasterConstList.SizeConstants.EncryptFile(path,"SAVE_FILE_KEY_PLACEHOLDER");
		}
		catch(System.Exception e)
		{
			Debug.Log("Failed to encrypt file at path: " + path + "\n" + e.Message);
			ClearSaveData("*");
			return new string[] { "_Error" };
		}

		// An empty list also counts as a failure, so a successful result always has at least one
		// name.
		if(allUsers.Length == 0) 
		{
			Debug.Log("File was empty at path: " + path);
			ClearSaveData("*");
			return new string[] { "_Error" };
		}
		
		// Step 3
		return allUsers;
	}

	/// <summary>
	/// Writes the name list as an XML string array, overwriting the file, then encrypts it in place
	/// so LoadAllUsers can decrypt it.
	/// </summary>
	public static void SaveAllUsers(string path, string[] users)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(string[]));
		using(FileStream file = new FileStream(path,FileMode.Create))
		{
			serializer.Serialize(file,users);
		}

		MasterConstList.SizeConstants.EncryptFile(path,"SAVE_FILE_KEY_PLACEHOLDER");
	}

	public static void ClearSaveData(string fileName)
	{
		switch(fileName)
		{
		case "*":	// nuke nuke nuke
			// GetFiles without a search option returns only the folder's top-level files, so
			// subfolders and their contents are kept.
			string[] files = Directory.GetFiles(Application.persistentDataPath);
			foreach(string file in files)
				File.Delete(file);
			break;

		default:
			// Any other value is taken as a full path, and only that file is deleted.
			File.Delete(fileName);
			break;
		}
	}






	/***************
		 * HELPER METHODS
		 ***************/
	public void Setup()
	{
		// Writes every default explicitly; each loop bound must match the array size given in the
		// field initializers, or the loop throws on a smaller array.
		for (int i = 0; i < 4; i++) 
			goldTiers[i] = 0;
		for(int i = 0; i < MasterConstList.MobNameConstants.All_Mob_Names.Length; i++)
		{
			beastScrolls[i] = false;
			individualMobKills[i] = 0;
			totalDamageEachMobHasDelt[i] = 0;
			numberBeastScrolls[i] = 0;
		}
		for(int i = 0; i < 6; i++)
		{
			activeSpellMatches[i] = 0;
		}
		for(int i = 0; i < 8; i++)
		{
			passiveSpellsObtained[i] = 0;
		}
		for(int i = 0; i < 16; i++)
		{
			individualSpellsObtained[i] = false;
		}
		for(int i = 0; i < 24; i++)
		{
			individualSpellsUsed[i] = 0;
		}
		for(int i = 0; i < 11; i++)
		{
			individualGearUsed[i] = 0;
			stockpiledGear[i] = 0;
		}
		for(int i = 0; i < 3; i++)
		{
			gameCompleted[i] = false;
		}
		for(int i = 0; i < 6; i++)
		{
			spellButtons[i] = string.Empty;
			gearButtons[i] = string.Empty;
		}
		InitializeKeyBindings();
	}

	public void InitializeKeyBindings()
	{
		primeKeyBindings[0] = KeyCode.Alpha1;
		primeKeyBindings[1] = KeyCode.Alpha2;
		primeKeyBindings[2] = KeyCode.Alpha3;
		primeKeyBindings[3] = KeyCode.Alpha4;
		primeKeyBindings[4] = KeyCode.Alpha5;
		primeKeyBindings[5] = KeyCode.Alpha6;
		primeKeyBindings[6] = KeyCode.Q;
		primeKeyBindings[7] = KeyCode.W;
		primeKeyBindings[8] = KeyCode.E;
		primeKeyBindings[9] = KeyCode.R;
		primeKeyBindings[10] = KeyCode.T;
		primeKeyBindings[11] = KeyCode.Y;
	}

	/// <summary>
	/// With runOnly true, only the current run's level, wave, gold, XP, spells, gear and button
	/// layout go back to their starting values; the name, lifetime statistics and options are kept.
	/// </summary>
	public void Reset(bool runOnly)
	{
		level = 1;
		wave = 1;
		currentGold = 0;
		currentXP = 0;
		obtainedSpells = 0;
		individualSpellsObtained = new bool[16];
		passiveSpellsObtained = new int[8];
		activeSpellMatches = new int[6];
		stockpiledGear = new int [11];
		spellButtons = new string[6];
		gearButtons = new string[6];

		// A full reset also clears the name, lifetime statistics and options, then calls Setup.
		if(!runOnly)
		{
			characterName = string.Empty;
			totalXP = 0;
			gameOvers = 0;
			totalGold = 0;
			goldTiers = new int[4];
			individualMobKills = new int[MasterConstList.MobNameConstants.All_Mob_Names.Length];
			totalDamageEachMobHasDelt = new int[MasterConstList.MobNameConstants.All_Mob_Names.Length];
			bossKills = 0;
			mobKills = 0;
			totalSpellsUsed = 0;
			differentSpellsUsed = 0;
			individualSpellsUsed = new int[24];
			obtainedGear = 0;
			differentGearUsed = 0;
			totalGearUsed = 0;
			individualGearUsed = new int[11];
			beastScrolls = new bool[MasterConstList.MobNameConstants.All_Mob_Names.Length];
			numberBeastScrolls = new int[MasterConstList.MobNameConstants.All_Mob_Names.Length];
			totalRunesDestroyed = 0;
			individualRunesDestroyed = new int[5];
			goldFromRunes = 0;
			gemsFound = 0;
			XPFromGems = 0;
			coinsFound = 0;
			goldFromCoins = 0;
			healthRunesFound = 0;
			healthFromRunes =  0;
			treasureChestsFound = 0;
			goldFromTreasureChests = 0;
			bombsFound = 0;
			totalHealed = 0;
			musicVolume = 0.2f;
			soundEffectVolume = 0.5f;
			// The new key array holds only KeyCode.None until Setup below rebinds the defaults, so
			// Setup must stay last.
			primeKeyBindings = new KeyCode[12];
			difficulty = "Easy";
			treesBurntDown = 0;
			inchesRainfall = 0f;
			mosquitosSpawned = 0;
			housesDestroyed = 0;
			runeSoundOn = true;
			fullscreenOn = true;
			gameCompleted = new bool[3];
			goldStacksSeen = 0;
			goldStacksPillaged = 0;
			beastScrollsSeen = 0;
			firstBestiaryVisit = true;
			obtainedBeastScrolls = 0;
			tutorialProgression = 1;
			Setup();
		}
	}

	/// <summary>
	/// Maps a spell index to its name whatever the order of the cases: idx 4 returns "Whirlwind"
	/// and idx 8 returns "Blast". Any index outside 0 to 23 returns an empty string.
	/// </summary>
	public string GetSpellName(int idx)
	{
		switch(idx)
		{
		case 0: return "Gust";
		case 1: return "Crack";
		case 2: return "Ignite";
		case 3: return "Burst";
		case 8: return "Blast";
		case 5: return "Sandblast";
		case 6: return "Burn";
		case 7: return "Healing Well";
		case 4: return "Whirlwind";
		case 9: return "Bury";
		case 10: return "Inferno";
		case 11: return "Geyser";
		case 12: return "Hurricane";
		case 13: return "Earthquake";
		case 14: return "Firestorm";
		case 15: return "Tsunami";
		case 16: return "Air Excellency";
		case 17: return "Earth Excellency";
		case 18: return "Fire Excellency";
		case 19: return "Water Excellency";
		case 20: return "Air Mastery";
		case 21: return "Earth Mastery";
		case 22: return "Fire Mastery";
		case 23: return "Water Mastery";
		default: return string.Empty;
		}
	}

	/// <summary>
	/// Top-row and keypad digits both show as the bare digit, so Keypad3 gives "3". None gives an
	/// empty string, and any other key gives its enum name, such as "Q". i must lie within 0 to 11.
	/// </summary>
	public string GetKeyCodeString(int i)
	{
		switch(primeKeyBindings[i])
		{
		case KeyCode.Alpha0:
		case KeyCode.Keypad0: 
			return "0";
		case KeyCode.Alpha1:
		case KeyCode.Keypad1: 
			return "1";
		case KeyCode.Alpha2:
		case KeyCode.Keypad2: 
			return "2";
		case KeyCode.Alpha3:
		case KeyCode.Keypad3: 
			return "3";
		case KeyCode.Alpha4:
		case KeyCode.Keypad4: 
			return "4";
		case KeyCode.Alpha5:
		case KeyCode.Keypad5: 
			return "5";
		case KeyCode.Alpha6:
		case KeyCode.Keypad6: 
			return "6";
		case KeyCode.Alpha7:
		case KeyCode.Keypad7: 
			return "7";
		case KeyCode.Alpha8:
		case KeyCode.Keypad8: 
			return "8";
		case KeyCode.Alpha9:
		case KeyCode.Keypad9: 
			return "9";
		case KeyCode.None:
			return string.Empty;
		default: 
			return primeKeyBindings[i].ToString();
		}
	}

	/// <summary>
	/// Scans all twelve slots in order and returns true as soon as any slot already holds x;
	/// KeyCode.None matches only unbound slots.
	/// </summary>
	public bool IsKeySet(KeyCode x)
	{
		for(int i = 0; i < primeKeyBindings.Length; i++)
		{
			if(primeKeyBindings[i] == x)
				return true;
		}
		return false;
	}
	



}
