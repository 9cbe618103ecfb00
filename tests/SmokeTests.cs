using UnityEngine;
using Xunit;

public class SmokeTests : World
{
    [Fact]
    public void StaticsStartFresh()
    {
        Assert.NotNull(SDKManager.Instance());
        Restart();
        Assert.NotNull(SDKManager.Instance());
    }
}
