/*
 * Forwards a press to the options screen with this button's grid coordinates, and ignores it while
 * the tutorial runs.
 */
using UnityEngine;

public class KeyBindButton : MonoBehaviour {

    public int x;//coord for choosing keys
    public int y;
    public OptionsScript options;

	void Start()
    {
        // Cached once in Start from the main camera, so that camera must carry OptionsScript by
        // then.
        options = (OptionsScript)Camera.mainCamera.gameObject.GetComponent("OptionsScript");
    }

    void ButtonPressed()
    {
        GameSettings gameSettings = (GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings");
        if (gameSettings.tutorialProgression != -1)
        {
            return;
        }
        options.ButtonPressed(x, y);
    }
}
