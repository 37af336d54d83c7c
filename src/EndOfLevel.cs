/*
 * Shows the end-of-level summary. OpenLevelSummary activates the panel and fills the two stat
 * labels from the GameSettings counters. It then uses the player's level to choose between the
 * story and finish buttons, and switches off input behind the panel. StoryClicked and
 * FinishLevelClicked are the two ways out. The tutorial flag set while opening decides whether
 * finishing advances the tutorial, so OpenLevelSummary must run before FinishLevelClicked.
 */
using UnityEngine;

public class EndOfLevel : MonoBehaviour {

	public UIPanel LevelSummaryPanel;
    public UIImageButton FinishLevelButton;
    public UIButton DisabledButton;
    public GameObject [] collidersToDisable;
	public UILabel[] StatLabels = new UILabel[2];
    public UILabel storyButtonLbl;
    /// <summary>
    /// Set in OpenLevelSummary and read later by FinishLevelClicked. It is true whenever
    /// tutorialProgression is anything other than -1.
    /// </summary>
    private bool tutorial = false;
    /// <summary>
    /// Once StoryClicked sets this, it stays set for this component, so reopening the summary no
    /// longer hides the finish button.
    /// </summary>
    private bool storyVisited = false;

	void Start () {
        DisabledButton.isEnabled = false;
	}
	
	public void SetStatText()
	{
		GameSettings settings = (GameSettings) GameObject.FindWithTag("GameSettings").GetComponent("GameSettings");
		// Only values are written, one per line in a fixed order, so the order decides which stat
		// lands on which line. The first label gets eight lines, the last being "found/dropped";
		// the second label gets seven.
		StatLabels[0].text = settings.matchesMade_ELS.ToString() + "\n" + settings.match4s_ELS.ToString() + "\n" + settings.match5s_ELS.ToString() + "\n" + 
							 settings.match6s_ELS.ToString() + "\n" + settings.match7s_ELS.ToString() + "\n" + settings.amountHealed_ELS.ToString() +
							 "\n" + settings.spellsCast_ELS.ToString() + "\n" + settings.scrollsFound_ELS.ToString() + "/" + settings.scrollsDropped_ELS.ToString(); 
		
		StatLabels[1].text = settings.monstersDefeated_ELS.ToString() + "\n" + settings.xpEarned_ELS.ToString() + "\n" + settings.goldGained_ELS.ToString() + "\n" + 
							 settings.goldPickedUp_ELS.ToString() + "\n" + settings.goldSeen_ELS.ToString() + "\n" + settings.damageTaken_ELS.ToString() + "\n" + 
							 settings.gearUsed_ELS.ToString();
	}
	
	public void OpenLevelSummary()
	{
		LevelSummaryPanel.gameObject.SetActiveRecursively(true);
		SetStatText();

        GameSettings settings = (GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings");
        if (settings.tutorialProgression != -1)
        {
            tutorial = true;
        }
        else
        {
            tutorial = false;
        }
        storyButtonLbl.text = "Story";
        // Example: userSettings.level 11 gives 10, a multiple of ten, so the finish button is
        // hidden and the story button is marked new until the story is visited. At level 91 the
        // value is 90, which also matches the first branch, so the victory layout appears only
        // once the story has been seen.
        int level = settings.userSettings.level - 1;
        if (level % 10 == 0 && !storyVisited)
        {
            FinishLevelButton.gameObject.SetActiveRecursively(false);
            storyButtonLbl.text = "Story (New!)";
        }
        else if (level >= 90)
        {
            FinishLevelButton.transform.FindChild("Label").GetComponent<UILabel>().text = "Victory Celebration";
            FinishLevelButton.transform.FindChild("Background").localScale = new Vector3(270f, 76f, 1f);
            GameObject.Find("StoryButton").SetActiveRecursively(false);
            FinishLevelButton.transform.parent.localPosition = new Vector3(-117f, 0f, -1f);
        }
        // Switches off the colliders behind the panel; CloseLevelSummary does not switch them back
        // on.
        foreach (GameObject o in collidersToDisable)
        {
            o.collider.enabled = false;
        }
        GameObject.FindWithTag("Toolbar").GetComponent<ToolbarScript>().activeGear = "EOL";
	}
	
	public void CloseLevelSummary()
	{
		LevelSummaryPanel.gameObject.SetActiveRecursively(false);
	}

    /// <summary>
    /// Ignored during the tutorial. storyVisited is set before the scroll opens, so the next
    /// OpenLevelSummary shows the finish button.
    /// </summary>
    public void StoryClicked()
    {
        if (GameObject.FindWithTag("GameSettings").GetComponent<GameSettings>().tutorialProgression != -1)
        {
            return;
        }
        storyVisited = true;
        GetComponent<StoryScroll>().OpenStoryScroll();
        CloseLevelSummary();
    }
	
	public void FinishLevelClicked()
	{
		GameSettings settings = (GameSettings) GameObject.FindWithTag("GameSettings").GetComponent("GameSettings");
		GameObject mainCamera = GameObject.FindWithTag("MainCamera");
        MusicControl music = (MusicControl)mainCamera.GetComponent("MusicControl");
		// Level 91 and above ends the game. Below that, the tutorial counter goes up by one only
		// if OpenLevelSummary saw an active tutorial.
		if(settings.userSettings.level >= 91)
		{
			//end game
            music.FadeOutMusic("Credits");
		}
        else
        {
            if (tutorial)
            {
                settings.tutorialProgression++;
            }
            music.FadeOutMusic("Spellbook");
        }
	}
	
	
}
