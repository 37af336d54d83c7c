/*
 * Runs a 15-by-8 match-three rune board and turns matched or spell-destroyed runes into element
 * missiles, which fire one per row every 0.2 seconds. Cells reach their rune data only through
 * loc, which maps each (row, column) to a slot in _grid, so drops and swaps move runes by swapping
 * loc entries. Update drives a small state machine through the DoNext string. A drop reported to
 * AllowedToDrop runs CheckMatches, MatchMade marks and queues the matched cells, and emptied cells
 * are closed by FillBlanks and DropOneRow and topped up by AddTiles. Spell methods clear cells
 * directly and set spellUsed so the matches that follow aren't counted as player matches. Rune and
 * missile objects are recycled through per-element stacks indexed Fire, Water, Earth, Air, Void.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;

public class TowerGrid : MonoBehaviour 
{
	/// <summary>
	/// Gates the Debug.Log calls in GetRandomElement and in MatchMade's size check; the log in
	/// MatchMade's catch ignores it.
	/// </summary>
	public bool TurnOffDebugStatements = true;
	
	/// <summary>
	/// Indexes the four clips that Start loads into audioFiles.
	/// </summary>
	enum SFX{RuneDrag, RuneDragFail, RuneClick, MissileFired}
	
	/* Used to access in functions that currently take a direction into account */
	enum projElem{Fire, Water, Earth, Air, Void};
	
	/// <summary>
	/// FireMissileTimer keeps timerRunning set for this many seconds, so each row fires at most one
	/// queued missile per 0.2 s.
	/// </summary>
	private const float missileTimer = 0.2f;
	/// <summary>
	/// After the grid is built, Update counts frames and runs a blank check on every 100th frame.
	/// </summary>
	private const int framesBetweenBlankChecks = 100;
	/// <summary>
	/// Length in seconds of the refill window that MatchMade opens or extends; AfterMatchChecking
	/// counts it down in 0.1 s steps.
	/// </summary>
	public const float checkTimeAfterMatch = 5.0f;
	
	ToolbarScript toolbar;
	GameSettings gameSettings;
	
	/// <summary>
	/// Rune data per slot. Cells reach it only through loc, so after drops and swaps a slot's index
	/// no longer matches its cell's row-major position.
	/// </summary>
	RuneStruct[] _grid;
	
	/// <summary>
	/// Rows by columns. Row i and column j sit at world x = 11 - j, y = 6 - i, so row 0 is at y 6,
	/// row 14 at y -8, and runes fall toward row 14.
	/// </summary>
	private int[] gridDim = {15,8};
	/// <summary>
	/// Cell-to-slot map. Swapping two entries moves a rune between cells without touching _grid.
	/// </summary>
	private int[,] loc;
	/// <summary>
	/// Cells marked by MatchMade during one CheckMatches pass; CheckMatches empties them and clears
	/// the marks at the end of the pass.
	/// </summary>
	private bool[,] destroyAll;
	/// <summary>
	/// Length of the run that last marked a cell, 1 when unmarked; MatchMade uses it to size
	/// crossing runs.
	/// </summary>
	private int[,] destroyMatches;
	/// <summary>
	/// Special rune name to create in a cell once its match is cleared, empty when none.
	/// </summary>
	private string[,] specialFill;
	
	/// <summary>
	/// Five stacks indexed by projElem, holding deactivated missiles for CreateProjectile to reuse.
	/// </summary>
	private List<Stack<GameObject>> projectilePool;
	/// <summary>
	/// Five stacks of deactivated element runes, in the same order as runePrefabPaths.
	/// </summary>
	private List<Stack<GameObject>> runePool;
	/// <summary>
	/// One FIFO list of element names per row. AddMissile appends to it and FireMissiles drains it.
	/// </summary>
	private List<List<string>> elementQueue;
	/// <summary>
	/// Stays true until the grid is first built. It suspends the periodic blank check, and
	/// whichever of FadeInTimer or the tutorial path in Update builds first clears it so the other
	/// doesn't build again.
	/// </summary>
	bool fadingIn = true;
	float fadeInTime = 3.0f;
	
	/// <summary>
	/// Base missile damage, 1 after LoadPassiveSkills unless SetDamage changes it.
	/// </summary>
	int damage;
	/// <summary>
	/// Extra damage per element, added in CreateProjectile; Void missiles get no boost.
	/// </summary>
	int airBoost;
	int earthBoost;
	int fireBoost;
	int waterBoost;
	
	/*holds the total uses of each big spell (start, max)*/
	int[] TsunamisUsed = {0,2};
	int[] FirestormsUsed = {0,3};
	/* HURRICANE HAS BEEN CHANGED TO BE UP TO 100 USES PER LEVEL */
	int[] HurricanesUsed = {0,100};
	int[] EarthquakesUsed = {0,4};
	
	public bool runesActive;
	/// <summary>
	/// True while the player drags a rune. It blocks AddTiles, FillBlanks and DropOneRow and pauses
	/// the after-match countdown.
	/// </summary>
	public bool runeHeld;
	public GameObject heldRune;
	/// <summary>
	/// Set by AllowedToDrop and cleared at the end of each CheckMatches, so only the first pass
	/// after a player drop creates special runes.
	/// </summary>
	public bool firstCheck;
	/// <summary>
	/// Set by spell methods. While it is true, MatchMade doesn't count matches for the toolbar or
	/// end-level stats; a CheckMatches pass that finds nothing clears it.
	/// </summary>
	bool spellUsed;
	bool timerRunning;
	int framesSinceLastBlankCheck;
	/// <summary>
	/// Seconds left in the after-match refill window. MatchMade starts a new AfterMatchChecking
	/// coroutine only when it reads exactly 0.
	/// </summary>
	public float timeSinceLastMatch;
	
	/// <summary>
	/// True while CheckMatches is executing; FillBlanks and AddTiles leave DoNext alone while it is
	/// set.
	/// </summary>
	public bool checkingMatches;
	/// <summary>
	/// Next step for Update to run: "CheckMatches", "AddTiles", "FillBlanks" or "RandomCheck".
	/// Empty means idle.
	/// </summary>
	public string DoNext;
	
	/// <summary>
	/// Pending targeting mode: "row", "column", an element name, "Unearth", or "First-" plus an
	/// item while a first-time popup is up. Empty when none.
	/// </summary>
	public string destroyState;
	/// <summary>
	/// Uses granted by DestroyRune: 1 for row and column modes, otherwise the given count.
	/// </summary>
	public int destroyCount;
	
	/// <summary>
	/// Positions of the last drop, saved by AllowedToDrop. CheckMatches swaps them back when it
	/// finds no match, then sets this to null.
	/// </summary>
	Vector3[] swapBack;
	/// <summary>
	/// Prefab paths in Fire, Water, Earth, Air, Void order, so one random index picks the matching
	/// runePool stack as well.
	/// </summary>
	string[] runePrefabPaths;
	
	public AudioClip[] audioFiles;
	
	public Material gridMat;
	
	/// <summary>
	/// Tutorial gate. While it is set, Update waits for the rune at cell 9,6 to be selected, and
	/// SwapTiles accepts only the move from 9,6 onto 9,5.
	/// </summary>
	public bool waitForSelectSpecialRune;
	/// <summary>
	/// Set by SwapTiles when the scripted tutorial move is made; AllowedToDrop then checks the drop
	/// and advances the tutorial.
	/// </summary>
	public bool tutAllowedToDrop;
	
	public UILabel firstTimePopupLbl;
	
	//setup the tower grid
	void Start () 
	{
		gameSettings = (GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings");
		
		// Every per-cell array is sized from gridDim here, before Initialize writes to it: 15 * 8
		// = 120 slots.
		_grid = new RuneStruct[gridDim[0]*gridDim[1]];
		loc = new int[gridDim[0],gridDim[1]];
		destroyAll = new bool[gridDim[0],gridDim[1]];
		destroyMatches = new int[gridDim[0],gridDim[1]];
		specialFill = new string[gridDim[0],gridDim[1]];
		
		elementQueue = new List<List<string>>();
		
		projectilePool = new List<Stack<GameObject>>();
		runePool = new List<Stack<GameObject>>();
		// One stack per element in each pool; indices 0 to 4 follow projElem and runePrefabPaths.
		for (int i = 0; i < 5; i++)
		{
			projectilePool.Add(new Stack<GameObject>());
			runePool.Add(new Stack<GameObject>());
		}
		
		toolbar = (ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript");
		
		audioFiles = new AudioClip[4];
		audioFiles[(int)SFX.RuneDrag] = (AudioClip)Resources.Load(MasterConstList.ResourcePaths.GetSFXByEffect("Rune Drag"));
		audioFiles[(int)SFX.RuneDragFail] = (AudioClip)Resources.Load(MasterConstList.ResourcePaths.GetSFXByEffect("Rune Drag Fail"));
		audioFiles[(int)SFX.RuneClick] = (AudioClip)Resources.Load(MasterConstList.ResourcePaths.GetSFXByEffect("Rune Click"));
		audioFiles[(int)SFX.MissileFired] = (AudioClip)Resources.Load(MasterConstList.ResourcePaths.GetSFXByEffect("Missile Fired"));
		
		// Any tutorial progression other than -1 shortens the fade-in to 1 second.
		if (gameSettings.tutorialProgression != -1)
		{
			fadeInTime = 1.0f;
		}
		
		// Initialize only starts FadeInTimer, which builds the runes after the delay, so the board
		// has no runes yet when Start returns.
		Initialize();
		LoadPassiveSkills();
		
		runeHeld = false;
		firstCheck = true;
		spellUsed = false;
		
		destroyState = string.Empty;
		destroyCount = 0;
		
		timerRunning = false;
		
	}
	
	void Update()
	{
		// Once the grid exists, a gap under a rune is closed every 100 frames even if no DoNext
		// step asked for it.
		if (!fadingIn)
		{
			framesSinceLastBlankCheck++;
			if (framesSinceLastBlankCheck >= framesBetweenBlankChecks)
			{
				if (areBlanks())
				{
					FillBlanks();
				}
				
				framesSinceLastBlankCheck = 0;
			}
		}
		
		// At tutorial step 3 this block returns every frame, so missiles, DoNext steps and
		// ownership checks all wait. Update continues at step 4 and also returns at any other
		// step.
		if (waitForSelectSpecialRune) 
		{
			if (gameSettings.tutorialProgression == 3)
			{
				try
				{
					//center tile rune
					int temp = loc[9,6];
					RuneStruct tempR = _grid[temp];
					if (tempR.rune.isSelected)
					{
						waitForSelectSpecialRune = false;
						
						//reactivate everything
						Waves waves = (Waves)GameObject.FindWithTag("Waves").GetComponent("Waves");
						// The pre-increment passes the new step, 4, to Waves.Tutorial.
						waves.Tutorial(++gameSettings.tutorialProgression);
					}
				}
				catch (Exception e)
				{
					// On any exception while reading cell 9,6, the grid is made visible and the
					// tutorial grid is built at once. Clearing fadingIn stops FadeInTimer from
					// building it a second time.
					if (e.Message == string.Empty) {}
					
					//show game grid
					Color gridColor = gridMat.color;
					gridColor.a = 255.0f;
					gridMat.color = gridColor;
					InitTutorialGrid();
					fadingIn = false;
				}
			
				return;
			}
			else if (gameSettings.tutorialProgression != 4)
			{
				return;
			}
		}
		
		// A new timer starts only after the previous one finishes, giving one FireMissiles call
		// per missileTimer.
		if (!timerRunning) { StartCoroutine(FireMissileTimer()); }
		
		//check subsequent actions
		switch (DoNext)
		{
			case "CheckMatches":
				CheckMatches();
				// Ends the step unless CheckMatches changed DoNext to another step.
				if (DoNext == "CheckMatches" && !checkingMatches)
				{
					DoNext = string.Empty;
				}
				break;
			case "AddTiles":
				// Both refill steps wait while a rune is dragged. DoNext keeps its value, so they
				// resume once the rune is released.
				if (!runeHeld) { AddTiles(); }
				break;
			case "FillBlanks":
				if (!runeHeld) { FillBlanks(); }
				break;
			case "RandomCheck":
				if (areBlanks())
				{
					FillBlanks();
				}
				else
				{
					// A gap with no rune above it is filled from the top.
					DoNext = "AddTiles";
				}
				break;
			default:
				break;
		}
		
		// Runs every frame, so a held rune that was destroyed or let go is noticed within one
		// frame.
		CheckOwnership();
		
		if (destroyState != string.Empty)
		{
			// While a targeting mode is active, a left click outside this object's renderer bounds
			// cancels it and hides the crosshairs, unless the wave is paused.
			if (Input.GetMouseButtonDown(0))
			{
				Vector3 clickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				// The click point is tested at a fixed depth of 4 rather than at the depth the
				// camera conversion returns.
				clickPos = new Vector3(clickPos.x,clickPos.y,4.0f);
				
				if (!renderer.bounds.Contains(clickPos) && !GameObject.FindWithTag("Waves").GetComponent<Waves>().wavePaused)
				{
					destroyState = string.Empty;
					GameObject.FindWithTag("Toolbar").GetComponent<ToolbarScript>().SetCrosshairs(false, string.Empty);
				}
			}
		}
	}
	
	/// <summary>
	/// Fires once straight away, then keeps timerRunning set for missileTimer seconds so that
	/// Update can't start another timer in between.
	/// </summary>
	IEnumerator FireMissileTimer()
	{
		timerRunning = true;
		FireMissiles();
		yield return new WaitForSeconds(missileTimer);
		timerRunning = false;
	}
	
	/// <summary>
	/// Waits one second, then polls every 0.1 s until no DoNext step is pending before it requests
	/// "RandomCheck", so the refill doesn't overwrite a step in progress.
	/// </summary>
	IEnumerator RandomCheckTimer()
	{
		yield return new WaitForSeconds(1.0f);
		
		while (DoNext != string.Empty)
		{
			yield return new WaitForSeconds(0.1f);
		}
		
		DoNext = "RandomCheck";
	}
	
	//[THE COROTUINE BE AWESOME]
	IEnumerator FadeInTimer()
	{
		// Hides the grid material at once. After fadeInTime (3 s, or 1 s in a tutorial) it shows
		// the material and builds the runes, unless the tutorial path in Update already did.
		Color gridColor = gridMat.color;
		gridColor.a = 0.0f;
		gridMat.color = gridColor;
		
		yield return new WaitForSeconds(fadeInTime);
		
		//If the fadeIn hasnt faded in the tutorial grid, then show the tutorial grid
		if (fadingIn)
		{
			gridColor.a = 255.0f;
			gridMat.color = gridColor;
			
			if (gameSettings.tutorialProgression != -1) { InitTutorialGrid(); }
			else { InitGrid(); }
			
			fadingIn = false;
		}
	}
	
	/// <summary>
	/// Spawns a particle effect after a delay of time seconds; DestroyAllElem passes 0, 0.5 or 1.
	/// </summary>
	IEnumerator BigSpellFullPE(float time, string path, Vector3 pos, Vector3 rot)
	{
		yield return new WaitForSeconds(time);
		Instantiate(Resources.Load(path), pos, Quaternion.Euler(rot));
	}
	
	/// <summary>
	/// Counts the refill window down in 0.1 s steps and closes any gap at each step. Time only
	/// passes while no rune is held, so a 5 s window takes at least 50 steps. Repeated subtraction
	/// can end slightly below zero, so the value is reset to exactly 0 at the end, which is what
	/// MatchMade tests for.
	/// </summary>
	IEnumerator AfterMatchChecking()
	{
		while (timeSinceLastMatch > 0)
		{
			yield return new WaitForSeconds(0.1f);	
			
			//if we're not holding a rune, decrement time
			if (!runeHeld)
			{
				//if there's a blank, fill it
				if (areBlanks())
				{
					FillBlanks();
				}
				// Runs only when no rune is held, so a drag pauses the countdown.
				timeSinceLastMatch -= 0.1f;
			}
		}
		//failsafe
		timeSinceLastMatch = 0.0f;		
	}
	
	void Initialize()
	{
		int count = 0;
		//tried preloading all runes in Start(), but it causes a crash. maybe the loading is too heavy to be done right upon app start.
		//doesn't seem to be a problem spawning them at runtime though, and should be just as fast because of pooling
		
		runePrefabPaths = new string[5]{MasterConstList.ResourcePaths.GetRunePrefabByName("Fire"), MasterConstList.ResourcePaths.GetRunePrefabByName("Water"),
										MasterConstList.ResourcePaths.GetRunePrefabByName("Earth"), MasterConstList.ResourcePaths.GetRunePrefabByName("Air"),
										MasterConstList.ResourcePaths.GetRunePrefabByName("Void")};

		// Cells with row > 3 lose columns 0 and 7, and rows 0 to 3 lose columns 3 and 4. These
		// NULL cells are skipped by the fill, drop and match loops.
		for (int i = 0; i < gridDim[0]; i++)
		{
			// One missile queue per row, added in row order, so elementQueue[i] belongs to row i.
			elementQueue.Add(new List<string>());
			
			for (int j = 0; j < gridDim[1]; j++)
			{
				// The map starts as the identity, slot = i * 8 + j; for example, cell 3,4 maps to
				// slot 28.
				loc[i,j] = count;
				_grid[loc[i,j]] = new RuneStruct();
				destroyAll[i,j] = false;
				// An unmarked cell counts as a run of length 1.
				destroyMatches[i,j] = 1;
				specialFill[i,j] = string.Empty;
				
				count++;
				
				//only this grid....
				//if too much of the left edge
				if (i > 3)
				{
					if (j == 0 || j == 7)
					{
						_grid[loc[i,j]].NULL = true;
					}
				}
				else
				{
					//left edge hole
					if (j == 3 || j == 4)
					{
						_grid[loc[i,j]].NULL = true;
					}
				}
			}
		}
		
		StartCoroutine(FadeInTimer());
	}
	
	/// <summary>
	/// Each tier-one skill adds 2 and each tier-two skill adds 4 to its element's boost. Indices 0
	/// to 3 and 4 to 7 feed air, earth, fire and water in that order. For example, a count of 1 at
	/// [2] and 2 at [6] gives fireBoost = 2 + 8 = 10.
	/// </summary>
	void LoadPassiveSkills()
	{
		GameSettings gameSettings = (GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings");
		
		//initializing
		damage = 1;
		const int ONE_TIER = 2;
		const int TWO_TIER = 4;
		//loop through skills
		airBoost = gameSettings.userSettings.passiveSpellsObtained[0] * ONE_TIER;
		airBoost += gameSettings.userSettings.passiveSpellsObtained[4] * TWO_TIER;
		earthBoost = gameSettings.userSettings.passiveSpellsObtained[1] * ONE_TIER;
		earthBoost += gameSettings.userSettings.passiveSpellsObtained[5] * TWO_TIER;
		fireBoost = gameSettings.userSettings.passiveSpellsObtained[2] * ONE_TIER;
		fireBoost += gameSettings.userSettings.passiveSpellsObtained[6] * TWO_TIER;
		waterBoost = gameSettings.userSettings.passiveSpellsObtained[3] * ONE_TIER;
		waterBoost += gameSettings.userSettings.passiveSpellsObtained[7] * TWO_TIER;
	}
	/// <summary>
	/// Replaces the base damage used by every later CreateProjectile call.
	/// </summary>
	public void SetDamage(int dmg)
	{
		this.damage = dmg;
	}
	
	/// <summary>
	/// Puts a random element rune in cell i,t, reusing a pooled object when its stack has one. The
	/// random index 0 to 4 selects both the pool stack and the prefab path, which share one order.
	/// </summary>
	private void MakeRandomRune(Vector3 position, int i, int t)
	{
		int count = loc[i,t];
		
		int rand = UnityEngine.Random.Range(0, 5);
		GameObject go = GetFromRunePool(rand);
		if (go == null)
		{
			string runePath = runePrefabPaths[rand];
			go = (GameObject) Instantiate(Resources.Load(runePath), position, Quaternion.identity);
		}
		else
		{
			go.transform.position = position;
			go.SetActiveRecursively(true);
			
			//enable collider
			go.collider.enabled = true;
		}
		
		// A fresh RuneStruct replaces the slot's old data before the object is attached.
		_grid[count] = new RuneStruct();
		_grid[count].SetObject(go);
	}
	
	/// <summary>
	/// Places a named element or special rune in cell i,t. Special names have no pool stack, so
	/// GetFromRunePool returns null for them and a new instance is created.
	/// </summary>
	private void MakeSpecificRune(Vector3 position, int i, int t, string elem)
	{
		int count = loc[i,t];
		
		GameObject go = GetFromRunePool(elem);
		if (go == null)
		{
			string runePath = MasterConstList.ResourcePaths.GetRunePrefabByName(elem);
			go = (GameObject) Instantiate(Resources.Load(runePath), position, Quaternion.identity);
		}
		else
		{
			go.transform.position = position;
			go.SetActiveRecursively(true);
		}
		
		_grid[count] = new RuneStruct();
		_grid[count].SetObject(go);
		
		//start chunk from RuneStruct SetObject() -- gotta put it here for messaging purposes
		//must check for first time pickups
		bool showFirstTimePopup = false;
		string endGameStat = string.Empty;
		// Plain element names return here without any stat. Each special adds 1 to its end-level
		// stat and, outside the tutorial, shows the first-time popup when the player has found
		// none of that kind yet.
		switch(elem)
		{
			case "Coin":
				endGameStat = "Match 4";
				if (gameSettings.userSettings.coinsFound == 0 && gameSettings.tutorialProgression == -1)
				{
					showFirstTimePopup = true;
				}
				break;
			// Health and Gem both count toward the "Match 5" stat.
			case "Health":
			case "Gem":
				endGameStat = "Match 5";
				if (elem == "Gem" && gameSettings.userSettings.gemsFound == 0 && gameSettings.tutorialProgression == -1)
				{
					showFirstTimePopup = true;
				}
				else if (elem == "Health" && gameSettings.userSettings.healthRunesFound == 0 && gameSettings.tutorialProgression == -1)
				{
					showFirstTimePopup = true;
				}
				
				break;
			case "TreasureChest":
				endGameStat = "Match 6";
				if (gameSettings.userSettings.treasureChestsFound == 0 && gameSettings.tutorialProgression == -1)
				{
					showFirstTimePopup = true;
				}
				break;
			case "Bomb":
				endGameStat = "Match 7";
				if (gameSettings.userSettings.bombsFound == 0 && gameSettings.tutorialProgression == -1)
				{
					showFirstTimePopup = true;
				}
				break;
			default:
				return;
		}
		
		gameSettings.IncreaseEndLevelStatsByName(endGameStat, 1);
		if (showFirstTimePopup)
		{
			FirstTimePopup(elem, _grid[count].runeObject);
		}
		//end chunk from RuneStruct SetObject() -- gotta put it here for messaging purposes
	}

	private string GetRandomElement()
	{
		// Integer Range excludes its upper bound, so i is 1 to 5 and one of the five elements is
		// always returned.
		int i = UnityEngine.Random.Range(1,6);
		switch (i)
		{
			case 1:
				return "Water";
			case 2:
				return "Fire";
			case 3:
				return "Air";
			case 4:
				return "Earth";
			case 5:
				return "Void";
			default:
				if (!TurnOffDebugStatements) { UnityEngine.Debug.Log("Error: GetRandomElement() in TowerGrid.cs"); }
				return "Error";
		}
	}
	
	//initialize grid at level start
	private void InitGrid()
	{
		string name;
		int loca;
		RuneStruct tempRuneData;
		
		// Fills every empty non-NULL cell, starting at the bottom row and keeping any rune already
		// there. Each element is redrawn until CheckNoMatch accepts it, so a new rune never
		// completes a run of three with its neighbours.
		for (int i = gridDim[0]-1; i >= 0; i--)
		{
			for (int j = 0; j < gridDim[1]; j++)
			{
				loca = loc[i,j];
				tempRuneData = _grid[loca];
				
				if (!tempRuneData.NULL)
				{
					if (tempRuneData.empty)
					{
						name = GetRandomElement();
						while (!CheckNoMatch(name, i, j))
						{
							name = GetRandomElement();
						}
						// Cell to world position; for example, row 2, column 5 gives (6, 4, 5).
						Vector3 vpos =  new Vector3(11.0f - j, 6.0f - i, 5.0f);
						ExplodeAtPosition(vpos);
						MakeSpecificRune(vpos, i, j, name);
					}
				}
			}
		}
	}
	
	//initialize the tutorial grid
	private void InitTutorialGrid()
	{
		// Fixed tutorial layout indexed [row, column]. Its empty strings fall exactly on the NULL
		// cells, which the loop skips.
		string[,] grid = {{"Water","Water","Earth",string.Empty,string.Empty,"Earth","Water","Air"},
						  {"Fire","Void","Fire",string.Empty,string.Empty,"Air","Air","Void"},
						  {"Fire","Earth","Fire",string.Empty,string.Empty,"Fire","Air","Void"},
						  {"Earth","Fire","Air",string.Empty,string.Empty,"Void","Void","Water"},
						  {string.Empty,"Water","Fire","Void","Earth","Water","Fire",string.Empty},
						  {string.Empty,"Air","Water","Fire","Fire","Void","Water",string.Empty},
						  {string.Empty,"Void","Void","Water","Water","Earth","Fire",string.Empty},
						  {string.Empty,"Water","Void","Earth","Earth","Water","Earth",string.Empty},
						  {string.Empty,"Air","Fire","Water","Void","Water","Earth",string.Empty},
						  {string.Empty,"Void","Fire","Air","Fire","Void","Water",string.Empty},
						  {string.Empty,"Fire","Air","Air","Void","Earth","Air",string.Empty},
						  {string.Empty,"Water","Earth","Fire","Air","Earth","Earth",string.Empty},
						  {string.Empty,"Void","Void","Earth","Earth","Fire","Air",string.Empty},
						  {string.Empty,"Air","Void","Void","Air","Fire","Fire",string.Empty},
						  {string.Empty,"Earth","Air","Void","Void","Air","Air",string.Empty}};
		
		int loca;
		RuneStruct tempRuneData;
		
		for (int i = 0; i < gridDim[0]; i++)
		{
			for (int j = 0; j < gridDim[1]; j++)
			{
				loca = loc[i,j];
				tempRuneData = _grid[loca];
				
				if (!tempRuneData.NULL)
				{
					if (tempRuneData.empty)
					{
						Vector3 vpos =  new Vector3(11.0f - j, 6.0f - i, 5.0f);
						ExplodeAtPosition(vpos);
						MakeSpecificRune(new Vector3(11.0f - j, 6.0f - i, 5.0f), i, j, grid[i,j]);	
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Spawns a rune destruction effect; InitGrid and InitTutorialGrid play it for every rune they
	/// create.
	/// </summary>
	private void ExplodeAtPosition(Vector3 position)
	{
		string prefabPath = MasterConstList.ResourcePaths.GetRunePrefabByName("Rune Destruction");
		Instantiate(Resources.Load(prefabPath), position, Quaternion.identity);
	}
	
	//Adds runes to the board from outside.
	//will be called when all on-screen runes have been destroyed/dropped
	private void AddTiles()
	{
		int count;
		RuneStruct tempRuneData;
		
		// The entry cell is row 0, except in columns 3 and 4, whose top four cells are NULL and
		// whose entry is row 4. An empty entry cell gets a random rune.
		for (int j = 0; j < gridDim[1]; j++)
		{
			count = loc[0,j];
			tempRuneData = _grid[count];
			if (tempRuneData.empty && !tempRuneData.NULL && j != 3 && j != 4)
			{
				MakeRandomRune(new Vector3(11.0f - j,6.0f,5.0f),0,j);
			}
			else if (j == 3 || j == 4)
			{
				count = loc[4,j];
				tempRuneData = _grid[count];
				if (tempRuneData.empty)
				{
					MakeRandomRune(new Vector3(11.0f - j,2.0f,5.0f),4,j);
				}
			}
		}
		
		// DropOneRow then moves the new runes down into any gap. True means no entry cell is
		// empty, so matches are checked next. False repeats AddTiles on a later frame; for
		// example, a gap at row 5 under a new rune at row 0 shifts that column down and empties
		// row 0 again.
		if (DropOneRow())
		{
			DoNext = "CheckMatches";
		}
		else if (!checkingMatches)
		{
			DoNext = "AddTiles";
		}
	}
	
	//function checks to see that runeHeld tower is the object
	//held by the player, and fixes it if it's not
	private void CheckOwnership()
	{
		// Clears the held state when the held object is gone or no longer reports isHolding; any
		// exception while reading its Rune component clears it as well.
		if (runeHeld)
		{
			//null ref
			if (heldRune == null)
			{
				runeHeld = false;
				return;
			}
			
			try
			{
				Rune temp = heldRune.GetComponent<Rune>();
				
				if (!temp.isHolding)
				{
					runeHeld = false;
					heldRune = null;
				}
			}
			catch (Exception e)
			{
				if (e.Message == string.Empty) {}
				
				heldRune = null;
				runeHeld = false;
			}
		}
		else if (heldRune != null)
		{
			// A leftover heldRune without runeHeld is dropped so that the two fields agree.
			heldRune = null;
		}
	}
	
	//checks that when the grid builds itself at the start
	//of a level, there are no matches initially, otherwise available
	//points would be given for no reason
	private bool CheckNoMatch(string elem, int i, int t)
	{
		// Counts the run this element would form at cell i,t. The first pair of loops walks the
		// row index within column t, and the second pair walks the column index within row i. A
		// count of 3 or more rejects the element; for example, Fire already at i+1 and i+2 gives 3
		// and returns false.
		int match = 1;
		
		int count;
		RuneStruct tempRuneData;
		
		//rows
		for (int j = i-1; j >= 0; j--)
		{
			count = loc[j,t];
			tempRuneData = _grid[count];
			
			if (!tempRuneData.NULL && !tempRuneData.empty)
			{
				if (tempRuneData.element == elem)
				{
					match++;
				}
				else
				{
					break;
				}
			}
		}
		
		for (int j = i+1; j < gridDim[0]; j++)
		{
			count = loc[j,t];
			tempRuneData = _grid[count];
			
			if (!tempRuneData.NULL)
			{
				if (tempRuneData.element == elem)
				{
					match++;
				}
				else
				{
					break;
				}
			}
		}
		
		if (match >= 3)
		{
			return false;
		}
		
		//columns
		match = 1;
		for (int j = t-1; j >= 0; j--)
		{
			count = loc[i,j];
			tempRuneData = _grid[count];
			
			if (!tempRuneData.NULL)
			{
				if (tempRuneData.element == elem)
				{
					match++;
				}
				else
				{
					break;
				}
			}
		}
		
		for (int j = t+1; j < gridDim[1]; j++)
		{
			count = loc[i,j];
			tempRuneData = _grid[count];
			
			if (!tempRuneData.NULL)
			{
				if (tempRuneData.element == elem)
				{
					match++;
				}
				else
				{
					break;
				}
			}
		}
		
		if (match >= 3)
		{
			return false;
		}
		
		return true;
	}
	
	//drops, but doesnt fill, the game grid by one
	//return false if there are no more spots to drop
	private bool DropOneRow()
	{
		// Nothing moves while a rune is dragged.
		if (runeHeld)
		{
			return false;
		}
		
		bool success = true;
		int count;
		RuneStruct tempRuneData;
		
		// Scanning from the bottom row up, an empty cell swaps its loc entry with the cell above.
		// The empty slot rises one row and is met again on the next iteration, so one call shifts
		// every rune above a gap down by one. For example, a column whose rows 0 to 3 hold A, B, C
		// and an empty cell ends as empty, A, B, C.
		for (int i = gridDim[0]-1; i >= 0; i--)
		{
			for (int j = 0; j < gridDim[1]; j++)
			{
				count = loc[i,j];
				tempRuneData = _grid[count];
				
				if (!tempRuneData.NULL)
				{
					if (tempRuneData.empty)
					{
						//cant drop if youre on bottom
						if ((i == 0 && j != 3 && j != 4) || (i == 4 && (j == 3 || j == 4)))
						{
							success = false;
						}
						else
						{
							int temp = loc[i,j];
							loc[i,j] = loc[i-1,j];
							loc[i-1,j] = temp;
							
							// Only a real rune is moved on screen; an empty slot just changes
							// cells.
							if (!_grid[loc[i,j]].empty)
							{
								_grid[loc[i,j]].MoveToPosition(new Vector3(11.0f - j, 6.0f - i, 5.0f));
							}
						}
					}	
				}
			}
		}
		
		return success;
	}
	
	//double function that calls dropOneRow() over and over until full,
	//then sends the method to fill the grid spaces
	public void FillBlanks()
	{
		// Each call drops once. While gaps remain it requeues itself through DoNext, so the next
		// frame drops again. Once no gap lies under a rune, it hands over to AddTiles to fill the
		// entry cells.
		if (areBlanks())
		{
			DropOneRow();
			if (!checkingMatches)
			{
				DoNext = "FillBlanks";
			}
		}
		else if (!checkingMatches)
		{
			DoNext = "AddTiles";
		}
	}
	
	//function that returns if there are any blank
	//spots in the grid, only checks if a blank is below something
	private bool areBlanks()
	{
		bool foundStuff;
		int count;
		RuneStruct tempRuneData;
		
		// For each column, scanning bottom to top, the first empty non-NULL cell sets foundStuff,
		// and any non-empty cell above it returns true. Empty cells with nothing above them are
		// left to AddTiles and don't count.
		for (int j = 0; j < gridDim[1]; j++)
		{
			foundStuff = false;
			for (int i = gridDim[0]-1; i >= 0; i--)
			{
				count = loc[i,j];
				tempRuneData = _grid[count];
				
				if (tempRuneData.empty && !tempRuneData.NULL)
				{
					if (!foundStuff) { foundStuff = true; }
				}
				else if (!tempRuneData.empty && foundStuff)
				{
					return true;
				}
			}
		}
		
		
		return false;
	}
	
	//moves two elements, raises them, destroys things if necessary and re-fills
	public void SwapTiles(Vector3 From, Vector3 To)
	{
		//get x loc -- start code from RuneStruct
		int[] iPos = new int[2];
		// World position back to cell: row = 6 - y and column = 11 - x, so (5, 3) gives cell 3,6.
		// The int cast truncates, so positions are expected on whole units.
		iPos[0] = (int) (6 - From.y);
		iPos[1] = (int) (11 - From.x);
		
		int temp = loc[iPos[0],iPos[1]]; 
		RuneStruct fromDat = _grid[temp]; 
		//end code from RuneStruct
		
		//get to x loc -- start code from RuneStruct
		int[] tPos = new int[2];
		tPos[0] = (int) (6 - To.y);
		tPos[1] = (int) (11 - To.x);
		
		temp = loc[tPos[0],tPos[1]]; 
		RuneStruct toDat = _grid[temp]; 
		//end code from RuneStruct
		
		if (waitForSelectSpecialRune)
		{
			// In the tutorial only the rune at 9,6 may move onto 9,5; that move also permits the
			// drop that follows.
			if (iPos[0] == 9 && iPos[1] == 6 && tPos[0] == 9 && tPos[1] == 5)
			{
				tutAllowedToDrop = true;
			}
			else
			{
				return;
			}
		}

		// A swap into or out of a cell with no rune (being refilled) is refused.
		if (toDat.empty || fromDat.empty) { return; }
		// A raised rune loses its green highlight before Raise, and the highlight is restored
		// after the move if the rune is still held.
		if (fromDat.rune.isRaised) { fromDat.GreenSelect(false); }
		fromDat.Raise();
		toDat.Lower();
		
		fromDat.MoveToPosition(To);
		toDat.MoveToPosition(From);

		if (fromDat.rune.isHolding) { fromDat.GreenSelect(true); }
		
		// Swapping the loc entries keeps the cell map in step with the objects just moved.
		temp = loc[iPos[0],iPos[1]];
		loc[iPos[0],iPos[1]] = loc[tPos[0],tPos[1]];
		loc[tPos[0],tPos[1]] = temp;
		
		// AllowedToDrop clears runeHeld before CheckMatches, so a swap-back made from there plays
		// no sound.
		if (runeHeld)
		{
			((SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl")).PlaySound("Rune Drag");
		}
		
	}
	
	//checks if its okay to drop at a certain position
	public void AllowedToDrop(Vector3 To, Vector3 From)
	{
		//save current state in case we need to swap back
		swapBack = new Vector3[2];
		// Saved as From then To, so CheckMatches calls SwapTiles(swapBack[0], swapBack[1]) with
		// these positions to move the runes back if no match forms.
		swapBack[0] = new Vector3(From.x, From.y, From.z);
		swapBack[1] = new Vector3(To.x, To.y, To.z);
		
		runeHeld = false;
		heldRune = null;
		
		// Lets the first match pass after this drop create specials.
		firstCheck = true;
		
		// While the tutorial gate is up, a drop is checked only after SwapTiles has accepted the
		// scripted move, and that check advances the tutorial to the next step.
		if (waitForSelectSpecialRune)
		{
			if (tutAllowedToDrop)
			{
				CheckMatches();
				waitForSelectSpecialRune = false;
				
				//reactivate everything
				Waves waves = (Waves)GameObject.FindWithTag("Waves").GetComponent("Waves");
				waves.Tutorial(++gameSettings.tutorialProgression);
			}
		}
		else
		{
			CheckMatches();
		}
	}
	
	//called from a rune to setget held status
	public bool RuneHeld(string getSet, bool isHeld, GameObject holding)
	{
		// "Get" returns the current state; any other value sets the state and returns true.
		if (getSet == "Get")
		{
			return runeHeld;
		}
		
		//give tower holding status
		if (isHeld)
		{
			// Taking a new rune first releases the previous rune's hold and highlight, so heldRune
			// names a single rune.
			if (heldRune != null)
			{
				Rune temp = heldRune.GetComponent<Rune>(); ;
				
				if (temp.isHolding)
				{
					temp.isHolding = false;
					temp.GreenSelect(false);
				}
			}
			
			heldRune = holding;
			runeHeld = true;
		}
		//there's the rune we're holding
		else if (holding == heldRune)
		{
			heldRune = null;
			runeHeld = false;
		}
		//theres some rune in the tower thing that says its held, when its not the one
		else if (heldRune != null)
		{
			// A release reported by a rune other than heldRune also releases heldRune and its
			// highlight.
			Rune temp = heldRune.GetComponent<Rune>();
			
			if (temp.isHolding)
			{
				temp.isHolding = false;
				temp.GreenSelect(false);
			}
			
			heldRune = null;
			runeHeld = false;
		}
		else
		{
			runeHeld = false;
		}
		
		return true;
	}
	
	public void SpecialRuneClicked(Vector3 position)
	{
		//x is column, y is row, numbers are weird
		int[] iPos = new int[2];
		// Same world-to-cell conversion as SwapTiles.
		iPos[0] = (int) (6 - position.y);
		iPos[1] = (int) (11 - position.x);

		int temp = loc[iPos[0],iPos[1]]; 
		RuneStruct fromDat = _grid[temp]; 
		
		// The cell is emptied without queuing a missile. RandomCheckTimer refills it about a
		// second later, once DoNext is idle.
		fromDat.ClearObject();
		
		StartCoroutine(RandomCheckTimer());
		
	}
	
	//adds rune to back of list, tell it to do nothing
	public void AddToRunePool(GameObject GO, string elem)
	{
		// Children are destroyed, so a reused rune comes back with no child objects.
		GO.SetActiveRecursively(false);
		foreach (Transform eachChild in GO.transform)
		{
			Destroy(eachChild.gameObject);
		}
		//JUST TP to OUTSIDE THE TOWER!!!
		Vector3 pos = GO.transform.position;
		pos.x += 30.0f;
		GO.transform.position = pos;
		
		switch (elem)
		{
			case "Fire":
				 runePool[0].Push(GO);
				break;
			case "Water":
				runePool[1].Push(GO);
				break;
			case "Earth":
				 runePool[2].Push(GO);
				break;
			case "Air":
				 runePool[3].Push(GO);
				break;
			case "Void":
				 runePool[4].Push(GO);
				break;
			// Other names get no stack, so such objects stay deactivated and are never handed out
			// again.
			default:
				return;
		}
	}
	
	//gets rune from beginning of list, tells it what to do
	public GameObject GetFromRunePool(string elem)
	{
		// Returns null for names without a stack, such as specials, and for an empty stack;
		// callers then instantiate a new rune.
		int i;
		
		switch (elem)
		{
			case "Fire":
				 i = 0;
				break;
			case "Water":
				i = 1;
				break;
			case "Earth":
				 i = 2;
				break;
			case "Air":
				 i = 3;
				break;
			case "Void":
				 i = 4;
				break;
			default:
				return null;
		}
		
		if (runePool[i].Count == 0) { return null; }

		return runePool[i].Pop();
	}

	/// <summary>
	/// Index form used by MakeRandomRune with 0 to 4.
	/// </summary>
	public GameObject GetFromRunePool(int arrayNumb)
	{
		if (runePool[arrayNumb].Count == 0) { return null; }

		return runePool[arrayNumb].Pop();
	}
	
	public void ExternalPlayRuneSound(string SndFX)
	{
		// Only "Click" plays a sound; other names are ignored.
		switch (SndFX)
		{
			case "Click":
				((SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl")).PlaySound("Rune Click");
				break;
			default: 
				break;
		}
	}
	
	private void FireMissiles()
	{
		// Each row fires its oldest queued element, so one tick fires at most 15 missiles and
		// plays the sound once. For example, a row 3 queue of [Fire, Water] fires Fire now and
		// Water on the next tick.
		bool atLeastOneBullet = false;
		
		for (int i = 0; i < gridDim[0]; i++)
		{
			if (elementQueue[i].Count > 0)
			{
				CreateProjectile(i, elementQueue[i][0]);
				elementQueue[i].RemoveAt(0);	
				atLeastOneBullet = true;
			}
		}
		
		if (atLeastOneBullet)
		{
			((SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl")).PlaySound("Fire Missile");
		}
	}
	
	//function to add thing to the back of the projectile list
	private void AddMissile(int row, string element)
	{
		// The row decides the lane the missile fires from in CreateProjectile.
		elementQueue[row].Add(element);
	}
	
	//we have found a match
	private void MatchMade(int[] iPos, int[] tPos, int size)
	{
		// iPos holds the rows and tPos the columns of one run of size cells found by CheckMatches.
		bool specialDone = false;
		int realSize = size;
		
		//only increment if it wasn't a spell
		if (!spellUsed)
		{
			toolbar.AddMatches(1);
			GameObject.FindWithTag("GameSettings").GetComponent<GameSettings>().IncreaseEndLevelStatsByName("Matches Made", 1);
		}
			
		//if the string was 4 in that row or column, make a special
		if (size > 3)
		{
			specialDone = true;
		}
		
		
		// Each newly marked cell queues its element as a missile in its own row. A cell already
		// marked by an earlier run isn't queued again and instead resizes the match as realSize =
		// size + earlier length - 1. For example, a vertical 3 crossing a horizontal 3 gives 3 + 3
		// - 1 = 5, which makes a Health rune.
		for (int i = 0; i < size; i++)
		{
			if (!destroyAll[iPos[i],tPos[i]])
			{
				int temp = loc[iPos[i],tPos[i]]; 
				RuneStruct tempDat = _grid[temp]; 
				
				if (!tempDat.NULL)
				{
					AddMissile(iPos[i], tempDat.element);
				}
			}
			else
			{
				//re-calculate intersect size
				realSize = size + destroyMatches[iPos[i],tPos[i]]-1;	
			}

			destroyAll[iPos[i],tPos[i]] = true;
			// Records this run's length for any later run that crosses these cells.
			destroyMatches[iPos[i],tPos[i]] = size;
			
		}
		
		// A special is chosen only on the first pass after a player drop, and it is placed at the
		// run's first cell, the one with the lowest row or column index.
		if (specialDone || realSize > 3)
		{
			//memorize which rune to turn into afterwards
			if (firstCheck)
			{
				string endGameStat = string.Empty;
				// 4 makes a Coin; 5 makes a Gem for a straight run of 5 or a Health rune for a
				// crossing; 6 makes a TreasureChest; 7 makes a Bomb.
				switch (realSize)
				{
					case 4:
						specialFill[iPos[0],tPos[0]] = "Coin";
						endGameStat = "Match 4";
						break;
					case 5:
						if (size == 5) {
							specialFill[iPos[0],tPos[0]] = "Gem"; 
							endGameStat = "Match 5 Gem";
						}
						else {
							specialFill[iPos[0],tPos[0]] = "Health";
							endGameStat = "Match 5 Health";
						}
						break;
					case 6:
						specialFill[iPos[0],tPos[0]] = "TreasureChest";
						endGameStat = "Match 6";
						break;
					case 7:
						specialFill[iPos[0],tPos[0]] = "Bomb";
						endGameStat = "Match 7";
						break;
					default:
						// Any other size logs when logging is enabled and returns early, which
						// also skips the refill window update below.
						if (!TurnOffDebugStatements) { UnityEngine.Debug.Log("Error: Cheater! MatchMade() in TowerGrid.cs -> realSize = " + realSize.ToString()); }
						return;
				}
				
				
				// Every cell in the run gets the stat name as its specialDeath. A failure on one
				// cell is logged and the remaining cells continue.
				for (int i = 0; i < iPos.Length; i++)
				{
					int temp = loc[iPos[i],tPos[i]]; 
					
					try
					{
						_grid[temp].rune.specialDeath = endGameStat;
					}
					catch (Exception e)
					{
						Debug.Log(e.Message);
					}
				}
			}
		}
	
		// Starts AfterMatchChecking only when none is running; otherwise the running one gets a
		// full 5 s again.
		if (timeSinceLastMatch == 0.0f)
		{
			timeSinceLastMatch = checkTimeAfterMatch;
			StartCoroutine(AfterMatchChecking());
		}
		else
		{
			timeSinceLastMatch = checkTimeAfterMatch;
		}
		
	}
	
	public void CreateProjectile(int row, string element)
	{
		//position data
		float x, y, z;
		
		GameObject newProj = null;
		
		//get proper projectile out of the pool now

		int boostByElement = 0;
		
		// Missiles start at x 3.5 for rows 0 to 3 and at x 4.5 for lower rows, half a unit above
		// their row's runes; for example, row 5 gives y 1.5 against runes at y 1.
		x = 4.5f;
		
		if (row <= 3) { x = 3.5f; }
		
		z = 5.0f;
		y = 6.5f - 1*row;
		
		Vector3 pos = new Vector3(x,y,z);
		
		if (element == "Fire")
		{
			try
			{
				// A pooled missile is reactivated, moved and has its renderers turned back on,
				// which undoes AddToProjPool. Every element branch follows this pattern.
				if (projectilePool[(int)projElem.Fire].Count > 0)
				{
					newProj = projectilePool[(int)projElem.Fire].Pop();
					
					newProj.active = true;
					newProj.transform.position = pos;
					newProj.renderer.enabled = true;
					foreach (Transform eachChild in newProj.transform)
					{
						eachChild.renderer.enabled = true;
					}
				}
				else
				{
					string projPath = MasterConstList.ResourcePaths.GetMissilePrefabByName("Fire");
					newProj = (GameObject) Instantiate(Resources.Load(projPath), pos, Quaternion.identity);
				}
				
				boostByElement = fireBoost;
			}
			catch (Exception e)
			{
				// On any exception this element's stack is emptied and the call is retried. With
				// the stack empty, the retry instantiates a new missile.
				if (e.Message != string.Empty) { }
				
				projectilePool[(int)projElem.Fire].Clear();
				CreateProjectile(row, element);
				return;
			}
		}
		else if (element == "Air")
		{
			try
			{
				if (projectilePool[(int)projElem.Air].Count > 0)
				{
					newProj = projectilePool[(int)projElem.Air].Pop();
					
					newProj.active = true;
					newProj.transform.position = pos;
					newProj.renderer.enabled = true;
					foreach (Transform eachChild in newProj.transform)
					{
						eachChild.renderer.enabled = true;
					}
				}
				else
				{
					string projPath = MasterConstList.ResourcePaths.GetMissilePrefabByName("Air");
					newProj = (GameObject) Instantiate(Resources.Load(projPath), pos, Quaternion.identity);
				}
				
				boostByElement = airBoost;
			}
			catch (Exception e)
			{
				if (e.Message != string.Empty) { }
				
				projectilePool[(int)projElem.Air].Clear();
				CreateProjectile(row, element);
				return;
			}
		}
		else if (element == "Earth")
		{
			try
			{
				if (projectilePool[(int)projElem.Earth].Count > 0)
				{
					newProj = projectilePool[(int)projElem.Earth].Pop();
					
					newProj.active = true;
					newProj.transform.position = pos;
					newProj.renderer.enabled = true;
					foreach (Transform eachChild in newProj.transform)
					{
						eachChild.renderer.enabled = true;
					}
				}
				else
				{
					string projPath = MasterConstList.ResourcePaths.GetMissilePrefabByName("Earth");
					newProj = (GameObject) Instantiate(Resources.Load(projPath), pos, Quaternion.identity);
				}
				
				boostByElement = earthBoost;
			}
			catch (Exception e)
			{
				if (e.Message != string.Empty) { }
				
				projectilePool[(int)projElem.Earth].Clear();
				CreateProjectile(row, element);
				return;
			}
		}
		else if (element == "Water")
		{
			try
			{
				if (projectilePool[(int)projElem.Water].Count > 0)
				{
					newProj = projectilePool[(int)projElem.Water].Pop();
					
					newProj.active = true;
					newProj.transform.position = pos;
					newProj.renderer.enabled = true;
					foreach (Transform eachChild in newProj.transform)
					{
						eachChild.renderer.enabled = true;
					}
				}
				else
				{
					string projPath = MasterConstList.ResourcePaths.GetMissilePrefabByName("Water");
					newProj = (GameObject) Instantiate(Resources.Load(projPath), pos, Quaternion.identity);
				}
				
				boostByElement = waterBoost;
			}
			catch (Exception e)
			{
				if (e.Message != string.Empty) { }
				
				projectilePool[(int)projElem.Water].Clear();
				CreateProjectile(row, element);
				return;
			}
		}
		else if (element == "Void")
		{
			try
			{	
				if (projectilePool[(int)projElem.Void].Count > 0)
				{
					newProj = projectilePool[(int)projElem.Void].Pop();
					
					newProj.active = true;
					newProj.transform.position = pos;
					newProj.renderer.enabled = true;
					foreach (Transform eachChild in newProj.transform)
					{
						eachChild.renderer.enabled = true;
					}
				}
				else
				{
					string projPath = MasterConstList.ResourcePaths.GetMissilePrefabByName("Void");
					newProj = (GameObject) Instantiate(Resources.Load(projPath), pos, Quaternion.identity);
				}
				
			}
			catch (Exception e)
			{
				if (e.Message != string.Empty) { }
				
				projectilePool[(int)projElem.Void].Clear();
				CreateProjectile(row, element);
				return;
			}
		}
		else
		{
			// Unknown element names create no missile.
			return;
		}
		

		// For example, damage 1 with airBoost 6 gives an Air missile 7 damage; Void adds nothing.
		int totalDmg = damage + boostByElement;
		
		Projectile tempProj = (Projectile) newProj.GetComponent("Projectile");
		tempProj.SetStats(5, totalDmg);
	}
	
	//push projectiles back onto stack with element type
	public void AddToProjPool(GameObject GO, string elem)
	{
		// Hides and deactivates the missile, then stacks it by element for CreateProjectile.
		// Objects with unknown names are left inactive and outside any pool.
		GO.renderer.enabled = false;
		foreach (Transform eachChild in GO.transform)
		{
			eachChild.renderer.enabled = false;
		}
		GO.active = false;
		
		switch (elem)
		{
			case "Fire":
					projectilePool[(int)projElem.Fire].Push(GO);
				break;
			case "Water":
					projectilePool[(int)projElem.Water].Push(GO);
				break;
			case "Earth":
					projectilePool[(int)projElem.Earth].Push(GO);
				break;
			case "Air":
					projectilePool[(int)projElem.Air].Push(GO);
				break;
			case "Void":
					projectilePool[(int)projElem.Void].Push(GO);
				break;
			default:
				return;
		}
	}
	
	//rune delete spells
	public void DestroyRune(int cnt, string elem)
	{
		// Only arms a targeting mode. -1 selects a row and -2 a column, each with one use; any
		// other count targets elem with cnt uses. Update cancels the mode on a click outside this
		// object.
		if (cnt == -1)
		{
			destroyCount = 1;
			destroyState = "row";
		}
		else if (cnt == -2)
		{
			destroyCount = 1;
			destroyState = "column";
		}
		else
		{
			destroyState = elem;
			destroyCount = cnt;
		}
	}
	
	public void DestroyRow(int i)
	{
		runeHeld = false;
		int temp;
		RuneStruct fromDat;
		// Every non-NULL cell in row i queues its element in row i and is emptied. Setting
		// spellUsed stops the matches that follow from counting as player matches.
		for(int j = 0; j < gridDim[1]; j++)
		{
			//start code from RuneStruct
			temp = loc[i,j]; 
			fromDat = _grid[temp]; 
			//end code from RuneStruct
			
			if (!fromDat.NULL) 
			{
				AddMissile(i, fromDat.element); 
				fromDat.ClearObject();
			}
		}
		destroyState = string.Empty;
		
		spellUsed = true;
		
		// Uses up a toolbar spell and hides its crosshairs.
		toolbar.UseSpell();
		toolbar.SetCrosshairs(false, string.Empty);
	}
	
	public void DestroyColumn(int j)
	{
		runeHeld = false;
		int temp;
		RuneStruct fromDat;
		// Each emptied cell queues its missile in its own row, so one column spreads missiles over
		// up to 15 rows.
		for (int i = 0; i < gridDim[0]; i++)
		{
			//start code from RuneStruct
			temp = loc[i,j]; 
			fromDat = _grid[temp]; 
			//end code from RuneStruct
			
			if (!fromDat.NULL) 
			{
				AddMissile(i, fromDat.element); 
				fromDat.ClearObject();
			}
		}
		
		destroyState = string.Empty;
		spellUsed = true;
		toolbar.UseSpell();
		toolbar.SetCrosshairs(false,string.Empty);
	}
	
	/// <summary>
	/// Empties one non-NULL cell, queues its missile and uses up a spell, as DestroyRow does.
	/// </summary>
	public void DestroyARune(int i, int t)
	{
		runeHeld = false;
		//start code from RuneStruct
		int temp = loc[i,t]; 
		RuneStruct fromDat = _grid[temp];
		//end code from RuneStruct
		
		if (!fromDat.NULL) 
		{
			AddMissile(i, fromDat.element); 
			fromDat.ClearObject();	
		}
		
		destroyState = string.Empty;
		
		spellUsed = true;
		
		toolbar.UseSpell();
		toolbar.SetCrosshairs(false,string.Empty);
	}
	
	/// <summary>
	/// Empties cell i,t with no missile, no stat and no spell use.
	/// </summary>
	public void SpecialRuneTimeout(int i, int t)
	{
		//start code from RuneStruct
		int temp = loc[i,t]; 
		RuneStruct fromDat = _grid[temp];
		//end code from RuneStruct

		fromDat.ClearObject();
	}
	
	public void Unearth(int amount)
	{
		runeHeld = false;
		// destroyState holds "Unearth" while the seeds are replaced.
		destroyState = "Unearth";
		
		//generate a number of seeds derived from the amount
		//these positions will be the new runes
		int[] row = new int[amount];
		int[] col = new int[amount];
		int[] rnd = new int[amount];
		
		string explodePath = MasterConstList.ResourcePaths.GetRunePrefabByName("Sandblast");
		List<int> drawn = new List<int>();
		
		// Draws amount distinct non-NULL cells. A redraw overwrites row[i], col[i] and rnd[i], so
		// the arrays end up holding only accepted seeds.
		for (int i = 0; i < amount; i++)
		{
			row[i] = UnityEngine.Random.Range(0, gridDim[0]);
			col[i] = UnityEngine.Random.Range(0, gridDim[1]);
			rnd[i] = UnityEngine.Random.Range(0,2);
			
			int temp = loc[row[i],col[i]]; 
			RuneStruct fromDat = _grid[temp];
			
			// Stepping i back redraws this seed when it lands on a NULL cell or on a cell drawn
			// before.
			if (fromDat.NULL || drawn.Contains(temp)) { i--; }
			else { drawn.Add(temp); }

		}
		
		//destroy all the stuff on the seeds
		for (int i = 0; i < amount; i++)
		{
			// Each seed is emptied, gets a sandblast effect shifted half a unit up and right and
			// one unit deeper, and is refilled with a Gem when rnd is 0 or a Coin when it is 1.
			int temp = loc[row[i],col[i]]; 
			RuneStruct fromDat = _grid[temp];
			
			fromDat.ClearObject();
			
			Vector3 posit = new Vector3(11.0f - col[i], 6.0f - row[i], 5.0f);
			
			Vector3 posit2 = new Vector3(posit.x + 0.5f, posit.y + 0.5f, posit.z + 1.0f);
			Instantiate(Resources.Load(explodePath), posit2, Quaternion.Euler(-90,0,0));
			
			if (rnd[i] == 0)
			{
				//create gem at location
				MakeSpecificRune(posit, row[i], col[i], "Gem");	
			}
			else
			{
				//create coin at location
				MakeSpecificRune(posit, row[i], col[i], "Coin");	
			}
	
		}
		
		// A first-time popup opened by a new gem or coin keeps its "First-" state.
		if (destroyState == "Unearth") { destroyState = string.Empty; }
		
		spellUsed = true;
	}
	
	//destroys all of an element on the grid, but leaves special runes
	public void DestroyAllElem(string element)
	{
		// destroyState holds the element during the sweep and is cleared afterwards.
		destroyState = element;
		destroyCount = 0;
		runeHeld = false;
		
		for (int i = 0; i < gridDim[0]; i++)
		{
			for (int j = 0; j < gridDim[1]; j++)
			{
				int temp = loc[i,j]; 
				RuneStruct fromDat = _grid[temp];
				
				// Only exact element names match, so special runes, whose names differ, stay on
				// the board.
				if (fromDat.element == element)
				{
					AddMissile(i, fromDat.element); 
					fromDat.ClearObject();
				}
			}
		}
		
		destroyState = string.Empty;
		spellUsed = true;
		
		string prefabPath = string.Empty;
		// Each element's big effect plays only until its Used counter reaches its cap. The use
		// count is appended to the prefab path; for example, the third Firestorm loads the
		// Firestorm path with "3" added.
		switch (element)
		{
			case "Air":
				if (HurricanesUsed[0] < HurricanesUsed[1])
				{
					HurricanesUsed[0]++;
					
					//create the full 10 second particle effect
					StartCoroutine(BigSpellFullPE(0, "f_RunePE/PE_HurricaneFieldRain", new Vector3(23.0f,24.7f,6.0f), new Vector3(-90.0f,0.0f,0.0f)));
				}
				break;
			case "Earth":
				// Earth always shakes the camera by 2 units for 1.5 s, even after its effect cap
				// is reached.
				Hashtable args = new Hashtable();
				args.Add("x", 2f);
				args.Add("y", 2f);
				args.Add("time", 1.50f);
				iTween.ShakePosition(Camera.mainCamera.gameObject,args);
				
				
				if (EarthquakesUsed[0] < EarthquakesUsed[1])
				{
					EarthquakesUsed[0]++;
					
					prefabPath = MasterConstList.ResourcePaths.GetRunePrefabByName("Earthquake - Full") + EarthquakesUsed[0].ToString();
					
					Vector3 PEPos = new Vector3(0.0f,0.0f,0.0f);
					Vector3 PERot = new Vector3(270.0f, 0.0f, 0.0f);
					// Each of the four Earthquake uses gets its own position.
					switch (EarthquakesUsed[0])
					{
						case 1:
							PEPos = new Vector3(-2.53f, -6.6f, -24.5f);
							break;
						case 2:
							PEPos = new Vector3(-11.41f, 2.0f, -24.5f);
							break;
						case 3:
							PEPos = new Vector3(0.05f, 2.75f, -24.5f);
							break;
						case 4:
							PEPos = new Vector3(-7.74f, 4.07f, -24.5f);
							break;
						default:
							break;
					}
					//create the full 10 second particle effect
					StartCoroutine(BigSpellFullPE(0, prefabPath, PEPos, PERot));
				}
				
				// Earth, Water and Fire clear DoNext and return without calling FillBlanks; only
				// Air and unlisted names reach FillBlanks.
				DoNext = string.Empty;
				return;
			case "Water":
				if (TsunamisUsed[0] < TsunamisUsed[1])
				{
					TsunamisUsed[0]++;
					prefabPath = MasterConstList.ResourcePaths.GetRunePrefabByName("Tsunami - Full") + TsunamisUsed[0].ToString();
					
					Vector3 PEPos = new Vector3(0.0f,0.0f,0.0f);
					Vector3 PERot = new Vector3(270.0f, 0.0f, 0.0f);
					if (TsunamisUsed[0] == 1)
					{
						PEPos = new Vector3(2.58f, -7.47f, -24.5f);
					}
					else
					{
						PEPos = new Vector3(-7.71f, -7.86f, -24.5f);	
					}
					//create the full 10 second particle effect
					StartCoroutine(BigSpellFullPE(0.5f, prefabPath, PEPos, PERot));
				}
				
				DoNext = string.Empty;
				return;
			case "Fire":
				if (FirestormsUsed[0] < FirestormsUsed[1])
				{
					FirestormsUsed[0]++;
					
					prefabPath = MasterConstList.ResourcePaths.GetRunePrefabByName("Firestorm - Full") + FirestormsUsed[0].ToString();
					
					Vector3 PEPos = new Vector3(0.0f,0.0f,0.0f);
					Vector3 PERot = new Vector3(0.0f,0.0f,0.0f);
					switch (FirestormsUsed[0])
					{
						case 1:
							PEPos = new Vector3(-2.59f, 4.18f, -24.6f);
							PERot = new Vector3(299.0f, 90.0f, 270.0f);
							break;
						case 2:
							PEPos = new Vector3(-5.11f, 4.56f, -24.6f);
							PERot = new Vector3(281.0f, 90.0f, 270.0f);
							break;
						case 3:
							PEPos = new Vector3(-9.37f, 4.18f, -24.6f);
							PERot = new Vector3(290.0f, 270.0f, 90.0f);
							break;

						default:
							break;
					}
					
					//create the full 10 second particle effect
					StartCoroutine(BigSpellFullPE(1, prefabPath, PEPos, PERot));
				}
				
				DoNext = string.Empty;
				return;
			default: break;
		}

		FillBlanks();
	}
	
	public void ShuffleBlock(int i, int t, string diff)
	{
		runeHeld = false;
		// Visits the 3-by-3 block around i,t and skips cells off the grid, so at 0,0 only four
		// cells are touched.
		for (int col = t-1; col <= t+1; col++)
		{
			for (int row = i-1; row <= i+1; row++)
			{
				if (col >= 0 && col < gridDim[1] && row >= 0 && row < gridDim[0])
				{
					//start code from RuneStruct
					int temp = loc[row,col]; 
					RuneStruct fromDat = _grid[temp];
					//end code from RuneStruct
					
					if (diff == "Shuffle") { fromDat.ClearObject(); }
					else
					{
						AddMissile(row, fromDat.element); 
						fromDat.ClearObject();	
					}
				}
			}
		}
		
		toolbar.UseSpell();
		toolbar.SetCrosshairs(false, string.Empty);
		
		destroyState = string.Empty;
		destroyCount = 0;
		spellUsed = true;
		
		// "Shuffle" empties cells without missiles and lets InitGrid refill them with non-matching
		// runes. Any other diff queues missiles and lets FillBlanks drop runes into the block.
		if (diff == "Shuffle") { InitGrid(); }
		else { FillBlanks(); }
	}
	
	//shuffles all of the runes on the board
	//0 means shuffle all
	//-1 means shuffle all, but add any destroyed runes to missles
	//any positive number means shuffle that many runes
	public void ShuffleRunes(int cnt)
	{
		if (cnt == 0)
		{
			for (int i = 0; i < gridDim[0]; i++)
			{
				for (int j = 0; j < gridDim[1]; j++)
				{
					int temp = loc[i,j]; 
					RuneStruct fromDat = _grid[temp];
					
					fromDat.ClearObject();
				}
			}
			
			InitGrid();
		}
		//-1 means shuffle all, but add any destroyed runes to missles
		else if (cnt == -1)
		{
			for (int i = 0; i < gridDim[0]; i++)
			{
				for (int j = 0; j < gridDim[1]; j++)
				{
					int temp = loc[i,j]; 
					RuneStruct fromDat = _grid[temp];
					
					AddMissile(i, fromDat.element);
					fromDat.ClearObject();
				}
			}
			
			InitGrid();
		}
		else
		{
			//look at every spot in the grid, generate object, add to stack
			List<int[]> gridSpots = new List<int[]>();
			// Lists all 15 * 8 = 120 cells, NULL ones included. Each of cnt picks is drawn from
			// the whole list and emptied, and InitGrid refills the empty cells.
			for (int i = 0; i < gridDim[0]; i++)
			{
				for (int j = 0; j < gridDim[1]; j++)
				{
					gridSpots.Add(new int[2] {i,j});
				}
			}
			
			//put a random few back in
			for (int i = cnt; i > 0; i--)
			{
				int rand = UnityEngine.Random.Range(0,gridSpots.Count);
				
				int temp = loc[gridSpots[rand][0],gridSpots[rand][1]]; 
				RuneStruct fromDat = _grid[temp]; 
				
				fromDat.ClearObject();
			}
			
			InitGrid();
		}
		
		runeHeld = false;
	}
	
	//destroys rune at 0,0 and replaces with random bomb
	public void SpawnBomb(string spawn)
	{
		// Cell 0,0 is found through loc, where MakeSpecificRune writes, and placed as every cell is.
		Vector3 position = new Vector3(11.0f, 6.0f, 5.0f);

		_grid[loc[0,0]].ClearObject();

        MakeSpecificRune(position, 0, 0, spawn);
	}
	
	//to be called after every rune drop as well as game start
	public void CheckMatches()
	{
		bool noMatches = true;
		// Stays set for the whole pass, so FillBlanks and AddTiles won't replace DoNext meanwhile.
		checkingMatches = true;
		
		for (int i = 0; i < gridDim[0]; i++)
		{
			for (int j = 0; j < gridDim[1]; j++)
			{
				
				int temp = loc[i,j];
				RuneStruct fromDat = _grid[temp]; 
				
				// Cells already marked in this pass start no new scan. From an unmarked cell both
				// directions are still scanned, so MatchMade sees a crossing as a second run over
				// a marked cell.
				if (!fromDat.NULL && !destroyAll[i,j])
				{
					int count;
					int first;
					int last;
					
					string str;
					
					//vertical matches
					count = 1;
					first = i; last = i;
					
					// Both runs use the start cell's element. A run stops at a NULL cell or at a
					// different element, and first and last hold the run's end indices.
					str = fromDat.element;
					
					//go up
					for (int k = i-1; k >= 0; k--)
					{
						int temp2 = loc[k,j]; 
						RuneStruct fromDat2 = _grid[temp2]; 
						
						if (!fromDat2.NULL)
						{
							if (fromDat2.element == str)
							{
								count+=1;
								first = k;
							}
							else { break; }
						}
						else { break; }
					}
					
					
					//go down
					
					for (int k = i+1; k < gridDim[0]; k++)
					{
						int temp2 = loc[k,j]; 
						RuneStruct fromDat2 = _grid[temp2]; 
						
						if (!fromDat2.NULL)
						{
							if (fromDat2.element == str)
							{
								count+=1;
								last = k;
							}
							else { break; }
						}
						else { break; }
					}

					// Runs of 3 or more count unless the element name contains Health, Coin, Gem,
					// Bomb or TreasureChest, so special runes never match each other.
					if (count >= 3 && !Regex.Match(str, "Health|Coin|Gem|Bomb|TreasureChest").Success)
					{
						int[] rows = new int[last-first+1];
						int[] cols = new int[last-first+1];
						int idx = 0;
						
						noMatches = false;
						
						//add stuff
						for (int k = first; k <= last; k++)
						{
							rows[idx] = k;
							cols[idx] = j;
							idx++;
						}
						
						MatchMade(rows, cols, count);
					}

					//horizontal match
					count = 1;
					// The horizontal scan reuses count, first and last, now over column indices
					// within row i.
					first = j; last = j;

					//go left
					for (int k = j-1; k >= 0; k--)
					{
						int temp2 = loc[i,k]; 
						RuneStruct fromDat2 = _grid[temp2]; 
						
						if (!fromDat2.NULL)
						{
							if (fromDat2.element == str)
							{
								count+=1;
								first = k;
							}
							else { break; }
						}
						else { break; }
					}
					
					//go right
					for (int k = j+1; k < gridDim[1]; k++)
					{
						int temp2 = loc[i,k]; 
						RuneStruct fromDat2 = _grid[temp2]; 
						
						if (!fromDat2.NULL)
						{
							if (fromDat2.element == str)
							{
								count+=1;
								last = k;
							}
							else { break; }
						}
						else { break; }
					}
					
					if (count >= 3 && !Regex.Match(str, "Health|Coin|Gem|Bomb|TreasureChest").Success)
					{
						int[] rows = new int[last-first+1];
						int[] cols = new int[last-first+1];
						int idx = 0;

						noMatches = false;
						
						//add stuff
						for (int k = first; k <= last; k++)
						{
							rows[idx] = i;
							cols[idx] = k;
							idx++;
						}
						
						MatchMade(rows, cols, count);
					}
					
				}
			}
		}
		
		// Only the first pass after a drop can make specials; cascade passes can't.
		if (firstCheck) { firstCheck = false; }
		
		// With matches, every marked cell is emptied and unmarked, and a cell with a pending
		// special gets that rune at once. Other emptied cells are left for the refill steps.
		if (!noMatches)
		{
			for (int i = 0; i < gridDim[0]; i++)
			{
				for (int j = 0; j < gridDim[1]; j++)
				{
					int temp = loc[i,j]; 
					RuneStruct fromDat = _grid[temp];
					
					if (destroyAll[i,j])
					{
						fromDat.ClearObject();
						destroyAll[i,j] = false;
						destroyMatches[i,j] = 1;
						
						if (specialFill[i,j] != string.Empty)
						{
							Vector3 posit = new Vector3(11.0f - j, 6.0f - i, 5.0f);
							MakeSpecificRune(posit, i, j, specialFill[i,j]);
							specialFill[i,j] = string.Empty;
						}
					}
				}
			}
		}
		else
		{
			// With no match, a saved drop is swapped back and spellUsed is reset.
			if (swapBack != null)
			{
				SwapTiles(swapBack[0], swapBack[1]);
			}
			
			spellUsed = false;
			
			// A step queued as "CheckMatches" is cleared and the check runs once more.
			if (DoNext == "CheckMatches")
			{
				DoNext = string.Empty;
				CheckMatches();
			}
		}		
		
		checkingMatches = false;
		
		//empty out swapBack vector3s so when players match by themselves, they dont get moved back
		swapBack = null;
		
	}
	
	public void FirstTimePopup(string item, GameObject runeObj)
	{
		// Freezes play for a first-found special. Colliders on every active object except the new
		// rune are turned off, and objects without a collider are passed over by the catch. The
		// wave is paused and the popup label is shown with the item's text.
		destroyState = "First-" + item;
		
		//deactivates all game objects
		GameObject[] allObjects = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
		// The new rune keeps its collider so it can still be handled and later returned to the
		// rune pool.
		foreach (GameObject GO in allObjects)
		{
			try
			{
				//so as to not deactivate the rune and have problems getting pushed to runePool later
				if (GO != runeObj) { GO.collider.enabled = false; }
			}
			catch (Exception e)
			{
				if (e.Message != string.Empty) {}
			}
		}
		
		//dont put this in an if (timerRunning) {} statement on accident -_-
		GameObject.FindWithTag("Waves").GetComponent<Waves>().PauseWave(true);
		
		
		//activates the label
		firstTimePopupLbl.transform.parent.gameObject.SetActiveRecursively(true);
		firstTimePopupLbl.text = MasterConstList.TutorialConstants.FirstTimePopupText(item);
	}
}
