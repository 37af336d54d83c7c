namespace MasterConstList
{
	public static class SizeConstants
	{
		// Tower Stats (Defined Here and on Tower.cs) 
		// Needs to equal value in towerrotator.cs!
		public const int Max_Speed = 5;
		public const int Min_Speed = 0;
		public const int Speed_Fix = 0;
		/// <summary>
		/// Follows Max_Speed, so changing Max_Speed changes both.
		/// </summary>
		public const int Projectile_Speed = Max_Speed;
		
		// Tower Stats on Levels Here and in Tower.cs!
		public const int Max_Tower_Level = 90;										  //Must also edit Tower.cs
		public const int Base_Tower_Max_Health = 100;								  //Must also edit Tower.cs	
		public const float Tower_Health_Modifier = 0.5f;							  //Must also edit Tower.cs		
		public const int Base_Tower_Damage = 1;										  //Must also edit Tower.cs	
		public const int Base_Health = 100;
		
		//Tower Position Constants Here and in Tower.cs!
		public const float Exit_Screen = -13f;
		public const float Projectile_Z_Value = 5f;
		
		public const float Top_Row_Y_Value = 6.5f;
		public const float Tower_Base_X_Value = 4.5f;

		public const float Tower_Top_X_Value = 3.5f;
		public const float Top_Left_Position = 1.5f;
		public const float Square_Size = 1f;

		public const float Vect_Y = 6f;
		public const float Vect_X = 11f;
		public const float Vect_Z = 5f;

		public const float Z_Change = 0.05f;
		
		// Game Play Constants
		// Rune Constants
		public const int Coin_Rune_Gold_Inc = 10;
		public const int Gem_Rune_XP_Inc = 5;
		public const int Health_Rune_Health_Inc = 100;
		public const int Treasure_Chest_Rune_Gold_Inc = 100;
		
		public const int Type1_Gold = 1;
		public const int Type2_Gold = 2;
		public const int Type3_Gold = 3;
		public const int Type4_Gold = 4;
		public const int Coin_Rune_Type = 5;
		public const int Treasure_Chest_Type = 6;
		
		public const int Treasure_Roll_Percent = 20;
		public const int Scroll_Roll_Percent = 1;
		
		public const int Gold_Tier_Cnt = 4;
		public const int Elite_Mob_Cnt = 2;
		public const int Boss_Mob_Cnt = 3;
		
		// Spell and Gears Constants
		public const int Spell_Cnt = 24;
		public const int Gear_Cnt = 11;
		public const int Leveled_Cascades_Cnt = 20;
		public const int Runes_Cnt = 5;
		public const int Beast_Scrolls_Cnt = 76;
		public const int Passive_Spell_Cnt = 8;
		public const int Usable_Spell_Cnt = 16;
		public const int Max_Passive_Skill = 5;

		// LevelMan Timers
		public const float Click_Time = 10f;
		public const float Destruction_Time = 5f;
		public const float Delay_After_Last_Mob = 3f;
		public const float Gold_Expire_Timer = 5f;
		
		// Rune Timers
		public const float Rune_Destruct_Animation_Timer = 0.25f;
		public const float Special_Health_Timer = 1.5f;
		public const float Special_Health_Hide = 0.15f;
		public const float Special_Coin_Timer = 1.35f;
		public const float Special_Coin_Hide = 0.15f;
		public const float Special_Gem_Timer = 0.55f;
		public const float Special_Gem_Hide = 0f;
		public const float Special_TreasureChest_Timer = 1.6f;
		public const float Special_TreasureChest_Hide = 0.15f;
		public const float Special_Bomb_Timer = 0.5f;
		public const float Special_Bomb_Hide = 0f;
		
		public const float Missile_Hit_Timer = 0.65f; // different class, different constant
		
		public const int Base_Wave_Cnt = 2;
		public const int Level_Wave_Cnt_Inc = 1;
		
		public const float Start_T_Pos = -12.5f;
		public const int Gear_Gold_Offset = 30;
		
		// Tower Rune Size Constants
		public const float Regular_Rune_Size = 0.01f;
		/// <summary>
		/// Derived: 0.01 * 1.2 = 0.012.
		/// </summary>
		public const float Highlighted_Rune_Size = Regular_Rune_Size * 1.2f;
		
		// Bestiary

		public const float Default_MaxVolume_Bestiary = 0.5f;

		// Spellbook

		public const int Key_Binding_Cnt = 12;

		// Grenado
		public const float Grenado_Range = 2.3f;
		
		// Gear Stats
		public const int Gear_Base_Damage_Shortsword = 5;
		public const int Gear_Base_Damage_Bone_Longsword = 10;
		public const int Gear_Base_Damage_Silver_Longsword = 20;
		public const int Gear_Base_Damage_Frost_Wand = 20;
		
		public const float Gear_Added_Percent_Damage_Shortsword = 0.25f;
		public const float Gear_Added_Percent_Damage_Bone_Longsword = 0.50f;
		public const float Gear_Added_Percent_Damage_Silver_Longsword = 0.75f;
		public const float Gear_Added_Percent_Damage_Frost_Wand = 0.25f;
		
		// Spell Passives
		public const int Passive_Excellency_Damage_Inc = 2;
		public const int Passive_Mastery_Damage_Inc = 4;
		public const float Passive_Excellency_Health_Boost = 0.02f;
		public const float Passive_Mastery_Health_Boost = 0.03f;

		
		// New Mob Constants
		public const int Levels_Between_Mob_Spawn_Inc = 15;
		
		/// <summary>
		/// Only Super D'orc has a nonzero width, and both spellings match. Every other name gets 0,
		/// like the widths in BossStats.
		/// </summary>
		public static float GetBossWidth(string bossName)
		{
			switch (bossName)
			{
				case "Super D'orc":
				case "Super Dorc":
					return 3f;
				default:
					return 0f;
			}
		}
		
		/// <summary>
		/// Row r maps to z = r - 9, so rows 0 to 14 give -9 to 5, e.g. row 3 gives -6. Any other
		/// row returns 100.
		/// </summary>
		public static float GetZPlaneByRow (int rowNumber)
		{
			float zPlane = rowNumber - 9;
			
			if (zPlane > 5 || zPlane < -9)
				return 100;
			else
				return zPlane;
		}
		
		/// <summary>
		/// Z = -Y - 3, e.g. Y = 6.5 gives -9.5.
		/// </summary>
		public static float GetZPlaneByY (float Y)
		{
			float zPlane = ( (Y * -1) - 3);
			return zPlane;
		}
		
		public static bool InBoundary (UnityEngine.Vector3 pos) {
			// pos.y is limited to the range -8 to Tower_Top_X_Value (3.5).
			if (pos.y > Tower_Top_X_Value || pos.y < -8)
				return false;
			if ((pos.x > 4.25) || (pos.x < -11))
				return false;
			// Also rejects points above the line y = -1.588x + 3.5, e.g. at x = 1 the highest
			// allowed y is 1.912.
			if ((-1.588f * pos.x + Tower_Top_X_Value) < pos.y)
				return false;
			return true;
		}
		
		/// <summary>
		/// PipeArray is a comprehensive / modular way to turn an array into a string
		/// seperated by seperators.  This is useful on save files and possibly mult
		/// player.
		/// </summary>
		/// <returns>
		/// Array pipe seperated as a single string, e.g. "10|20|30|40"
		/// </returns>
		public static string PipeArray(string[] array)
		{
			// The array must be non-null with at least one element, since array[0] throws on an
			// empty array. Elements that themselves contain "|" can't be split back apart.
			string joined = array[0];
			
			for (int i = 1; i < array.Length; i++)
			{
				joined = joined + "|" + array[i];
			}
			
			return joined;
		}
		// Return usage is no return, but it overwrites the input file with the encrypted data.
		public static void EncryptFile(string path, string password)
		{
			// Reads the whole file as text and overwrites it in place, and exceptions reach the
			// caller. Calling it twice encrypts already encrypted text.
			string temp = System.IO.File.ReadAllText(path);

            var encryptedStream = Utilities.Encryption.AESEncryption.Encrypt(temp, password, "SALT_PLACEHOLDER", "SHA1",
						2, "IV_PLACEHOLDER16", 256);
			System.IO.File.WriteAllText(path, encryptedStream);
		}
		
		public static void DecryptFile(string path, string password)
		{
				// If reading or decrypting throws, nothing is written and the exception is
				// swallowed, so the caller gets no sign of failure.
				try
				{
					string temp = System.IO.File.ReadAllText(path);

				    var decryptedStream = Utilities.Encryption.AESEncryption.Decrypt(temp, password, "SALT_PLACEHOLDER",
				        "SHA1",
				        2, "IV_PLACEHOLDER16", 256);
				    System.IO.File.WriteAllText(path, decryptedStream);
				}
				catch (System.Exception e)
				{
					e.Equals(e);
				}
		}
	}
}
