/*
 * Supplies the help system's content as fixed lookup tables. GetScenes lists the seven scenes,
 * GetTopicsByScene gives each scene's topic names, and GetTextByTopic maps a topic name to its
 * help paragraph. A caller walks from scene to topics to text, so every name returned by
 * GetTopicsByScene must match a case label in GetTextByTopic exactly. TopicCount decides whether
 * GetTopicsByScene looks a scene up at all. The subtopic methods hold no entries, so HasSubtopics
 * gives false and the subtopic lookups give an empty array or the not-found text. No state is kept
 * between calls.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MasterConstList {
public static class HelpTexts {
	
	private static Dictionary<string, int> topicsByScene;
	
	private static Dictionary<string, int> topicsByTopic;
	
	private static Dictionary<string, int> subtopicsByTopic;
	
	private static Dictionary<string, int> texts;
	
	private static Dictionary<string, int> textsByTopicAndSubTopic;

	/// <summary>
	/// Returns a new array of topic names for a scene, in display order. Matching is exact and
	/// case-sensitive, and an unknown or null scene returns an empty array, never null.
	/// </summary>
	public static string[] GetTopicsByScene(string scene) {
		
		// Starts empty so any path that skips the switch still returns a zero-length array.
		string[] topics = new string[0];
		
		// A scene only gets its topics if TopicCount knows it, so a case added below without a
		// non-zero case in TopicCount leaves that scene with an empty list. For example,
		// "Battlefield" gives 16 here, passes the check and reaches the 16-name array.
		int tCnt = TopicCount(scene);
		
		if(tCnt == 0) return topics;
		
		// The array lengths here equal the counts in TopicCount (16, 5, 7, 6, 10, 4, 5). This
		// method only tests that count against zero, but TopicCount is public and reports the
		// length on its own, so keep the two equal when a list changes.
		switch(scene) {
			case "Battlefield":
				// Names are returned in this order, and each needs a case in GetTextByTopic or its
				// help shows the not-found text.
				topics = new string[16] { "Tower", "Runes", "Match 3", "Match 4", "Match 5", "Match 5 (L-Shape)", "Match 6", "Match 7", 
					"Health Bar", "Green Gem", "Purple Gem", "Level Progress", "Boss Health", "Hotbar / Toolbar", "Monsters", "Level Summary" };
				break;
			case "Main Menu":
				// Profile, Bestiary and Options are both scene names and topic names.
				// GetTextByTopic keys on the topic string alone, so these entries get the short
				// Main Menu descriptions of those screens.
				topics = new string[5] { "Play", "Profile", "Bestiary", "Options", "Quit" };
				break;
			case "Profile":
				topics = new string[7] { "Create Player", "Reset Player", "Delete Player", "Name", "Badges", "Stats", "Combat Graph" };
				break;
			case "Options":
				topics = new string[6] { "Volume", "Toggle Fullscreen", "Key Bindings", "Resume", "Credits", "Main Menu" };
				break;
			case "Training":
				topics = new string[10] { "Spellbook", "Spell Tooltips", "Passives", "Gear", "Direct Damage", "Barrier", "Stun", "Slow", 
					"Area of Effect", "Finished"};
				break;
			case "Bestiary":
				topics = new string[4] { "Scrolls", "Next", "Previous", "Cards" };
				break;
			case "Story":
				topics = new string[5] { "Intro", "Chapters", "Next Page", "Previous Page", "Back to Level Summary" };
				break;
		}
		
		return topics;
	}
	
	/// <summary>
	/// Maps one topic name to its help paragraph without regard to the scene it came from, so a
	/// topic name has exactly one text across all scenes. Unknown, misspelled or null topics get
	/// the not-found text rather than an exception.
	/// </summary>
	public static string GetTextByTopic(string topic) {
		
		string s = string.Empty;
		
		// Cases are grouped by the scene whose list contains them. Line breaks are embedded with
		// "\n" rather than left to wrapping, so edited text needs its breaks placed by hand.
		switch(topic) {
			/* *** Main Menu Topics *** */
			case "Play":
				// Adjacent literals are joined with +, and each literal after the first starts
				// with "\n", so every literal becomes one displayed line.
				s = "This button launches the game. You must have an active" +
					"\nplayer profile to start the game. Create one using the" +
					"\nProfile button.";
				break;
				
			// Serves the Profile entry of the Main Menu topic list, not the Profile scene, which
			// has its own topics.
			case "Profile":
				s = "Create player profiles here or change the active player" +
					"\nprofile. You can also view detailed stats and" +
					"\naccomplishments for each player profile.";
				break;
				
			case "Bestiary":
				s = "Launch the Bestiary and see all the scrolls you have" +
					"\ncollected.";
				break;
				
			case "Options":
				s = "Change various gameplay options.";
				break;
				
			case "Quit":
				s = "This will exit the game.";
				break;
		
			/* *** Battlefield Topics *** */
			case "Tower":
				s = "The tower is where you make matches of rune tiles to" +
					"\nsend magic bolts toward your enemies.";
				break;
		
			case "Runes":
				s = "There are 5 different types of runes: Earth, Air, Water," +
					"\nFire, and Void. You can grab a tile and move it left," +
					"\nright, up, or down (but not diagonally) to create a match" +
					"\nof at least 3 of the same rune in a row. When you make a" +
					"\nmatch, one magic bolt is launched for each rune that is" +
					"\npart of the match, destroying the rune in the process." +
					"\nThe remaining runes drop down to fill in the space and" +
					"\nnew runes replace empty spots from the top. Bigger" +
					"\nmatches (4, 5, 6, and 7) will launch more magic bolts" +
					"\nand provide extra rewards as well.";
				break;
			
			case "Match 3":
				s = "The most basic type of match. 3 of the same rune across" +
					"\nor vertical.";
				break;
			
			case "Match 4":
				s = "Places a coin in the tower board that you can click on for" +
					"\nbonus gold.";
				break;
			
			case "Match 5":
				s = "Places a gem in the tower board that you can click on for" +
					"\nbonus XP.";
				break;
			
			case "Match 5 (L-Shape)":
				s = "Places a Healing Potion in the tower board that you can" +
					"\nclick on to heal your tower and walls.";
				break;
			
			case "Match 6":
				s = "Places a large treasure chest in the tower board that you" +
					"\ncan click on for a lot of bonus gold.";
				break;
			
			case "Match 7":
				s = "Places a bomb in the tower board that you can click on to" +
					"\ndetonate surrounding runes and send out a lot of magic" +
					"\nbolts.";
				break;
			
			case "Health Bar":
				s = "The green health bar in the top left corner of the screen" +
					"\nis the health of your Tower and Walls. When this health" +
					"\nis depleted, you walls crumble and the monsters invade" +
					"\nyour kingdom. This is bad.";
				break;
			
			case "Green Gem":
				s = "The green gem indicates your current level.";
				break;
			
			case "Purple Gem":
				s = "The purple gem indicates your current wave and the total" +
					"\nnumber of waves on this level. (current wave/total waves)";
				break;
			
			case "Level Progress":
				s = "The purple bar in the top right corner of the screen" +
					"\nindicates your progress towards defeating the current" +
					"\nlevel. As you eliminate foes this bar fills up.";
				break;
			
			case "Boss Health":
				s = "On Boss Battle screens, the level progress bar is" +
					"\nreplaced with Boss Health. Once the Boss Health is" +
					"\ndepleted and you defeat the remaining monsters, you win" +
					"\nthe level.";
				break;
				
			case "Hotbar / Toolbar":
				s = "The bottom of your screen contains your hotbar. You can" +
					"\nput spells on the left 6 buttons for easy casting. You" +
					"\ncan also put 6 pieces of gear on the right 6 buttons for" +
					"\neasy use. In the middle of the hotbar you can see your XP" +
					"\nand gold. Lastly, the hotbar includes a Gear icon to" +
					"\nlaunch the OPTIONS menu and a DICE icon to launch this" +
					"\nhelp system.";
				break;
				
			case "Monsters":
				s = "Sometimes referred to as mobs (short for mobiles, an old" +
					"\ngaming term). Monsters will invade from the right side of" +
					"\nthe screen, cross the battlefield, and attack your walls." +
					"\nYou must defeat them by matching runes, using spells, and" +
					"\nusing gear.";
				break;
				
			case "Level Summary":
				s = "At the end of each level a window will pop up with a" +
					"\nLevel Summary. This shows a variety of stats from the" +
					"\nlevel you just completed. You can access the Story from" +
					"\nthis screen or simply move on to the Training Manual and" +
					"\ncontinue the game.";
				break;
				
			/* *** Profile Topics *** */
			case "Create Player":
				s = "Create a new profile that will start at level 1.";
				break;
			
			case "Reset Player":
				s = "Reset the current player's level, spells, gear, XP, and" +
					"\ngold. Other stats will be retained.";
				break;
			
			case "Delete Player":
				s = "Completely delete a player profile from the game.";
				break;
			
			case "Name":
				s = "Choose a profile to make active.";
				break;
			
			case "Badges":
				s = "These badges indicate which bosses the current player has" +
					"\ndefeated.";
				break;
			
			case "Stats":
				s = "A large number of interesting stats are tracked for each" +
					"\nprofile. Compare your stats to friends and see who is the" +
					"\nbest.";
				break;
			
			case "Combat Graph":
				s = "For serious number crunchers, the combat graph displays" +
					"\nyour stats in an interesting manner.";
				break;
			
			/* *** Options Topics *** */
			case "Volume":
				s = "You can adjust the Music and Sound Effects volume levels" +
					"\nseparately.";
				break;
			
			case "Toggle Fullscreen":
				s = "Clicking this button lets you switch between full screen" +
					"\nand windowed mode of the game.";
				break;
			
			case "Key Bindings":
				s = "If you prefer different hotkeys for your spells and gear" +
					"\nyou can set them here. You can even bind certain spell or" +
					"\ngear locations to mouse buttons if you choose. You cannot" +
					"\nbind anything to left mouse click however.";
				break;
			
			case "Resume":
				s = "When you launch the Options menu from the battlefield you" +
					"\nare given the option to Resume battle where you left off.";
				break;
			
			case "Credits":
				s = "View the credits of the game and see who made Tower of" +
					"\nElements.";
				break;
			
			// Serves the "Main Menu" entry of the Options topic list. Because lookup is by string
			// alone, this is also the text returned when the Main Menu scene name is passed as a
			// topic.
			case "Main Menu":
				s = "Return to the main menu. If you opened the Options menu" +
					"\nin the battlefield, clicking the Main Menu will result in" +
					"\nlosing your progress on the current wave.";
				break;
			
			/* *** Training Topics *** */
			case "Spellbook":
				s = "Click on a spell to train it. You must have enough XP to" +
					"\nafford the spell. Once a spell is bought you own it" +
					"\nforever on that player. You must make matches in battle" +
					"\nto empower your spell. Once it is empowered you can cast" +
					"\nit at will.";
				break;
			
			case "Spell Tooltips":
				s = "If you hover your mouse over a spell you will see a" +
					"\ntolltip that gives you an explanation of what the spell" +
					"\ndoes. It also tells you the number of matches needed to" +
					"\nempower the spell and the XP cost of learning it.";
				break;
			
			case "Passives":
				s = "Passives are SUPER IMPORTANT! They are broken up into 5" +
					"\nlevels of Excellency and 5 levels of Mastery. Each time" +
					"\nyou train a passive your magic bolts of that element do" +
					"\nmore damage. Also, each time you train a passive your" +
					"\ntower and walls become stronger. Finally, for every" +
					"\ncouple points spent in any mastery, your walls will" +
					"\nvisually upgrade in game. They start off unimpressive" +
					"\nbut eventually become quite epic. You must train all 5" +
					"\nlevels of Excellency before you can train in Mastery.";
				break;
			
			case "Gear":
				s = "Click on the gold bag to buy one unity of a type of gear." +
					"\nGear is a expendable. Whenever you use a piece of gear in" +
					"\nbattle you lose one unit. Gear is very powerful and does" +
					"\nnot have to be empowered by making matches like spells." +
					"\nGear can be used at will. The Amplifier is the only type" +
					"\nof gear that has a cooldown between uses.";
				break;
			
			case "Direct Damage":
				s = "This type of gear simply does damage to monsters.";
				break;
			
			case "Barrier":
				s = "These types of gear will prevent monsters from moving" +
					"\npast them. They will have to attack the barrier until it" +
					"\nis destroyed.";
				break;
			
			case "Stun":
				s = "These types of gear will stun a monster in place for a" +
					"\nbrief period of time. Monsters behind them will have to" +
					"\nwait for the stun to wear off before they can move as" +
					"\nwell.";
				break;
			
			case "Slow":
				s = "Grease is targeted to a location on the battlefield and" +
					"\nwill slow the progress of any monster walking through it." +
					"\nFrost Wand slows a specific monster and also does damage" +
					"\nto it.";
				break;
			
			case "Area of Effect":
				s = "Grenado does area effect damage. Amplifier places a" +
					"\ndevice on the battlefield that will cause any magic bolt" +
					"\npassing through it to get copied into multiple bolts that" +
					"\ncross multiple lanes.";
				break;
			
			case "Finished":
				s = "When you are done training spells and buying gear, click" +
					"\nthe Finished button to move on to the next level of" +
					"\nbattle.";
				break;
				
			/* *** Bestiary Topics *** */
			case "Scrolls":
				s = "The first time you collect a scroll from a defeated" +
					"\nmonster you earn a collectible card for that foe. These" +
					"\ncards are stored in your Bestiary.";
				break;
				
			case "Next":
				s = "Click the Next button to move to the next two pages in" +
					"\nyour Bestiary.";
				break;
				
			case "Previous":
				s = "Click on the Previous button to move to the previous two" +
					"\npages in your Bestiary.";
				break;
				
			case "Cards":
				s = "When you click on a card it will launch a window that" +
					"\nshows the monster in detail. The monster will cycle" +
					"\nthrough its animations and show off what it does in the" +
					"\ngame. There are also buttons to watch specific animations" +
					"\nif you so choose.";
				break;
				
			/* *** Story Topics *** */
			case "Intro":
				s = "At the beginning of the game you will receive the first" +
					"\nchapter of the story.";
				break;
				
			case "Chapters":
				s = "After each Boss Battle you will receive a new chapter in" +
					"\nthe story.";
				break;
				
			case "Next Page":
				s = "Move on to the next page in the story.";
				break;
				
			case "Previous Page":
				s = "Move back to a previous page in the story. You can use" +
					"\nthis to read previous chapters as well.";
				break;
				
			case "Back to Level Summary":
				s = "Clicking this will close the story and return you to the" +
					"\nLevel Summary window.";
				break;
				
			// Catches any name without a case, including null and names that differ only in letter
			// case, so a missing entry appears as visible text.
			default:
				s = "Error: Topic not found.";
				break;
		}
		
		return s;
	}
	
	/// <summary>
	/// Builds a combined key such as "Tower-Runes" to switch on. With only the default case
	/// present, every call returns the not-found text whatever the arguments.
	/// </summary>
	public static string GetTextByTopicAndSubtopic(string topic, string subtopic) {
		
		// Concatenation treats a null part as empty, so null arguments give keys such as "-Runes"
		// instead of throwing.
		string s = topic + "-" + subtopic;
		
		switch(s) {
				
			/* *** None yet *** */		
				
			default:
				// This overwrites the combined key, so the key itself is never returned.
				s = "Error: Topic not found.";
				break;
		}
		
		return s;
	}
	
	/// <summary>
	/// Returns false for every topic, because the switch has only the default case and b also
	/// starts false. Giving a topic subtopics takes a case here that sets b to true, along with
	/// entries in GetSubtopicsByTopic and GetTextByTopicAndSubtopic.
	/// </summary>
	public static bool HasSubtopics(string topic) {
		
		bool b = false;
		switch(topic) {
				
			/* *** None yet *** */
			
			default:
				b = false;
				break;
		}
		
		return b;
	}
	
	/// <summary>
	/// Ignores the topic and returns a new empty array, consistent with HasSubtopics returning
	/// false.
	/// </summary>
	public static string[] GetSubtopicsByTopic(string topic) {
		
		string[] subtopics = new string[0];
		
		return subtopics;
	}
	
	/// <summary>
	/// Reports how many topics GetTopicsByScene returns for a scene, using the same exact,
	/// case-sensitive scene names. Unknown or null scenes fall to the default and give 0, which is
	/// what makes GetTopicsByScene return an empty array.
	/// </summary>
	public static int TopicCount(string scene) {
		
		int c = 0;
		
		switch(scene) {
			case "Battlefield":
				c = 16;
				break;
			case "Training":
				c = 10;
				break;
			case "Bestiary":
				c = 4;
				break;
			case "Profile":
				c = 7;
				break;
			case "Main Menu":
				c = 5;
				break;
			case "Story":
				c = 5;
				break;
			case "Options":
				c = 6;
				break;
			default:
				c = 0;
				break;
		}
		
		return c;
	}
	
	/// <summary>
	/// Lists the seven scenes that have topics, each matching a non-zero case in TopicCount and
	/// GetTopicsByScene. A new array is built on every call, so a caller can change it without
	/// affecting later calls.
	/// </summary>
	public static string[] GetScenes() {
	
		string[] scenes = new string[7] { "Main Menu", "Profile", "Options", 
			"Battlefield", "Training", "Bestiary", "Story" };
		return scenes;
	}
}
}
