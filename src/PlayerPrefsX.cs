/*
 * Stores arrays and Vector3 values in Unity PlayerPrefs, which holds only single values, by
 * joining the elements into one string under the key and splitting it again on read. Numeric and
 * bool arrays use '|' as the separator, and string arrays use a caller-chosen character, '\n' by
 * default. Setters return false without writing when given an empty array, or when
 * PlayerPrefs.SetString throws. Getters return an empty array for a missing key, or with the
 * default overloads an array of defaultSize filled with defaultValue.
 */
using System.Text;
using UnityEngine;

public static class PlayerPrefsX {
	
	public static bool SetVector3(string key, Vector3 vector) {
		// Saved as a three-element float array, so for example (1, 2.5, 0) becomes "1|2.5|0".
		return SetFloatArray(key, new float[3] {vector.x, vector.y, vector.z});
	}
	
	public static Vector3 GetVector3(string key) {
		float[] floatArray = GetFloatArray(key);
		// A missing key yields an empty array, so this also returns Vector3.zero, and values after
		// the third are ignored.
		if(floatArray.Length < 3)
			return Vector3.zero;
		return new Vector3(floatArray[0], floatArray[1], floatArray[2]);
	}

	public static bool SetBoolArray(string key, params bool[] boolArray) {
		
		// An empty array writes nothing, so any earlier value under the key stays.
		if(boolArray.Length == 0) return false;

		StringBuilder stringBuilder = new StringBuilder();
		// Appends every element but the last followed by '|', then the last alone, so there is no
		// trailing separator. For example, { true, false } becomes "True|False", which
		// Convert.ToBoolean reads back.
		for(int i = 0; i < boolArray.Length - 1; ++i) {
			stringBuilder.Append(boolArray[i]).Append("|");
		}
		stringBuilder.Append(boolArray[boolArray.Length - 1]);
		
		try {
			PlayerPrefs.SetString(key, stringBuilder.ToString());
		}
		catch (System.Exception) {
			return false;
		}
		return true;			
	}
	
	public static bool[] GetBoolArray(string key) {
		
		if(PlayerPrefs.HasKey(key)) {
			
			// Gives one element per '|'-separated piece. A stored piece that is not a bool word,
			// such as an empty string, makes Convert.ToBoolean throw FormatException.
			string[] stringArray = PlayerPrefs.GetString(key).Split('|');
			bool[] boolArray = new bool[stringArray.Length];
			
			for (int i = 0; i < stringArray.Length; ++i)
				boolArray[i] = System.Convert.ToBoolean(stringArray[i]);

			return boolArray;
		}
		else return new bool[0];
	}

	public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize) {
		
		if(PlayerPrefs.HasKey(key)) {
			// An existing key wins even if its stored length differs from defaultSize.
			return GetBoolArray(key);
		}
		
		bool[] boolArray = new bool[defaultSize];
		for(int i = 0; i < defaultSize; ++i) {
			boolArray[i] = defaultValue;
		}
		
		return boolArray;
	}

	public static bool SetIntArray(string key, params int[] intArray) {
		
		if(intArray.Length == 0) return false;

		StringBuilder stringBuilder = new StringBuilder();
		for(int i = 0; i < intArray.Length - 1; ++i) {
			stringBuilder.Append(intArray[i]).Append("|");
		}
		stringBuilder.Append(intArray[intArray.Length - 1]);
		
		try {
			PlayerPrefs.SetString(key, stringBuilder.ToString());
		}
		catch (System.Exception) {
			return false;
		}
		return true;
	}
	
	public static int[] GetIntArray(string key) {
		
		if(PlayerPrefs.HasKey(key)) {
			
			string[] stringArray = PlayerPrefs.GetString(key).Split('|');
			int[] intArray = new int[stringArray.Length];
			
			for (int i = 0; i < stringArray.Length; ++i)
				intArray[i] = System.Convert.ToInt32(stringArray[i]);

			return intArray;
		}
		else return new int[0];
	}
	
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize) {
		
		if(PlayerPrefs.HasKey(key)) {
			return GetIntArray(key);
		}
		
		int[] intArray = new int[defaultSize];
		for(int i = 0; i < defaultSize; ++i) {
			intArray[i] = defaultValue;
		}
		
		return intArray;
	}

	public static bool SetFloatArray(string key, params float[] floatArray) {
		
		if(floatArray.Length == 0) return false;

		StringBuilder stringBuilder = new StringBuilder();
		for(int i = 0; i < floatArray.Length - 1; ++i) {
			stringBuilder.Append(floatArray[i]).Append("|");
		}
		stringBuilder.Append(floatArray[floatArray.Length - 1]);
		
		try {
			PlayerPrefs.SetString(key, stringBuilder.ToString());
		}
		catch (System.Exception) {
			return false;
		}
		return true;
	}
	
	public static float[] GetFloatArray(string key) {
		
		if(PlayerPrefs.HasKey(key)) {
			
			string[] stringArray = PlayerPrefs.GetString(key).Split('|');
			float[] floatArray = new float[stringArray.Length];
			
			for (int i = 0; i < stringArray.Length; ++i)
				floatArray[i] = System.Convert.ToSingle(stringArray[i]);

			return floatArray;
		}
		else return new float[0];
	}
	
	public static float[] GetFloatArray(string key, float defaultValue, int defaultSize) {
		
		if(PlayerPrefs.HasKey(key)) {
			return GetFloatArray(key);
		}
		
		float[] floatArray = new float[defaultSize];
		for(int i = 0; i < defaultSize; ++i) {
			floatArray[i] = defaultValue;
		}
		
		return floatArray;
	}
	
	public static bool SetStringArray(string key, char separator, params string[] stringArray) {
		
		if(stringArray.Length == 0) return false;

		try {
			// Elements must not contain the separator, because an element holding it comes back
			// from GetStringArray as several elements.
			PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));
		}
		catch (System.Exception) {
			return false;
		}
		return true;
	}
	
	public static bool SetStringArray(string key, params string[] stringArray) {
		// "\n"[0] is the newline character, and the getters without a separator split on the same
		// one, so these overloads pair up.
		if(!SetStringArray(key, "\n"[0], stringArray)) return false;
		return true;
	}
	
	public static string[] GetStringArray(string key, char separator) {
		
		if(PlayerPrefs.HasKey(key)) {
			return PlayerPrefs.GetString(key).Split(separator);
		}
		else return new string[0];
	}

	public static string[] GetStringArray(string key) {
		
		if(PlayerPrefs.HasKey(key)) {
			return PlayerPrefs.GetString(key).Split("\n"[0]);
		}
		else return new string[0];
	}
	
	public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize) {
		
		if(PlayerPrefs.HasKey(key)) {
			return PlayerPrefs.GetString(key).Split(separator);
		}
		
		string[] stringArray = new string[defaultSize];
		for(int i = 0; i < defaultSize; ++i) {
			stringArray[i] = defaultValue;
		}
		
		return stringArray;
	}
	
	public static string[] GetStringArray(string key, string defaultValue, int defaultSize) {
		return GetStringArray(key, "\n"[0], defaultValue, defaultSize);
	}
}
