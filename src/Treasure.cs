using UnityEngine;
using System;
using System.Collections.Generic;

public static class Treasure {

	
	private static Dictionary<string, int> attacks;
	
	/// <summary>
	/// Random.Range with ints excludes its maximum, so the roll is 1..100. A percentSuccess of 0
	/// never succeeds, and 100 or more always succeeds.
	/// </summary>
	public static bool RandomRoll(int percentSuccess) {
		if(UnityEngine.Random.Range(1,101) <= percentSuccess)
			return true;
		
		return false;
	}
	
	// return an array containing the treasure type and its gold value to be used together
	// e.g. ReturnValue[0] = type and ReturnValue[1] = goldValue
	public static int[] TreasureDropped(string mobType, int mobLevel) {
		
		// The type is rolled first because GoldAmount uses it as a multiplier.
		int[] returnValue = new int[2]; // 2 pieces of data, type and it's gold value
		
		returnValue[0] = TreasureType(mobType);
		returnValue[1] = GoldAmount(returnValue[0], mobLevel);
		
		return returnValue;
	}
	
	// Get the type of the treasure, 1 = sm, 2 = med
	public static int TreasureType(string mobType) {
		
		int returnValue = 1;
		
		int roll = UnityEngine.Random.Range (1, 101); // roll 1 to 100
		
		// roll to determine treasure based on mobtype
		switch(mobType) {
		
			case "Regular":
				if(roll <= 90)
					returnValue = 1;
				else
					returnValue = 2; 
				break; // end regular type
			case "Boss":
				returnValue = 2; // end boss type
				break;
		}
		
		return returnValue;
	}
	
	// generate the gold value according to mobLevel and type
	public static int GoldAmount(int type, int level) {
		
		int goldValue = 0;
		
		// The bonus is 0..level-1 because the int maximum is excluded. For example, type 2 at
		// level 5 gives (12 + 0..4) * 2, which is 24..32.
		goldValue = (12 + UnityEngine.Random.Range(0, level)) * type;

		return goldValue;
	}
}
