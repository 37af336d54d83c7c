/*
 * Defines the spell catalogue and its tooltip and passive-rank rules. Spell is a read-only record
 * that builds its own tooltips. A passive is recognized by whether its Name contains "Excellency"
 * or "Mastery", and that choice sets both the cost table in PassiveCost and the unlock offset in
 * UnAvailablePassiveTooltipDisplay. Spells holds one static instance per spell, FindSpellByName
 * maps names back to them, and PassiveAvailable turns a rank number into the player level that
 * unlocks it.
 */
using System.Text.RegularExpressions;

namespace MasterConstList.MasterSpellsList
{
	public struct Spell
	{
		private readonly string name;
		private readonly int matches;
		private readonly int xpCost;
		private readonly string desc;
		private readonly string effect;
		private readonly string type;
		private readonly int avail;
		/// <summary>
		/// The catalogue stores values such as 1, 0, 4, 9, 10, -1 and -2 here; this struct only
		/// stores and returns the value and never interprets it.
		/// </summary>
		private readonly int cnt;
		private readonly string elem;
		
		public Spell(string Name, int Matches, int XPCost, string Effect, int Cnt, string Elem, string Type,
		             string Desc, int Avail)
		{
			name = Name;
			matches = Matches;
			xpCost = XPCost;
			desc = Desc;
			effect = Effect;
			type = Type;
			avail = Avail;
			cnt = Cnt;
			elem = Elem;
		}
				
		public string Name
		{
			get
			{
				return name;
			}
		}
		public int Matches
		{
			get
			{
				return matches;
			}
		}
		public int XPCost
		{
			get
			{
				return xpCost;
			}
		}
		public string Desc
		{
			get
			{
				return desc;
			}
		}
		public string Effect
		{
			get
			{
				return effect;
			}
		}
		public string Type
		{
			get
			{
				return type;
			}
		}
		public int Cnt
		{
			get
			{
				return cnt;
			}
		}
		public string Elem
		{
			get
			{
				return elem;
			}
		}
		public int Avail
		{
			get
			{
				return avail;
			}
		}
		public string TooltipDisplay
		{
			get
			{
				// Matches is concatenated as a plain number, while XPCost uses "N0", which adds
				// culture-specific group separators; under an English culture 25000 becomes
				// "25,000".
				return "[FFCC33]" + name.ToUpper() + "\n\n[FFFFFF]" + desc +"\n\n[00FFFF]" + matches + " matches to empower" +
					"\n\n[FFCC33]" + xpCost.ToString("N0") +" XP";
			}
		}
		public string Tooltip4CantAfford
		{
			get
			{
				// Same text as TooltipDisplay, with the XP cost in red.
				string text = "[FFCC33]" + name.ToUpper() + "\n\n[FFFFFF]" + desc +"\n\n[00FFFF]" + matches + " matches to empower" +
					"\n\n[FF0000]" + xpCost.ToString("N0") +" XP";
				return text;
			}
		}
		public string UnAvailableTooltipDisplay
		{
			get
			{
				// Adds the unlock level after the red cost; Hurricane ends in "25,000 XP -
				// Unlocked at Level 38" under an English culture.
				string text = "[FFCC33]" + name.ToUpper() + "\n\n[FFFFFF]" + desc +"\n\n[00FFFF]" + matches + " matches to empower" +
					"\n\n[FF0000]" + xpCost.ToString("N0") +" XP - Unlocked at Level " + avail.ToString();
				return text;
			}
		}
		public string ToolbarTooltipDisplay
		{
			get
			{
				return "[FFCC33]" + name.ToUpper() + "\n[FFFFFF]" + desc;
			}
		}
		public string SpellbookToolbarTooltipDisplay
		{
			get
			{
				return "[FFCC33]" + name.ToUpper();
			}
		}
		
		public string OwnedTooltipDisplay
		{
			get
			{
				// For spells already owned, the cost line is replaced with "Known!".
				return "[FFCC33]" + name.ToUpper() + "\n\n[FFFFFF]" + desc +"\n\n[00FFFF]" + matches + " matches to empower" +
					"\n\n[FFCC33]" + "Known!";
			}				
		}
		// Use for passives only
		public string MaxPassiveTooltipDisplay
		{
			get
			{
				// No line break comes before the color tag, so "Max!" follows the description
				// after two line breaks.
				return "[FFCC33]" + name.ToUpper() + "\n\n[FFFFFF]" + desc + "[FFCC33]" +"\n\nMax!";
			}
		}
		
