/*
 * Checks that a first launch reaches the Title scene with a GenerateId saved.
 */
using Xunit;

public class StartTests : PlayerTest
{
    [Fact]
    public void StartRegistersAndOpensTitle()
    {
        Run("wait 3");
        Assert.Equal("Title", Scene);
        Assert.False(string.IsNullOrEmpty(SaveData.GenerateId));
    }
}
