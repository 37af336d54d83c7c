/*
 * Runs one tile of a grid board whose cells sit on whole-number world coordinates, about x 4 to 11
 * and y -8 to 6. Mouse input either drags the tile along a row or column, or picks it up on one
 * click and drops it on the next, swapping it with a neighbour through TowerGrid. The same
 * handlers also run the grid's destroy modes, which are read from grid.destroyState and
 * grid.destroyCount. Clicking a pickup tile (Coin, Health, Gem, TreasureChest, Bomb) grants its
 * reward instead. DestroyTile plays an effect, then either returns the tile to the grid's pool or
 * hides it and destroys it. RuneStruct wraps one Rune as a grid slot and forwards calls to it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
public class Rune : MonoBehaviour {
	
	/// <summary>
	/// Compared against pickup names and the elements Fire, Water, Air, Earth and Void. It is also
	/// joined into prefab names, such as element + " Destruction" and "Rune Selection " + element.
	/// </summary>
	public string element;
	/// <summary>
	/// Set true only by PoolObjectTimer, just before the tile is handed to the grid's pool.
	/// </summary>
	public bool recycled;
	TowerGrid grid;
	GameSettings gameSettings;
	ToolbarScript tb;
	/// <summary>
	/// The cell the tile glides toward when movingBack is set, and the drag origin while held. It
	/// is written by Start, by OnMouseDown when a grab starts, and by MoveToPosition.
	/// </summary>
	Vector3 origPosition;
	/// <summary>
	/// While true and the tile is not held, Update calls MovingTo each frame until the rounded
	/// position equals origPosition.
	/// </summary>
	bool movingBack;
    /// <summary>
    /// Tracks whether Raise has lifted the tile without a matching Lower. Callers check it so the
    /// cumulative z offset is applied only once.
    /// </summary>
    public bool isRaised;
	/// <summary>
	/// True while the cursor is inside the collider. It is set by CheckForMouseHover and
	/// OnMouseEnter/Exit, and read before un-highlighting after a release.
	/// </summary>
	public bool isSelected;
	public bool isHolding;
	public GameObject Text; 
    /// <summary>
    /// Time of the last OnMouseDown. OnMouseUp compares it against a ten-frame window.
    /// </summary>
    float heldTime;
    /// <summary>
    /// Set by SpecialAction. DestroyTile uses it to choose between the collection effect with its
    /// reward bookkeeping and a plain removal.
    /// </summary>
    public bool specialClicked;
	/// <summary>
	/// Slot 0 holds the generic "Rune Selection" highlight and slot 1 the element-specific one.
	/// GreenSelect(false) destroys both.
	/// </summary>
	GameObject[] selection = new GameObject[2];
	/// <summary>
	/// When non-empty and no destroy mode applies, DestroyTile loads the prefab with this name and
	/// hides the tile instead of pooling it.
	/// </summary>
	public string specialDeath = string.Empty;
    /// <summary>
    /// Set by DestroyTile and cleared by Resurrect, which RuneStruct.SetObject calls. While set,
    /// Update and every mouse handler return at once.
    /// </summary>
    bool isDead;
	/// <summary>
	/// True from the grab in OnMouseDown until OnMouseUp. It separates drag-swapping from the
	/// click-to-drop path in Update.
	/// </summary>
	bool dragging;
	// Use this for initialization
	void Start () {
		// Update and the mouse handlers use tb, grid and gameSettings without null checks. The
		// objects tagged GameSettings, TowerGrid and Toolbar must therefore exist before this
		// runs.
		origPosition = transform.position;
		gameSettings = (GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings");
		grid = (TowerGrid)GameObject.FindWithTag("TowerGrid").GetComponent("TowerGrid");
		tb = (ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript");
        isHolding = false;
		movingBack = false;
        specialClicked = false;
        isRaised = false;
        isDead = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (isDead) { return; }
		// While a toolbar gear is active, only the pickup named by a "First-X" destroy state keeps
		// processing; every other state returns early. Example: with destroyState "First-Coin",
		// only a tile whose element is "Coin" continues, so all normal tiles are frozen.
		if(tb.activeGear != string.Empty) {
            switch(grid.destroyState) {
                case "First-Gem":
                    if(element != "Gem") { return; }
                    break;
                case "First-Health":
                    if(element != "Health") { return; }
                    break;
                case "First-Coin":
                    if(element != "Coin") { return; }
                    break;
                case "First-TreasureChest":
                    if(element != "TreasureChest") { return; }
                    break;
                case "First-Bomb":
                    if(element != "Bomb") { return; }
                    break;
                default:
                    return;
            }
        }
       
        Transform rune = transform;
        Vector3 myGridPos = GridPosition(rune.position);
		Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		//Choose the X/Y spot that is an offset from the object when it's grabbed
		//	so we don't think of the sprite's center as it's draggin even tho
		//	that makes sense
		mousePos = new Vector3(mousePos.x - .5f, mousePos.y - .5f, 5f);
		// Example of the offset: a cursor at (7.9, 2.2) becomes (7.4, 1.7), which rounds to cell
		// (7, 2). z is fixed at 5 to match GridPosition, so the two vectors compare equal on whole
		// cells.
		Vector3 mouseGridPos = GridPosition (mousePos);
		
		//move to new position if a drag move
		Vector3 FromPos = GridPosition(rune.position);

        // When the grid's "Get" query returns false, the highlight follows the hover. Otherwise
        // only the held tile keeps its highlight, and raised tiles that are not held drop theirs.
        if (!grid.RuneHeld("Get", true, this.gameObject))
        {
            if(CheckForMouseHover() && !isRaised) {
                GreenSelect(true);
            }
            else if(isRaised && !CheckForMouseHover()) {
                GreenSelect(false);
                if(rune.childCount > 0) {
                    foreach(Transform child in rune) {
                        // Mouse-over ring effects are found by their clone name and removed along
                        // with the highlight.
                        if(child.gameObject.name == "PE_GoldRing_MouseOver(Clone)") {
                            Destroy(child.gameObject);
                        }
                    }
                }
                
            }
        }
        else { if(!isHolding && isRaised) { GreenSelect(false);
                if(rune.childCount > 0) {
                    foreach(Transform child in rune) {
                        if(child.gameObject.name == "PE_GoldRing_MouseOver(Clone)") {
                            Destroy(child.gameObject);
                        }
                    }
                }
            } 
            else if(isHolding && !isRaised) { 
                GreenSelect(true); 
            } 
        }
		// Not held: glide toward origPosition. The glide stops only when the rounded position (z
		// 5) equals origPosition, so origPosition needs z 5 for the flag to clear.
		if(isHolding == false) {	
			if(movingBack == true) {
				if(myGridPos != origPosition) {
					MovingTo(origPosition);
				} else {
					movingBack = false;
				}
			}
		} else {
			// A held tile ignores drag and drop while a gear is active.
			if(tb.activeGear != string.Empty) { return; }
			
			//let the grabbed object go if the mouse button is pressed again
			if (dragging == false && Input.GetMouseButtonDown(0)) {
				isHolding = false;
				grid.RuneHeld("Set", false, this.gameObject);
				if(CheckForMove(myGridPos, mouseGridPos) == true) { 
					grid.SwapTiles(FromPos, mouseGridPos); 
									
					grid.AllowedToDrop(FromPos, mouseGridPos);
                    if(isRaised && !isSelected) {
                        GreenSelect(false);
                    }
				} else {
                    Debug.Log("Illegal Move");
					if(isRaised && !isSelected) {
                        GreenSelect(false);
                    }
				}
			} 
            // While dragging along a row or column, the tile swaps with the cell under the mouse
            // when CheckForMove allows it. Returning the mouse to the start cell swaps it back, so
            // a drag never leaves more than one tile displaced.
            if(mouseGridPos.x == myGridPos.x || mouseGridPos.y == myGridPos.y) {
				if(dragging == true) {
                    // The first branch undoes an earlier swap when the cursor returns home. The
                    // second swaps only while the tile still sits at its origin, so at most one
                    // neighbour is displaced.
                    if(mouseGridPos == origPosition && myGridPos != origPosition) { grid.SwapTiles(myGridPos, origPosition); }
                    else if(mouseGridPos != origPosition && myGridPos == origPosition && CheckForMove(myGridPos, mouseGridPos)) { grid.SwapTiles(myGridPos, mouseGridPos); }
				}
			}

		}
	}

    /// <summary>
    /// A move is legal only when exactly one axis changes by exactly 1, the changed axis stays in
    /// range (y -8 to 6, x 4 to 11), and the target avoids two blocked areas. Those are x 7 and 8
    /// at y 3 or above, and columns 4 and 11 below y 3. Example: (7,1) to (7,2) passes, (7,2) to
    /// (7,3) fails, and (5,2) to (4,2) fails. Only the axis that changes is range-checked.
    /// </summary>
    bool CheckForMove(Vector3 From, Vector3 To) {
        if(To.x == From.x) {
            if(To.y == From.y) { return false; }
            if(To.y < -8f || To.y > 6f) { return false; }
            if(Math.Abs(From.y - To.y) != 1f) { return false; }
        } else if(To.y == From.y) {
            if(To.x == From.x) { return false; }
            if(To.x < 4f || To.x > 11f) { return false; }
            if(Math.Abs(From.x - To.x) != 1f) { return false; }
        } else {
            return false;
        }
        if(To.x < 9f && To.x > 6f && To.y > 2f) { return false; }
        if(To.y < 3f) {
            if(To.x == 11f || To.x == 4f) { return false; }
        }
        return true;
    }

    /// <summary>
    /// Translate moves by the offset times deltaTime. Whenever that changes the offset, the tile is
    /// set exactly onto the target. The call therefore arrives within one frame unless the offset
    /// or deltaTime is zero.
    /// </summary>
    void MovingTo(Vector3 position) {
        Transform rune = transform;
        Vector3 distance = rune.position - position;
        rune.Translate(distance * Time.deltaTime);
        if(distance != rune.position - position) {
            rune.position = new Vector3(position.x, position.y, position.z);
        }
    }

    /// <summary>
    /// Math.Round with no mode rounds midpoints to even, so 7.5 gives 8 and 6.5 gives 6. z is
    /// forced to 5 so that comparisons between grid positions ignore depth.
    /// </summary>
    Vector3 GridPosition(Vector3 pos) {
        Vector3 gridPos = new Vector3((float)Math.Round(pos.x, 0), (float)Math.Round(pos.y, 0), 5f);
        return gridPos;
    }

    /// <summary>
    /// Nothing moves here. Update glides the tile to the new target on later frames, while it is
    /// not held.
    /// </summary>
    public void MoveToPosition(Vector3 position) {
        origPosition = new Vector3(position.x, position.y, position.z);
        movingBack = true;
    }

    public Vector3 GetPosition() {
        return transform.position;
    }

    /// <summary>
    /// Raise and Lower snap x and y to the grid and shift z by 0.05 each time, so each Raise needs
    /// exactly one Lower to restore the depth.
    /// </summary>
    public void Raise() {
        Transform rune = transform;
        Vector3 myGridPos = GridPosition(rune.position);
        rune.position = new Vector3(myGridPos.x, myGridPos.y, rune.position.z + .05f);
        isRaised = true;
    }

    public void Lower() {
        Transform rune = transform;
        Vector3 myGridPos = GridPosition(rune.position);
        rune.position = new Vector3(myGridPos.x, myGridPos.y, rune.position.z - .05f);
        isRaised = false;
    }

    /// <summary>
    /// The cursor z is set to 6 before the bounds test. The result is stored in isSelected as well
    /// as returned.
    /// </summary>
    public bool CheckForMouseHover() {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePos = new Vector3(mousePos.x, mousePos.y, 6f);
        if(collider.bounds.Contains(mousePos)) {
            isSelected = true;
        } else {
            isSelected = false;
        }
        return isSelected;
    }
	
	/// <summary>
	/// Order of work: a gear click first re-enables other colliders, hides the popup, clears the
	/// gear and calls PauseWave(false). Pickups then go to SpecialAction, destroy modes run next,
	/// and only then does the grab or drop logic run.
	/// </summary>
	void OnMouseDown() {
	
        if (isDead) { return; }
		if(tb.activeGear != string.Empty) {

            switch(grid.destroyState) {
                case "First-Gem":
                    if(element != "Gem") { return; }
                    break;
                case "First-Health":
                    if(element != "Health") { return; }
                    break;
                case "First-Coin":
                    if(element != "Coin") { return; }
                    break;
                case "First-TreasureChest":
                    if(element != "TreasureChest") { return; }
                    break;
                case "First-Bomb":
                    if(element != "Bomb") { return; }
                    break;
                default:
                    return;
            }
            // Every GameObject in the scene is visited. The catch lets the loop continue past
            // objects for which the collider access throws.
            GameObject[] allElements = (GameObject[]) FindObjectsOfType(typeof(GameObject));
            foreach(GameObject item in allElements) {
                try {
                    if(item != this.gameObject) {
                        item.collider.enabled = true;
                    }
                }  
                catch(Exception e) {
                    if(e.Message == string.Empty) { }
                }
            }
            GameObject.Find("FirstTimePopupPanel").SetActiveRecursively(false);
			tb.activeGear = string.Empty;
			
			GameObject.FindWithTag("Waves").GetComponent<Waves>().PauseWave(false);
		}
        heldTime = Time.time;
		
        Vector3 myGridPos = GridPosition(transform.position);

        // Pickups never enter destroy modes or grabbing. One click hands them straight to
        // SpecialAction.
        if(this.element == "Coin" || this.element == "Health" || this.element == "Gem" || this.element == "TreasureChest" || this.element == "Bomb")
        {
            SpecialAction(element);
            return;
        }
		// Grid indices are row = 6 - y and column = 11 - x; for example, the tile at (9, 2) is row
		// 4, column 2. Each mode first sets the grid's held flag to false and then returns. A
		// destroy state matching none of the branches below falls through to grabbing.
		if(grid.destroyState != string.Empty) {
			if(grid.destroyState == "row") {
				grid.RuneHeld("Set", false, this.gameObject);
				grid.DestroyRow((int)(6 - myGridPos.y));
				return;
			} else if(grid.destroyState == "column") {
                string geyserPath = MasterConstList.ResourcePaths.GetRunePrefabByName("Geyser");
                Vector3 position = new Vector3(myGridPos.x + .5f, -8f, 6f);
                GameObject geyser = (GameObject) Instantiate(Resources.Load(geyserPath) , position, Quaternion.Euler(270f, 0f, 0f));
                grid.RuneHeld("Set", false, this.gameObject);
				grid.DestroyColumn((int)(11 - myGridPos.x));
				return;
			} else if(grid.destroyState == element) {
				grid.RuneHeld("Set", false, this.gameObject);
				grid.DestroyARune((int)(6 - myGridPos.y), (int)(11 - myGridPos.x));
				return;
			} else if(grid.destroyState == "All") {
				grid.RuneHeld("Set", false, this.gameObject);
				if(grid.destroyCount == 1) {	
					grid.DestroyARune((int)(6 - myGridPos.y), (int)(11 - myGridPos.x));
				} else {
                    string infernoPath = MasterConstList.ResourcePaths.GetRunePrefabByName("Inferno");
                    Vector3 position = new Vector3(myGridPos.x + .5f, myGridPos.y - 1f, 6f);
                    GameObject inferno = (GameObject) Instantiate(Resources.Load(infernoPath) , position, Quaternion.identity);
					grid.ShuffleBlock((int)(6 - myGridPos.y), (int)(11 - myGridPos.x), "Dest");
				}
				return;
			} else if(grid.destroyState == "Shuffle") {
				grid.RuneHeld("Set", false, this.gameObject);
				grid.ShuffleBlock((int)(6 - myGridPos.y), (int)(11 - myGridPos.x), "Shuffle");
				return;
			}
		}

		//drop the grabbed object if you click while holding it
		if(isHolding == true) {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePos = new Vector3(mousePos.x - .5f, mousePos.y - .5f, 5f);
			// Dropping by clicking the held tile itself releases it without any swap.
			isHolding = false;
			grid.RuneHeld("Set", false, this.gameObject);
            if(isRaised && !isSelected) {
                GreenSelect(false);
            }
		} else if(grid.RuneHeld("Get", false, this.gameObject) == false) {
			dragging = true;
            isHolding = true;
			grid.RuneHeld("Set", true, this.gameObject);
			origPosition = new Vector3(myGridPos.x, myGridPos.y, 5f);
		}
	}

	void OnMouseUp() {
        if (isDead || tb.activeGear != string.Empty) { return; }
        
        Vector3 myGridPos = GridPosition(transform.position);
        if(this.element == "Coin" || this.element == "Health" || this.element == "Gem" || this.element == "TreasureChest" || this.element == "Bomb") {
            return;
        }
        dragging = false;
        if(isHolding == true) {
            // A drag that left the origin ends here, and AllowedToDrop receives the origin and the
            // current cell. Without a move, the tile stays held for click-to-drop.
            if(myGridPos != origPosition) {
                isHolding = false;
                grid.RuneHeld("Set", false, this.gameObject);
                grid.AllowedToDrop(origPosition, myGridPos);
                if(isRaised && !isSelected) {
                    GreenSelect(false);
                }
            }
            //	allow the grabbed item to be moved with the mouse for a few frames at least accorring to the time set. 
            else if(Time.time - heldTime > 10 * Time.deltaTime) {
                isHolding = false;
                grid.RuneHeld("Set", false, this.gameObject);
            }
        }
    }

    /// <summary>
    /// Enter and exit keep isSelected current, but not while the tile is dead or a gear is active.
    /// </summary>
    void OnMouseEnter() {
        if(isDead || tb.activeGear != string.Empty) { return;}
        isSelected = true;
    }
    
    void OnMouseExit() {
        if(isDead || tb.activeGear != string.Empty) { return; }
        isSelected = false;
    }
    /// <summary>
    /// The tile becomes dead and un-highlighted, and is released if held. An effect is then chosen
    /// by destroy mode or by pickup state. Most paths end with PoolObjectTimer and RuneDestroyed;
    /// pickups and specialDeath hide the tile instead and return early.
    /// </summary>
    public void DestroyTile() {
        Transform rune = transform;
        string path;
        float effectTime;
        GameObject runeDestruction;
        // The effect is placed at the cell centre, half a unit from the tile's position, and 0.2
        // deeper.
        Vector3 position = new Vector3(rune.position.x + .5f, rune.position.y + .5f, rune.position.z + 0.2f);
        isDead = true;
        GreenSelect(false);
        if(isHolding) {
            grid.RuneHeld("Set", false, this.gameObject);
            this.isHolding = false;
        }
        // The regex has no anchors, so it succeeds if any pickup name appears anywhere in element.
        // Pickups therefore always take the second branch.
        if(grid.destroyState != string.Empty && Regex.Match(this.element, @"Coin|Health|Gem|TreasureChest|Bomb").Success == false) {
            if(grid.destroyState == element) {
                path = MasterConstList.ResourcePaths.GetRunePrefabByName(element + " Destruction");
                Vector3 eulerAngles = new Vector3(-90f, 0f, 0f);
	            // With destroyCount 0, Fire, Water, Air and Earth swap in a larger effect. Fire,
	            // Water and Earth also start Firestorm with a delay of 1, 0.7 or 1 seconds. Other
	            // elements keep element + " Destruction".
	            if(grid.destroyCount == 0) {
                    switch(element) {
                        case "Fire":
                            position = new Vector3(position.x - 28, position.y + 29, position.z);
                            path = MasterConstList.ResourcePaths.GetRunePrefabByName("Firestorm");
                            eulerAngles = new Vector3(45, 90, 0);
                            StartCoroutine(Firestorm(1f));
                            break;
                        case "Water":
                            position = new Vector3(16.21918f, 2.148109f, 12.61443f);
                            path = MasterConstList.ResourcePaths.GetRunePrefabByName("Tsunami");
                            eulerAngles = new Vector3(8.969315f, 270f, 89.99998f);
                            StartCoroutine(Firestorm(.7f));
                            break;
                        case "Air":
                            path = MasterConstList.ResourcePaths.GetRunePrefabByName("Hurricane");
                            eulerAngles = new Vector3(354.1558f, 0.001940736f, 358.015f);
                            break;
                        case "Earth":
                            path = MasterConstList.ResourcePaths.GetRunePrefabByName("Earthquake");
                            eulerAngles = new Vector3(0f, 0f, 0f);
                            StartCoroutine(Firestorm(1f));
                            break;
                        default:
                            break;
                    }
	            }

	            runeDestruction = (GameObject) Instantiate(Resources.Load(path) as GameObject , position, Quaternion.Euler(eulerAngles));
                // Returning here skips PoolObjectTimer and RuneDestroyed for Fire, Water and
                // Earth, because Firestorm does the pooling. Air falls through to the normal end.
                if(grid.destroyCount == 0) {
                    if(element == "Fire" || element == "Water" || element == "Earth") { 
                        return;
                    }
                }
            } else if(grid.destroyState == "All" && grid.destroyCount == 1) {
                path = MasterConstList.ResourcePaths.GetRunePrefabByName("Burn"); 
                runeDestruction = (GameObject) Instantiate(Resources.Load(path) as GameObject , position, Quaternion.identity);
            } else if(grid.destroyState == "row") {
                path = MasterConstList.ResourcePaths.GetRunePrefabByName("Bury");
                runeDestruction = (GameObject) Instantiate(Resources.Load(path) as GameObject , position, Quaternion.Euler(90f, 180f, 0f));
			} else {
                path = MasterConstList.ResourcePaths.GetRunePrefabByName("Rune Destruction");
	            runeDestruction  = (GameObject) Instantiate(Resources.Load(path) as GameObject, position, Quaternion.identity); 
            }
            
            effectTime = .1f;
        } else {
            if(this.element == "Coin" || this.element == "Gem" || this.element == "Health" || this.element == "Bomb" || this.element == "TreasureChest") {
                // A pickup removed without being clicked gets the generic effect and is hidden
                // after 0.1 seconds. It grants no reward and RuneDestroyed is not called.
                if(specialClicked == false) {
                    path = MasterConstList.ResourcePaths.GetRunePrefabByName("Rune Destruction");
                    runeDestruction = (GameObject) Instantiate(Resources.Load(path), position, Quaternion.identity); 
                    StartCoroutine(HideObjectTimer(.1f));
                    return;
                } else {
                    if(this.element == "Coin")
                    {
                        path = MasterConstList.ResourcePaths.GetRunePrefabByName("Coin Collection");
                        runeDestruction = (GameObject) Instantiate(Resources.Load(path) , position, Quaternion.identity);
                        effectTime = .15f;
                    }
                    else if(this.element == "Gem")
                    {
                        path = MasterConstList.ResourcePaths.GetRunePrefabByName("Gem Collection");
                        runeDestruction = (GameObject) Instantiate(Resources.Load(path) , position, Quaternion.identity);
                        effectTime = 0;
                    }
                    else if(this.element == "Health")
                    {
                        path = MasterConstList.ResourcePaths.GetRunePrefabByName("Health Collection");
                        runeDestruction = (GameObject) Instantiate(Resources.Load(path) , new Vector3(position.x, position.y, 10), Quaternion.Euler(-90f, 0f, 0f));
                        effectTime = .15f;
                    }
                    else if(this.element == "TreasureChest")
                    {
                        path = MasterConstList.ResourcePaths.GetRunePrefabByName("Chest Collection");
                        runeDestruction = (GameObject) Instantiate(Resources.Load(path) , position, Quaternion.identity);
                        effectTime = .15f;
                    }
                    else
                    {
                        path = MasterConstList.ResourcePaths.GetRunePrefabByName("Bomb Full Grid Explosion");
                        runeDestruction = (GameObject) Instantiate(Resources.Load(path) , new Vector3(8f, 0, 5f), Quaternion.Euler(270f, 0f, 0f));
                        effectTime = 0;
                    }
                    // Parenting ties the effect to the tile, so JustInCaseTimer destroys both 5
                    // seconds after hiding.
                    runeDestruction.transform.parent = rune;
                    StartCoroutine(HideObjectTimer(effectTime));
                    
                    gameSettings.RuneDestroyed(element);
                    return;
                }
            } else if(specialDeath != string.Empty) {
                path = MasterConstList.ResourcePaths.GetRunePrefabByName(specialDeath);
                runeDestruction = (GameObject) Instantiate(Resources.Load(path) , position, Quaternion.identity);
                effectTime = .1f;
                runeDestruction.transform.parent = rune;
                StartCoroutine(HideObjectTimer(effectTime));
                gameSettings.RuneDestroyed(element);
                return;
            } else {
                path = MasterConstList.ResourcePaths.GetRunePrefabByName("Rune Destruction");
                runeDestruction = (GameObject) Instantiate(Resources.Load(path), position, Quaternion.identity); 
                effectTime = .1f;
            }
        }
        // RuneDestroyed runs at once, while the pooling coroutine waits effectTime.
        StartCoroutine(PoolObjectTimer(effectTime));
		gameSettings.RuneDestroyed(element);
	}

    /// <summary>
    /// Works like GreenSelect but adds only the generic highlight, with no element ring and no
    /// sound.
    /// </summary>
    public void Selected(bool selected) {
        Transform rune = transform;
        if(selected) {
            Raise();
            string path;
            Vector3 position = new Vector3(rune.position.x + .5f, rune.position.y + .5f, rune.position.z + 1f);
            path = MasterConstList.ResourcePaths.GetRunePrefabByName("Rune Selection");
            selection[0] = (GameObject) Instantiate(Resources.Load(path), position, Quaternion.identity);
            selection[0].transform.parent = rune;
            // The 0.04 shift is undone on deselect by rounding: (7, 2) becomes (6.96, 1.96) and
            // rounds back to (7, 2).
            rune.position = new Vector3(rune.position.x - .04f, rune.position.y - .04f, rune.position.z);
            float scale = .012f;
            rune.localScale = new Vector3(scale, scale, scale);
            // Only the z of the transformed point is kept, so the highlight keeps its x and y and
            // takes a new depth.
            Vector3 point = selection[0].transform.TransformPoint(selection[0].transform.position.x, selection[0].transform.position.y, .0503f);
            selection[0].transform.position = new Vector3(selection[0].transform.position.x, selection[0].transform.position.y, point.z);
        } else {
            Lower();
            float scale = .01f;
            rune.localScale = new Vector3(scale, scale, scale);
            rune.position = GridPosition(rune.position);
            if(selection[0] != null) {
                Destroy(selection[0].gameObject);
            }
        }
    }

    /// <summary>
    /// Plays the "Click" sound and adds the generic highlight. Air, Fire, Water, Void and Earth
    /// also get an element ring at a per-element offset; pickups get only the generic one. The tile
    /// is then enlarged from scale 0.01 to 0.012.
    /// </summary>
    public void GreenSelect(bool selected) {
        Transform rune = transform;
        if(selected) {
            Raise();
            Vector3 position = new Vector3(rune.position.x + .5f, rune.position.y + .5f, rune.position.z + 1f);
            string path = MasterConstList.ResourcePaths.GetRunePrefabByName("Rune Selection");
            selection[0] = (GameObject) Instantiate(Resources.Load(path), position, Quaternion.identity);
            selection[0].transform.parent = rune;
            grid.ExternalPlayRuneSound("Click");
            bool hasElementSelection = true;
            Vector3 elementPosition = new Vector3(rune.position.x + .5f, rune.position.y + .5f, rune.position.z);
            switch(element) {
                case "Air":
                    elementPosition = new Vector3(rune.position.x + .51f, rune.position.y + .5f, rune.position.z + 1f);
                    break;
                case "Fire":
                    elementPosition = new Vector3(rune.position.x + .45f, rune.position.y + .34f, rune.position.z + 1f);
                    break;
                case "Water":
                    elementPosition = new Vector3(rune.position.x + .43f, rune.position.y + .38f, rune.position.z + 1f);
                    break;
                case "Void":
                    elementPosition = new Vector3(rune.position.x + .49f, rune.position.y + .53f, rune.position.z + 1f);
                    break;
                case "Earth":
                    elementPosition = new Vector3(rune.position.x + .51f, rune.position.y + .465f, rune.position.z + 1f);
                    break;
                default:
                    hasElementSelection = false;
                    break;
            }
            if(hasElementSelection) {
                selection[1] = (GameObject) Instantiate(Resources.Load(MasterConstList.ResourcePaths.GetRunePrefabByName("Rune Selection " + element)), elementPosition, Quaternion.identity);
                selection[1].transform.parent = rune;
            }
            rune.position = new Vector3(rune.position.x - .04f, rune.position.y - .04f, rune.position.z);
            rune.localScale = new Vector3(.012f, .012f, .012f);
            if(hasElementSelection) {
                Vector3 elementPoint = selection[1].transform.TransformPoint(selection[1].transform.position.x, selection[1].transform.position.y, .0503f);
                selection[1].transform.position = new Vector3(selection[1].transform.position.x, selection[1].transform.position.y, elementPoint.z);
            }
            Vector3 point = selection[0].transform.TransformPoint(selection[0].transform.position.x, selection[0].transform.position.y, .0503f);
            selection[0].transform.position = new Vector3(selection[0].transform.position.x, selection[0].transform.position.y, point.z);
        } else {
            Lower();
            rune.localScale = new Vector3(.01f, .01f, .01f);
            rune.position = GridPosition(rune.position);
            // names[0] is the element ring when one existed, otherwise the generic highlight. The
            // child sweep also removes any other children with these names, such as copies left by
            // repeated selection.
            List<string> names = new List<string>();
            if(selection[1] != null) {
                names.Add(selection[1].gameObject.name);
                Destroy(selection[1].gameObject);
            }
            if(selection[0] != null) {
                names.Add(selection[0].gameObject.name);
                Destroy(selection[0].gameObject);
            }
            if(rune.childCount > 0) {
                foreach(Transform child in rune) {
                    if(names.Count >= 1 && child.gameObject.name == names[0]) {
                        Destroy(child.gameObject);
                    }
                    if(names.Count == 2 && child.gameObject.name == names[1]) {
                        Destroy(child.gameObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Lets a pooled tile that is being reused take input again.
    /// </summary>
    public void Resurrect() {
        isDead = false;
    }
	
	/// <summary>
	/// Hides the tile and turns off its clicks instead of pooling it, then destroys it after 5
	/// seconds.
	/// </summary>
	IEnumerator HideObjectTimer(float time) {
        yield return new WaitForSeconds(time);
        gameObject.renderer.enabled = false;
        collider.enabled = false;
        StartCoroutine(JustInCaseTimer());
        // Each timer that retires a tile ends by setting the grid's DoNext to "FillBlanks".
        grid.DoNext = "FillBlanks";
	}
    /// <summary>
    /// The renderer and collider are left unchanged, and isDead stays true until Resurrect.
    /// </summary>
    IEnumerator PoolObjectTimer(float time) {
        yield return new WaitForSeconds(time);
        recycled = true;
        grid.AddToRunePool(this.gameObject, element);
        grid.DoNext = "FillBlanks";
    }
    /// <summary>
    /// Final cleanup for hidden tiles. It also destroys effects parented to the tile.
    /// </summary>
    IEnumerator JustInCaseTimer() {
        yield return new WaitForSeconds(5f);
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Pools the tile like PoolObjectTimer but does not set recycled.
    /// </summary>
    IEnumerator Firestorm(float time) {
        yield return new WaitForSeconds(time);
        grid.AddToRunePool(this.gameObject, element);
        grid.DoNext = "FillBlanks";
    }

    /// <summary>
    /// The text clone grows from near zero to scale 2 over one second while moving up 3 units. On
    /// completion, iTween calls "ScaleComplete" on the "Tower" object with the clone as its
    /// parameter.
    /// </summary>
    void showamount(int amount)
    {
       
        GameObject showingText;
        showingText = (GameObject) Instantiate(Text);
        showingText.transform.position = new Vector3(8.205263f, 2.580987f, 23f);

        showingText.GetComponent<TextMesh>().text = amount.ToString();
        showingText.transform.localScale = new Vector3(.000001f, .000001f, .000001f);
        iTween.ScaleTo(showingText, iTween.Hash("time", 1, "scale", new Vector3(2, 2, 2), "easetype", iTween.EaseType.linear, "oncomplete", "ScaleComplete", "oncompletetarget", GameObject.Find("Tower"), "oncompleteparams", showingText));
        iTween.MoveBy(showingText, iTween.Hash("amount", new Vector3(0, 3f, 0), "time", 1));
        

    }

    /// <summary>
    /// The local gameSettings shadows the cached field. specialClicked is set before anything else
    /// so DestroyTile later treats the tile as collected.
    /// </summary>
    void SpecialAction(string special)
    {
        GameObject gameSettingsObject = GameObject.FindWithTag("GameSettings");
        GameSettings gameSettings = (GameSettings)gameSettingsObject.GetComponent("GameSettings");
        
        specialClicked = true;

        // Index 1 of the result is the reward base, and it is computed even during the tutorial.
        // With a base of 7, Coin adds 7 / 2 = 3 gold (integer division), TreasureChest adds 14,
        // and Gem passes 7 to XPFromGems.
        int[] treasure = Treasure.TreasureDropped("Regular", gameSettings.userSettings.level);
        // During the tutorial, which is any value other than -1, only the grid is notified. No
        // reward, save or shuffle happens.
        if(gameSettings.tutorialProgression != -1)
        {
            grid.SpecialRuneClicked(transform.position);
            return;
        }
        switch(special)
        {
            case "Coin":
                gameSettings.AddGold(treasure[1] / 2, 5);
                showamount(treasure[1] / 2);
                break;
            case "Health":
                GameObject playerObject = GameObject.FindWithTag("Player");
                Tower tower = (Tower)playerObject.GetComponent("Tower");
                tower.OnHeal(100);
                showamount(100);
                gameSettings.AddHealth(100, "Rune");
                break;
            case "Gem":
                gameSettings.XPFromGems(treasure[1]);
			    showamount(treasure[1]);
                break;
            case "TreasureChest":
                gameSettings.AddGold(treasure[1] * 2, 6);
                showamount(treasure[1] * 2);
                break;
            // Bomb counts the find and shuffles the grid, then returns without saving or notifying
            // the grid of the click.
            case "Bomb":
                gameSettings.userSettings.bombsFound++;
                grid.ShuffleRunes(-1);
                return;
            default:
                Debug.Log("Error: SpecialAction() in Rune.cs");
                return;
        }
        // Only the four reward cases reach the save and the grid notification.
        gameSettings.SaveGameData();
        grid.SpecialRuneClicked(transform.position);
    }

    /// <summary>
    /// Returns {row, column} using the same mapping as the destroy modes; for example, (9, 2) gives
    /// {4, 2}.
    /// </summary>
    int[] GetTowerGridPositions(Vector3 myGridPos) {
        int[] positions = { (int)(6 - myGridPos.y), (int)(11 - myGridPos.x) };

        return positions;
    }
}
/// <summary>
/// One grid slot. empty is true until SetObject fills it, and the forwarding methods expect a
/// filled slot because they use rune and runeObject without checks.
/// </summary>
[Serializable]
public class RuneStruct {

    public GameObject runeObject;
    public Rune rune;
    public bool empty;
    public bool NULL;
    public string element;

    public RuneStruct() {
        runeObject = null;
        rune = null;
        empty = true;
        NULL = false;
    }

    /// <summary>
    /// Caches the Rune and its element and marks the slot filled. Resurrect lets a recycled tile
    /// respond again.
    /// </summary>
    public void SetObject(GameObject go) {
        runeObject = go.gameObject;
        rune = (Rune) runeObject.GetComponent("Rune");
        element = rune.element;
        empty = false;
        rune.Resurrect();
    }

    /// <summary>
    /// DestroyTile runs its effect and pooling before the slot is cleared. An already-empty slot
    /// just stays empty.
    /// </summary>
    public void ClearObject() {
        if(rune != null) {
            rune.DestroyTile();
        }

        rune = null;
        runeObject = null;
        empty = true;
        element = string.Empty;
    }

    /// <summary>
    /// Unlike Rune.MoveToPosition, this sets the transform directly, with no glide and no change to
    /// origPosition.
    /// </summary>
    public void MoveToPosition(Vector3 position) {
        runeObject.transform.position = position;
    }

    public Vector3 GetPosition() {
        return rune.GetPosition();
    }

    public void Raise() {
        rune.Raise();
    }

    public void Lower() {
        rune.Lower();
    }

    public void GreenSelect(bool isSelected) {
        rune.GreenSelect(isSelected);
    }
}
