/*
 * Round-trips int, bool, float and string arrays and a Vector3 through PlayerPrefsX, with each
 * setter reporting success, and checks how the int array is stored.
 */
using UnityEngine;
using Xunit;

public class PlayerPrefsXTests : EngineTest
{
    [Fact]
    public void ArraysAndVectorsRoundTripThroughPlayerPrefs()
    {
        Assert.True(PlayerPrefsX.SetIntArray("ints", 3, -1, 40));
        Assert.True(PlayerPrefsX.SetBoolArray("bools", true, false));
        Assert.True(PlayerPrefsX.SetFloatArray("floats", 0.5f, 2f));
        Assert.True(PlayerPrefsX.SetStringArray("strings", "a", "b c"));
        Assert.True(PlayerPrefsX.SetVector3("v", new Vector3(1f, 2.5f, -3f)));

        Assert.Equal(new[] { 3, -1, 40 }, PlayerPrefsX.GetIntArray("ints"));
        Assert.Equal(new[] { true, false }, PlayerPrefsX.GetBoolArray("bools"));
        Assert.Equal(new[] { 0.5f, 2f }, PlayerPrefsX.GetFloatArray("floats"));
        Assert.Equal(new[] { "a", "b c" }, PlayerPrefsX.GetStringArray("strings"));
        Assert.Equal(new Vector3(1f, 2.5f, -3f), PlayerPrefsX.GetVector3("v"));
        // The int array is kept as a single PlayerPrefs string joined with '|', so 3, -1, 40
        // becomes "3|-1|40".
        Assert.Equal("3|-1|40", PlayerPrefs.GetString("ints"));
    }
}
