/*
 * Runs a two-page bestiary book whose pages each hold four mob names. Start splits the global mob
 * name list into those pages, and Update redraws the eight card sprites every frame from the left
 * page (PageNumber) and the right page (PageNumber + 1). A card shows its mob only if the user's
 * beastScrolls flag for that mob is set. Picking a card calls ShowMob, which builds a display doll
 * with its animation list and stats; OnSpinChange and OnSelectionChangeAnim then turn and animate
 * that doll until BackButtonDoll destroys it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MasterConstList;

public class NGUIBestiary : MonoBehaviour
{
	/// <summary>
	/// Update fills the left page's four slots into indices 0, 1, 4, 5 and the right page's into 2,
	/// 3, 6, 7, so the array is not in reading order.
	/// </summary>
	public UISlicedSprite[] cards;
	private GameSettings settings;
	private UserInfo user;
	/// <summary>
	/// One-based number of the left page. It starts at 1 and moves by two, so it stays odd. The
	/// left page is AllPages[PageNumber - 1] and the right page is AllPages[PageNumber].
	/// </summary>
	public int PageNumber;
	public int maxPages;
	private GameObject Enemy;
	private string EnemyClass;
	private string EnemyName;
	/// <summary>
	/// Sprite shown for a mob the user has not unlocked; Start overwrites any value set in the
	/// inspector.
	/// </summary>
	public string UnknownCard;
	/// <summary>
	/// The two extra copies spawned only for The Obliterati; OnSelectionChangeAnim animates them
	/// and BackButtonDoll destroys them.
	/// </summary>
	private GameObject sidemob1;
	private GameObject sidemob2;
	private Vector3 CenterofScreen;
	public GameObject nextbutton;
	public GameObject prevbutton;
	public UIPanel mobshow;
	public UILabel mobname;
	/// <summary>
	/// Doll instance created by ShowMob; it stays null until the first mob is shown.
	/// </summary>
	public GameObject currentMobShown;
	public GameObject mobCamera;
	/// <summary>
	/// Empty until ShowMob sets it; OnSpinChange treats an empty value as meaning there is no doll
	/// to turn.
	/// </summary>
	public string currentMobType;
	public UISlider mobspinner;
	/// <summary>
	/// The part of a clip name up to and including '@'. It is put in front of the dropdown text to
	/// rebuild the full clip name.
	/// </summary>
	private String CurrentMobsAnimPrefix;
	public UIPopupList animlist;
	public UILabel statsLbl;
	/// <summary>
	/// Every page holds exactly four entries, and an empty string marks a blank slot.
	/// </summary>
	private List<List<string>> AllPages = new List<List<string>>();
	
	//Display variables
	public UILabel[] pageNumbers = new UILabel[2]; 
	
	public UIPanel firstTimeLabel;
	/// <summary>
	/// These are disabled while the first-visit panel is up, so the first click only dismisses the
	/// panel.
	/// </summary>
	public GameObject[] colliders = new GameObject[0];
	private bool clickToPass;
	
	// Use this for initialization
	void Start ()
	{
		// Start requires a GameSettings object to exist and does no null check here.
		GameObject settingsObj = GameObject.FindGameObjectWithTag("GameSettings");
		settings = (GameSettings)settingsObj.GetComponent("GameSettings");
		user = settings.userSettings;
		UnknownCard = "BeastiaryCardUnknown";
		int count = 0;
		PageNumber = 1;
		// Worked example: with 30 names, 30 / 4 is 7, giving 9 pages and 36 slots. The 6 slots
		// past the list are padded with empty strings below.
		maxPages = MasterConstList.MobNameConstants.All_Mob_Names.Length/4 + 2; //plus two as MOD 4 wont be 0
		SetPageNumbers(PageNumber);
		
		// Fills the pages in order with consecutive names, four per page.
		for(int i = 0; i < maxPages; i++)
		{
			List<string> temp = new List<string>();
			for(int c = 0; c < 4; c++)
			{
				if(count < MasterConstList.MobNameConstants.All_Mob_Names.Length)
				{
					temp.Add(MasterConstList.MobNameConstants.All_Mob_Names[count]);
					count++;
				}
				else
				{
					// Padding slot for a page past the end of the list; Update hides the card for
					// it.
					temp.Add(string.Empty);
				}
			}
			AllPages.Add(temp);
		}
		
		// FindWithTag removes only one Toolbar object, even if several exist.
		if(GameObject.FindGameObjectsWithTag("Toolbar").Length>0)
		{
			UnityEngine.Object.Destroy(GameObject.FindWithTag("Toolbar"));
		}
		mobspinner.sliderValue = 0.0f;
		currentMobType = string.Empty;
		
		// On the first visit the help panel is shown and the colliders are blocked until Update
		// sees a click.
		if(GameObject.FindWithTag("GameSettings").GetComponent<GameSettings>().userSettings.firstBestiaryVisit == true)
		{
			firstTimeLabel.gameObject.SetActiveRecursively(true);
			clickToPass = true;
			foreach(GameObject g in colliders)
			{
				g.collider.enabled = false;
			}
		}
		
	}
	
	//Update is called once per frame
	
	void Update ()
	{
		
		// Runs once: the first click hides the panel, clears and saves the first-visit flag, and
		// restores the colliders.
		if(clickToPass == true && Input.GetMouseButtonDown(0))
		{
			firstTimeLabel.gameObject.SetActiveRecursively(false);
			clickToPass = false;
			
			GameSettings gameSettings = GameObject.FindWithTag("GameSettings").GetComponent<GameSettings>();
			gameSettings.userSettings.firstBestiaryVisit = false;
			gameSettings.SaveGameData();
			foreach(GameObject g in colliders)
			{
				g.collider.enabled = true;
			}

		}
		
		// Each of the eight slot blocks below has three outcomes. An empty name hides the card. An
		// unlocked mob shows its own card and sets BestiaryCard._name to the mob name. A locked
		// mob shows UnknownCard and sets an empty _name.
		if(AllPages[PageNumber-1][0] != string.Empty)
		{
			cards[0].gameObject.SetActiveRecursively(true);
			// The mob's index in the global name list is also its index into beastScrolls.
			if(user.beastScrolls[MasterConstList.MobNameConstants.FindIndexOfMobByName(AllPages[PageNumber-1][0])] == true)
			{
				cards[0].spriteName = MasterConstList.ResourcePaths.GetCardByMobName(AllPages[PageNumber-1][0]);
				
				((BestiaryCard)cards[0].GetComponent("BestiaryCard"))._name = AllPages[PageNumber-1][0];
			}
			else
			{
				cards[0].spriteName = UnknownCard;
				((BestiaryCard)cards[0].GetComponent("BestiaryCard"))._name = string.Empty;
			}
		}
		else
		{
			cards[0].gameObject.SetActiveRecursively(false);
			((BestiaryCard)cards[0].GetComponent("BestiaryCard"))._name = string.Empty;
		}
		
		if(AllPages[PageNumber-1][1] != string.Empty)
		{
			cards[1].gameObject.SetActiveRecursively(true);
			if(user.beastScrolls[MasterConstList.MobNameConstants.FindIndexOfMobByName(AllPages[PageNumber-1][1])] == true)
			{
				cards[1].spriteName = MasterConstList.ResourcePaths.GetCardByMobName(AllPages[PageNumber-1][1]);
				
				((BestiaryCard)cards[1].GetComponent("BestiaryCard"))._name = AllPages[PageNumber-1][1];
			}
			else
			{
				cards[1].spriteName = UnknownCard;
				((BestiaryCard)cards[1].GetComponent("BestiaryCard"))._name = string.Empty;
			}
		}
		else
		{
			cards[1].gameObject.SetActiveRecursively(false);
			((BestiaryCard)cards[1].GetComponent("BestiaryCard"))._name = string.Empty;
		}
		
		
		// The left page's third slot is drawn on cards[4], not cards[2].
		if(AllPages[PageNumber-1][2] != string.Empty)
		{
			cards[4].gameObject.SetActiveRecursively(true);
			if(user.beastScrolls[MasterConstList.MobNameConstants.FindIndexOfMobByName(AllPages[PageNumber-1][2])] == true)
			{
				cards[4].spriteName = MasterConstList.ResourcePaths.GetCardByMobName(AllPages[PageNumber-1][2]);
				
				((BestiaryCard)cards[4].GetComponent("BestiaryCard"))._name = AllPages[PageNumber-1][2];
			}
			else
			{
				cards[4].spriteName = UnknownCard;
				((BestiaryCard)cards[4].GetComponent("BestiaryCard"))._name = string.Empty;
			}
		}
		else
		{
			cards[4].gameObject.SetActiveRecursively(false);
			((BestiaryCard)cards[4].GetComponent("BestiaryCard"))._name = string.Empty;
		}
		
		if(AllPages[PageNumber-1][3] != string.Empty)
		{
			cards[5].gameObject.SetActiveRecursively(true);
			if(user.beastScrolls[MasterConstList.MobNameConstants.FindIndexOfMobByName(AllPages[PageNumber-1][3])] == true)
			{
				cards[5].spriteName = MasterConstList.ResourcePaths.GetCardByMobName(AllPages[PageNumber-1][3]);
				
				((BestiaryCard)cards[5].GetComponent("BestiaryCard"))._name = AllPages[PageNumber-1][3];
			}
			else
			{
				cards[5].spriteName = UnknownCard;
				((BestiaryCard)cards[5].GetComponent("BestiaryCard"))._name = string.Empty;
			}
		}
		else
		{
			cards[5].gameObject.SetActiveRecursively(false);
			((BestiaryCard)cards[5].GetComponent("BestiaryCard"))._name = string.Empty;
		}
		
		
		
		// The right page reads AllPages[PageNumber], which is the page labelled PageNumber + 1.
		if(AllPages[PageNumber][0] != string.Empty)
		{
			cards[2].gameObject.SetActiveRecursively(true);
			if(user.beastScrolls[MasterConstList.MobNameConstants.FindIndexOfMobByName(AllPages[PageNumber][0])] == true)
			{
				cards[2].spriteName = MasterConstList.ResourcePaths.GetCardByMobName(AllPages[PageNumber][0]);
				
				((BestiaryCard)cards[2].GetComponent("BestiaryCard"))._name = AllPages[PageNumber][0];
			}
			else
			{
				cards[2].spriteName = UnknownCard;
				((BestiaryCard)cards[2].GetComponent("BestiaryCard"))._name = string.Empty;
			}
		}
		else
		{
			cards[2].gameObject.SetActiveRecursively(false);
			((BestiaryCard)cards[2].GetComponent("BestiaryCard"))._name = string.Empty;
		}
		
		if(AllPages[PageNumber][1] != string.Empty)
		{
			cards[3].gameObject.SetActiveRecursively(true);
			if(user.beastScrolls[MasterConstList.MobNameConstants.FindIndexOfMobByName(AllPages[PageNumber][1])] == true)
			{
				cards[3].spriteName = MasterConstList.ResourcePaths.GetCardByMobName(AllPages[PageNumber][1]);
				
				((BestiaryCard)cards[3].GetComponent("BestiaryCard"))._name = AllPages[PageNumber][1];
			}
			else
			{
				cards[3].spriteName = UnknownCard;
				((BestiaryCard)cards[3].GetComponent("BestiaryCard"))._name = string.Empty;
			}
		}
		else
		{
			cards[3].gameObject.SetActiveRecursively(false);
			((BestiaryCard)cards[3].GetComponent("BestiaryCard"))._name = string.Empty;
		}
		
		if(AllPages[PageNumber][2] != string.Empty)
		{
			cards[6].gameObject.SetActiveRecursively(true);
			if(user.beastScrolls[MasterConstList.MobNameConstants.FindIndexOfMobByName(AllPages[PageNumber][2])] == true)
			{
				cards[6].spriteName = MasterConstList.ResourcePaths.GetCardByMobName(AllPages[PageNumber][2]);
				
				((BestiaryCard)cards[6].GetComponent("BestiaryCard"))._name = AllPages[PageNumber][2];
			}
			else
			{
				cards[6].spriteName = UnknownCard;
				((BestiaryCard)cards[6].GetComponent("BestiaryCard"))._name = string.Empty;
			}
		}
		else
		{
			cards[6].gameObject.SetActiveRecursively(false);
			((BestiaryCard)cards[6].GetComponent("BestiaryCard"))._name = string.Empty;
		}
		
		if(AllPages[PageNumber][3] != string.Empty)
		{
			cards[7].gameObject.SetActiveRecursively(true);
			if(user.beastScrolls[MasterConstList.MobNameConstants.FindIndexOfMobByName(AllPages[PageNumber][3])] == true)
			{
				cards[7].spriteName = MasterConstList.ResourcePaths.GetCardByMobName(AllPages[PageNumber][3]);
				
				((BestiaryCard)cards[7].GetComponent("BestiaryCard"))._name = AllPages[PageNumber][3];
			}
			else
			{
				cards[7].spriteName = UnknownCard;
				((BestiaryCard)cards[7].GetComponent("BestiaryCard"))._name = string.Empty;
			}
		}
		else
		{
			cards[7].gameObject.SetActiveRecursively(false);
			((BestiaryCard)cards[7].GetComponent("BestiaryCard"))._name = string.Empty;
		}
		
		// With maxPages 9, PageNumber 7 gives 9 >= 9, so Next is hidden and pages 7 and 8 are the
		// last spread. The active checks mean SetActiveRecursively is called only when visibility
		// changes, not every frame.
		if((PageNumber + 2) >= maxPages && nextbutton.active == true)
		{
			nextbutton.SetActiveRecursively(false);
		}
		else if(nextbutton.active == false && (PageNumber + 2) < maxPages)
		{
			nextbutton.SetActiveRecursively(true);
		}		
		
		if(PageNumber == 1 && prevbutton.active == true)
		{
			prevbutton.SetActiveRecursively(false);
		}
		else if(PageNumber != 1 && prevbutton.active == false)
		{
			prevbutton.SetActiveRecursively(true);
		}


		
		// Copies the popup's selection into its child Label every frame.
		FindChild("Label",animlist.gameObject).GetComponent<UILabel>().text = animlist.selection;
		
		// Once the doll's animation stops playing, the dropdown falls back to its first item.
		if(currentMobShown != null && !currentMobShown.animation.isPlaying)
		{
			animlist.selection = animlist.items[0];
		}
		
	}

	/// <summary>
	/// Example: 3 sets the labels to "3" and "4".
	/// </summary>
	void SetPageNumbers(int leftNumber)
	{
		pageNumbers[0].text = leftNumber.ToString();
		pageNumbers[1].text = (leftNumber + 1).ToString();
	}
	
	/// <summary>
	/// Maps the slider's 0 to 1 range to 0 to 360 degrees. A value of 0.25 gives 90, and
	/// UpdateRotation then sets the yaw to 180 - 90 = 90.
	/// </summary>
	void OnSpinChange()
	{
		if(currentMobType!=string.Empty)
		{
			currentMobShown.GetComponent<NormalMobDollControl>().UpdateRotation(360*mobspinner.sliderValue);
		}
	}
	
	/// <summary>
	/// Only Update's hiding of the Next and Back buttons keeps PageNumber in range.
	/// </summary>
	void Next()
	{
		PageNumber += 2;
		SetPageNumbers(PageNumber);
	}
	
	void Back()
	{
		PageNumber -= 2;
		SetPageNumbers(PageNumber);
	}
	
	/// <summary>
	/// The name must match a prefab path from GetMobPrefabByName and an entry in the global name
	/// list.
	/// </summary>
	public void ShowMob(string aname)
	{	
		mobshow.gameObject.SetActiveRecursively(true);
		mobname.text = aname;
		
		currentMobShown = (GameObject)GameObject.Instantiate(Resources.Load(MasterConstList.ResourcePaths.GetMobPrefabByName(aname)));
		// Lowers the doll by its mesh's bounding height. The prefab root must have a MeshFilter.
		currentMobShown.transform.position = new Vector3(0,((-1)*currentMobShown.GetComponent<MeshFilter>().mesh.bounds.size.y),.0f);
		currentMobShown.transform.LookAt(mobCamera.transform.position);
	
		// A prefab without a Mob component is treated as a boss.
		if(currentMobShown.GetComponent("Mob"))
		{
			currentMobType = ((Mob)currentMobShown.GetComponent("Mob")).mobType;
		}
		else
		{
			currentMobType = "Boss";
		}
		// Removes the gameplay scripts and the shadow plane, so the doll only displays and is then
		// driven by NormalMobDollControl.
		if(currentMobType != "Boss")
		{
			UnityEngine.Object.Destroy(currentMobShown.GetComponent("Mob"));
			UnityEngine.Object.Destroy(currentMobShown.GetComponent("MobAttack"));
			UnityEngine.Object.Destroy(currentMobShown.GetComponent("MobMovement"));
			UnityEngine.Object.Destroy(FindChild("Prefab_ShadowPlane",currentMobShown));
			NormalMobDollControl doll = currentMobShown.AddComponent<NormalMobDollControl>();
			doll.MobName= aname;
			doll.MobType = currentMobType;
		}
		else if(aname == "The Obliterati")
		{
			GameObject sidemob1a = (GameObject)GameObject.Instantiate(Resources.Load(MasterConstList.ResourcePaths.GetMobPrefabByName(aname)));
			sidemob1a.transform.position = currentMobShown.transform.position;
			iTween.MoveBy(sidemob1a,iTween.Hash("amount",new Vector3(-1f,0, -0.5f),"time", 2));
			sidemob1a.transform.rotation = currentMobShown.transform.rotation;

			GameObject sidemob2a = (GameObject)GameObject.Instantiate(Resources.Load(MasterConstList.ResourcePaths.GetMobPrefabByName(aname)));
			sidemob2a.transform.position = currentMobShown.transform.position;
			iTween.MoveBy(sidemob2a,iTween.Hash("amount",new Vector3(1f,0f,-.5f),"time", 2));
			sidemob2a.transform.rotation = currentMobShown.transform.rotation;
			
			// The boss script's component name is the mob name with apostrophes and spaces
			// removed, for example "The Obliterati" becomes "TheObliterati".
			string withoutApostrophes = aname.Replace("'", string.Empty);
			
			UnityEngine.Object.Destroy(currentMobShown.GetComponent(withoutApostrophes.Replace(" ", "")));
			UnityEngine.Object.Destroy(FindChild("Prefab_ShadowPlane",currentMobShown));
			UnityEngine.Object.Destroy(currentMobShown.GetComponent<BossHealth>());
			
			UnityEngine.Object.Destroy(sidemob1a.GetComponent(withoutApostrophes.Replace(" ", "")));
			UnityEngine.Object.Destroy(FindChild("Prefab_ShadowPlane",sidemob1a));
			UnityEngine.Object.Destroy(sidemob1a.GetComponent<BossHealth>());
			// Parenting makes the side copies follow the main doll's rotation from UpdateRotation.
			sidemob1a.transform.parent = currentMobShown.transform;
			sidemob1 = sidemob1a;
			
			UnityEngine.Object.Destroy(sidemob2a.GetComponent(withoutApostrophes.Replace(" ", "")));
			UnityEngine.Object.Destroy(FindChild("Prefab_ShadowPlane",sidemob2a));
			UnityEngine.Object.Destroy(sidemob2a.GetComponent<BossHealth>());
			sidemob2a.transform.parent = currentMobShown.transform;
			sidemob2 = sidemob2a;	
			
			NormalMobDollControl doll = currentMobShown.AddComponent<NormalMobDollControl>();
			doll.MobName = aname;
			doll.MobType = currentMobType;
		
		}
		else
		{
			string withoutApostrophes = aname.Replace("'", string.Empty);
			UnityEngine.Object.Destroy(currentMobShown.GetComponent(withoutApostrophes.Replace(" ", "")));
			UnityEngine.Object.Destroy(FindChild("Prefab_ShadowPlane",currentMobShown));
			UnityEngine.Object.Destroy(currentMobShown.GetComponent<BossHealth>());
			
			NormalMobDollControl doll = currentMobShown.AddComponent<NormalMobDollControl>();
			doll.MobName= aname;
			doll.MobType = currentMobType;
		}
		
		//animlist
		List<string> MobAnimations = Animations(currentMobShown.animation);
		// Each clip name must contain '@'. For example, "x@Walk" gives the prefix "x@" and the
		// item "Walk". The prefix is taken from the last clip listed.
		animlist.items.Clear();
		foreach(string clipName in MobAnimations)
		{
			string[] parts = clipName.Split('@');
			CurrentMobsAnimPrefix = parts[0] + "@";
			// Idle clips are left out of the dropdown.
			if(parts[1] != "idle" && parts[1] != "Idle")
			{
				animlist.items.Add(parts[1]);
			}
		}
		// The Hit entry is removed from the list for this one mob.
		if(aname == "Murgie")
		{
			animlist.items.Remove("Hit");
		}
		// Both lines need at least two entries in the list; the selection ends on the first entry.
		animlist.selection = animlist.items[1];
		animlist.selection = animlist.items[0];
		
		
		// The label has three lines, in order: kills, damage dealt, and scroll count. Each uses
		// "N0" format, which adds group separators and no decimals.
		statsLbl.text = user.individualMobKills[MasterConstList.MobNameConstants.FindIndexOfMobByName(aname)].ToString("N0") + "\n" + user.totalDamageEachMobHasDelt[MasterConstList.MobNameConstants.FindIndexOfMobByName(aname)].ToString("N0") + "\n" + user.numberBeastScrolls[MasterConstList.MobNameConstants.FindIndexOfMobByName(aname)].ToString("N0");
	}
	
	/// <summary>
	/// The mob's name is read back from the doll component that ShowMob attached.
	/// </summary>
	public void OnSelectionChangeAnim()
	{
		string aname = currentMobShown.GetComponent<NormalMobDollControl>().MobName;
		
		// For these two mobs the movement component is turned off before the chosen clip is
		// played.
		if(aname == "Teeny Giant Rat")
		{
			currentMobShown.GetComponent<TeenyGiantRatMovement>().enabled = false;
		}
		else if(aname == "Goblin Tutor")
		{
			currentMobShown.GetComponent<GoblinTutorMovement>().enabled = false;
		}
		
		// The clip is played looping, and its full name is rebuilt as prefix plus selection.
		currentMobShown.animation.wrapMode = WrapMode.Loop;
		currentMobShown.animation.CrossFade(CurrentMobsAnimPrefix + animlist.selection);
		// The side copies play the same clip so all three move together.
		if(aname == "The Obliterati")
		{
			sidemob1.animation.CrossFade(CurrentMobsAnimPrefix + animlist.selection);
			sidemob2.animation.CrossFade(CurrentMobsAnimPrefix + animlist.selection);
		}
	}
	
	/// <summary>
	/// Searches only direct children and returns the first with that name, or null if none matches.
	/// </summary>
	private GameObject FindChild(string pName, GameObject obj)
	{
		Transform parent = obj.GetComponent<Transform>();
		foreach(Transform child in parent)
		{
			if(child.gameObject.name == pName)
			{
				return child.gameObject;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns the names of every animation state in the order the Animation enumerates them.
	/// </summary>
	public List<string> Animations(Animation anim)
	{
		List<string> names = new List<String>();
		foreach(AnimationState state in anim)
		{
			names.Add(state.name);
		}
		return names;
	}
	
	/// <summary>
	/// Goes back to the main menu and destroys the persistent GameSettings object.
	/// </summary>
	public void MainMenuHit()
	{
		Application.LoadLevel((int)sceneNum.MainMenu);
		UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("GameSettings"));
	}
	
	/// <summary>
	/// Resets the slider and destroys the doll and any side copies before hiding the viewer.
	/// </summary>
	public void BackButtonDoll()
	{
		mobspinner.sliderValue = 0f;
		UnityEngine.Object.Destroy(currentMobShown);
		UnityEngine.Object.Destroy(sidemob1);
		UnityEngine.Object.Destroy(sidemob2);
		mobshow.gameObject.SetActiveRecursively(false);
	}

}

/// <summary>
/// Display-only control added to a doll by ShowMob; it sets the starting facing and scale and
/// applies the slider's rotation.
/// </summary>
public class NormalMobDollControl : MonoBehaviour 
{

	
	public string MobName;
	public string MobType;
	public string Ani;
	public Transform mainRotation;
	
	// Use this for initialization
	void Start () 
	{
	
		// Start runs after ShowMob's LookAt, so this 180 degree yaw replaces that orientation.
		gameObject.transform.rotation = Quaternion.Euler(new Vector3(0,180,0));
		mainRotation = gameObject.transform;
		// Doubles the doll's size.
		gameObject.transform.localScale = new Vector3(2,2,2);
		
	}
	

	
	public void UpdateRotation(float addition)
	{
		// Sets an absolute yaw rather than adding to it. An addition of 0 gives 180 and 360 gives
		// -180, which is the same facing.
		gameObject.transform.rotation = Quaternion.Euler(new Vector3(0,180 - addition,0));
	}
	
}

/// <summary>
/// Puts this GameObject's name on the label while the pointer is over its collider, and clears the
/// label when the pointer leaves.
/// </summary>
public class BossBadgeHover : MonoBehaviour
{
	public UILabel displayLbl;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	void OnMouseEnter()
	{
		displayLbl.text = name;
	}
	
	void OnMouseExit()
	{
		displayLbl.text = string.Empty;
	}
}
