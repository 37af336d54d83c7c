/*
 * Holds shared game tables: the ordered list of every mob name with index constants into it, fixed
 * sound cue offsets, and an error-code table with a message lookup. The mob and error lookups scan
 * linearly and fall back to their first entry when nothing matches.
 */
using UnityEngine;

namespace MasterConstList
{
	public class MobNameConstants
	{
		public static readonly string[]	All_Mob_Names = { "Goblin Tween", "Goblin Peon", "Goblin Snotler", "Goblin", 
			"Goblin Grunt", "Goblin Fighter", "Goblin Warrior", "Goblin Queen", "Goblin King",
			"Small Big Rat", "Big Rat", "Bigger Rat", "Really Big Rat", "Small Giant Rat", "Giant Rat",
			"Rabid Giant Rat", "Big Giant Rat", "Really Big Giant Rat", "Monstrous Rat",
			"Young D'orc", "D'orc Serf", "Country D'orc", "City D'orc", "D'orc", "Working D'orc",
			"D'orc Manager", "Snazzy D'orc", "D'orc Elite", "Duke of D'orcs",
			"Baby Turtoom", "Bland Turtoom", "Spiffy Turtoom", "Shiny Turtoom", "Medium Turtoom",
			"Casual Turtoom", "Husky Turtoom", "Bright Turtoom", "Splashy Turtoom", "Camo Turtoom", 
			"Void Minion", "Bitty Bat", "Bigger Bat", "Biggum Bat", "Biggumer Bat", "Biggumest Bat",
			"Gargauntupine", "Massive Gargauntupine", "Rabid Gargauntupine", "Goblin Tutor",
			"Teeny Giant Rat",
			"Super D'orc", "Master Void Minion", "Angry Turtoom", "Goblin Wizard", "The Obliterator",
			"Speedy", "Thargor", "The Obliterati", "Murgie"};
		
		// * Important * - This is the array position of the Boss that starts the tutorial.
		public static int firstTutorialBossIndex = 48;
		/// <summary>
		/// In the array as listed, index 48 is "Goblin Tutor" and index 50 is "Super D'orc"; both
		/// indexes must change if names are inserted ahead of them.
		/// </summary>
		public static int firstRealBossIndex = 50;
		
		public static int FindIndexOfMobByName(string name)
		{
			for (int a = 0; a < All_Mob_Names.Length; a++)
			{
				if (All_Mob_Names[a] == name)
					return a;
			}
			// A missing name returns 0, the same index as "Goblin Tween", so a caller cannot tell
			// a miss from the first mob.
			return 0;
		}
		
	}
	
	public class SoundConstants
	{
		
		/// <summary>
		/// Offsets rise in order and start at 0.
		/// </summary>
		public static readonly float[] Battlefield_Sound_Times = { 0f, 54.750f, 100.862f, 143.529f, 183.856f };
		public static readonly float[] Spellbook_Sound_Times = { 0f };
		public static readonly float Projectile_Sound_Delay = 0f;
	}
	
	public static class ErrorList
	{
		/// <summary>
		/// Error codes and their messages. The first row is the default
		/// returned when a code is not found.
		/// </summary>
		public static string[,] errorList = { { "Default", "ErrorString Not Found" },
		                                              {"MCL0SL01", "OutOfRangeException: idx in GetStorylineString(int,int)"},
		                                              {"MCL0SL02", "Level not high enough to access this item"},
		                                              {"MCL0SL03", "OutOfRangeException: i in GetNewStorylineString(int)"},
		                                              {"MCL0SL04", "New storylinestring not found with given level"},
		};
		public static string GetErrorString(string error)
		{
			// GetLength(0) counts rows, so each code/message pair is checked once.
			for (int i = 0; i < errorList.GetLength(0); i++)
			{
				if (error == errorList[i,0])
					return errorList[i,1];
			}
			// Row 0 is the fallback, so an unknown code yields "ErrorString Not Found"; looking up
			// "Default" itself yields the same message.
			return errorList[0,1];
		}
	}
}
