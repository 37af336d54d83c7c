/*
 * Picks a display name for a mob from its class and level. AddByClass builds the name bands for a
 * class, each covering an inclusive level range. GetMobName collects every band that contains the
 * level and picks one at random with UnityEngine.Random. Where bands overlap, each matching name
 * has an equal chance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MobName
{
	/// <summary>
	/// The one-argument constructor gives a band of 0 to 0, and the two-argument one a band of a
	/// single level.
	/// </summary>
	public struct monsterLvlRange {
		public string name;
		public int spawnLevel;
		public int topLvl;
		public monsterLvlRange(string n) {
			name = n;
			spawnLevel = 0;
			topLvl = 0;
		}
		public monsterLvlRange(string n, int spawn) {
			name = n;
			spawnLevel = spawn;
			topLvl = spawnLevel;
		}
		public monsterLvlRange(string n, int spawn, int TopLvl) {
			name = n;
			spawnLevel = spawn;
			topLvl = TopLvl;
		}
		/// <summary>
		/// Both ends are inclusive, so a band of 11 to 20 matches 11 and 20 but not 21; a band
		/// whose start exceeds its end matches no level.
		/// </summary>
		public bool LevelMatch(int level) {
			if (level >= spawnLevel && level <= topLvl) {
				return true;
			}
			return false;
		}
	}
	public MobName () {
	}
	public string GetMobName(string Class, int Level)
	{
		List<monsterLvlRange> mLvlRange = AddByClass(Class);
		int matchCount = 0;
		List<int> matchIndices = new List<int>();
		int index = 0;
		// A null list from an unknown class makes this loop throw before any pick is made.
		foreach (monsterLvlRange monster in mLvlRange) {
			if (monster.LevelMatch(Level)) {
				matchCount++;
				matchIndices.Add(index);
			}
			index++;
		}
		
		// Upper bound is exclusive, so this yields 0 to matchCount - 1.
		int randomMob = UnityEngine.Random.Range(0, matchCount);
		
		// With no matching band matchCount is 0 and matchIndices is empty, so this index throws; an
		// unknown class already returns a null list earlier.
		return mLvlRange[matchIndices[randomMob]].name;
	}
	private List<monsterLvlRange> AddByClass(string Class) {
	  List<monsterLvlRange> mLvlRange = new List<monsterLvlRange>();
	  switch (Class) {
		  case "Goblin":
			mLvlRange.Add(new monsterLvlRange("Goblin Tween", 1,10));
			mLvlRange.Add(new monsterLvlRange("Goblin Peon", 11,20));
			mLvlRange.Add(new monsterLvlRange("Goblin Snotler", 21,30));
			mLvlRange.Add(new monsterLvlRange("Goblin", 31,40));
			mLvlRange.Add(new monsterLvlRange("Goblin Grunt", 41,50));
			mLvlRange.Add(new monsterLvlRange("Goblin Fighter", 51,60));
			mLvlRange.Add(new monsterLvlRange("Goblin Warrior", 61,70));
			mLvlRange.Add(new monsterLvlRange("Goblin Queen", 71,80));
			mLvlRange.Add(new monsterLvlRange("Goblin King", 81,90));
			break;
		  case "Rat":
			mLvlRange.Add(new monsterLvlRange("Small Big Rat", 1,10));
			mLvlRange.Add(new monsterLvlRange("Big Rat", 11,20));
			mLvlRange.Add(new monsterLvlRange("Bigger Rat", 21,30));
			mLvlRange.Add(new monsterLvlRange("Really Big Rat", 31,40));
			mLvlRange.Add(new monsterLvlRange("Small Giant Rat", 41,50));
			mLvlRange.Add(new monsterLvlRange("Giant Rat", 51,60));
			mLvlRange.Add(new monsterLvlRange("Rabid Giant Rat", 61,70));
			mLvlRange.Add(new monsterLvlRange("Big Giant Rat", 71,80));
			mLvlRange.Add(new monsterLvlRange("Really Big Giant Rat", 81,90));
			mLvlRange.Add(new monsterLvlRange("Monstrous Rat", 95,90));
			break;
		  case "Dorc":
		  // Both spellings get the same list. Example: at level 87, "D'orc Elite" (81 to 90) and
		  // "Duke of D'orcs" (85 to 90) both match, so each has a 50% chance.
		  case "D'orc":
			mLvlRange.Add(new monsterLvlRange("Young D'orc", 1,10));
			mLvlRange.Add(new monsterLvlRange("D'orc Serf", 11,20));
			mLvlRange.Add(new monsterLvlRange("Country D'orc", 21,30));
			mLvlRange.Add(new monsterLvlRange("City D'orc", 31,40));
			mLvlRange.Add(new monsterLvlRange("D'orc", 41,50));
			mLvlRange.Add(new monsterLvlRange("Working D'orc", 51,60));
			mLvlRange.Add(new monsterLvlRange("D'orc Manager", 61,70));
			mLvlRange.Add(new monsterLvlRange("Snazzy D'orc", 71,80));
			mLvlRange.Add(new monsterLvlRange("D'orc Elite", 81,90));
			mLvlRange.Add(new monsterLvlRange("Duke of D'orcs", 85,90));
			break;
		  case "Turtoom":
			mLvlRange.Add(new monsterLvlRange("Baby Turtoom", 21,30));
			mLvlRange.Add(new monsterLvlRange("Bland Turtoom", 31,40));
			mLvlRange.Add(new monsterLvlRange("Spiffy Turtoom", 41,50));
			mLvlRange.Add(new monsterLvlRange("Shiny Turtoom", 51,60));
			mLvlRange.Add(new monsterLvlRange("Medium Turtoom", 56,65));
			mLvlRange.Add(new monsterLvlRange("Casual Turtoom", 61,70));
			mLvlRange.Add(new monsterLvlRange("Husky Turtoom", 66,75));
			mLvlRange.Add(new monsterLvlRange("Bright Turtoom", 71,80));
			mLvlRange.Add(new monsterLvlRange("Splashy Turtoom", 76,85));
			mLvlRange.Add(new monsterLvlRange("Camo Turtoom", 81,90));
			break;
		  case "Void":
			// One band covers levels 11 to 90, so every Void mob in that range gets this name.
			mLvlRange.Add(new monsterLvlRange("Void Minion", 11,90));
			break;
		  case "Beast":
			mLvlRange.Add(new monsterLvlRange("Gargauntupine", 61,70));
			mLvlRange.Add(new monsterLvlRange("Rabid Gargauntupine", 71,80));
			mLvlRange.Add(new monsterLvlRange("Massive Gargauntupine", 81,90));
			break;
		  case "Flying":
			mLvlRange.Add(new monsterLvlRange("Bitty Bat", 11,20));
			mLvlRange.Add(new monsterLvlRange("Bigger Bat", 21,30));
			mLvlRange.Add(new monsterLvlRange("Biggum Bat", 31,40));
			mLvlRange.Add(new monsterLvlRange("Biggumer Bat", 41,50));
			mLvlRange.Add(new monsterLvlRange("Biggumest Bat", 51,60));
			break;
		  case "Slemor":
			// Four identical bands, so at levels 1 to 65 each colour is picked with a 25% chance.
			mLvlRange.Add(new monsterLvlRange("Green Slemor", 1,65));
			mLvlRange.Add(new monsterLvlRange("Red Slemor", 1,65));
			mLvlRange.Add(new monsterLvlRange("Purple Slemor", 1,65));
			mLvlRange.Add(new monsterLvlRange("Teal Slemor", 1,65));
			break;
		  default:
			return null;
	  }
	  return mLvlRange;
	}
}
