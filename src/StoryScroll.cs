using System.Collections.Generic;
using UnityEngine;

public class StoryScroll : MonoBehaviour
{

    public UISprite spritePage;
    public UIPanel storyPanel;
    public UILabel backButtonLbl;
    public UILabel StoryTextLabel;
    public TextAsset textAsset;

    private int level;
    private int lastChapter;
    private string fullStoryText;

    public UIImageButton[] buttons = new UIImageButton[2];
    private List<List<string>> storyPages = new List<List<string>>();
    
    public int[] currentScroll = new int[2];
    public AudioClip[] chapterVoiceClips = new AudioClip[0];
    private List<List<string>> pageTexts = new List<List<string>>();
    private List<List<Vector2>> pageTextLocs = new List<List<Vector2>>();

    // Use this for initialization
    void Start()
    {
        // The level is read once here, so the chapter count in InitStoryPages reflects the level
        // at scene start, not later changes.
        level = GameObject.FindWithTag("GameSettings").GetComponent<GameSettings>().userSettings.level;
        storyPanel.gameObject.SetActiveRecursively(false);
        fullStoryText = textAsset.text;
    }

    /// Closes the story scroll menu.
    void CloseStoryScroll()
    {
        var settings = GameObject.FindWithTag("GameSettings").GetComponent<GameSettings>();

        // Restores the full music volume that OpenStoryScroll may have capped at 0.2.
        GameObject.FindWithTag("MainCamera").audio.volume = settings.userSettings.musicVolume;

        // Level 1 closes into the start of play (hard mode or tutorial); any other level goes back
        // to the level summary.
        if (settings.userSettings.level != 1)
        {
            gameObject.GetComponent<EndOfLevel>().OpenLevelSummary();
        }
        else if (settings.userSettings.difficulty == "Hard")
        {
            gameObject.GetComponent<Waves>().BeginHardMode();
        }
        else
        {
            gameObject.GetComponent<Waves>().BeginTutorial();
        }

        storyPanel.gameObject.SetActiveRecursively(false);
        // Clearing activeGear and setting GSSet hands input back to the toolbar, reversing what
        // OpenStoryScroll set.
        GameObject.FindWithTag("Toolbar").GetComponent<ToolbarScript>().activeGear = string.Empty;
        GameObject.FindWithTag("Toolbar").GetComponent<ToolbarScript>().GSSet = true;

    }//end CloseStoryScroll

    /// <summary>
    /// Updates the buttons depending on the page of the current scroll.
    /// </summary>
    void UpdateNavigation()
    {
        var showButtons = new[] { true, true };

        // If the page being displayed is the last page
        if (currentScroll[0] == lastChapter - 1 && currentScroll[1] == storyPages[currentScroll[0]].Count - 1)
        {
            // On the last page of the newest unlocked chapter the forward button (index 0) is
            // hidden, which is what keeps NextPage from stepping past the loaded chapters.
            showButtons[0] = false;
        }
        // If the page being displayed is the first page
        if (currentScroll[0] == 0 && currentScroll[1] == 0)
        {
            // On the very first page the back button (index 1) is hidden. If the first page is
            // also the last page, both buttons are hidden.
            showButtons[1] = false;
        }

        DisplayButtons(showButtons);
    }//end UpdateNavigation

    /// <summary>
    /// Displays buttons.
    /// </summary>
    /// <param name="showButtons">Which buttons to show.</param>
    void DisplayButtons(bool[] showButtons)
    {
        for (var i = 0; i < 2; i++)
        {
            buttons[i].gameObject.SetActiveRecursively(showButtons[i]);
        }
    }//end DisplayButtons

    /// <summary>
    /// Goes to the next page in the story scroll.
    /// </summary>
    public void NextPage()
    {
        // Step within the chapter while pages remain; on its last page, move to page 0 of the next
        // chapter and play that chapter's title clip.
        if (currentScroll[1] < storyPages[currentScroll[0]].Count - 1)
        {
            currentScroll[1]++;
        }
        else if (currentScroll[1] == storyPages[currentScroll[0]].Count - 1)
        {
            // No bound check here; this relies on the forward button being hidden on the final
            // page.
            currentScroll = new[] { currentScroll[0] + 1, 0 };
            ReadTitle(currentScroll[0]);
        }

        spritePage.spriteName = storyPages[currentScroll[0]][currentScroll[1]];
        StoryTextLabel.text = pageTexts[currentScroll[0]][currentScroll[1]];

        var newLocation = pageTextLocs[currentScroll[0]][currentScroll[1]];
        StoryTextLabel.transform.localPosition = new Vector3(newLocation.x, newLocation.y, 0);

        UpdateNavigation();
    }//end NextPage

