/*
 * Plays the startup splash. Each sprite in appearanceOrder fades in, holds and fades out in turn;
 * then the GameSettings object is destroyed and the MainMenu scene loads. Outside the web player,
 * Start first sets the screen resolution from the saved settings. Update raises a skip flag on any
 * key or left click, which the coroutine reads to cut the current sprite short.
 */
using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour
{
	private bool skip = false;
	private bool StandAloneBuild = true;
	
	public UISprite[] appearanceOrder;
	
	void Awake()
	{
		foreach(UISprite closedSprite in appearanceOrder)
		{
			closedSprite.alpha = 0f;
		}
		
		// check if this is a standalone build or not
		StandAloneBuild = true;
		if(Application.isWebPlayer)
			StandAloneBuild = false;
	}
	
    void Start () 
	{
		GameSettings gameSettings = GameObject.FindWithTag("GameSettings").GetComponent<GameSettings>();
		string characterName = gameSettings.userSettings.characterName;
		
		// this part is for standalone version only
		if(StandAloneBuild)
		{
		    if(characterName == "Guest")
			{
			    // Guests always get fullscreen at the last entry of Screen.resolutions; other
			    // players get their saved fullscreen choice or a 1024 by 768 window.
			    Screen.SetResolution(Screen.resolutions[Screen.resolutions.Length-1].width, Screen.resolutions[Screen.resolutions.Length-1].height, true);
			}
		    else
		    {
			    // set screen resolution
	      	    if(!gameSettings.userSettings.fullscreenOn)
			        Screen.SetResolution(1024,768,false);  // change to windowed mode
		        else
			        Screen.SetResolution(Screen.resolutions[Screen.resolutions.Length-1].width, Screen.resolutions[Screen.resolutions.Length-1].height, true);  // fullscreen mode with the highest resolution
		    }
		}
		
        StartCoroutine(PlaySplash());
	}
	
	void Update()
	{
	    if(Input.anyKeyDown || Input.GetMouseButtonDown(0))
		{
	        skip = true;
		}
	}
	
	/// <summary>
	/// skip is reset only at the start of each sprite, so a skip during fade-in also skips that
	/// sprite's hold and fade-out. Each fade step changes alpha by 0.01, about 90 steps to reach
	/// 0.9. The last sprite stops after fading in and stays at 0.9.
	/// </summary>
	IEnumerator PlaySplash()
	{
	    skip = false;
	    float waitLeft = 2f;
		
		for(int i=0; i<appearanceOrder.Length; i++)
		{
		    skip = false;
		    while(!skip)
			{
			    yield return new WaitForSeconds(0.01f);
			    appearanceOrder[i].alpha += 0.01f;
			    if(appearanceOrder[i].alpha>=0.9f)
			        break;
			}
			appearanceOrder[i].alpha = 0.9f;
			if(i==appearanceOrder.Length-1)
			    break;
		
		    waitLeft = 2f;
		    while(!skip)   // waiting time
		    {
			    yield return new WaitForSeconds(0.1f);
				waitLeft -= 0.1f;
			    if(waitLeft<=0f)
				    break;
		    }
		
		    while(!skip)  // dissapearing time
		    {
			    yield return new WaitForSeconds(0.01f);
			    appearanceOrder[i].alpha -= 0.01f;
			    if(appearanceOrder[i].alpha<=0f)
			        break;
		    }
		    appearanceOrder[i].alpha = 0f;
		}
			
		// Destroy unnecessary thing before loading a new level
		Object.Destroy(GameObject.FindWithTag("GameSettings"));
        Application.LoadLevel("MainMenu");
	}
}
