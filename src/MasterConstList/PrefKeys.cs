/*
 * Holds the names of stored player values in two ordered string arrays. GetKey and GetXKey read
 * them by position, and KeyCnt and XKeyCnt give the bounds for a loop from 0. Because lookups are
 * by index, inserting or reordering names shifts which name a given index returns, while appending
 * at the end keeps earlier indices.
 */
using UnityEngine;

namespace MasterConstList {
public static class PrefKeys {

/******************************************************************************/
/* MasterPlayerPrefStrings:  Key list for all player stats: Add to this guy   */
/* and you will get more.                                                     */
/******************************************************************************/
	public static string[] keys = { 
		"characterName"
	,	"level"
	,	"currentGold"
	,	"currentXP"
	,	"currentHealth"
	,	"totalXP"
	,	"mobKills"
	,	"gameOvers"
	,	"totalGold"
	,	"eliteMobKills"
	,	"bossKills"
	,	"obtainedSpells"
	,	"differentSpellsUsed"
	,	"totalSpellsUsed"
	,	"obtainedGear"
	,	"differentGearUsed"
	,	"totalGearUsed"
	,	"obtainedBeastScrolls"
	,	"totalRunesDestroyed"
	,	"goldFromRunes"
	,	"gemsFound"
	,	"XPFromGems"
	,	"coinsFound"
	,	"goldFromCoins"
	,	"healthRunesFound"
	,	"healthFromRunes"
	,	"treasureChestsFound"
	,	"goldFromTreasureChests"
	,	"bombsFound"
	,	"totalHealed"
	,	"soundEffectVolume"
	,	"musicVolume"
	,	"difficulty"
	,	"tutorialProgression"
	,	"treesBurntDown"
	,	"inchesRainfall"
	,	"mosquitosSpawned"
	,	"housesDestroyed"
	,	"goldStacksSeen"
	,	"goldStacksPillaged"
	,	"beastScrollsSeen"
	};

	/// <summary>
	/// A second, separate list with its own getter and count, whose indices are independent of
	/// keys.
	/// </summary>
	public static string[] xkeys = { 
		"goldTiers"
	,	"individualEliteMobKills"
	,	"individualBossKills"
	,	"individualSpellsObtained"
	,	"passiveSpellsObtained"
	,	"individualSpellsUsed"
	,	"activeSpellMatches"
	,	"individualGearUsed"
	,	"stockpiledGear"
	,	"beastScrolls"
	,	"individualRunesDestroyed"
	,	"SpellButtons"
	,	"GearButtons"
	,	"primaryKeyCodes"
	,	"numberBeastScrolls"
	,	"totalDamageEachMobHasDelt"
	,	"individualMobKills"
	,	"runeSoundOn"
	,	"fullscreenOn"
	,	"gameCompleted"
	,	"firstBestiaryVisit"
	};

	// Getter for player's stats --------------------------------------------
	public static string GetKey(int idx) {

		// Throws IndexOutOfRangeException for idx below 0 or at or above KeyCnt().
		return keys[idx];
	}
	
	// Getter for player's stats --------------------------------------------
	public static string GetXKey(int idx) {

		return xkeys[idx];
	}
	
	public static int KeyCnt() {
		return keys.Length;
	}
	
	public static int XKeyCnt() {
		// Reads the live array length, so an appended name is counted with no other change.
		return xkeys.Length;
	}
}
}