		/// <summary>
		/// If the rank has no cost left, this returns the max tooltip. Otherwise it shows the red
		/// cost plus the level that unlocks the next rank. Excellency rank 3 unlocks at
		/// PassiveAvailable(3) = 3*5-5 = 10.
		/// </summary>
		public string UnAvailablePassiveTooltipDisplay(int passiveLevel)
		{
			string returnString = PassiveTooltipDisplay(passiveLevel);
			// Comparing against a freshly built max tooltip detects that PassiveCost returned 0.
			if (returnString == MaxPassiveTooltipDisplay)
				return returnString;
			
			returnString = PassiveTooltipCantAfford(passiveLevel) + "\n";
			int unlockLevel;
			if (Regex.Match(Name, "Excellency").Success)
			{
				unlockLevel = Spells.PassiveAvailable(passiveLevel);
			}
			else
			{
				// Every other passive is offset by five ranks, so Mastery rank 1 unlocks at
				// PassiveAvailable(6) = 25 and rank 10 at PassiveAvailable(15) = 70.
				unlockLevel = Spells.PassiveAvailable(5 + passiveLevel);
			}
			returnString = returnString + "Unlock Next Rank at Level " + unlockLevel.ToString();
			return returnString;
			
		}
		
		public string PassiveTooltipDisplay(int passiveLevel)
		{
			string returnString = "[FFCC33]" + name.ToUpper() + "\n\n[FFFFFF]" + desc +"\n\n[FFCC33]";
			string passiveCost = PassiveCost(passiveLevel).ToString("N0");
			// The check compares formatted text and relies on "N0" rendering zero as "0". A zero
			// cost means the rank is past the table, so the max tooltip is shown instead.
			if (passiveCost == "0")
				return MaxPassiveTooltipDisplay;
			// PassiveCost returns 99999999 for a name with neither keyword. That match relies on
			// the culture formatting it as "99,999,999", and when it matches, the rank number is
			// shown instead of a cost.
			if (passiveCost == "99,999,999")
			{
				passiveCost = passiveLevel.ToString();
			}
			returnString = returnString + passiveCost + " XP";
			return returnString;
		}
		
		public string PassiveTooltipCantAfford(int passiveLevel)
		{
			string returnString = "[FFCC33]" + name.ToUpper() + "\n\n[FFFFFF]" + desc +"\n\n[FF0000]" ;
			// Same rules as PassiveTooltipDisplay, with the cost in red.
			string passiveCost = PassiveCost(passiveLevel).ToString("N0");
			if (passiveCost == "0")
				return MaxPassiveTooltipDisplay;
			if (passiveCost == "99,999,999")
			{
				passiveCost = passiveLevel.ToString();
			}
			returnString = returnString + passiveCost + " XP";
			return returnString;
		}

        /// <summary>
        /// Returns the XP cost of a rank. The Excellency table covers ranks 1 to 5, where rank 3
        /// costs 4000; the Mastery table covers ranks 1 to 10, where rank 9 costs 35000. A rank
        /// outside its table costs 0, which the tooltips treat as maxed.
        /// </summary>
        public int PassiveCost(int level)
        {
            // Regex.Match with a plain word works as a substring test, so any name containing
            // "Excellency" uses this table; it is checked before Mastery.
            if (Regex.Match(Name, "Excellency").Success)
            {
                switch (level)
                {
                    case 1:
                        return 1000;
                    case 2:
                        return 2000;
                    case 3:
                        return 4000;
                    case 4:
                        return 6000;
                    case 5:
                        return 8000;
                    default:
                        return 0;
                }
            }
            if (Regex.Match(Name, "Mastery").Success)
            {
                switch (level)
                {
                    case 1:
                        return 10000;
                    case 2:
                        return 15000;
                    case 3:
                        return 15000;
                    case 4:
                        return 20000;
                    case 5:
                        return 20000;
                    case 6:
                        return 25000;
                    case 7:
                        return 25000;
                    case 8:
                        return 30000;
                    case 9:
                        return 35000;
                    case 10:
                        return 50000;
                    default:
                        return 0;
                        
                }
            }
			// A name with neither keyword falls through to this value, and PassiveTooltipDisplay
			// then shows the rank number instead of it.
			return 99999999;
        }
	}

