/*
 * A new table of nine DefaultClass rows is built for every instance, with row i filled by
 * CopyClass(i). The row is then chosen by comparing the requested name with each row's ClassType.
 * Names that match no row select row 0, whose fields stay empty or zero. The copy constructor
 * rebuilds the table from the source's ClassType rather than sharing its rows.
 */
using UnityEngine;
using System;

/// <summary>
/// Holds a stat table built from ALL_MOB_CLASSES and exposes the row for one class; every property
/// reads through classIndex.
/// </summary>
public class MobClass {
	#region Variables
    private string Class; 
    private int maxLength;
    private DefaultClass[] allClasses;
    private int classIndex;
    /// <summary>
    /// Only the Length of this array is read, so its order must follow the case numbers in
    /// CopyClass; the names themselves are never compared.
    /// </summary>
    private string[] ALL_MOB_CLASSES = {
	   "Default",
	   "Goblin",
	   "Rat",
	   "Dorc",
	   "Turtoom",
	   "Void",
	   "Beast",
	   "Flying",
	   "Slemor"
    };
	#endregion
	#region Inits
    public MobClass() {
	   Class = "Default";
	   SetupClasses();
	   classIndex = GetClass(Class);
    }
    public MobClass(string name) {
	   Class = name;
	   SetupClasses();
	   classIndex = GetClass(Class);
    }
    /// <summary>
    /// A Default source reports an empty ClassType, which matches row 0 at i = 0, so the copy also
    /// lands on row 0.
    /// </summary>
    public MobClass(MobClass temp) {
	   Class = temp.ClassType;
	   SetupClasses();
	   classIndex = GetClass(Class);
    }

    /// <summary>
    /// The search compares against the ClassType that CopyClass wrote, so "Rat" returns 2. No row
    /// holds "Default", because row 0 keeps an empty string, so "Default" and any unknown name both
    /// reach the fallback of 0.
    /// </summary>
    private int GetClass(string className) {
	   for(int i =0; i < maxLength; i++) {
		  if (allClasses[i].ClassType == className) {
			 return i;
		  }
	   }
	   return 0;
    }
    private void SetupClasses() {
	   maxLength = ALL_MOB_CLASSES.Length; 
	   allClasses = new DefaultClass[maxLength];
	   for (int i = 0; i < maxLength; i++) {
		  allClasses[i] = AddClass( i );
	   }
    }

