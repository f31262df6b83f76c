/*
 * Boots from FirstLoad with no other setup and checks the loading progress and the activity's
 * version call. It then checks that the Menu comes up showing a first hp upgrade cost of 10 at
 * level 0.
 */
using Xunit;

public class BootTests : Game
{
    [Fact]
    public void FromFirstLoadTheMenuComesUpWithItsCosts()
    {
        Assert.Matches("text=\"[1-9][0-9]%\"", Do("frames 200", "show progresstext"));
        Assert.Contains("Android activity: Version()", log.ToString());
        Do("frames 400");
        Assert.Equal("Menu", Do("scene"));
        Assert.Contains("text=\"10\"", Do("show hpt"));
        Assert.Contains("text=\"LV.0\"", Do("show lvhp"));
    }
}
