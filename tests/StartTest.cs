using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>Runs the game through the start's own scene builder and command class.</summary>
public abstract class StartTest : EngineTest
{
    protected readonly StringWriter Output = new StringWriter();
    protected Commands Game;

    /// <summary>Starts the game on the save folder, as `dotnet run --project play FOLDER` does.</summary>
    protected void Launch()
    {
        Game = new Commands(Output);
        Game.Launch(SaveFolder);
    }

    /// <summary>Starts the game and lets the splash screen run into the main menu.</summary>
    protected void LaunchToMainMenu()
    {
        Launch();
        Do("wait 16");
    }

    protected void Do(params string[] lines)
    {
        foreach (string line in lines) Game.Run(line);
    }

    /// <summary>Seeds the engine's random generator, so that a run repeats.</summary>
    protected static void Seed(int seed)
    {
        typeof(UnityEngine.Random).GetField("rng", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new System.Random(seed));
    }

    protected static GameObject Find(string name) { return Commands.Find(name); }

    protected static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }

    protected static GameSettings Settings
    {
        get { return GameObject.FindWithTag("GameSettings").GetComponent<GameSettings>(); }
    }

    /// <summary>Writes a saved profile and puts it first in the user list, as a returning player has.</summary>
    protected UserInfo SaveProfile(UserInfo user, params string[] otherUsers)
    {
        user.version = MainMenuScript.GetVersion();
        user.Save(SaveFolder + "/" + user.characterName + ".xml");
        string[] users = new string[otherUsers.Length + 1];
        users[0] = user.characterName;
        otherUsers.CopyTo(users, 1);
        UserInfo.SaveAllUsers(SaveFolder + "/users.xml", users);
        return user;
    }

    protected UserInfo LoadProfile(string name) { return UserInfo.Load(SaveFolder + "/" + name + ".xml"); }
}
