/*
 * Runs the options window: two volume sliders, a fullscreen checkbox, a rune-sound checkbox and
 * twelve rebindable spell keys, all stored in the shared GameSettings profile and saved as they
 * change. Rebinding is a small state machine. ButtonPressed picks a slot and sets waitingForKey,
 * Update paints that slot's label red, and OnGUI takes the next key event, binds it and clears the
 * flag. Tutorial steps above 22 lock most controls by restoring their previous values.
 * CloseOptions routes Escape, Main Menu and Resume to the toolbar, the music fade or a scene load,
 * depending on the loaded level.
 */
using UnityEngine;
using MasterConstList;
using System.Collections.Generic;

public class OptionsScript : MonoBehaviour
{
    private GameSettings gameSettings;
    private MusicControl musicControl;
    /// <summary>
    /// Last values accepted by the slider handlers, used to snap a slider back while the tutorial
    /// locks it (steps 23 to 28).
    /// </summary>
    private float musicV;
    private float sfxV;
    /// <summary>
    /// Set by ButtonPressed. While it is true, Update highlights buttonToBind and OnGUI waits for a
    /// key.
    /// </summary>
    private bool waitingForKey;
    private int buttonToBind;
    
    public UISlider musicslider, sfxslider;
    public UICheckbox  fullscreenbox,toggleRuneSound;
    public UIPanel spells;
    
    private KeyCode[] keyCodeDisp    = new KeyCode[12];
    private string[]  keyBindingStyle= new string[12]; 
    
    private static Dictionary<string, int> dg;
    public UILabel[] spellbutton = new UILabel[12];
 