    /// <summary>
    /// Go to previous page in the story scroll.
    /// </summary>
    public void PrevPage()
    {
        // Going back from a chapter's first page lands on page 0 of the previous chapter, not on
        // its last page.
        if (currentScroll[1] == 0)
        {
            // Index -1 is never reached while the back button stays hidden on the very first page.
            currentScroll = new[] { currentScroll[0] - 1, 0 };
            ReadTitle(currentScroll[0]);
        }
        else
        {
            currentScroll[1]--;
        }

        spritePage.spriteName = storyPages[currentScroll[0]][currentScroll[1]];
        StoryTextLabel.text = pageTexts[currentScroll[0]][currentScroll[1]];

        var newLocation = pageTextLocs[currentScroll[0]][currentScroll[1]];
        StoryTextLabel.transform.localPosition = new Vector3(newLocation.x, newLocation.y, 0);

        UpdateNavigation();
    }//end PrevPage

    /// <summary>
    /// Opens the story scroll.
    /// </summary>
    public void OpenStoryScroll()
    {
        var settings = GameObject.FindWithTag("GameSettings").GetComponent<GameSettings>();

        // Music is capped at 0.2 while the scroll is open so the narration is audible; quieter
        // settings are left as they are.
        if (settings.userSettings.musicVolume > 0.2f)
        {
            GameObject.FindWithTag("MainCamera").audio.volume = 0.2f;
        }

        storyPanel.gameObject.SetActiveRecursively(true);

        if (settings.userSettings.level == 1)
        {
            if (settings.userSettings.difficulty == "Hard")
            {
                backButtonLbl.text = "Begin Level";
            }
            else
            {
                backButtonLbl.text = "Begin Tutorial";
            }
        }
        else
        {
            backButtonLbl.text = "Back to Level Summary";
        }

        // Pages are built each time the scroll opens, after the back-button label has been chosen.
        InitStoryPages();

        // "Story" as activeGear with GSSet false tells the toolbar a menu owns input;
        // CloseStoryScroll undoes both.
        GameObject.FindWithTag("Toolbar").GetComponent<ToolbarScript>().activeGear = "Story";
        GameObject.FindWithTag("Toolbar").GetComponent<ToolbarScript>().GSSet = false;

    }//end OpenStoryScroll()

    /// <summary>
    /// Inits the story pages.
    /// </summary>
    void InitStoryPages()
    {
        // One chapter per started block of ten levels, e.g. level 1 gives 1 chapter and level 25
        // gives 3. The text asset must hold at least this many chapters, or chapters[i - 1]
        // throws.
        lastChapter = (level / 10) + 1;

        /// Go through each chapter.
        var chapters = fullStoryText.Split(new[] { "\n~\n" }, System.StringSplitOptions.None);

        // Chapters in the text are separated by a line holding only "~", and pages by a line
        // holding only "|".
        for (var i = 1; i <= lastChapter; i++)
        {
            /// Go through each page.
            var pages = chapters[i - 1].Split(new[] { "\n|\n" }, System.StringSplitOptions.None);
            var texts = new List<string>();
            var textLocs = new List<Vector2>();

            /// Pull out header information.
            foreach (var page in pages)
            {
                // Each page reads "x,y@" on its first line, followed by the narration. A page
                // without "@\n" leaves headers[1] missing and throws.
                var headers = page.Split(new[] { "@\n" }, System.StringSplitOptions.None);
                texts.Add(headers[1]);

                var locs = headers[0].Split(new[] { ',' });
                // The header gives the label position, e.g. "-120,40" becomes (-120, 40).
                // float.Parse uses the current culture, so decimals must match its separator.
                textLocs.Add(new Vector2(float.Parse(locs[0]), float.Parse(locs[1])));
            }

            pageTexts.Add(texts);
            pageTextLocs.Add(textLocs);

            /// Load images.
            var imagesList = new List<string>();
            // A chapter has up to three images, and "NULL" paths are skipped. The image at page
            // index j is paired with text j, so each chapter needs as many images as text pages.
            for (var j = 1; j <= 3; j++)
            {
                var path = MasterConstList.ResourcePaths.GetStoryScroll(i, j);
                if (path != "NULL")
                {
                    imagesList.Add(path);
                }
            }

            storyPages.Add(imagesList);
        }

        /// Set to last chapter that needs to be read.
        currentScroll = new[] { lastChapter - 1, 0 };

        // The scroll opens on the first page of the newest chapter, not at the start of the story.
        spritePage.spriteName = storyPages[currentScroll[0]][currentScroll[1]];
        StoryTextLabel.text = pageTexts[currentScroll[0]][currentScroll[1]];

        var newLocation = pageTextLocs[currentScroll[0]][currentScroll[1]];
        StoryTextLabel.transform.localPosition = new Vector3(newLocation.x, newLocation.y, 0);

        ReadTitle(currentScroll[0]);
        UpdateNavigation();
    }

    void ReadTitle(int chapter)
    {
        // chapterVoiceClips needs one clip per chapter index, from 0 to lastChapter - 1.
        GameObject.FindWithTag("SFXControl").GetComponent<SFXControl>().PlayVoiceSound(chapterVoiceClips[chapter], 0, 100);
    }
}