    public class Spells
    {
		/// <summary>
		/// Fallback that FindSpellByName returns; "Null" fills the text fields and Avail is 1.
		/// </summary>
		public static readonly Spell Default_Spell = new Spell("Default", 0, 0,"Null", 0, "Null", "Null", "Null", 1);
        
		// Passive Spells
		public static readonly Spell Fire_Excellency = new Spell("Fire Excellency", 0, 1000, "Passive", 0, "Null", "Fire",
		                                               "Increases the base damage\nof all fire balls.", 1);
		/// <summary>
		/// Argument order is name, matches, XP cost, effect, Cnt, element, type, description,
		/// unlock level. Every passive has effect "Passive", element "Null", zero matches and
		/// unlock level 1, and its XPCost equals the rank 1 cost in PassiveCost.
		/// </summary>
		public static readonly Spell Fire_Mastery = new Spell("Fire Mastery", 0, 10000, "Passive", 0, "Null", "Fire",
		                                               "Dramatically increases the\nbase damage of all fire balls.", 1);
		public static readonly Spell Earth_Excellency = new Spell("Earth Excellency", 0, 1000, "Passive", 0, "Null", "Earth",
		                                               "Increases the base damage\nof all earth missiles.", 1);
		public static readonly Spell Earth_Mastery = new Spell("Earth Mastery", 0, 10000, "Passive", 0, "Null", "Earth",
		                                               "Dramatically increases the\nbase damage of all earth\nmissiles.", 1);
		public static readonly Spell Air_Excellency = new Spell("Air Excellency", 0, 1000, "Passive", 0, "Null", "Air",
		                                               "Increases the base damage\nof all air darts.", 1);
		public static readonly Spell Air_Mastery = new Spell("Air Mastery", 0, 10000, "Passive", 0, "Null", "Air",
		                                               "Dramatically increases the\nbase damage of all air darts.", 1);
		public static readonly Spell Water_Excellency = new Spell("Water Excellency", 0, 1000, "Passive", 0, "Null", "Water",
		                                               "Increases the base damage\nof all water globes.", 1);
		public static readonly Spell Water_Mastery = new Spell("Water Mastery", 0, 10000, "Passive", 0, "Null", "Water",
		                                               "Dramatically increases the\nbase damage of all water\nglobes.", 1);
		
        /// <summary>
        /// Single-rune destroy spells have Cnt 1. The whole-element versions below have Cnt 0 and
        /// need 100 matches: Gust takes 5 matches and 50 XP, while Hurricane takes 100 matches and
        /// 25000 XP.
        /// </summary>
        public static readonly Spell Gust = new Spell("Gust", 5, 50, "Destroy Rune", 1, "Air", "Air", "Destroys any air rune in\nthe tower with a gust.", 1);
        public static readonly Spell Ignite = new Spell("Ignite", 5, 1000, "Destroy Rune", 1, "Fire", "Fire", "Burns any single fire\nrune.", 7);
        public static readonly Spell Crack = new Spell("Crack", 5, 100, "Destroy Rune", 1, "Earth", "Earth", "Destroy any earth rune\nin the tower.", 4);
        public static readonly Spell Burst = new Spell("Burst", 5, 1000, "Destroy Rune", 1, "Water", "Water", "Destroys any one water\nrune in the tower.", 9); 
        public static readonly Spell Hurricane = new Spell("Hurricane", 100, 25000, "Destroy Rune", 0, "Air", "Air", "Destroys all air runes\nin the tower.", 38);
        public static readonly Spell Firestorm = new Spell("Firestorm", 100, 50000, "Destroy Rune", 0, "Fire", "Fire", "Destroys all fire runes\nin the tower.", 48);
        public static readonly Spell Earthquake = new Spell("Earthquake", 100, 35000, "Destroy Rune", 0, "Earth", "Earth", "Destroys all earth runes\nin the tower.", 43); 
        public static readonly Spell Tsunami = new Spell("Tsunami", 100, 50000, "Destroy Rune", 0, "Water", "Water", "Destroys all water runes\nin the tower.", 53);
        /// <summary>
        /// The field is named Blast but its Name is "Gale", so every tooltip for it reads GALE.
        /// </summary>
        public static readonly Spell Blast = new Spell("Gale", 50, 5000, "Push", 0, "All", "Air", "Pushes all mobs back.", 23);
        public static readonly Spell Burn = new Spell("Burn", 30, 3000, "Destroy Rune", 1, "All", "Fire", "Burns and destroys one rune.", 21);
        public static readonly Spell Sandblast = new Spell("Sandblast", 30, 3000, "Unearth", 4, "Null", "Earth", "Unearths a combination of\ngems and gold pieces.", 18);
        public static readonly Spell Healing_Well = new Spell("Healing Well", 30, 3000, "Heal", 10, "Null", "Water", 
			"Waters from the mystical\nHealing Spring replinish\nthe life of the tower.", 14);

