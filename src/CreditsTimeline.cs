using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MasterConstList;

public class CreditsTimeline : MonoBehaviour
{
	public UILabel VictoryMessage;
	public UILabel CongratsLabel;
	public UILabel UnlockedLabel;
	
	public UIPanel CalvatecLogo;
	public GameObject BackButton;
	public GameObject Panel;
	
	private bool waitForMouseClick;
	
	void Start()
	{
		
		GameObject settingsObj = GameObject.FindWithTag("GameSettings");
		if(settingsObj)
		{
			GameSettings gameSettings = settingsObj.GetComponent<GameSettings>();
			if(gameSettings.PellaRaBuild)
			{
				CalvatecLogo.transform.FindChild("LinkLabel").gameObject.SetActiveRecursively(false);
			}
			
			//Check for completion of game
			if(gameSettings.userSettings.level>90)
			{
				VictoryTimer(true);
				try
				{
					if(gameSettings.userSettings.difficulty=="Easy")
					{
						gameSettings.userSettings.gameCompleted[0] =true;
					}
					else if(gameSettings.userSettings.difficulty == "Normal")
					{
						gameSettings.userSettings.gameCompleted[1] =true;
					}
					else
					{
						gameSettings.userSettings.gameCompleted[2] =true;
					}
					gameSettings.SaveGameData();
				}
				catch(Exception)
				{
				}
			}
			else
			{
				BackButton.SetActiveRecursively(true);
				ScrollCredits();
			}
		}
		else
		{
			//Play Credits
			ScrollCredits();
		}
	}
	
	void Update()
	{
		if(waitForMouseClick)
		{
			if(Input.GetMouseButtonDown(0)
		#if UNITY_IPHONE || UNITY_ANDROID
		 	|| Input.touchCount > 0
		#else
			|| Input.anyKeyDown
		#endif		
			)
			{
				iTween.ScaleTo(UnlockedLabel.gameObject, iTween.Hash( "scale", new Vector3(0.001f,0.001f,1f),"time",1,"easetype",iTween.EaseType.linear, "oncomplete","UnlockScaledOut","oncompletetarget", gameObject ));
				waitForMouseClick = false;
			}
		}
	}
	
	public void GotoMenu()
	{
		UnityEngine.Object.Destroy(GameObject.FindWithTag("GameSettings"));
		Application.LoadLevel((int)sceneNum.MainMenu);
	}
	
	private void VictoryTimer(bool disp)
	{
		string difficulty = GameObject.FindWithTag("GameSettings").GetComponent<GameSettings>().userSettings.difficulty;
		CongratsLabel.gameObject.SetActiveRecursively(true);
		UnlockedLabel.gameObject.SetActiveRecursively(false);
		CongratsLabel.transform.localScale = new Vector3(65,65,1);
		CongratsLabel.transform.localPosition = new Vector3(0,-600f,-3f);
		CongratsLabel.text = "Congratulations!\n\nYou Defeated Tower of Elements\non "+ difficulty + " Difficulty.";
		
		string unlockedText = "You have unlocked Hard Difficulty!";
		
		if(difficulty == "Hard")
		{
			unlockedText = "You may now use the Arrow Keys\nto move between levels at will."+
										"\n\nUp/Down: Up/Down 1 level\nLeft/Right: Down/Up 10 levels\n\n"+
										"You can change your difficulty\nat any time on the PROFILE page."; 
		}
		UnlockedLabel.text = unlockedText;
		iTween.MoveTo(CongratsLabel.gameObject,iTween.Hash("position", new Vector3(0f,600f,-3f),"islocal", true, "time", 15, "easetype",iTween.EaseType.linear, "oncomplete", "Completed","oncompletetarget",gameObject));
		
	}
	
	private void Completed()
	{
		UnlockedLabel.transform.localScale = new Vector3(0.001f,0.001f,1);
		UnlockedLabel.gameObject.SetActiveRecursively(true);
		UnlockedLabel.transform.localPosition = new Vector3(0f,0f,-3f);
		
		StartCoroutine(SetMouseClick());
		
		iTween.ScaleTo(UnlockedLabel.gameObject, iTween.Hash("scale",new Vector3(65,65,1),"time",1,"easetype", iTween.EaseType.linear));
	}
	private void UnlockScaledOut()
	{
		BackButton.SetActiveRecursively(true);
		UnlockedLabel.gameObject.SetActiveRecursively(false);
		CongratsLabel.gameObject.SetActiveRecursively(false);
		VictoryMessage.transform.localPosition = new Vector3(0f,-566f,-3f);
		ScrollCredits();
	}
	
	private void DoneScrolling()
	{
		VictoryMessage.gameObject.SetActiveRecursively(false);
		CalvatecLogo.transform.localPosition = new Vector3(0f,-592f,-3f);
		
		iTween.MoveTo(CalvatecLogo.gameObject, iTween.Hash("position",new Vector3(0f,0f,-3f),"islocal",true,"time",8,"easetype",iTween.EaseType.linear));
	}
	
	private void ScrollCredits()
	{
		VictoryMessage.text = "[FFD700]Executive Producer\n[FFFFFF]Jordan Ellery\n[FFD700]Lead Designer and Creative Director\n[FFFFFF]Morgan Ellery"+
									"\n[FFD700]Lead Artist and GUI Programmer\n[FFFFFF]Casey Whitlow\n[FFD700]Lead Programmer\n[FFFFFF]Riley Dunmore"+
									"\n[FFD700]Programmers\n[FFFFFF]Taylor Penrose\n[FFFFFF]Quinn Ashby\n[FFD700]Artist\n[FFFFFF]Drew Kestrel"+
									"\n[FFD700]Sound\n[FFFFFF]Robin Tallis\n[FFD700]Writer\n[FFFFFF]Avery Lindqvist";
		
		iTween.MoveTo(VictoryMessage.gameObject,iTween.Hash("position",new Vector3(0f, 1046f, -3f),"islocal",true,"time",20,"easetype",iTween.EaseType.linear,"oncomplete","DoneScrolling","oncompletetarget",gameObject));
	}
	
	private IEnumerator SetMouseClick()
	{
		Input.ResetInputAxes();
		yield return new WaitForSeconds(1f);
		
		waitForMouseClick = true;
	}
}
