/*
 * Drives the in-game help browser. HomePressed opens the topics for the current scene, and
 * RootPressed lists every scene. The clickable labels call TopicClicked with their own text, which
 * either moves down to subtopics or shows a help text. One fixed pool of topic labels is reused at
 * every level, shown or hidden to match the list length. All content comes from
 * MasterConstList.HelpTexts.
 */
using UnityEngine;
using MasterConstList;

/// <summary>
/// Help browser with three levels (scene, topic, subtopic). currentTopic holds the state: "Root"
/// while scenes are listed, empty at topic level, otherwise the current topic that has subtopics.
/// </summary>
public class HelpNavagationDisplay : MonoBehaviour {

    public UISprite LocPanelArrow;
    public UILabel LocPanelTopic1Lbl;
    public UILabel SceneLbl;
    private string currentTopic;
    public UILabel ExploreLbl;
    public UILabel IndexLbl;
    public UILabel[] TopicLbls = new UILabel[0];
    public GameObject HelpButton;
    public GameObject story, options;
    
	/// <summary>
	/// Goes through HelpButtonScript, so closing help this way also restores the scene's interface.
	/// </summary>
	public void ResumePressed()
    {
        HelpButtonScript help = (HelpButtonScript)HelpButton.GetComponent("HelpButtonScript");
        help.HelpPressed();
    }

	/// <summary>
	/// HelpButtonScript calls this each time help opens, which also sets currentTopic before any
	/// topic click is handled.
	/// </summary>
	public void HomePressed()
	{
        currentTopic = string.Empty;
		HideTopicLoc();
        ExploreLbl.gameObject.SetActiveRecursively(false);
        string scene = GetSceneName();
        SceneLbl.text = scene;
        string[] topics = MasterConstList.HelpTexts.GetTopicsByScene(scene);
        HideTopicLbls(topics.Length);
        SetTopicLbls(topics);
	}

    public void TopicClicked(string topic)
    {
        // With "Root", the clicked text is a scene name. Otherwise an empty currentTopic means the
        // text is a top-level topic, and any other value means it is a subtopic of currentTopic. A
        // topic that has subtopics always moves down one level, whatever the state.
        switch (currentTopic)
        {
            case "Root":
                SceneClicked(topic);
                break;
            default:
                // Runs before the state checks, so the location label shows whatever name was just
                // clicked, subtopics included.
                ShowTopicLoc(topic);
                if (MasterConstList.HelpTexts.HasSubtopics(topic))
                {
                    currentTopic = topic;
                    string[] subTopics = MasterConstList.HelpTexts.GetSubtopicsByTopic(topic);
                    HideTopicLbls(subTopics.Length);
                    SetTopicLbls(subTopics);
                }
                else if (currentTopic != string.Empty)
                {
                    ExploreLbl.text = MasterConstList.HelpTexts.GetTextByTopicAndSubtopic(currentTopic, topic);
                    ExploreLbl.gameObject.SetActiveRecursively(true);
                }
                else
                {
                    ExploreLbl.text = MasterConstList.HelpTexts.GetTextByTopic(topic);
                    ExploreLbl.gameObject.SetActiveRecursively(true);
                }
                break;
        }
    }

    public void SceneClicked(string scene)
    {
        currentTopic = string.Empty;
        HideTopicLoc();
        ExploreLbl.gameObject.SetActiveRecursively(false);
        SceneLbl.text = scene;
        string[] topics = MasterConstList.HelpTexts.GetTopicsByScene(scene);
        HideTopicLbls(topics.Length);
        SetTopicLbls(topics);
    }

    public void RootPressed()
    {
        HideTopicLoc();
        ExploreLbl.gameObject.SetActiveRecursively(false);
        SceneLbl.text = "Index";
        string[] scenes = MasterConstList.HelpTexts.GetScenes();
        HideTopicLbls(scenes.Length);
        SetTopicLbls(scenes);
        // Set last, after the scene list is on screen, so the next TopicClicked treats its text as
        // a scene.
        currentTopic = "Root";
    }
	
	private string GetSceneName()
	{
		switch (Application.loadedLevel) 
		{
            case (int)sceneNum.MainMenu:
                return "Main Menu";
            case (int)sceneNum.Battlefield:
                // In the Battlefield, an active story object takes precedence over an active
                // options object.
                if (story.active)
                {
                    return "Story";
                }
                if (options.active)
                {
                    return "Options";
                }
                return "Battlefield";
            case (int)sceneNum.Spellbook:
                if (options.active)
                {
                    return "Options";
                }
                return "Training";
            case (int)sceneNum.Bestiary:
                return "Bestiary";
            case (int)sceneNum.Profile:
                return "Profile";
            default:
                return "Error: Someone divided by zero!";
        }
	}

    private void ShowTopicLoc(string topic)
    {
        SceneLbl.gameObject.SetActiveRecursively(false);
        IndexLbl.gameObject.SetActiveRecursively(false);
        LocPanelTopic1Lbl.gameObject.SetActiveRecursively(true);
        LocPanelTopic1Lbl.text = topic;
    }

    private void HideTopicLoc()
    {
        LocPanelArrow.gameObject.SetActiveRecursively(false);
        SceneLbl.gameObject.SetActiveRecursively(true);
        IndexLbl.gameObject.SetActiveRecursively(true);
        LocPanelTopic1Lbl.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Shows the first dontHide labels and hides the rest. With eight labels and three topics,
    /// labels 0 to 2 are shown and 3 to 7 are hidden.
    /// </summary>
    private void HideTopicLbls(int dontHide)
    {
        for (int i = 0; i < TopicLbls.Length; i++)
        {
            if (i < dontHide)
            {
                TopicLbls[i].gameObject.SetActiveRecursively(true);
            }
            else
            {
                TopicLbls[i].gameObject.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// Expects no more topics than TopicLbls holds; a longer array would index past its end. Labels
    /// beyond the list keep their old text but stay hidden through HideTopicLbls.
    /// </summary>
    private void SetTopicLbls(string[] topics)
    {
        for (int i = 0; i < topics.Length; i++)
        {
            TopicLbls[i].text = topics[i];
        }
    }
}
