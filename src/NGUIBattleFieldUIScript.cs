/*
 * Drives the battlefield HUD. Other scripts push numbers in through the Set methods, which store
 * fractions or counts, and Update copies them onto the sliders and labels every frame. It also
 * opens and closes the options panel, pausing the wave and switching colliders around it. It
 * returns to the main menu and picks the tower wall texture from how many passive spells the
 * player owns.
 */
using UnityEngine;

public class NGUIBattleFieldUIScript : MonoBehaviour {
	public UISlider playerHealth;
	public UILabel Level;
	public UILabel Wave;
	public UISlider bossHealth;
    public UISlider LevelProgBar;
	private float towerHealth;
	public ToolbarScript toolbar;
	public GameSettings gamesettings;
	private Texture2D waveIndicatorImage;
	public float bossHealthFraction = 1f;
	public float currentWave, maxWaves, currentLevel, WaveProgress;
    private bool BossFight = false;

    //Because of the new settings loading, I couldn't put these in settings buttons
    public UIPanel optionsPanel;

	/// <summary>
	/// Caches the toolbar and settings, so both tagged objects must exist when this starts.
	/// </summary>
	void Start () {
		((GlowEffect) Camera.mainCamera.gameObject.GetComponent("GlowEffect")).enabled = false;
		toolbar = (ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript");
		gamesettings = (GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings");
	}
	
	void Update () {
		playerHealth.sliderValue = towerHealth;
		Level.text = currentLevel.ToString();
		Wave.text = currentWave.ToString() + "/"+maxWaves.ToString();
        // Boss health and wave progress share a slot: outside a boss fight the boss bar is hidden
        // and the progress bar shown, during one the other way round.
        if (!BossFight)
        {
            bossHealth.gameObject.SetActiveRecursively(false);
            LevelProgBar.gameObject.SetActiveRecursively(true);
            LevelProgBar.sliderValue = WaveProgress;
        }
        else
        {
            LevelProgBar.gameObject.SetActiveRecursively(false);
            bossHealth.gameObject.SetActiveRecursively(true);
            bossHealth.sliderValue = bossHealthFraction;
        }
	}
	
	public void ShowOptions()
	{
        
        int tutProg = gamesettings.tutorialProgression;
        // Options open only outside the tutorial (-1) or at tutorial step 23, where opening them
        // is itself the step and the tutorial advances.
        if (tutProg == -1 || tutProg == 23)
        {
            Waves waveScript = (Waves)GameObject.FindWithTag("Waves").GetComponent("Waves");
            if (toolbar.optsUp)
            {
                HideOptions();
            }
            else
            {
                waveScript.PauseWave(true);
                toolbar.activeGear = "Options";
                // Every active object with a collider, except the one named OptionsButton, loses
                // input, so only the toggle stays clickable.
                foreach (GameObject o in FindObjectsOfType(typeof(GameObject)))
                {
                    if (o.collider != null)
                        if (o.active && o.name != "OptionsButton")
                            o.collider.enabled = false;
                }
                optionsPanel.gameObject.SetActiveRecursively(true);
                toolbar.optsUp = true;
                if (tutProg == 23)
                {
                    waveScript.Tutorial(gamesettings.IncreaseTutProgression());
                }
            }
        }
	}
	
	private void HideOptions()
	{
        // Closing is refused unless tutorialProgression is -1, including at step 23 where
        // ShowOptions can open the panel.
        if (gamesettings.tutorialProgression != -1)
        {
            return;
        }
		OptionsScript options = (OptionsScript)Camera.mainCamera.gameObject.GetComponent("OptionsScript");
        options.CloseOptions("Resume");
		toolbar.optsUp = false;	
        optionsPanel.gameObject.SetActiveRecursively(false);
        // Re-enables the collider of every active object, not only those ShowOptions switched off.
        foreach (GameObject o in FindObjectsOfType(typeof(GameObject)))
        {
		    if (o.collider != null)
			    if (o.active)
				    o.collider.enabled = true;
        }
	}
	
	private void HitMenu()
	{
        if (gamesettings.tutorialProgression != -1)
        {
            gamesettings.tutorialProgression++;
            gamesettings.SaveGameData(); 
        }
		gamesettings.SaveGameData();
		MusicControl music = (MusicControl) GameObject.FindWithTag("MainCamera").GetComponent("MusicControl");
		music.FadeOutMusic("Main Menu");
	}
	
	public void SetTowerHealth(int currentHealth, int maxHealth)
	{
		// Float division, so 30 of 120 gives 0.25. A maxHealth of 0 yields infinity or NaN rather
		// than an exception.
		towerHealth = ((float)currentHealth/(float)maxHealth);
	}
	
	public void SetWaveInfo(int currWave, int maxWave, int level)
	{
		currentWave = currWave;
		maxWaves = maxWave;
		currentLevel = level;
        SetWallLevel();
	}

    /// <summary>
    /// Adds up the passive spells owned; the wall index is half that count rounded up, plus two. So
    /// 0 gives 2, 1 gives 3, 4 gives 4 and 5 gives 5, capped at 20.
    /// </summary>
    private void SetWallLevel()
    {
        UserInfo info = ((GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings")).userSettings;
        int passives = 0;
        for (int i = 0; i < MasterConstList.SizeConstants.Passive_Spell_Cnt; i++)
        {
            passives += info.passiveSpellsObtained[i];
        }
        int wall = (passives / 2);
        if (passives % 2 == 0)
        { wall += 2; }
        else { wall += 3; }
        // Resources.Load returns the shared material asset, so the texture change applies to
        // everything that uses it.
        Material mat = (Material)Resources.Load("TowerWallMat");
        if (wall > 20)
        {
            wall = 20;
        }
        mat.SetTexture("_MainTex", (Texture2D)Resources.Load(MasterConstList.ResourcePaths.GetWallTextures(wall)));
    }
	
	public void SetWaveProgress(int mobsLeft, int MaxMobs)
	{
		// Stores the fraction of mobs cleared rather than left: 5 of 20 left gives 0.75.
		WaveProgress = 1f - ((float)mobsLeft/(float)MaxMobs);
	}
	
	public void SetBossFight(bool boss)
	{
        BossFight = boss;
	}
	
	public void SetBossHealth(int current, int max)
	{
		bossHealthFraction = ((float)current/(float)max);
	}
}//NGUIBattleFieldUIScript
