/*
 * Holds fixed boss stats as read-only values and looks them up by display name. Each boss is one
 * bossStats struct, built once as a static field of BossStats. GetStatsByName maps a display name
 * such as "The Obliterator" to one of those fields. An unknown name gives a zeroed struct, not an
 * error.
 */
using System;

namespace MasterConstList.BossStatConstants
{
	// Boss Stats
	// Width -> Now defined as Positive x-Direction; Must be even if it is changed.
	// The int[] return will return in (damage, spread) form.

	public struct bossStats
	{
		private readonly float movementSpeed;
		private readonly float attackSpeed;
		private readonly int maxHealth;
		private readonly float width;
		private readonly int damage;
		private readonly int spread;

		public bossStats(float mvSpd, float atkSpd, int health, float w, int dmg, int sprd)
		{
			movementSpeed = mvSpd;
			attackSpeed = atkSpd;
			maxHealth = health;
			width = w;
			damage = dmg;
			spread = sprd;
		}

		public float MovementSpeed
		{
			get
			{
				return movementSpeed;
			}
		}
		public float AttackSpeed
		{
			get
			{
				return attackSpeed;
			}
		}
		public int MaxHealth
		{
			get
			{
				return maxHealth;
			}
		}
		public float Width
		{
			get
			{
				return width;
			}
		}
		/// <summary>
		/// A new two-element array is built on every read, so a caller can change it without
		/// touching the boss's stored values; index 0 is damage and index 1 is spread.
		/// </summary>
		public int[] DamageNSpread
		{
			get
			{
				return new int[] { damage, spread };
			}
		}
	}
	public static class BossStats
	{
		/// <summary>
		/// Argument order is movement speed, attack speed, max health, width, damage, spread; for
		/// example, MasterVoidMinion has 500 health and deals 200 damage with spread 20.
		/// </summary>
		public static readonly bossStats MasterVoidMinion = new bossStats(0.5f, 0.5f, 500, 0f, 200, 20);
		public static readonly bossStats AngryTurtoom = new bossStats(0.35f, 1f, 1500, 0f, 175, 18);
		public static readonly bossStats GoblinWizard = new bossStats(0f, 0.75f, 1250, 0f, 150, 15);
		public static readonly bossStats Obliterator = new bossStats(0f, 0.8f, 2000, 0f, 500, 50);
		public static readonly bossStats Speedy = new bossStats(2.5f, 2f, 2150, 0f, 300, 30);
		public static readonly bossStats Thargor = new bossStats(1f, 0.5f, 7500, 0f, 2000, 200);
		public static readonly bossStats Obliterati = new bossStats(0f, 0.8f, 1500, 0f, 500, 50);
		public static readonly bossStats Murgie = new bossStats(0.4f, 1f, 10000, 0f, 600, 75);
		
		public static bossStats GetStatsByName(string bossName)
		{
			switch (bossName)
			{
				case "Master Void Minion":
					return MasterVoidMinion;
				case "Angry Turtoom":
					return AngryTurtoom;
				case "Goblin Wizard":
					return GoblinWizard;
				case "The Obliterator":
					return Obliterator;
				case "Speedy":
					return Speedy;
				case "Thargor":
					return Thargor;
				case "The Obliterati":
					return Obliterati;
				case "Murgie":
					return Murgie;
				default:
					// The parameterless struct constructor leaves every stat at zero, so an
					// unmatched name gives a boss with 0 health and a DamageNSpread of {0, 0}.
					return new bossStats();
			}
		}
	}
}
