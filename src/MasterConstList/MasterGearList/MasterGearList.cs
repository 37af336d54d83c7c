/*
 * Defines the shop gear catalogue. Gear is a read-only record of one item's name, amount, gold
 * cost, level, duration, description and unlock level, and it builds its own tooltip text with
 * color tags. Gears holds one static instance per item. FindGearByName maps a name string back to
 * its instance, and on an unknown name it logs and returns Default_Gear.
 */
using UnityEngine;

namespace MasterConstList.MasterGearList
{
	public struct Gear
	{
		private readonly string name;
        private readonly int amount;
        private readonly int goldCost;
        private readonly int level;
        private readonly float duration;
		private readonly string desc;
        /// <summary>
        /// Player level at which the item unlocks; of the tooltips, only UnAvailableTooltipDisplay
        /// shows it.
        /// </summary>
        private readonly int avail;
		
		public Gear(string name, int amount, int goldCost, int level, float duration, string desc, int Avail)
		{
			this.name = name;
			this.amount = amount;
			this.goldCost = goldCost;
			this.level = level;
			this.duration = duration;
			this.desc = desc;
            avail = Avail;
		}
		
		public string Name
		{
			get
			{
				return name;
			}
		}
		public int Amount
		{
			get
			{
				return amount;
			}
		}
		public int GoldCost
		{
			get
			{
				return goldCost;
			}
		}
		public int Level
		{
			get
			{
				return level;
			}
		}
		public float Duration
		{
			get
			{
				return duration;
			}
		}
		public string Desc
		{
			get
			{
				return desc;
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
				// Each bracketed hex code sets the color of the text after it: the upper-cased
				// name is gold, the description white and the price gold again. For Web this gives
				// "[FFCC33]WEB\n\n[FFFFFF]A deceptively...\n\n[FFCC33]300 Gold".
				return "[FFCC33]" + name.ToUpper() + "\n\n[FFFFFF]" + desc +"\n\n[FFCC33]" + goldCost.ToString() + " Gold";
			}
		}
        public string UnAvailableTooltipDisplay
        {
            get
            {
                // Same layout as TooltipDisplay, but the price is red and the unlock level is
                // added; Web ends in "300 Gold - Unlocked at Level 46".
                string text = "[FFCC33]" + name.ToUpper() + "\n\n[FFFFFF]" + desc + "\n\n[FF0000]" + goldCost.ToString() + " Gold - Unlocked at Level " + avail.ToString();
                return text;
            }
        }
		public string TooltipCantAfford
		{
			get
			{
				// Differs from TooltipDisplay only in the red price color.
				return "[FFCC33]" + name.ToUpper() + "\n\n[FFFFFF]" + desc +"\n\n[FF0000]" + goldCost.ToString() + " Gold";
			}
		}
		public string ToolbarTooltipDisplay
		{
			get
			{
				// Shorter toolbar form, with single line breaks and no price.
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
	}
    public class Gears
    {
		/// <summary>
		/// Fallback that FindGearByName returns for unknown names; all its numbers are zero except
		/// an unlock level of 1.
		/// </summary>
		public static readonly Gear Default_Gear = new Gear("Default", 0, 0, 0, 0, "Default", 1);
				
        /// <summary>
        /// Argument order is name, amount, gold cost, level, duration, description, unlock level.
        /// Every item here has amount 0 and level 1, while the unlock levels differ: Shortsword
        /// unlocks at 1 and Silver Longsword at 36.
        /// </summary>
        public static readonly Gear Shortsword = new Gear("Shortsword", 0, 100, 1, 0, "A shortsword does a little\nbit of damage to the bad\nguys.", 1);
        public static readonly Gear Bone_Longsword = new Gear("Bone Longsword", 0, 250, 1, 0, "The bone sword carved from\na large leg-of-something.\nSharpened to a cruel blade,\nit takes out your enemy." , 22);
		public static readonly Gear Silver_Longsword = new Gear("Silver Longsword", 0, 500, 1, 0, "This nifty silver longsword\nthat sparkles with every slash.\nShiny!", 36); 
        public static readonly Gear Fishing_Net = new Gear("Fishing Net", 0, 150, 1, 3, "A well-crafted fishing net\nknotted to be sturdy and\nserviceable. This will hold\nyour enemy in place for awhile!", 8);
        public static readonly Gear Web = new Gear("Web", 0, 300, 1, 7.0f, "A deceptively strong sheer\nweb that immobilizes your\nenemy.", 46);
		public static readonly Gear Attack_Dummy = new Gear("Attack Dummy", 0, 350, 1, 5, "A big stuffed dummy that blocks\nyour enemy's attack.", 6);
        public static readonly Gear Blockade = new Gear("Blockade", 0, 600, 1, 10f, "A wall of hewn stone that stops\nthe enemy in his tracks.", 32);
		public static readonly Gear Grease = new Gear("Grease", 0, 200, 1, 3, "This black goopy glob of\ngrease slows down your\nenemy while making a mess.", 11);
        public static readonly Gear Frost_Wand = new Gear("Frost Wand", 0, 1000, 1, 8.0f, "This white glittering\nwand of frost spews out\na freezing attack.", 42);
		public static readonly Gear Grenado = new Gear("Grenado", 0, 1000, 1, 0, "Drop a grenado and cause\na world of hurt.", 16);
		public static readonly Gear Amplifier = new Gear("Amplifier", 0, 1500, 1, 0, "Drop an amplifier in the\nfield, and it will turn\none magic ball into ten!", 26);
		
		/// <summary>
		/// This is an instance method even though it returns static fields, so a caller needs a
		/// Gears object to use it. Matching is exact and case-sensitive on the display Name.
		/// </summary>
		public Gear FindGearByName(string name)
		{
			switch (name) {
                case "Shortsword":
                    return Gears.Shortsword;
                case "Bone Longsword":
                    return Gears.Bone_Longsword;
                case "Silver Longsword":
                    return Gears.Silver_Longsword;
                case "Fishing Net":
                    return Gears.Fishing_Net;
                case "Web":
                    return Gears.Web;
                case "Attack Dummy":
                    return Gears.Attack_Dummy;
                case "Blockade":
                    return Gears.Blockade;
                case "Grease":
                    return Gears.Grease;
                case "Frost Wand":
                    return Gears.Frost_Wand;
                case "Grenado":
                    return Gears.Grenado;
                case "Amplifier":
                    return Gears.Amplifier;
                default:
                    Debug.Log("Error:  FindGearByName() in MasterConstList.cs");
                    return Gears.Default_Gear;
            }
		}
	}
}
