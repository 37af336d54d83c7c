using System.IO;
using Xunit;

public class ProfileFileTests : EngineTest
{
    [Fact]
    public void SavedProfileIsEncryptedAndLoadsBackEqual()
    {
        string path = SaveFolder + "/Ada.xml";
        UserInfo saved = new UserInfo { characterName = "Ada", level = 7, currentGold = 123, difficulty = "Normal" };
        saved.primeKeyBindings[0] = UnityEngine.KeyCode.F5;
        saved.Save(path);

        string onDisk = File.ReadAllText(path);
        Assert.DoesNotContain("<UserInfo", onDisk);
        Assert.DoesNotContain("Ada", onDisk);

        UserInfo loaded = UserInfo.Load(path);
        Assert.Equal("Ada", loaded.characterName);
        Assert.Equal(7, loaded.level);
        Assert.Equal(123, loaded.currentGold);
        Assert.Equal("Normal", loaded.difficulty);
        Assert.Equal(UnityEngine.KeyCode.F5, loaded.primeKeyBindings[0]);
        // Loading decrypts in place and encrypts again.
        Assert.Equal(onDisk, File.ReadAllText(path));
    }

    [Fact]
    public void UnreadableProfileIsRefusedAndDeleted()
    {
        string path = SaveFolder + "/Bob.xml";
        File.WriteAllText(path, "not a profile");
        Assert.Null(UserInfo.Load(path));
        Assert.False(File.Exists(path));
        Assert.Null(UserInfo.Load(path));
    }

    [Fact]
    public void UserListRoundTripsAndAMissingOrEmptyListWipesTheSaves()
    {
        string users = SaveFolder + "/users.xml";
        UserInfo.SaveAllUsers(users, new[] { "Ada", "Bob" });
        Assert.DoesNotContain("Ada", File.ReadAllText(users));
        Assert.Equal(new[] { "Ada", "Bob" }, UserInfo.LoadAllUsers(users));

        UserInfo.SaveAllUsers(users, new string[0]);
        File.WriteAllText(SaveFolder + "/Ada.xml", "x");
        Assert.Equal(new[] { "_Error" }, UserInfo.LoadAllUsers(users));
        Assert.Empty(Directory.GetFiles(SaveFolder));

        File.WriteAllText(SaveFolder + "/Bob.xml", "x");
        Assert.Equal(new[] { "_Error" }, UserInfo.LoadAllUsers(users));
        Assert.Empty(Directory.GetFiles(SaveFolder));
    }
}
