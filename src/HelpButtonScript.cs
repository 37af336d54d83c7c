/*
 * Toggles the help panel. Depending on the loaded scene, it hides or disables the scene's own
 * interface while help is shown and restores it when help closes. Opening help also resets the
 * help browser to its home page. During the tutorial the toggle does nothing in the Battlefield
 * scene.
 */
using UnityEngine;
using MasterConstList;

public class HelpButtonScript : MonoBehaviour {
    
    public UIPanel HelpPanel;
    public GameObject spellbook;
    public GameObject MainMenuPanel;
    public GameObject[] BattlefieldObjects;
    public void HelpPressed()
    {
        if (GameObject.FindWithTag("GameSettings").GetComponent<GameSettings>().tutorialProgression != -1 && Application.loadedLevelName == "Battlefield")
        {
            return;
        }
        // Flips the panel's current state, so the same call both opens and closes help; visible
        // holds the new state.
        bool visible = !HelpPanel.gameObject.active;
        HelpPanel.gameObject.SetActiveRecursively(visible);
        switch (Application.loadedLevel)
        {
            case (int)sceneNum.MainMenu:
                MainMenuPanel.SetActiveRecursively(!visible);
                break;
            case (int)sceneNum.Battlefield:
                // The wave is paused only when none of BattlefieldObjects is active. An empty
                // array also counts as between and pauses.
                bool isBetween = true;
                foreach (GameObject o in BattlefieldObjects)
                {
                    if (o.active)
                    {
                        isBetween = false;
                    }
                }
                if (isBetween)
                {
                    PauseWave(visible);
                }
                break;
            case (int)sceneNum.Spellbook:
                TrainingColliders(!visible);
                break;
            case (int)sceneNum.Bestiary:
                foreach(GameObject o in BattlefieldObjects)
                {
                    o.collider.enabled = !visible;
                }
                break;
            case (int)sceneNum.Profile:
                ProfileEnabled(!visible);
                break;
            default:
                break;
        }
        if (visible)
        {//reset nav function when opening help
            HelpPanel.GetComponent<HelpNavagationDisplay>().HomePressed();
        }
    }

    private void TrainingColliders(bool enable)
    {
        NGUISpellBookScript spells = (NGUISpellBookScript)spellbook.GetComponent("NGUISpellBookScript");
        if (enable)
        {
            spells.EnableAllButtons();
        }
        else
        {
            spells.DisableAllButtons();
        }
    }

    //This pauses the game
    private void PauseWave(bool pause)
    {
        Waves waves = (Waves)GameObject.FindWithTag("Waves").GetComponent("Waves");
        waves.PauseWave(pause);
    }

    /// <summary>
    /// spellbook is hidden while help is up. When it comes back, the profile's boss badges and main
    /// window are set up again.
    /// </summary>
    private void ProfileEnabled(bool enable)
    {
        spellbook.SetActiveRecursively(enable);
        if (enable)
        {
            MainMenuPanel.GetComponent<NGUIProfileScript>().InitBossBadges();
            MainMenuPanel.GetComponent<NGUIProfileScript>().MainWindowEnabled();
        }
    }
}
