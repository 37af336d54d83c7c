/*
 * Gives layout data for tutorial steps, keyed by the int value of a Level member: a material path,
 * and sets of three Vector3 values for an arrow and an image. It also gives the text of first-time
 * popups, keyed by name. Callers cast a Level to int before calling, and every method builds its
 * result fresh on each call. Levels without an entry get an empty string for the material but null
 * for the vector arrays, so callers must check the two results differently.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MasterConstList {
public static class TutorialConstants {
	
	private static Dictionary<string, int> tutImages;
	
	public static string GetImageMaterial(int level) {
		
		string s = "f_Tutorials/";
		
		// Only one level has a material, and for it the result is "f_Tutorials/TutorialMatch1Mat".
		// For every other level the prefix is discarded and the empty string is returned.
		switch(level) {
			case (int)Level.F_TUTORIAL_ARROWS_AND_MATCH_III:
				s += "TutorialMatch1Mat";
				return s;
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Each listed level returns three vectors in a fixed order, and callers read them by position.
	/// Across all entries, the second vector has only a z component and the third has z set to 1.
	/// </summary>
	public static Vector3[] GetArrowVector3s(int level) {
		
		switch(level) {
			case (int)Level.F_TUTORIAL_INTRO:
				return new Vector3[3] {new Vector3(-80.7f, -128.18f, 7f), new Vector3(0f, 0f, 101.46f), 
					new Vector3(102.85f, 211f, 1f)};
			case (int)Level.F_TUTORIAL_RUNE_TYPES:
				return new Vector3[3] {new Vector3(-32.31f, -21.7f, 7f), new Vector3(0f, 0f, 38.56999f), 
					new Vector3(65.5f, 132.6f, 1f)};
			case (int)Level.F_TUTORIAL_ARROWS_AND_MATCH_III:
				return new Vector3[3] {new Vector3(-126.87f, -79.2f, 7f), new Vector3(0f, 0f, 107.29f), 
					new Vector3(62.5f, 169f, 1f)};
			case (int)Level.F_TUTORIAL_GO_FORWARD:
				return new Vector3[3] {new Vector3(-241.3f, -99.94f, 7f), new Vector3(0f, 0f, 90f), 
					new Vector3(30f, 30f, 1f)};
			case (int)Level.F_TUTORIAL_CLICK_COIN:
				return new Vector3[3] {new Vector3(28.6f, 244.6f, 7f), new Vector3(0f, 0f, 17.60999f), 
					new Vector3(76.5f, 170.5f, 1f)};
			case (int)Level.F_TUTORIAL_HEALTH_BAR:
				return new Vector3[3] {new Vector3(235.27f, 218.6f, 7f), new Vector3(0f, 0f, 331.8698f), 
					new Vector3(105.99f, 204.2f, 1f)};
			case (int)Level.F_TUTORIAL_GOLD_BAR:
				return new Vector3[3] {new Vector3(132.4f, -223.7f, 0f), new Vector3(0f, 0f, 209f), 
					new Vector3(104.2f, 218.7f, 1f)};
			case (int)Level.F_TUTORIAL_FINISHED:
				return new Vector3[3] {new Vector3(-137f, -247f, 0f), new Vector3(0f, 0f, 152f), 
					new Vector3(93f, 225f, 1f)};
			// Any other level returns null rather than an empty array, so indexing the result
			// without a null check throws.
			default:
				return null;
		}
	}
	
	/// <summary>
	/// Uses the same three-vector layout as GetArrowVector3s, but only the one level that has a
	/// material in GetImageMaterial has an entry; all others get null.
	/// </summary>
	public static Vector3[] GetImageVector3s(int level) {
		
		switch(level) {
			case (int)Level.F_TUTORIAL_ARROWS_AND_MATCH_III:
				return new Vector3[3] {new Vector3(-.5f, -2f, 8f), new Vector3(0f, 0f, 0f), new Vector3(213f, 201f, 1f)};
		}
		
		return null;
	}
	
	/// <summary>
	/// popupKey must match a case exactly, including case. Any other key returns the placeholder
	/// text, so a missing entry shows up on screen instead of failing.
	/// </summary>
	public static string FirstTimePopupText(string popupKey) {
		
		string s = "First Time Popup for ______\n\nThis is a placeholder.\n\n(Click on the _____ to Continue)";
		
		// Each text ends with a blank line and a parenthesized instruction naming what to click,
		// matching the placeholder's layout, with line breaks embedded as "\n".
		switch(popupKey) {
				
			case "Coin":
				s = "Matching 4 of the same rune in a row\nmakes a COIN spawn on the board. Click\nthe coin for some extra gold!" +
					"\n\n(Click the COIN on the board to Continue)";
				break;
			case "Health":
				s = "Making an L shaped match will spawn a\nHealing Potion on the board. Click\nthe green + to repair your tower."+
					"\n\n(Click the GREEN + on the board to Continue)";
				break;
			case "Gem":
				s = "Matching 5 of the same rune in a row\nmakes a GEM spawn on the board. Click\nthe gem for some extra experience (XP)!" +
					"\n\n(Click the GEM on the board to Continue)";
				break;
			case "TreasureChest":
				s = "Matching 6 of the same rune in a row\nmakes a TREASURE CHEST spawn on the\nboard. Click the coin for some extra gold!" +
					"\n\n(Click the CHEST on the board to Continue)";
				break;
			case "Bomb":
				s = "Matching 7 of the same rune in a row\nmakes a BOMB spawn on the board. Click\nthe bomb to destroy every rune on the" +
					"\nboard and send out tons of magic bolts!\n\n(Click the BOMB on the board to Continue)";
				break;
			case "Bestiary":
				s = "This is your Bestiary. You fill it by collecting" +
					"\nscrolls within the game." +
					"\n\nPage through the Bestiary to see which scrolls" +
					"\nyou have collected." +
					"\n\nClick on a specific entry to see a larger version of" +
					"\nthat monster. You will also see stats related to your" +
					"\nbattles with that type of foe." +
					"\n\nYou can rotate the monster using the slider bar and" +
					"\nplay around with its animations." + 
					"\n\nHave fun with it!" +
					"\n\n(Click to Continue)";
				break;
				
		}
		
		return s;
	}
}
}
