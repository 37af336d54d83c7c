/*
 * Checks the Bestiary scene from a profile that holds one beast scroll. The test covers the
 * first-visit text and its saved flag, a card with no scroll that opens nothing, and a found card
 * whose viewer shows the mob's kills, damage and scroll count. It also turns pages in pairs and
 * returns to the main menu.
 */
using UnityEngine;
using Xunit;

public class BestiaryTests : StartTest
{
    [Fact]
    public void FoundScrollsShowCardsThatOpenTheViewerPagesTurnTwoAtATime()
    {
        UserInfo ada = new UserInfo { characterName = "Ada", level = 5 };
        ada.beastScrolls[1] = true;
        ada.individualMobKills[1] = 1234;
        ada.totalDamageEachMobHasDelt[1] = 56;
        ada.numberBeastScrolls[1] = 2;
        SaveProfile(ada);
        LaunchToMainMenu();
        Do("click BestiaryButton", "wait 2");
        Assert.Equal("Bestiary", Application.loadedLevelName);
        Assert.NotNull(Find("FirstVisitText"));
        Do("click FirstVisitText");
        Assert.Null(Find("FirstVisitText"));
        Assert.False(LoadProfile("Ada").firstBestiaryVisit);

        // Card1 shows entry 0, which has no scroll, and Card2 shows entry 1.
        Assert.Equal("BeastiaryCardUnknown", Find("Card1").GetComponent<UISprite>().spriteName);
        Assert.Equal(MasterConstList.ResourcePaths.GetCardByMobName("Goblin Peon"), Find("Card2").GetComponent<UISprite>().spriteName);
        Do("click Card1");
        Assert.Null(Find("MobViewer"));

        Do("click Card2");
        Assert.Equal("Goblin Peon", Text("MobName"));
        // Kills are shown with a group separator: 1234 becomes "1,234".
        Assert.Equal("1,234\n56\n2", Text("MobStats"));
        Do("click BackButton");
        Assert.Null(Find("MobViewer"));

        Assert.Null(Find("PrevButton"));
        // The first spread shows pages 1 and 2, and Next moves two pages on.
        Do("click NextButton");
        Assert.Equal("3", Text("LeftPageNumber"));
        Assert.Equal("4", Text("RightPageNumber"));
        Do("click PrevButton");
        Assert.Equal("1", Text("LeftPageNumber"));

        Do("click MainMenuButton", "wait 1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}