    /// <summary>
    /// Finds the labels of the twelve key buttons under spells by child name. Slot i looks for "b"
    /// + (i+1) + " 1" holding a child named "Label"; for example, i = 0 looks for "b1 1".
    /// </summary>
    void Awake()
    {
        gameSettings    = (GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings");
        musicControl    = (MusicControl)GameObject.FindWithTag("MainCamera").GetComponent("MusicControl");
        fullscreenbox.isChecked   = Screen.fullScreen;
        toggleRuneSound.startsChecked = gameSettings.userSettings.runeSoundOn;
        waitingForKey   = false;
         
        for(int i=0; i<12; i++)
        {
            spellbutton[i] = (UILabel)FindChild("Label",FindChild("b"+(i+1).ToString()+" 1",spells.gameObject)).GetComponent("UILabel");
            
        }
        
    }
    
    /// <summary>
    /// The early return fires for any tutorialProgression other than -1, so binding starts only
    /// when that value is -1. x selects which of the twelve slots the next key goes to.
    /// </summary>
    public void ButtonPressed(int x,int y)
    {
        if(gameSettings.tutorialProgression != -1 || gameSettings.tutorialProgression > 22)
            return;
        
        buttonToBind = x;
        SetSelectedKeyBind();
        waitingForKey = true;
    }
 
    void Start()
    {
        InitKeyBindingGroup();
        InitVolume();
    }
    
    /// <summary>
    /// Labels are rewritten from keyCodeDisp every frame, so LoadKeyBindings only needs to refresh
    /// the array. While waiting, only the chosen label turns red; all labels go white again once
    /// waiting ends.
    /// </summary>
    void Update()
    {
         if(Input.GetKeyDown(KeyCode.Escape))
         {
             CloseOptions("Escape");
         }
         
         for(int i=0 ; i<12 ; i++)
         {

             spellbutton[i].text=keyCodeDisp[i].ToString();
         }
     
         if (waitingForKey) 
             spellbutton[buttonToBind].color = Color.red;
         else
         {
             for(int i=0; i<12; i++)
             {
                 spellbutton[i].color = Color.white;
             }
 
         }
    }
    
    
    private void ResetClicked()
    {
        ResetKeyBindings();
    }
     
    /// <summary>
    /// Searches direct children only and returns the first name match, or null when there is none.
    /// </summary>
    private GameObject FindChild(string pName, GameObject obj)
    {
        Transform parent=obj.GetComponent<Transform>();
         
        foreach(Transform c in parent)
        {
            if (c.gameObject.name == pName)
            {
                return c.gameObject;
            }
        }
      
        return null;
    } 
    
    /// <summary>
    /// Escape is never bound here, because Update uses it to close the window. A mouse event
    /// cancels the wait without binding anything.
    /// </summary>
    void OnGUI()
    {
         Event e = Event.current;
     
         if (waitingForKey)
         {
             if (e.isKey && e.keyCode != KeyCode.Escape) 
             {
                 BindKey(e.keyCode);
                 waitingForKey = false;
             }
             else if (e.isMouse)
             {
                 print("Can't Bind to Mouse Buttons at this time");
                 waitingForKey = false;
             }
         }
    }
    
    
     /// <summary>
     /// During tutorial steps 23 to 28, slider moves are undone by restoring musicV. Step 29 forces
     /// 0.4 and saves. Otherwise the value is stored, pushed to MusicControl and saved.
     /// </summary>
     private void MusicSliderChanged()
     {
         if(gameSettings.tutorialProgression > 22 && gameSettings.tutorialProgression < 29)
         {
             musicslider.sliderValue = musicV;
             return;
         }
         else if(gameSettings.tutorialProgression == 29)
         {
             gameSettings.userSettings.musicVolume = 0.4f;
             gameSettings.SaveGameData();
             musicslider.sliderValue = 0.4f;
             musicV = 0.4f;
             musicControl.UpdateVolume();
             return;
         }
         
         
         musicV = musicslider.sliderValue;
         gameSettings.userSettings.musicVolume = musicV;
         musicControl.UpdateVolume();
         gameSettings.SaveGameData();
     }
     
     
     /// <summary>
     /// Above tutorial step 22 the checkbox only mirrors the screen. Turning fullscreen on uses the
     /// last entry of Screen.resolutions; turning it off switches to 1024x768 windowed. If the box
     /// already matches the screen, it is re-synced and only the save runs.
     /// </summary>
     private void OnActivateFS()
     {
         if(gameSettings.tutorialProgression > 22)
         {
             fullscreenbox.isChecked = Screen.fullScreen;
             return;
         }
         
         if(fullscreenbox.isChecked && Screen.fullScreen == false)
         {
             Screen.SetResolution(Screen.resolutions[Screen.resolutions.Length-1].width,Screen.resolutions[Screen.resolutions.Length-1].height,true);
             gameSettings.userSettings.fullscreenOn = true;
         }
         else if(fullscreenbox.isChecked == false && Screen.fullScreen == true)
         {
             Screen.SetResolution(1024,768,false);
             gameSettings.userSettings.fullscreenOn = false;
         }
         else
         {
             fullscreenbox.isChecked = Screen.fullScreen;
         }
         gameSettings.SaveGameData();
         
     }

     /// <summary>
     /// Locked during tutorial steps 23 to 28 by restoring the stored value.
     /// </summary>
     private void ToggleRuneSound()
     {
         if(gameSettings.tutorialProgression > 22 && gameSettings.tutorialProgression < 29)
         {
            toggleRuneSound.isChecked = gameSettings.userSettings.runeSoundOn;
            return;
         }
        
        gameSettings.userSettings.runeSoundOn = toggleRuneSound.isChecked;
        gameSettings.SaveGameData();
     }
     
     /// <summary>
     /// Same lock rules as MusicSliderChanged, except nothing is pushed to MusicControl.
     /// </summary>
     private void sfxSliderChanged()
     {
         if(gameSettings.tutorialProgression > 22 && gameSettings.tutorialProgression < 29)
         {
             sfxslider.sliderValue = sfxV;
             return;
         }
         else if(gameSettings.tutorialProgression == 29)
         {
             gameSettings.userSettings.soundEffectVolume = 0.4f;
             gameSettings.SaveGameData();
             sfxslider.sliderValue = 0.4f;
             sfxV = 0.4f;
             return;
         }
         
         
         sfxV = sfxslider.sliderValue;
         gameSettings.userSettings.soundEffectVolume = sfxV;
         gameSettings.SaveGameData();
     }
     
     private void InitKeyBindingGroup()
     {
         LoadKeyBindings();
     }
     
     private void InitVolume()
     {
         musicslider.sliderValue = gameSettings.userSettings.musicVolume;
         sfxslider.sliderValue = gameSettings.userSettings.soundEffectVolume;
     } 
     
     /// <summary>
     /// Copies the twelve saved keys into keyCodeDisp, then asks the toolbar in whichever scene is
     /// loaded, battlefield or spellbook, to refresh its button text.
     /// </summary>
     private void LoadKeyBindings()
     {
         for(int i = 0; i < 12; i++)
         {            
             keyCodeDisp[i] = gameSettings.userSettings.primeKeyBindings[i];
             keyBindingStyle[i] = "button";
         }
        
         if(Application.loadedLevel == (int)sceneNum.Battlefield)
         {
             GameObject.FindWithTag("MainCamera").GetComponent<BattleFieldToolbar>().UpdateButtonStrings();
         }
         else if(Application.loadedLevel == (int)sceneNum.Spellbook )
         {
             GameObject.Find("Spellbook").GetComponent<NGUISpellBookScript>().UpdateToolbarButtonStrings();
         }
     }
     
     /// <summary>
     /// Clears any slot already holding the key before assigning it, so each key maps to at most
     /// one slot. For example, if slot 3 holds Q and Q is bound to slot 5, slot 3 becomes None.
     /// </summary>
     private void BindKey(KeyCode key)
     {
         for(int i = 0; i < 12; i++)
         {            
             if(gameSettings.userSettings.primeKeyBindings[i] == key)
             {
                 gameSettings.userSettings.primeKeyBindings[i] = KeyCode.None;
             }
         }
         gameSettings.userSettings.primeKeyBindings[buttonToBind] = key;
         keyBindingStyle[buttonToBind] = "button";
         
         gameSettings.SaveGameData();
         
         // In level 2 the new key works right away: this script's LoadKeyBindings, below, refreshes
         // the battlefield buttons, which read their keys there (the toolbar's copy is not read).
         if(Application.loadedLevel == (int)sceneNum.Battlefield )
             ((ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript")).LoadKeyBindings();
        
         LoadKeyBindings();
     }
     
     /// <summary>
     /// Restores the default bindings on the profile, saves, then refreshes the display and the
     /// toolbar.
     /// </summary>
     private void ResetKeyBindings()
     {
         gameSettings.userSettings.InitializeKeyBindings();
         gameSettings.SaveGameData();
         LoadKeyBindings();
     }
     
     /// <summary>
     /// Ignored above tutorial step 22.
     /// </summary>
     public void EscapePressed()
     {
         if(gameSettings.tutorialProgression > 22)
             return;
         
         CloseOptions("Escape");
     }
     
     /// <summary>
     /// Ignored above tutorial step 22.
     /// </summary>
     public void MainMenuHit()
     {
         if(gameSettings.tutorialProgression > 22)
             return;
         
         CloseOptions("Main Menu");
     }
    
     /// <summary>
     /// Saves first in every case. "Escape" closes the window through the toolbar only on the
     /// battlefield. "Main Menu" from the battlefield or spellbook advances tutorial step 28 to 29
     /// and fades the music out; from any other scene it loads MainMenu by name and destroys
     /// GameSettings. "Resume" closes through the toolbar, and any other string only saves.
     /// </summary>
     public void CloseOptions(string btnPressed)
     {
         gameSettings.SaveGameData();
         
         int level = Application.loadedLevel;
         
         switch( btnPressed )
         {
             case "Escape":
                if(level == (int)sceneNum.Battlefield)
                {
                    ((ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript")).CloseOptions();
                }
                break;
            
             case "Main Menu":
                if(level == (int)sceneNum.Battlefield || level == (int)sceneNum.Spellbook)
                {
                    if(gameSettings.tutorialProgression == 28)
                    {
                        gameSettings.tutorialProgression++;
                        gameSettings.SaveGameData();
                    }
                    
                    gameSettings.SaveGameData();
                
                    MusicControl music = (MusicControl)GameObject.FindWithTag("MainCamera").GetComponent("MusicControl");
                    music.FadeOutMusic("Main Menu");
                }
                else
                {
                    gameSettings.SaveGameData();
                    
                    Application.LoadLevel("MainMenu");
                    Destroy(gameSettings.gameObject);
                }
                break;
             
             case "Resume":
                ((ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript")).CloseOptions();
                break;
        }
    }
     
     private void SetSelectedKeyBind()
     {
         for(int i = 0; i < 12; i++)
         {            
             keyBindingStyle[i] = "button";
         }
         
         keyBindingStyle[buttonToBind] = "KeyBinding";
     }
}
