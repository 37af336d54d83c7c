/*
 * Returns the fixed rotation vector for a monster model by exact display name. Every name gets (0,
 * 65, 0), and the names listed below also get a z of 7.25 or 8.81; any other name, including null,
 * keeps z at 0.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MasterConstList {
public static class MobRotationConstants {
	
	private static Dictionary<string, int> mobRotations;

	/* Override current rotation for certain mobs that had model positioning problems */ 
	public static Vector3 GetRotationByMobName(string name) {
		
		Vector3 rotation = new Vector3(0f, 65f, 0f);
		
		switch(name) {
			
			case "Bland Turtoom":
				rotation.z = 7.25f;
				break;
			case "Bright Turtoom":
			case "Camo Turtoom":
			case "Casual Turtoom":
			case "Husky Turtoom":
			case "Medium Turtoom":
			case "Spiffy Turtoom":
			case "Splashy Turtoom":
				rotation.z = 8.81f;
				break;
			case "Murgie":
			case "Angry Turtoom":
				rotation.z = 8.81f;
				break;
		}
		return rotation;
	}
}
}
