/*
 * Shows or hides promptPanel and sets every object in colliders to the opposite state, so what
 * lies under the prompt can't be clicked while it is up. Enabling the object toggles the prompt,
 * and Yes fades the music out.
 */
using UnityEngine;

public class PromptScript : MonoBehaviour
{
    public GameObject[] colliders;
    public GameObject promptPanel;

    private void OnEnable()
    {
        TogglePrompt();
    }

    public void TogglePrompt()
    {
        bool showPanel = !promptPanel.gameObject.active;
        
        promptPanel.gameObject.SetActiveRecursively(showPanel);
        
        foreach(GameObject collider in colliders)
        {
            collider.collider.enabled = !showPanel;
        }
    }
    
    public void PromptYesClicked()
    {
        MusicControl music = (MusicControl)GameObject.FindWithTag("MainCamera").GetComponent("MusicControl");
        music.FadeOutMusic("MainMenu");
    }
}
