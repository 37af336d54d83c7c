/*
 * Runs one battle level. Start reads the saved level, wave and difficulty, then picks a boss
 * fight, the opening story, the tutorial or a timed first wave. A normal wave is built by
 * DetermineClasses and GenerateWave into waveList, a queue of class, name and level entries. While
 * running is true, Update keeps SendMobTimer going, and each tick's Play sends a batch through
 * SendMultipleMobs and SendMob; each successful send uses up the front entry. Update ends a wave
 * once the defeat count kept in gameSettings reaches mobsThisWave and no Mob is left, and
 * LastMobDead then saves progress and either times the next wave or flags the end-of-level
 * summary. Titles appear as a growing and shrinking textured quad with one queued slot, and
 * Tutorial steps through numbered stages that pause and resume the same wave machinery.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Waves : MonoBehaviour
{
	/// <summary>
	/// Seconds between batches while a wave runs, since SendMobTimer waits this long before each
	/// Play. A wave of 30 entries sent one per batch therefore takes at least 30 ticks, or 96
	/// seconds.
	/// </summary>
	private const float SpawnDelay = 3.2f;
	/// <summary>
	/// Base wave size, and also the divisor that groups levels. Every tenth level is a boss level,
	/// each full ten levels adds waves in SetupLevelAndWaveInfo, it picks the boss index, and it is
	/// the number of empty frames Update waits before ending a boss level.
	/// </summary>
	private const int mobsPerWave = 10; 

	private GameSettings gameSettings;
	NGUIBattleFieldUIScript mainCam;
	/// <summary>
	/// 1-based wave within the level. Start reloads it from saved settings, and LastMobDead
	/// increments it and writes it back.
	/// </summary>
	private int currWave = 1; 
	/// <summary>
	/// Only index 1 is played here, as the "Wave Start" sound in DisplayTitle, so the array needs
	/// at least two entries.
	/// </summary>
	public AudioClip[] waveClips = new AudioClip[2]; 
	public GUISkin ToPGUISkin;

	public UIImageButton skipTutButton;
	/// <summary>
	/// Start clamps _level to this value after the wave count has already been derived from the
	/// unclamped level.
	/// </summary>
	public int MAXLEVEL = 90; 
	public string nextMob; 
	// used to store the next mob we will spawn
	
	
	public bool timerStarted;
	/// <summary>
	/// Working level number. It is usually the saved level, but the Hard opening and several
	/// tutorial steps overwrite it without saving. It drives mob classes, mob levels, batch size
	/// and boss choice.
	/// </summary>
	private int _level;


	/// <summary>
	/// Entries not yet sent. GenerateWave sets it to the wave size and each SendMob decrements it.
	/// </summary>
	public int mobsLeft;
	public int maxWaves;
	/// <summary>
	/// Total mobs across all waves of the level, recomputed every frame in Update for the progress
	/// bar.
	/// </summary>
	public int maxMobs;
	/// <summary>
	/// True from StartWave until SendMob empties waveList. While it is true Update keeps spawn
	/// ticks going, and the end-of-wave test runs only when it is false.
	/// </summary>
	public bool running;
	/// <summary>
	/// Counts frames in a boss level with no Boss and no Mob present. Only NextWaveTimer resets it.
	/// </summary>
	public int lastMobDied;
	/// <summary>
	/// Cumulative defeat total at which the current wave counts as cleared, not the size of the
	/// wave alone.
	/// </summary>
	public int mobsThisWave;
	/// <summary>
	/// Set when a spawn tick fires during a pause, so Update sends that skipped batch once the
	/// pause lifts.
	/// </summary>
	private bool onDeck = false;

	/// <summary>
	/// Class pool that GenerateWave samples uniformly, one draw per entry; DetermineClasses fills
	/// it.
	/// </summary>
	private List<string> mobClasses;
	/// <summary>
	/// Queue of entries still to send. SendMob always takes index 0 and removes it only after
	/// spawning.
	/// </summary>
	private List<mobList> waveList;

	/// <summary>
	/// Awake runs before any Start, so the title state and running flag are reset before other
	/// objects' Start methods can call DisplayTitle or read Running.
	/// </summary>
	private void Awake() {
		currTitleLoc = false;
		running = false;
		titleOnDeck = string.Empty;
	}

	#region Getters
	public bool Running {
		get {
			return running;
		}
	}
	#endregion

	/// <summary>
	/// SetupLevelAndWaveInfo needs gameSettings, so the lookups come first. The boss and level-1
	/// branches below return early, so the defeat-count restore at the end runs only on the normal
	/// and tutorial paths.
	/// </summary>
	private void Start() {
		mobClasses = new List<string>();
		waveList = new List<mobList>();
	
		gameSettings = (GameSettings)GameObject.FindWithTag("GameSettings").
							GetComponent("GameSettings");
		mainCam = (NGUIBattleFieldUIScript) GameObject.FindWithTag("MainCamera").GetComponent ("NGUIBattleFieldUIScript");
		SetupLevelAndWaveInfo();
		this.currWave = gameSettings.userSettings.wave;
	
		beginning = true;
		wavePaused = false;  
		onDeck = false;
		showEoLSum = false;  
		story = false; 
		gameSettings.loser = false; 
		gameSettings.ResetEndLevelStats(); 
		// The toolbar gear is cleared inside a try so that a missing toolbar does not stop the
		// rest of Start; any exception is swallowed.
		try {
			((ToolbarScript)GameObject.FindWithTag("Toolbar").
				GetComponent("ToolbarScript")).activeGear = string.Empty;
		} catch (Exception e) {
			if (e.Message == string.Empty)
			{}
		}

		/// Max level is 90. 
		if (_level > MAXLEVEL) {
			_level = MAXLEVEL; 
		}

		/// Boss Wave test 
		if (_level % mobsPerWave ==0) {
			// Levels 10, 20 through 90 are single-wave boss fights. The return skips the tutorial
			// and the wave timer, so Update's boss check is what ends the level.
			mainCam.SetBossFight(true); 
			this.SetupBossWave (_level); 
			this.waitForClick = false; 
			this.currWave = 1;
			this.gameSettings.userSettings.wave = this.currWave;
			this.maxWaves = 1; 
			this.mainCam.SetWaveInfo (1, 1, _level);
			this.DisplayTitle ("Level Start");
			return;
		}
		 
		// Level 1 opens the story scroll instead of a wave. On Hard it is shown as level 3 with 2
		// waves, but only the working fields change here, and the saved level stays 1.
		if(gameSettings.userSettings.level == 1){
			if (gameSettings.userSettings.difficulty == "Hard"){
				currWave = 1;
				maxWaves = 2;
				_level = 3; 
			}
			this.mainCam.SetWaveInfo(currWave, maxWaves, _level);
			this.waitForClick = false; 
			StartCoroutine(this.DelayedOpenStory(0.0f));
			return;
		}
		else { 
			this.mainCam.SetWaveInfo(this.currWave, this.maxWaves, this._level);
			waitForClick = false; 
			// Any progression value other than -1 means a tutorial is under way, so Tutorial
			// drives the level in place of NextWaveTimer.
			if (gameSettings.tutorialProgression != -1) {
				this.skipTutButton.gameObject.SetActiveRecursively(true);
				this.tutPanel.gameObject.SetActiveRecursively(true); 
				this.tutorialActive = true; 
				this.Tutorial (gameSettings.tutorialProgression); 
			}
			else {
				this.skipTutButton.gameObject.SetActiveRecursively(false);
				this.tutPanel.gameObject.SetActiveRecursively(false); 
				this.DisplayTitle ("Level Start");
				StartCoroutine (this.NextWaveTimer ());
			}
		}

		if(this.currWave > 1){
			float n = this.currWave - 1;
			// Waves before the current one are already cleared, and wave k holds k*mobsPerWave
			// mobs on Easy, 1.5 times that on Normal and twice that on Hard and Uber (GenerateWave),
			// so the count is the triangular number (n*n+n)/2 times that wave size. For example,
			// resuming at wave 4 on Easy gives n=3, (9+3)/2=6, so 60 defeated, or 90 on Normal.
			float waveSize = mobsPerWave;
			// These multipliers match Update's 10, 15 and 20 and the sizes in GenerateWave. The
			// restored count can equal mobsThisWave only when all three agree.
			if (gameSettings.userSettings.difficulty == "Normal") waveSize *= 1.5f;
			else if (gameSettings.userSettings.difficulty == "Hard" || gameSettings.userSettings.difficulty == "Uber") waveSize *= 2;
			this.gameSettings.monstersDefeated_ELS = (int)((((n*n)/2)+(n/2))*waveSize);

		}
	}

	private void Update() {
		// While a tutorial step waits for a click, everything else in Update is skipped, including
		// titles and spawning. Releasing the left button advances the saved progression and runs
		// the next step.
		if (waitForClick) {
			if (Input.GetMouseButtonUp(0))
			{	
				this.waitForClick = false; 
				this.Tutorial(this.gameSettings.IncreaseTutProgression()); 
			}
			return; 
		}
		// TitleDispTimer sets currTitleLoc, and DisplayCurTitleText clears it while building the
		// quad, so each title is built exactly once.
		if (currTitleLoc) {
			DisplayCurTitleText();
		}
		// A paused wave skips the options key, spawning and the end checks, but titles still
		// appear.
		if (wavePaused) {
			return; 
		}
		// Escape opens options only outside the tutorial. When the cursor is hidden, the gear,
		// crosshair and tower destroy state are cleared first.
		if( (gameSettings.tutorialProgression == -1) && Input.GetKeyDown(KeyCode.Escape) ){
			UnityEngine.GameObject.FindWithTag("MainCamera").GetComponent<NGUIBattleFieldUIScript>().ShowOptions();	
			if(!UnityEngine.Screen.showCursor){
				ToolbarScript toolbar = UnityEngine.GameObject.FindWithTag("Toolbar").GetComponent<ToolbarScript>();
				toolbar.activeGear = string.Empty;
				toolbar.SetCrosshairs(false, string.Empty);
				UnityEngine.GameObject.FindWithTag("TowerGrid").GetComponent<TowerGrid>().destroyState =string.Empty;
			}
			// Resetting input makes the Escape press read as released for the rest of this frame,
			// so other scripts do not act on it again.
			UnityEngine.Input.ResetInputAxes();
		}
		
		// Per-wave unit by difficulty, matching GenerateWave: 10 on Easy or any unknown string, 15
		// on Normal, and 20 on Hard and Uber.
		int waveSize = mobsPerWave; 
		switch (gameSettings.userSettings.difficulty) {
		case "Easy":
		default: 
			break; 
		case "Normal":
			waveSize = 15; 
			break; 
		case "Hard":
		case "Uber":
			waveSize = 20;
			break; 
		}
		// The level total is the triangular number of maxWaves times the unit. The int cast comes
		// before the multiply, which loses nothing because n*n/2+n/2 is always whole. For example,
		// 3 waves on Normal gives 3*1.5+1.5=6, times 15, which is 90.
		this.maxMobs = (int)((maxWaves*(maxWaves/2f))+(maxWaves/2f))*waveSize;
		// The bar receives the mobs still to defeat in the whole level and the level total.
		mainCam.SetWaveProgress(maxMobs - this.gameSettings.monstersDefeated_ELS, this.maxMobs);
		if (this.onDeck && !wavePaused) {
			this.Play(); 
			this.onDeck = false; 
		}
		// timerStarted stops a second SendMobTimer from starting while one is waiting.
		// NextWaveTimer shares the same flag.
		if (running) {
			if (!timerStarted) {
				StartCoroutine(SendMobTimer());
			}
		}
		else if (!beginning 
			&& (gameSettings.monstersDefeated_ELS == mobsThisWave )
			&& waveEnded == false
			&& GameObject.FindGameObjectsWithTag("Mob").Length == 0) {
			// A wave ends only when every entry has been sent, the cumulative defeat count equals
			// mobsThisWave exactly, and no Mob object remains. waveEnded keeps LastMobDead to one
			// call until Play clears it.
			this.waveEnded = true; 
			LastMobDead();
		}

		// A boss level ends after 10 frames in which neither a Boss nor a Mob is found. Those
		// frames need not be consecutive, because the counter is not reset here. Once LastMobDead
		// sets showEoLSum, this check stops.
		if(bossWave &&(!showEoLSum)  && (!story) 
			&& GameObject.FindGameObjectsWithTag("Boss").Length==0
			&& GameObject.FindGameObjectsWithTag("Mob").Length == 0){
			lastMobDied++;
            if (lastMobDied >= mobsPerWave)
            {
                LastMobDead();
            }
        }
	}

	/// <summary>
	/// Builds a quad that carries currTitleText across the middle band of the view and animates it
	/// with iTween. DoneShrinking destroys the mesh, material and object when the animation chain
	/// ends.
	/// </summary>
	private void DisplayCurTitleText() {
		this.currTitleLoc = false; 
		GameObject newPic = new GameObject();
		newPic.name = "Background"; 
		Camera localCam = Camera.mainCamera;
		newPic.transform.position = new Vector3(0, 0, localCam.near);
		newPic.transform.rotation = new Quaternion(0,0,0,0);
		
		newPic.AddComponent("MeshFilter");
		newPic.AddComponent("MeshRenderer");
		
		//find viewport and world space edges to determine best way to set height and width of picture
		Vector3 vecBL = localCam.ViewportToWorldPoint(new Vector3(1,0.3f,0));
		Vector3 vecBR = localCam.ViewportToWorldPoint(new Vector3(0,0.3f,0));
		Vector3 vecTL = localCam.ViewportToWorldPoint(new Vector3(1,0.7f,0));
		Vector3 vecTR = localCam.ViewportToWorldPoint(new Vector3(0,0.7f,0));
		
		
		newPic.renderer.material = new Material(Shader.Find ("Transparent/Diffuse"));
		//Link texture to material
		newPic.renderer.material.mainTexture = this.currTitleText;
		
		
		Mesh mesh = new Mesh();
		mesh.name = "BackgroundPlane";
		MeshFilter meshFilter = (MeshFilter) newPic.GetComponent("MeshFilter");
		meshFilter.mesh = mesh;
		
		// The points named with L come from viewport x=1 and those named with R from x=0, spanning
		// viewport y from 0.3 to 0.7. The UVs give vertex 0 (x=0, top) texture corner (0,1) and
		// vertex 3 (x=1, bottom) corner (1,0), so the texture is neither flipped nor mirrored.
		Vector3[] newVertices = new Vector3[4];
		newVertices[0] = new Vector3(vecTR.x, vecTR.y, vecTR.z);
		newVertices[1] = new Vector3(vecTL.x, vecTL.y, vecTL.z);
		newVertices[2] = new Vector3(vecBR.x, vecBR.y, vecBR.z);
		newVertices[3] = new Vector3(vecBL.x, vecBL.y, vecBL.z);
		
		Vector2[] newUV = new Vector2[4];
		newUV[0] = new Vector2(0, 1);
		newUV[1] = new Vector2(1, 1);
		newUV[2] = new Vector2(0, 0);
		newUV[3] = new Vector2(1, 0);
		
		
		mesh.vertices = newVertices;
		mesh.uv = newUV;
		// Two triangles share the edge from vertex 1 to vertex 2: (0,1,2) covers the top-left half
		// and (1,3,2) the bottom-right half.
		mesh.triangles = new int[] {0, 1, 2, 1, 3, 2}; 
		mesh.RecalculateBounds();
		mesh.RecalculateNormals();

		// The quad starts at a tenth of full size, and ScaleTo grows it to 1.
		newPic.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		
		// The Defeat title grows over 5 seconds instead of 2, because IsDead sets isDead before
		// the next Update builds the quad.
		float effectTime = 2.0f; 
		if (this.isDead ) 
			effectTime = 5.0f;
		// iTween calls DoneExpanding and then DoneShrinking by name on this object, passing the
		// quad, so those method names and parameter types must stay as they are.
		iTween.ScaleTo(newPic, iTween.Hash(
			"scale", new Vector3(1.0f, 1.0f, 1.0f), "time", effectTime
            , "easetype", iTween.EaseType.easeInBack,
			"oncomplete", "DoneExpanding", "oncompletetarget", base.gameObject, "oncompleteparams", newPic
		));     
	}
	
	/// <summary>
	/// Second stage: shrinks the quad almost to nothing over 1 second, then hands it to
	/// DoneShrinking.
	/// </summary>
	private void DoneExpanding( GameObject theobject ) {
		iTween.ScaleTo(theobject, iTween.Hash(
			"scale", new Vector3(0.0001f, 0.0001f, 0.0001f), "time", 1.0f
            , "easetype", iTween.EaseType.linear,
			"oncomplete", "DoneShrinking", "oncompletetarget", base.gameObject, "oncompleteparams", theobject
		));     
	}
	
	/// <summary>
	/// Last stage of a title, about 3 seconds after a normal title is built: 2 seconds growing plus
	/// 1 shrinking.
	/// </summary>
	private void DoneShrinking( GameObject theobject ) {
		// The mesh and material were made for this title alone, so they go with it.
		Destroy(((MeshFilter) theobject.GetComponent("MeshFilter")).mesh);
		Destroy(theobject.renderer.material);
		Destroy(theobject);	
	}
	#region End of Level Tutorial specific calls 

	/// <summary>
	/// Leaves the tutorial for normal play at level 3 by saving the level and clearing progression.
	/// The wave then starts with the _level and maxWaves computed in Start.
	/// </summary>
	public void BeginHardMode() {
		this.gameSettings.userSettings.level = 3;
		this.gameSettings.SaveGameData();

		this.gameSettings.tutorialProgression = -1; 
		this.gameSettings.SaveGameData();
		this.skipTutButton.gameObject.SetActiveRecursively(false); 
		this.tutPanel.gameObject.SetActiveRecursively(false); 
		this.DisplayTitle ("Level Start");
		StartCoroutine (this.NextWaveTimer ());
		
	}

	/// <summary>
	/// Starts the tutorial at the saved progression step with the panel and skip button shown, the
	/// same path Start takes when a tutorial is in progress.
	/// </summary>
	public void BeginTutorial() {
		this.mainCam.SetWaveInfo(this.currWave, this.maxWaves, this._level);
		this.waitForClick = false; 
		this.skipTutButton.gameObject.SetActiveRecursively(true);
		this.tutPanel.gameObject.SetActiveRecursively(true); 
		this.tutorialActive = true; 
		this.Tutorial (gameSettings.tutorialProgression); 
	}
	#endregion 
	/// <summary>
	/// Waves grow with each completed block of ten levels: Base_Wave_Cnt + (level / 10) *
	/// Level_Wave_Cnt_Inc, using integer division, so levels 20 to 29 share one count.
	/// </summary>
	private void SetupLevelAndWaveInfo() {
		this._level = gameSettings.userSettings.level;
		int levelCnt = _level / mobsPerWave; 
		maxWaves = MasterConstList.SizeConstants.Base_Wave_Cnt + (levelCnt * MasterConstList.SizeConstants.Level_Wave_Cnt_Inc);
		currWave = gameSettings.userSettings.wave; 
	} 
	

	#region All the available combinations of the titles
	/// <summary>
	/// Shows a title loaded as a texture resource. If a title is still waiting to be built
	/// (currTitleLoc is true only until the next Update), the new title goes into the queue slot.
	/// If a title is already queued, the new one is dropped unless the player is dead, in which
	/// case it replaces the queued one. The "Wave Start" sound plays in every branch, even when the
	/// title is dropped.
	/// </summary>
	public void DisplayTitle(string title){
		if(currTitleLoc){
			titleOnDeck = title;
		}
		else if(titleOnDeck != string.Empty) {
			if (isDead)
				titleOnDeck = title; 
		}
		else {
			// TitleDispTimer, started here, sets currTitleLoc so the next Update builds the quad.
			currTitleText = (Texture2D)Resources.Load (MasterConstList.ResourcePaths.GetProgressionTitleByName(title));
			StartCoroutine(TitleDispTimer());
		}

		if (title == "Wave Start") {
			GameObject.FindWithTag("SFXControl").GetComponent<SFXControl>().PlaySound("Wave", waveClips[1], 2.2f);
		}

	}

	/// <summary>
	/// Ends the run: unpauses, shows Defeat, explodes every projectile, pauses again and flags the
	/// loss. Because isDead is set before TitleDispTimer's 3-second check, a Defeat title shown
	/// directly leads to the Spellbook scene 6 seconds later.
	/// </summary>
	public void IsDead(){
		PauseWave(false);
		DisplayTitle("Defeat");
		try {
			GameObject[] projs = GameObject.FindGameObjectsWithTag("Projectile"); 
			foreach (GameObject proj in projs) {
				((Projectile) proj.GetComponent ("Projectile")).Explode (); 
			}
		}catch (Exception e) {
			if (e.Message == string.Empty)
			{}	
		}
		PauseWave(true);
		isDead = true;
		gameSettings.loser = true; 
	}
	
	#endregion 
	#region Coroutines for titles
	/// <summary>
	/// Gap before the next wave. It shares timerStarted with SendMobTimer and clears lastMobDied
	/// before StartWave.
	/// </summary>
	private IEnumerator NextWaveTimer() {
		timerStarted = true;
		yield return new WaitForSeconds(3.0f);
		timerStarted = false;
		lastMobDied = 0;
		StartWave();
	}

	/// <summary>
	/// One spawn tick. After SpawnDelay it sends a batch through Play, or sets onDeck if the wave
	/// is paused so Update sends the batch on resume. Clearing timerStarted lets Update schedule
	/// the next tick.
	/// </summary>
	private IEnumerator SendMobTimer() {
		timerStarted = true;
		yield return new WaitForSeconds(SpawnDelay);

		if(wavePaused){
			onDeck = true;
		}
		else{
			Play();
		}
		timerStarted = false;
	}

	
	/// <summary>
	/// Keeps a title up for 3 seconds, then takes one of three paths. On defeat it loads the
	/// Spellbook scene 3 seconds later; otherwise it shows the queued title; with nothing queued
	/// and the level finished, it pauses and opens the end-of-level summary. So the summary waits
	/// until the Victory title and any queued title are done.
	/// </summary>
	private IEnumerator TitleDispTimer() {
		currTitleLoc = true; 
		yield return new WaitForSeconds(3.0f); 
		if (isDead) {
			yield return new WaitForSeconds (3.0f); 
			Application.LoadLevel((int)MasterConstList.sceneNum.Spellbook);
			yield break;
		}
		currTitleLoc = false;  
		
		if(titleOnDeck != string.Empty){
			StartCoroutine(TitlePauseTimer());
		}
		else if (showEoLSum ){
			PauseWave(true);
			((EndOfLevel)this.gameObject.GetComponent("EndOfLevel")).OpenLevelSummary(); 
		}
	}

	/// <summary>
	/// Half-second gap between two titles. Emptying titleOnDeck first lets DisplayTitle take its
	/// direct display path. It also clears beginning.
	/// </summary>
	private IEnumerator TitlePauseTimer() {
		yield return new WaitForSeconds(0.5f); 
		string sendTitle = titleOnDeck; 
		titleOnDeck = string.Empty; 
		this.beginning = false; 
		DisplayTitle(sendTitle);
	} 
	/// <summary>
	/// Sets the gear half a second late, so it lands after Tutorial's own clearing of activeGear at
	/// the start of the step.
	/// </summary>
	private IEnumerator SetActiveGear(string setTo) {
		yield return new WaitForSeconds(0.5f); 
		((ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript")).activeGear = setTo;
	}
	/// <summary>
	/// Waits the stagger delay, then checks the lane once a second until laneClear passes, and only
	/// then sends. SendMob may still move the send to another row.
	/// </summary>
	private IEnumerator SendMultipleMobs(float waitTime, int row) {
		yield return new WaitForSeconds(waitTime); 
		while(true) {
			if (laneClear(row)) 
				break;
			yield return new WaitForSeconds(1f);	
		}
		SendMob (row);
	}
	/// <summary>
	/// This makes sure that a sent mob does not bump into another mob
	/// at the spawn point.  An overlap sphere at the spawn location looks
	/// for a mob on the same row and defers the send until the lane is clear.
	/// </summary>
	/// <returns><c>true</c>, if the lane is clear, <c>false</c> otherwise.</returns>
	/// <param name="row">Row.</param>
	private bool laneClear(int row) {
		// Same spawn point SendMob uses: x is -12.5, y is 6-row (row 0 is y 6, row 14 is y -8),
		// and z comes from the row.
		Vector3 spawnLoc = new Vector3 (-12.5f, 6-row, MasterConstList.SizeConstants.GetZPlaneByRow(row));
		Collider[] hits = Physics.OverlapSphere (spawnLoc, 2f);
		if(hits.Length>0) {
			foreach (Collider hit in hits) {
				// Only a Mob whose y exactly equals the lane's y blocks it; mobs from neighbouring
				// rows inside the 2-unit sphere do not.
				if (hit.tag == "Mob") {
					if (hit.transform.position.y == spawnLoc.y)
						return false;
				}
			}
		}
		return true;
	}

	IEnumerator DelayedLoadLevel(float time, int lvl) {
		yield return new WaitForSeconds (time); 
		Application.LoadLevel (lvl);
		
	}
	IEnumerator DelayedNextStep(float time, int step) {
		yield return new WaitForSeconds (time);
		this.Tutorial (step);
	}
	/// <summary>
	/// Five seconds after it starts, destroys the only remaining Mob if that mob is a Rat. It does
	/// nothing when more or fewer than one Mob exists.
	/// </summary>
	IEnumerator CheckForRat() {
		yield return new WaitForSeconds (5.0f); 
		GameObject[] mobs = GameObject.FindGameObjectsWithTag("Mob");
		if (mobs.Length == 1) {
			if (mobs[0].GetComponent<Mob>().mobClass == "Rat") {
				Destroy (mobs[0]);
			}
		}
	}
	IEnumerator DelayedOpenStory(float time) {
		yield return new WaitForSeconds (time); 
		this.gameObject.GetComponent<StoryScroll>().OpenStoryScroll();
	}
	#endregion 

	#region Logic to defeat the end of level wave. 
	/// <summary>
	/// Begins a wave: announces it, refills the class pool and waveList, and sets running so Update
	/// starts spawn ticks. Clearing beginning enables the end-of-wave test.
	/// </summary>
	public void StartWave()
	{
		DisplayTitle("Wave Start");
		DetermineClasses();
		GenerateWave();
		running = true;
		beginning = false; 
		mainCam.SetWaveInfo(currWave, maxWaves, _level);
	}
	
	/// <summary>
	/// Called per cleared wave or boss level. It shows Victory and sets beginning, which keeps
	/// Update's end test off until the next StartWave. Past the last wave it raises the saved
	/// level, resets the wave to 1 and sets showEoLSum, which TitleDispTimer uses to open the
	/// summary after the Victory title. Otherwise it saves the new wave and starts NextWaveTimer.
	/// For example, with maxWaves 3, clearing wave 3 makes currWave 4, which is above 3, so the
	/// level ends.
	/// </summary>
	public void LastMobDead() {
		// This guard stops the boss check, which keeps firing on later frames, from repeating the
		// level-end steps.
		if (showEoLSum)
			return; 
		DisplayTitle ("Victory");
		beginning = true; 
		currWave++;
		if(currWave > maxWaves){
			// Brings the cursor back if crosshair mode had hidden it, before the summary opens.
			if ( !Screen.showCursor ){
				GameObject.FindWithTag ("Toolbar").GetComponent<ToolbarScript> ().crosshairsOn = false;
				Screen.showCursor = true;
			}
			gameSettings.userSettings.level++;
			gameSettings.userSettings.wave = 1; 
			gameSettings.SaveGameData(); 
			gameSettings.SaveGameData();
			showEoLSum = true; 
		}
		else {
			gameSettings.SaveGameData(); 
			gameSettings.userSettings.wave = currWave; 
			gameSettings.SaveGameData(); 
			StartCoroutine(NextWaveTimer());
		}
	}
	#endregion 
	#region Pause Madness 
	/// <summary>
	/// Pauses or resumes every Mob, Projectile and Boss. Each group has its own try, so an object
	/// without the expected component stops only the rest of its group, and the exception is
	/// swallowed. wavePaused and the toolbar gear are updated afterwards either way.
	/// </summary>
	public void PauseWave(bool isPaused ) {
		
		try{
			GameObject[] mobs = GameObject.FindGameObjectsWithTag("Mob"); 
			foreach (GameObject mob in mobs) {
				((Mob) mob.GetComponent ("Mob")).PauseMob (isPaused); 
			}
			
		} catch (Exception e) {
			if (e.Message == string.Empty)
			{}
		}
		try {
			GameObject[] projs = GameObject.FindGameObjectsWithTag("Projectile"); 
			foreach (GameObject proj in projs) {
				((Projectile) proj.GetComponent ("Projectile")).Pause (isPaused); 
			}
		}catch (Exception e) {
			if (e.Message == string.Empty)
			{}	
		}
		try {
			GameObject[] bosses = GameObject.FindGameObjectsWithTag("Boss"); 
			foreach (GameObject boss in bosses) {
				((PauseBossScript) boss.GetComponent ("PauseBossScript")).PauseBoss (isPaused); 
			}
		}catch (Exception e) {
			if (e.Message == string.Empty)
			{}	
		}
		wavePaused = isPaused;
		ToolbarScript myToolbar = (ToolbarScript)GameObject.FindWithTag("Toolbar").
			GetComponent("ToolbarScript");
		if(isPaused){
			myToolbar.activeGear = "Paused";
		}
		else{
			myToolbar.activeGear = string.Empty; 
		}
			
	}

	#endregion 

	#region Building and Executing Waves 
	/// <summary>
	/// Adds the classes allowed at _level: Goblin, Dorc and Rat always, Void from 11, Flying from
	/// 11 to 60, Turtoom from 21 and Beast from 61. For example, level 65 gets Goblin, Dorc, Rat,
	/// Turtoom, Void and Beast.
	/// </summary>
	private void DetermineClasses()
	{
		mobClasses.Add("Goblin");
		mobClasses.Add("Dorc");
        mobClasses.Add("Rat");
        if (_level >= 21)
        {
            mobClasses.Add("Turtoom");
        }
		if(_level >= 11){
			if (_level <= 60) {
            	mobClasses.Add("Flying");
			}
            mobClasses.Add("Void");
		}

        //This allows for new monsters to show up - Beast
		if(_level >= 61){
			mobClasses.Add("Beast");
		}
		
	}

	/// <summary>
	/// Wave size is 10 times the wave number, then 1.5 times that on Normal and twice on Hard or
	/// Uber; other strings keep the base. For example, wave 3 on Normal gives 30, then 45 entries.
	/// </summary>
	private void GenerateWave()
	{
		int arraySize = mobsPerWave*currWave;
		
		switch(gameSettings.userSettings.difficulty) {
		case "Normal": 
			arraySize = (int)( 1.5f *arraySize); 
			break; 
		case "Hard":
			arraySize *= 2; 
				break; 
		case "Uber":
			arraySize *= 2; 
			break; 
		}
		mobsLeft = arraySize; 

		int index;
		string className; 
		string mobName; 
		// Target for Update: defeats so far plus this wave's size. On Normal, wave 3 starts after
		// 15+30=45 defeats, so it ends at 90, which equals maxMobs for 3 waves.
		mobsThisWave = this.gameSettings.monstersDefeated_ELS + arraySize; 
		MobName getMobName = new MobName (); 

		for(int i=0;i<arraySize;i++)
		{
            // Each entry's class is drawn uniformly from the pool, and MobName gives a name for
            // that class and level.
            index = UnityEngine.Random.Range(0, mobClasses.Count);
            className = mobClasses[index];
			mobName = getMobName.GetMobName(className, _level); 
            // Mob levels: at level 3 or below, uniformly from 1 to the level (the int upper bound
            // of Range is exclusive); above 3, from level-3 to level+3, so level 40 gives 37 to
            // 43.
            mobList newMob;
			//IF the level is less than 3, just random within the level.
            if(_level<= 3)
            {
                index = UnityEngine.Random.Range(1, _level+1);
                newMob = new mobList(className, mobName ,index);
            }
            else
            {
                index = UnityEngine.Random.Range(_level-3, _level+4);
				newMob = new mobList(className, mobName, index);
            }
			waveList.Add(newMob);
			// Counts every entry generated in this scene.
			TotalMobsInWave ++; 
		}
		
	}

	/// <summary>
	/// Sends one batch. Clearing waveEnded lets the next empty field end the wave again.
	/// </summary>
	private void Play()
	{
		waveEnded = false;
		if(Screen.showCursor){
			((ToolbarScript)GameObject.FindWithTag ("Toolbar").GetComponent ("ToolbarScript")).activeGear = string.Empty; 
		}
		string difficulty = gameSettings.userSettings.difficulty; 
		// Batch size is 1 on Easy and Normal, 2 on Hard and 5 on Uber, plus one for every
		// Levels_Between_Mob_Spawn_Inc levels, capped at the entries left.
		int mobCount = 1; 
		switch (difficulty) {
			case "Hard":
				mobCount = 2; 	
			break; 
			case "Uber":
			mobCount = 5;
			break; 
			default: 
			break; 
		}

		mobCount = mobCount + (_level / MasterConstList.SizeConstants.Levels_Between_Mob_Spawn_Inc);
		if (waveList.Count < mobCount)
			mobCount = waveList.Count;  
		// Sends are staggered by 0.1 seconds per index. The row is chosen from entry i's class,
		// but SendMob spawns whatever is at index 0 when it runs, so a row may not suit that mob,
		// and SendMob moves such sends. Rows 0 to 2 are flying lanes and 3 to 14 ground lanes.
		for (int i=0; i< mobCount; i++) {
			if(waveList[i].mobClass == "Flying"){
				StartCoroutine(SendMultipleMobs(i* 0.1f, UnityEngine.Random.Range(0,3)));
			} 
			else {
				if(waveList[i].mobClass != "Flying"){
					StartCoroutine(SendMultipleMobs(i* 0.1f, UnityEngine.Random.Range(3,15)));
				} 
			}
		}
		
	}

	/// <summary>
	/// Spawns the front entry of waveList on the given row, or moves the send when the row does not
	/// match the entry's class.
	/// </summary>
	private void SendMob(int row) {
		// Queued sends can still arrive after the queue has emptied; they only clear running.
		if(waveList.Count == 0)
		{
			// if the wave is empty, abort the send
			running = false;
			return;
		}
		
		// Force flying monsters to high lanes
		if ((waveList[0].mobClass == "Flying") && (row > 2)) {
			// Moving a send schedules a fresh one and leaves the entry in place, so nothing is
			// used up or counted.
			StartCoroutine(SendMultipleMobs(0.1f, UnityEngine.Random.Range(0,3)));
			return; 
		} 
		// force foot and mage monsters to low lanes 
		if ((waveList[0].mobClass != "Flying") && (row < 3)) {
			StartCoroutine(SendMultipleMobs(0.1f, UnityEngine.Random.Range(3,15)));
			return; 
		}

		float z = MasterConstList.SizeConstants.GetZPlaneByRow(row); 

		Vector3 spawnLoc = new Vector3(-12.5f, 6-row, z); 
		nextMob = waveList[0].mobName;
		string prefab = MasterConstList.ResourcePaths.GetMobPrefabByClassAndName(waveList[0].mobClass, waveList[0].mobName); 
		Vector3 rotation = new Vector3(0, 65, 0); 
		// Turtoom mobs get the same z tilt the Murgie and Angry Turtoom bosses get in
		// SetupBossWave.
		if (waveList[0].mobClass == "Turtoom") {
			rotation.z = 8.809998f; 
		}
		GameObject newMob = (GameObject)Instantiate (Resources.Load (prefab), spawnLoc, Quaternion.Euler(rotation));
		Mob mob = (Mob)newMob.GetComponent("Mob");
		// Setup receives the level, class and name chosen in GenerateWave.
		mob.Setup(waveList[0].mobLevel, waveList[0].mobClass, waveList[0].mobName);
		
		waveList.RemoveAt(0);
		mobsLeft--;
		// Clearing running on the last entry stops further spawn ticks and lets Update's
		// end-of-wave test run.
		if (waveList.Count == 0) {
			running = false; 
		}

		// A mob sent while the wave is paused, such as from a send that was already waiting,
		// starts paused.
		if(wavePaused){
			mob.PauseMob(true);
		}

	}
	#endregion 
	#region Boss methods 
	/// <summary>
	/// Places the boss for this level.
	/// The boss position and rotation depend on the boss.
	/// </summary>
	/// <param name="level">Level.</param>
	private void SetupBossWave(int level) {
		// Setting bossWave switches Update to the boss end check.
		bossWave = true;
		// Level 10 maps to firstRealBossIndex and each further ten levels to the next name, so
		// level 30 is firstRealBossIndex + 2.
		int bossIndex = level/mobsPerWave + MasterConstList.MobNameConstants.firstRealBossIndex - 1;
		string bossName = MasterConstList.MobNameConstants.All_Mob_Names[bossIndex]; 
		Vector3 spawnLoc = new Vector3 (-14.5f, -1f, 5f); 
		Vector3 rotation = new Vector3(0, 65, 0);	//default location and rotation
		// The default spawn is (-14.5, -1) with rotation (0, 65, 0), and is adjusted per boss
		// name.
		switch (bossName) {
		case "Thargor":
		case "Speedy":
			spawnLoc.x = -17f; 
		    break; 
		case "Super Dorc":
			spawnLoc.x = -16.5f; 
			break; 
		case "The Obliterator":
		case "The Obliterati":
			spawnLoc.y = -7.5f;
			spawnLoc.x = -13.67f;
			spawnLoc.z = 4f;
			break;
		case "Murgie":
			spawnLoc.y = -2;
			spawnLoc.x = -19;
			rotation.z = 8.809998f; 
			break; 
		case "Angry Turtoom":
			spawnLoc.x = -16f; 
			rotation.z = 8.809998f; 
			break; 
		default: 
			break; 
		}
			
		// z is recomputed from y here unconditionally, replacing any z set in the switch.
		spawnLoc.z = MasterConstList.SizeConstants.GetZPlaneByY(spawnLoc.y); 
		string bossPrefab = MasterConstList.ResourcePaths.GetBossMobPrefab(bossName); 
		GameObject newBoss = (GameObject)Instantiate (Resources.Load(bossPrefab), spawnLoc, Quaternion.Euler(rotation));
		newBoss.name = "BOSS_" + newBoss.name; 
		// This boss is placed three times, at y -7.5, 1.45 and -3, and the two extra copies get _2
		// and _3 name suffixes.
		if (bossName == "The Obliterati") {
			spawnLoc.y = 1.45f; 
			spawnLoc.z = MasterConstList.SizeConstants.GetZPlaneByY (spawnLoc.y); 
			newBoss = (GameObject)Instantiate (Resources.Load (bossPrefab), spawnLoc, Quaternion.Euler (rotation));
			newBoss.name = "BOSS_" + newBoss.name + "_2"; 

			spawnLoc.y = -3f; 
			spawnLoc.z = MasterConstList.SizeConstants.GetZPlaneByY (spawnLoc.y); 
			newBoss = (GameObject)Instantiate (Resources.Load (bossPrefab), spawnLoc, Quaternion.Euler (rotation));
			newBoss.name = "BOSS_" + newBoss.name + "_3"; 
		}
		
	}
	#endregion 

	#region TUTORIAL 
	/// <summary>
	/// Tutorials/Progresses (all tutorial related calls)
	/// Called when tutorial level is advanced and goes through progression.
	/// </summary>
	public void CloseTutorial() {
		// Leaves the tutorial for normal play at level 3 with fixed volume settings.
		this.gameSettings.tutorialProgression = -1; 
		this.gameSettings.userSettings.level = 3; 
		this.gameSettings.userSettings.musicVolume = 0.2f; 
		this.gameSettings.userSettings.soundEffectVolume = 0.4f; 
		this.tutPanel.gameObject.SetActiveRecursively (false);
		try {
			((ToolbarScript)GameObject.FindWithTag("Toolbar").
				GetComponent("ToolbarScript")).activeGear = string.Empty;
		} catch (Exception e) {
			if (e.Message == string.Empty)
			{}
		}
		// The code after this call still runs in this frame, and Object.Destroy is deferred to the
		// end of the frame, so gameSettings is still usable for the final save.
		Application.LoadLevel(Application.loadedLevel);
		if (Application.loadedLevel == (int)MasterConstList.sceneNum.MainMenu) {
			UnityEngine.Object.Destroy (gameSettings.gameObject); 
		}
		// make sure tutorial status is saved in case it is force quit
		gameSettings.SaveGameData(); 
	}
	/// <summary>
	/// Hides the tutorial text and arrow until the delayed step shows its own.
	/// </summary>
	public void DelayNextStep(float time, int step) {
		StartCoroutine(DelayedNextStep(time, step));
		this.tutBackground.gameObject.active = false; 
		this.tutLabel.gameObject.active = false; 
		this.tutArrow.gameObject.SetActiveRecursively (false);
	}
	/// <summary>
	/// Runs one tutorial step. Each step first clears the gear, shows the text box, places the
	/// arrow from the step's constants (position, Euler rotation, scale) or hides it, and pauses
	/// the wave. The switch then sets the step's text, layout and how it advances. Steps that set
	/// waitForClick advance on Update's click; the others are not advanced by Update.
	/// </summary>
	public void Tutorial(int tutLevel) {
		UnityEngine.Input.ResetInputAxes();
		// The tutorial always shows two waves.
		this.maxWaves = 2; 
		this.tutDisplayText = false;
		GameObject toolbarObject = GameObject.FindWithTag("Toolbar");  
		GameObject rat;
		string prefab = string.Empty; 
		Vector3 spawnLoc;
		Vector3 temp;
		ToolbarScript tbst = (ToolbarScript) toolbarObject.GetComponent("ToolbarScript");
		tbst.activeGear = string.Empty;
		this.tutBackground.gameObject.SetActiveRecursively(true); 
		this.tutLabel.gameObject.SetActiveRecursively (true); 
		this.tutImage.gameObject.SetActiveRecursively (false);  
		Vector3[] tutorialPanels = MasterConstList.TutorialConstants.GetArrowVector3s(tutLevel); 
		if (tutorialPanels != null) {
			this.tutArrow.gameObject.SetActiveRecursively (true); 

			Transform arrowXform = this.tutArrow.transform; 
			arrowXform.localPosition = tutorialPanels[0];
			arrowXform.rotation = Quaternion.Euler(tutorialPanels[1]); 
			arrowXform.localScale = tutorialPanels[2]; 
		} else {
			this.tutArrow.gameObject.SetActiveRecursively (false);
		}

		if(!this.wavePaused){
			this.PauseWave(true);
		}
		switch(tutLevel) {
		case 0: 
			break; 
		case 1:
			this.currWave = 1; 
			this._level = 1; 
			tbst.activeGear = "Tutorial Step 1";
			this.tutBackground.transform.localScale = new Vector3(444.17f, 258f, 1f);
			temp = new Vector3(274f, -70f, -60f); 
			this.tutBackground.transform.localPosition = temp; 
			this.tutLabel.transform.localPosition = temp; 
			this.tutLabel.text = "This is your TOWER. There are many like\n" +
				"it but this one is yours. Make matches\n"+
					"of at least 3 runes to fire magic bolts.\n\n" + 
					"Your WALL protects your kingdom from the\n" +
					"invading Void Army. Your wall becomes\n" +
					"stronger as you train MASTERIES.\n\n(Click to Continue)"; 
			this.tutDisplayText = true; 
			this.waitForClick = true; 
			
			break; 
		case 2: 

			// Steps 2, 10 and 11 have no display of their own: they advance the saved progression
			// and run the next step at once.
			this.Tutorial(this.gameSettings.IncreaseTutProgression()); 
			break; 
		case 3: 
			gameSettings.SaveGameData(); 
			tbst.activeGear = "Tutorial Step 3";
			this.currWave = 1; 
			this._level = 1; 

			Vector3[] imageStartPosition = MasterConstList.TutorialConstants.GetImageVector3s(tutLevel); 
			this.tutImage.gameObject.SetActiveRecursively(true);
			Transform imageXform = this.tutImage.transform; 
			imageXform.localPosition = imageStartPosition[0];
			imageXform.rotation = Quaternion.Euler(imageStartPosition[1]); 
			imageXform.localScale = imageStartPosition[2]; 

			this.tutBackground.transform.localScale = new Vector3(402.2f, 260.9f, 1f);
			temp = new Vector3(311f, 1, -60f); 
			this.tutBackground.transform.localPosition = temp; 
			this.tutLabel.transform.localPosition = temp; 
			this.tutLabel.text = "This is a RUNE. Each rune \n"+
				"represents one of the four elements:\n\n"+
				"Earth, Air, Fire, and Water.\n\n"+
				"A fifth purple rune represents the Void.\n\n"+
				"(Place your mouse over this blue\n"+
				"water rune to Continue)"; 
			this.tutDisplayText = true; 
			((TowerGrid) GameObject.FindWithTag("TowerGrid").GetComponent("TowerGrid")).waitForSelectSpecialRune = true; 
			
			// Steps 3 and 4 resume the wave after the pause every step applies.
			this.PauseWave(false); 
			break; 
		case 4: 
			this.tutImage.gameObject.SetActiveRecursively(false);
			this.tutBackground.transform.localScale = new Vector3(446.5f, 195.07f, 1f);
			temp = new Vector3(164f, -56f, -60f);
			this.tutBackground.transform.localPosition = temp; 
			this.tutLabel.transform.localPosition = temp; 
			this.tutLabel.text = "\n\nMatch 3 or more runes of the same type\n" +
				"in a row. You move runes by swapping\n" +
				"them with an adjacent rune left, right,\n" +
				"above, or below.\n\n"; 
			this.tutDisplayText = true; 
			((TowerGrid) GameObject.FindWithTag("TowerGrid").GetComponent("TowerGrid")).waitForSelectSpecialRune = true; 
			this.PauseWave(false); 
			break; 
		case 5: 
			tbst.activeGear = "Tutorial Step 5"; 
			this.tutBackground.transform.localScale = new Vector3(408.78f, 198.1f, 1f);
			temp = new Vector3(154f, 236f, -60f); 
			this.tutBackground.transform.localPosition = temp; 
			this.tutLabel.transform.localPosition = temp; 
			this.tutLabel.text = "When you make a match, each rune\n" +
				"destroyed launches a magic bolt on the\n"+
					"same row as that rune.\n\n(Click to Continue)"; 
			this.tutDisplayText = true; 
			this.waitForClick = true; 
			break;
		case 6:
			tbst.activeGear = "Tutorial Step 6"; 
			this.tutBackground.transform.localScale = new Vector3(433.3f, 211.27f, 1f);
			temp = new Vector3(203f, 35f, -60f); 
			this.tutBackground.transform.localPosition = temp; 
			this.tutLabel.transform.localPosition = temp; 
			this.tutLabel.text = "The Green Gem indicates your level.\n" +
					"Tower of Elements has 90 levels.\n\n" +
					"The Purple Gem indicates current and\n" +
					"total waves of enemies this level.\n\n(Click to Continue)"; 
			this.tutDisplayText = true; 
			this.waitForClick = true; 
			break; 
		case 7: 
			tbst.activeGear = "Tutorial Step 7"; 
			// Shows the progress bar at 1 of 2 while the bar is explained.
			GameObject.FindWithTag("MainCamera").GetComponent<NGUIBattleFieldUIScript>().SetWaveProgress(1, 2);
			this.tutBackground.transform.localScale = new Vector3(459, 235.3f, 1f);
			temp = new Vector3(137, -34, -60f); 
			this.tutBackground.transform.localPosition = temp; 
			this.tutLabel.transform.localPosition = temp; 
			this.tutLabel.text = "The Level Progress Bar fills as you defeat\n" +
					"monsters on your current level.\n\n"+
					"Against Bosses, this bar is filled red and\n" +
					"decreases as you damage the boss.\n\n(Click to Continue)"; 
			this.tutDisplayText = true; 
			this.waitForClick = true; 
			break; 
		case 8: 
			this.gameSettings.SaveGameData(); 
			this.currWave = 1; 
			this._level = 1; 
			tbst.activeGear = "";  
			try {
				GameObject[] projs = GameObject.FindGameObjectsWithTag("Projectile"); 
				foreach (GameObject proj in projs) {
					((Projectile) proj.GetComponent ("Projectile")).Explode (); 
				}
			}catch (Exception e) {
				if (e.Message == string.Empty)
				{}	
			}
			// A y of -4 is row 10 under the 6-row rule used for normal spawns.
			spawnLoc = new Vector3(-12.5f, -4, 5); 
			prefab = MasterConstList.ResourcePaths.GetMobPrefabByName("Goblin Tutor");
			GameObject go = (GameObject)Instantiate(Resources.Load(prefab), spawnLoc, Quaternion.Euler(new Vector3(0, 65, 0)));
			((GoblinTutor) go.GetComponent("GoblinTutor")).firstLevel = true;
			this.tutBackground.transform.localScale = new Vector3(391.22f, 219.3f, 1f);
			temp = new Vector3(153f, 194f, -60f); 
			this.tutBackground.transform.localPosition = temp; 
			this.tutLabel.transform.localPosition = temp; 
			this.tutLabel.text = "An enemy is appoaching your tower!\n\n" +
					"Make a match on any row lined up\n" +
					"with this foe to fire a bolt at him.\n\n"+
					"(Defeat the Goblin Tutor to Continue)"; 
			this.tutDisplayText = true; 

			break; 
		case 9: 
			tbst.activeGear = "Tutorial Step 8"; 
			this.tutBackground.transform.localScale = new Vector3(382.09f, 250.8f, 1f);
			temp = new Vector3(143.545f, 109.855f, -60f); 
			this.tutBackground.transform.localPosition = temp; 
			this.tutLabel.transform.localPosition = temp; 
			this.tutLabel.text = "VICTORY!\n\nYou defeated the Goblin Tutor.\n\n" +
					"Pillage the GOLD coins to\n" +
					"collect your reward.\n\n"+
					"(Click on the Gold Coins to Continue)"; 
			this.tutDisplayText = true; 

			break; 
		case 10: 

			this.Tutorial(this.gameSettings.IncreaseTutProgression()); 
			break; 
		case 11: 
		
			this.Tutorial(this.gameSettings.IncreaseTutProgression()); 
			break; 
		// Step 12 sets the saved level to 2 and opens the end-of-level summary directly.
		case 12: 
			this.gameSettings.SaveGameData(); 
			this.currWave = 2; 
			this._level = 1; 
			tbst.activeGear = "Tutorial Step 11"; 
			tbst.GSSet = false;
			this.tutBackground.transform.localScale = new Vector3(475.3f, 238.8f, 1f); 
			temp = new Vector3(-212.15f, -237.7f, -60f); 
			this.tutBackground.transform.localPosition = temp; 
			this.tutLabel.transform.localPosition = temp; 
			this.tutLabel.text = "You can also access the STORY from\n"+
				"this screen after the tutorial.\n\n"+
				"(Click FINISH LEVEL to Continue)"; 
			this.tutDisplayText = true; 
			this.storyButton.gameObject.SetActiveRecursively(false); 
			this.gameSettings.userSettings.level = 2; 
			this.gameSettings.SaveGameData(); 
			this.gameSettings.SaveGameData();
			((EndOfLevel)this.gameObject.GetComponent("EndOfLevel")).OpenLevelSummary(); 
			break; 
		// Step 15 starts level 2 with a second Goblin Tutor, this time with firstLevel false.
		case 15: 
			this.gameSettings.SaveGameData(); 
			
			this.gameSettings.userSettings.level = 2; 
			this._level = 2; 
			this.currWave = 1;
			prefab = MasterConstList.ResourcePaths.GetMobPrefabByName("Goblin Tutor");
			spawnLoc = new Vector3(-12.5f, -4, 5); 
			go = (GameObject)Instantiate(Resources.Load(prefab), spawnLoc, Quaternion.Euler(new Vector3(0, 65, 0)));
			GoblinTutor tutor = (GoblinTutor) go.GetComponent("GoblinTutor"); 
			tutor.firstLevel = false; 
			this.tutBackground.transform.localScale = new Vector3(454, 252f, 1f);
			temp = new Vector3(120f, 145f, -60f); 
			this.tutBackground.transform.localPosition = temp; 
			this.tutLabel.transform.localPosition = temp; 
			this.tutLabel.text = 
				"Defeat the Goblin Tutor with your shortsword.\n\n"+
					"1) Click on the shortsword icon and your\n" +
					"mouse will turn into a white crosshair.\n\n"+
					"2) Hover your mouse over the Goblin Tutor.\n\n"+
					"3) When the crosshair turns red, left click\n" +
					"to use the shortsword."; 
			this.tutDisplayText = true; 
			tbst.activeGear = "Tutorial Step 15";
			this.waitForClick = false;
			break; 

		case 16: 
			StartCoroutine(this.SetActiveGear("Tutorial")); 
			this.tutBackground.transform.localScale = new Vector3(426f, 278f, 1f);
			temp = new Vector3(120f, 145f, 1f); 
			this.tutBackground.transform.localPosition = temp; 
			this.tutLabel.transform.localPosition = temp; 
			this.tutLabel.text = "Victorious!\n\nYou have slain the Goblin Tutor\n"+
				"and he dropped a scroll!\n\n"+
					"Scrolls add information to your Bestiary\n"+
					"that can be accessed from the Main Menu.\n\n" +
					"(Click on the Scroll to Continue)"; 
			this.tutDisplayText = true; 
			break; 
		case 17: 
			tbst.activeGear = "Leaving Page"; 
			this.gameSettings.SaveGameData(); 

			Application.LoadLevel((int)MasterConstList.sceneNum.Spellbook);
			break; 
		case 19: 
			this.gameSettings.SaveGameData(); 
			this._level = 2; 
			this.currWave = 2; 
			tbst.activeGear = ""; 
			this.tutBackground.transform.localScale = new Vector3(379f, 175f, 1f);
			temp = new Vector3(0f, 0f , -60f); 
			this.tutBackground.transform.localPosition = temp; 
			this.tutLabel.transform.localPosition = temp; 
			this.tutLabel.text = "Make 5 matches to Empower Gust.\n\n" +
					"Cascade matches count too!"; 
			this.tutDisplayText = true;
			break; 
		case 20: 
			// A y of -7 is row 13 under the 6-row spawn rule.
			spawnLoc = new Vector3(-12.5f, -7, 5); 
			prefab = MasterConstList.ResourcePaths.GetMobPrefabByName("Teeny Giant Rat");
			rat = (GameObject)Instantiate(Resources.Load(prefab), spawnLoc, Quaternion.Euler(new Vector3(0, 65, 0)));
			((TeenyGiantRat) rat.GetComponent("TeenyGiantRat")).firstLevel = false;
			this.tutBackground.transform.localScale = new Vector3(458, 254f, 1f);
			temp = new Vector3(122, 149, -60f); 
			this.tutBackground.transform.localPosition = temp; 
			this.tutLabel.transform.localPosition = temp; 
			this.tutLabel.text = "Use your Gust spell on a white Air Rune\n" + 
				"to send a magic bolt at the Teeny Giant Rat.\n\n" 
					+ "(Use Gust and Defeat the Rat to Continue)"; 
			this.tutDisplayText = true; 


			break; 
		case 21: 
			tbst.activeGear = "Tutorial Step 21"; 
			this.tutBackground.transform.localScale = new Vector3(406f, 343f, 1f);
			temp = new Vector3(112f, 100f, -60f); 
			this.tutBackground.transform.localPosition = temp; 
			this.tutLabel.transform.localPosition = temp; 
			this.tutLabel.text = "Congratulations!\n\n" +
					"Grab another scroll for your Bestiary.\n\n" +
					"Your Bestiary has cards with information\n" +
					"on your foes.\n\n" + 
					"(Click the Scroll to Continue)"; 
			this.tutDisplayText = true; 
			break; 
		case 22: 
			this.gameSettings.SaveGameData(); 
			this._level = 2; 
			this.currWave = 2; 
			tbst.activeGear = "Tutorial Step 22"; 
			this.tutBackground.transform.localScale = new Vector3(418f, 220f, 1f);
			temp = new Vector3(0f, 0f , -60f); 
			this.tutBackground.transform.localPosition = temp; 
			this.tutLabel.transform.localPosition = temp; 
			this.tutLabel.text = "This is the Calvatec Games HELP DICE.\n\n" +
					"Look for it throughout the game.\n\n" +
					"Click to open the HELP INDEX at a topic\n" + 
					"related to where you are in game.\n\n" +
					"(Click to Continue)"; 
			this.tutDisplayText = true; 
			this.waitForClick = true; 
			break; 
		case 23: 
			tbst.activeGear = "Tutorial Step 23"; 

			this.tutBackground.transform.localScale = new Vector3(488f, 250f, 1f);
			temp = new Vector3(0f, 0f , -60f); 
			this.tutBackground.transform.localPosition = temp; 
			this.tutLabel.transform.localPosition = temp; 
			this.tutLabel.text = "The GEAR icon opens the OPTIONS screen.\n\n" +
					"In the options you can change sound settings,\n" +
					"keybindings, or return to the MAIN MENU.\n\n" +
					"(Click to FINISH TUTORIAL)"; 
			this.tutDisplayText = true; 
			this.waitForClick = true; 
			break; 
		// Final step: saves the end of the tutorial and level 3, then reloads the battlefield. The
		// return skips the text and wave-info updates below.
		case 24: 
			this.gameSettings.tutorialProgression = -1; 
			this.gameSettings.SaveGameData(); 
			this.gameSettings.userSettings.level = 3; 
			this.gameSettings.SaveGameData();
			Application.LoadLevel((int)MasterConstList.sceneNum.Battlefield); 
			return; 
		} // switch 
		// The text box stays visible only for steps that set tutDisplayText.
		if (this.tutDisplayText) {
			this.tutBackground.gameObject.active = true; 
			this.tutLabel.gameObject.active = true;
		} else { 
			this.tutBackground.gameObject.active = false; 
			this.tutLabel.gameObject.active = false; 
		}
		// Wave info shows the currWave and _level the step set, with maxWaves 2.
		this.mainCam.SetWaveInfo (this.currWave, this.maxWaves, this._level); 
		
	}
	#endregion 
	/// <summary>
	/// True from Start or a wave's end until StartWave; it blocks Update's end-of-wave test.
	/// </summary>
	public bool beginning; 
	/// <summary>
	/// Set when Update ends a wave and cleared by Play, so LastMobDead runs once per wave.
	/// </summary>
	public bool waveEnded; 
	private bool isEndLevelSummary = false; 
	bool isStoryScroll = false; 
	public bool wavePaused; 
	private int storyLineIndex = 0; 
	private bool isDead = false; 
	/// <summary>
	/// Set when the last wave is cleared. It stops LastMobDead and the boss check, and makes
	/// TitleDispTimer open the summary.
	/// </summary>
	public bool showEoLSum; 
	public bool story; 
	public UIImageButton storyButton; 
	public bool tutorialActive = false; 
	GameObject arrow; 
	/// <summary>
	/// While true, Update does nothing but wait for a left click to advance the tutorial.
	/// </summary>
	public bool waitForClick = false; 
	public UILabel tutLabel; 
	public UISlicedSprite tutBackground; 
	public UISprite tutImage; 
	public UISprite tutArrow; 
	bool tutDisplayText = false; 
	public UIPanel tutPanel; 

	/// <summary>
	/// One-slot queue for a title waiting on the current one; an empty string means none.
	/// </summary>
	private string titleOnDeck; 
	/// <summary>
	/// True from TitleDispTimer's start until the next Update builds the quad.
	/// </summary>
	private bool currTitleLoc ;
	private Texture2D currTitleText;
	GameObject imageDisp;
	public int TotalMobsInWave = 0;
	private float minx, maxx, ysize; 
	private bool bossWave = false;

	float xStart, xEnd;
	float xStartScreen, xEndScreen;
	
	Vector3 CenterofScreen;

	/// <summary>
	/// One planned spawn: the class, name and level chosen in GenerateWave.
	/// </summary>
	public struct mobList
	{
            public string mobClass;
            public string mobName; 
            public int mobLevel;
            public mobList(string mClass,  string mName, int mLevel)
            {
                mobClass = mClass;
                mobLevel = mLevel;
                mobName = mName; 
            }
	}	
}
