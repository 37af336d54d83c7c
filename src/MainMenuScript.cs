/*
 * Runs the main menu. It clears save data older than a set version and writes the current version
 * into the user settings. It also labels the play button with the character name and sends each
 * menu button to MusicControl.FadeOutMusic with a scene name. The play, quit, options, bestiary
 * and profile handlers return early while the tutorial or options panel is open. Guest players
 * skip the version checks.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {
	private const string CurrentVersion = "v1.20.02";
    //This was the last version to clear the save data.
    private const string ClearBeforeVersion = "v1.20.02";

	private GameSettings gameSettings;
	private OptionsScript options;
	public GameObject toolbar;
    public UISprite webLinkLabel;
	public GUISkin ToPGUISkin;
	private string username;
    public string playButtonString;
    public UILabel playButtonLbl;
    public UIImageButton DeleteButton;
    public UILabel VersionLabel;
    public UIPanel optionsPanel;
    public UIPanel mainPanel;
    public UIPanel nagPanel;
    public UIPanel tutPanel;
    private string[] buttonStrings = { "Play", "Profile", "Bestiary", "Options", "Quit" };


    void Awake()
    {
        // Without the version key, every stored preference is wiped before Start reads any
        // settings.
        if (!PlayerPrefs.HasKey("CurrentVersion"))
        {
            PlayerPrefs.DeleteAll();
        }
        webLinkLabel.gameObject.SetActiveRecursively(false);
    }

	void Start () {
		gameSettings = (GameSettings) GameObject.FindWithTag("GameSettings").GetComponent("GameSettings");
		username = gameSettings.userSettings.characterName;
        VersionLabel.text = CurrentVersion;
        // A named save with no recorded version is cleared, the settings object is destroyed and
        // the menu is reloaded.
        if (gameSettings.userSettings.version == string.Empty && gameSettings.userSettings.characterName != "Guest")
        {
            UserInfo.ClearSaveData("*");
            Destroy(gameSettings.gameObject);
            Application.LoadLevel("MainMenu");
        }
        else if (gameSettings.userSettings.characterName != "Guest")
        {
            // Only the second and third dot-separated parts are compared, joined into one float:
            // "v1.20.02" becomes 20.02. A saved "v1.19.5" gives 19.5, which is lower, so its data
            // is cleared. A saved "v1.20.1" gives 20.1 and is kept. The first part is never
            // compared.
            string[] savedVers = gameSettings.userSettings.version.Split(new char[] { '.' });
            string[] minVers = ClearBeforeVersion.Split(new char[] { '.' });
            if (float.Parse(minVers[1] + "." + minVers[2], System.Globalization.CultureInfo.InvariantCulture) > float.Parse(savedVers[1] + "." + savedVers[2], System.Globalization.CultureInfo.InvariantCulture))
            {
                UserInfo.ClearSaveData("*");
                Destroy(gameSettings.gameObject);
                Application.LoadLevel("MainMenu");
            }
        }
        gameSettings.userSettings.version = CurrentVersion;
        options = (OptionsScript)gameObject.GetComponent("OptionsScript");
        if (username == "Guest")
        {
            playButtonString = buttonStrings[0];
        }
        else
        {
            playButtonString = buttonStrings[0] + "\n" + username;
        }
        playButtonLbl.text = playButtonString;
        // Once the tutorial is finished (-1), the level is raised to at least 3 and saved.
        if (gameSettings.tutorialProgression == -1 && gameSettings.userSettings.level < 3)
        {
            gameSettings.userSettings.level = 3;
            gameSettings.SaveGameData();
        }
        gameSettings.PellaRaBuild = true;
    }

	public static string GetVersion()
	{
		return CurrentVersion;
	}
	
	private void PlayClicked()
	{
        if (tutPanel.gameObject.active || optionsPanel.gameObject.active)
        {
            return;
        }
        // Guests and players at level 91 or higher go to the profile. playClicked records that the
        // profile was reached through Play; ProfileClicked sets it false.
        if (gameSettings.userSettings.characterName == "Guest" || gameSettings.userSettings.level >= 91)
        {
			gameSettings.playClicked = true;
            MusicControl music = (MusicControl)gameObject.GetComponent("MusicControl");
            music.FadeOutMusic("Profile");
        }
        else
        {
            MusicControl music = (MusicControl)gameObject.GetComponent("MusicControl");
            music.FadeOutMusic("Battlefield");
            // toolbar is a prefab that is copied only on the way to the battlefield.
            Instantiate(toolbar);
        }		
	}
	
	private void QuitClicked()
	{
        if (tutPanel.gameObject.active || optionsPanel.gameObject.active)
        {
            return;
        }
        Application.Quit();
	}
	
	private void OptionsClicked()
	{
        if (tutPanel.gameObject.active || optionsPanel.gameObject.active)
        {
            return;
        }
        optionsPanel.gameObject.SetActiveRecursively(true);
        mainPanel.gameObject.SetActiveRecursively(false);
        optionsPanel.transform.FindChild("CalvatecURLLabel").gameObject.SetActiveRecursively(false);
	}
	
	private void BeastiaryClicked()
	{
        if (tutPanel.gameObject.active || optionsPanel.gameObject.active)
        {
            return;
        }
        MusicControl music = (MusicControl)gameObject.GetComponent("MusicControl");
        music.FadeOutMusic("Bestiary");
	}
	
	private void ProfileClicked()
	{
        if (tutPanel.gameObject.active || optionsPanel.gameObject.active)
        {
            return;
        }
        MusicControl music = (MusicControl)gameObject.GetComponent("MusicControl");
        gameSettings.playClicked = false;
        music.FadeOutMusic("Profile");
	}

    private void MainMenuClicked()
    {
        // Has no panel guard. It tells OptionsScript to close with "MainMenu", then swaps the
        // options and main panels back.
        options.CloseOptions("MainMenu");
        optionsPanel.gameObject.SetActiveRecursively(false);
        mainPanel.gameObject.SetActiveRecursively(true);
    }
    private void CreditsClicked()
    {
        MusicControl music = (MusicControl)gameObject.GetComponent("MusicControl");
        music.FadeOutMusic("Credits");
    }
}//MainMenu