    private DefaultClass AddClass(int classNumber) {
	   DefaultClass temp = new DefaultClass();
	   temp.CopyClass(classNumber);
	   return temp;
    }
	#endregion
	#region Properties
    /// <summary>
    /// For row 0 this returns an empty string, not "Default".
    /// </summary>
    public string ClassType {
	   get {return allClasses[classIndex].ClassType;}
    }
    public string MobType {
	   get {return allClasses[classIndex].MobType;}
    }
    public int BaseHealth {
	   get {return allClasses[classIndex].BaseHealth;}
    }
    public float HealthModifier {
	   get {return allClasses[classIndex].HealthModifier;}
    }
    public int BaseDamage {
	   get {return allClasses[classIndex].BaseDamage;}
    }
    public float DamageModifier {
	   get {return allClasses[classIndex].DamageModifier;}
    }
    public int BaseExpGain {
	   get {return allClasses[classIndex].BaseExpGain;}
    }
    public float ExpGainModifier {
	   get {return allClasses[classIndex].ExpGainModifier;}
    }
    public int DamageSpread {
	   get {return allClasses[classIndex].DamageSpread;}
    }
    public int Range {
	   get {return allClasses[classIndex].Range;}
    }
    public int AttackSpeed {
	   get {return allClasses[classIndex].AttackSpeed;}
    }
    public float MovementSpeed {
	   get {return allClasses[classIndex].MovementSpeed;}
    }
	#endregion
}
/// <summary>
/// One row of stats: a new instance has empty strings and zero numbers until CopyClass fills it.
/// </summary>
public class DefaultClass {
    public string ClassType = string.Empty;
    public string MobType = string.Empty;
    public int BaseHealth;
    public float HealthModifier;
    public int BaseDamage;
    public float DamageModifier;
    public int BaseExpGain;
    public float ExpGainModifier;
    public int DamageSpread;
    public int Range;
    public int AttackSpeed;
    public float MovementSpeed;
    public DefaultClass() {}
    /// <summary>
    /// Case 0, and any number outside 1 to 8, leaves every field at its initial value. Each other
    /// case overwrites all twelve fields.
    /// </summary>
    public void CopyClass(int Class) {
	   switch (Class) {
	   case 0://"Default":
		  break;
	   case 1://"Goblin":
		  ClassType = "Goblin";
		  MobType = "Regular";
		  BaseHealth = 1;
		  HealthModifier = (float).5;
		  BaseDamage = 1;
		  DamageModifier = 1;
		  BaseExpGain = 100;
		  ExpGainModifier = 0;
		  DamageSpread = 2;
		  Range = 1;
		  AttackSpeed = 1;
		  MovementSpeed = 1;
		  break;
	   case 2:
		  ClassType = "Rat";
		  MobType = "Regular";
		  BaseHealth = 1;
		  HealthModifier = (float).25;
		  BaseDamage = 1;
		  DamageModifier = (float).5;
		  BaseExpGain = 100;
		  ExpGainModifier = 0;
		  DamageSpread = 1;
		  Range = 1;
		  AttackSpeed = 1;
		  MovementSpeed = 1;
		  break;
	   case 3:
		  ClassType = "Dorc";
		  MobType = "Regular";
		  BaseHealth = 1;
		  HealthModifier = (float).5;
		  BaseDamage = 2;
		  DamageModifier = 1;
		  BaseExpGain = 100;
		  ExpGainModifier = 0;
		  DamageSpread = 1;
		  Range = 1;
		  AttackSpeed = 2;
		  MovementSpeed = (float)1.1;
		  break;
	   case 4:
		  ClassType = "Turtoom";
		  MobType = "Regular";
		  BaseHealth = 2;
		  HealthModifier = (float).5;
		  BaseDamage = 1;
		  DamageModifier = 1;
		  BaseExpGain = 100;
		  ExpGainModifier = 0;
		  DamageSpread = 1;
		  Range = 1;
		  AttackSpeed = 1;
		  MovementSpeed = (float).5;
		  break;
	   case 5:
		  ClassType = "Void";
		  MobType = "Regular";
		  BaseHealth = 1;
		  HealthModifier = (float).25;
		  BaseDamage = 1;
		  DamageModifier = (float)1.5;
		  BaseExpGain = 100;
		  ExpGainModifier = 0;
		  DamageSpread = 1;
		  Range = 1;
		  AttackSpeed = 1;
		  MovementSpeed = (float)1.5;
		  break;
	   case 6:
		  ClassType = "Beast";
		  MobType = "Regular";
		  BaseHealth = 1;
		  HealthModifier = (float).5;
		  BaseDamage = 1;
		  DamageModifier = (float)1.1;
		  BaseExpGain = 100;
		  ExpGainModifier = 0;
		  DamageSpread = 1;
		  Range = 1;
		  AttackSpeed = 1;
		  MovementSpeed = 1;
		  break;
	   case 7:
		  ClassType = "Flying";
		  MobType = "Regular";
		  BaseHealth = 1;
		  HealthModifier = (float).25;
		  BaseDamage = 1;
		  DamageModifier = (float).75;
		  BaseExpGain = 100;
		  ExpGainModifier = 0;
		  DamageSpread = 2;
		  Range = 1;
		  AttackSpeed = 1;
		  MovementSpeed = 1;
		  break;
	   case 8:
		  ClassType = "Slemor";
		  MobType = "Regular";
		  BaseHealth = 2;
		  HealthModifier = (float).5;
		  BaseDamage = 1;
		  DamageModifier = (float)1.5;
		  BaseExpGain = 100;
		  ExpGainModifier = 0;
		  DamageSpread = 2;
		  Range = 1;
		  AttackSpeed = 1;
		  MovementSpeed = 1;
		  break;
	   default:
		  break;
	   }
    }
}
