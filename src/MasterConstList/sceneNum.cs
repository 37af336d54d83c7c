/*
 * Numbers the game's scenes from Splash as 0 to Credits as 6.
 */
namespace MasterConstList
{
    internal enum sceneNum
    {
        Splash,
        MainMenu,
        Battlefield,
        Spellbook,
        Bestiary,
        Profile,
        Credits,
    }
}
