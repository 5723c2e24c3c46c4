using UnityEngine;
using Xunit;

public class SmokeTest : GameTest
{
    [Fact]
    public void MainMenuStarts()
    {
        StartGame();
        Assert.Equal("0", Object.FindObjectOfType<TopBarUI>().totalCash.text);
    }
}
