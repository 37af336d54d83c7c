/*
 * Checks how UserInfo handles bad save files. A profile that cannot be read gives null and is
 * deleted. A user list with no names makes LoadAllUsers return a single "_Error" entry after it
 * empties the save folder.
 */
using System.IO;
using Xunit;

public class ProfileFileTests : EngineTest
{
    [Fact]
    public void UnreadableProfileIsRefusedAndDeleted()
    {
        string path = SaveFolder + "/Bob.xml";
        File.WriteAllText(path, "not a profile");
        Assert.Null(UserInfo.Load(path));
        Assert.False(File.Exists(path));
        // The file is gone now, so a second load also returns null.
        Assert.Null(UserInfo.Load(path));
    }

    [Fact]
    public void AMissingOrEmptyUserListWipesTheSaves()
    {
        string users = SaveFolder + "/users.xml";
        UserInfo.SaveAllUsers(users, new string[0]);
        File.WriteAllText(SaveFolder + "/Ada.xml", "x");
        Assert.Equal(new[] { "_Error" }, UserInfo.LoadAllUsers(users));
        Assert.Empty(Directory.GetFiles(SaveFolder));

        // users.xml was wiped as well, so the next load again finds no user list and clears the
        // new file.
        File.WriteAllText(SaveFolder + "/Bob.xml", "x");
        Assert.Equal(new[] { "_Error" }, UserInfo.LoadAllUsers(users));
        Assert.Empty(Directory.GetFiles(SaveFolder));
    }
}