        public static readonly Spell Whirlwind = new Spell("Whirlwind", 30, 3000, "Shuffle", 0, "All", "Air",
			"A small breeze quickly\nturns into a Whirlwind,\nwhich remixes the entire\nboard.", 12);
		
        public static readonly Spell Inferno = new Spell("Inferno", 50, 5000, "Destroy Rune", 9, "All", "Fire", 
			"An inferno destroys all\nblocks around the selected\nrune.", 31);
		
        /// <summary>
        /// Negative Cnt values appear only on these two spells, -1 for Bury and -2 for Geyser, both
        /// with the "Destroy Rune" effect.
        /// </summary>
        public static readonly Spell Bury = new Spell("Bury", 50, 5000, "Destroy Rune", -1, "All", "Earth", "Destroys an entire row\nof runes.", 28);
        public static readonly Spell Geyser = new Spell("Geyser", 50, 5000, "Destroy Rune", -2, "All", "Water", "Destroys an entire column\nof runes.", 33);
		
		/// <summary>
		/// This is an instance method even though it returns static fields. It matches names
		/// exactly and case-sensitively, and on a miss it logs the name and returns Default_Spell.
		/// </summary>
		public Spell FindSpellByName(string name)
		{
			switch (name) {
                case "Fire Excellency":
                    return Spells.Fire_Excellency;
                case "Fire Mastery":
                    return Spells.Fire_Mastery;
                case "Earth Excellency":
                    return Spells.Earth_Excellency;
                case "Earth Mastery":
                    return Spells.Earth_Mastery;
                case "Air Excellency":
                    return Spells.Air_Excellency;
                case "Air Mastery":
                    return Spells.Air_Mastery;
                case "Water Excellency":
                    return Spells.Water_Excellency;
                case "Water Mastery":
                    return Spells.Water_Mastery; 
				case "Gust":
                    return Spells.Gust;
                case "Ignite":
                    return Spells.Ignite;
                case "Crack":
                    return Spells.Crack;
                case "Burst":
                    return Spells.Burst;
                case "Hurricane":
                    return Spells.Hurricane;
                case "Firestorm":
                    return Spells.Firestorm;
                case "Earthquake":
                    return Spells.Earthquake;
                case "Tsunami":
                    return Spells.Tsunami;
                // Blast's own Name is "Gale"; both lead to it.
                case "Gale":
                case "Blast":
                    return Spells.Blast;
                case "Burn":
                    return Spells.Burn;
                case "Sandblast":
                    return Spells.Sandblast;
                case "Healing Well":
                    return Spells.Healing_Well;
                case "Whirlwind":
                    return Spells.Whirlwind;
                case "Inferno":
                    return Spells.Inferno;
                case "Bury":
                    return Spells.Bury;
                case "Geyser":
                    return Spells.Geyser;
                default:
                    UnityEngine.Debug.Log("Error: Can't find " + name + " [FindSpellByName() in MasterConstList.cs]");
                    return Spells.Default_Spell;
            }
		}

        /// <summary>
        /// Rank 1 or less gives 1, ranks 2 to 15 give 5n-5 (rank 8 gives 35, rank 15 gives 70), and
        /// any rank above 15 gives 0.
        /// </summary>
        public static int PassiveAvailable(int passiveNumber)
        {
            // This returns the player level at which a new passive unlocks.

            if (passiveNumber <= 1)
                return 1;
            else if (passiveNumber > 15)
                return 0;
            else
                return (passiveNumber * 5) - 5;
        }
    }
}
