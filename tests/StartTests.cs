/*
 * Runs Program.Main with no arguments on a reset host and checks the printed start scene: a tip,
 * zero gold, a locked level 2, and level 1 loading.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void TheExampleBuildsTheStartSceneAndLoadsLevelOne()
    {
        Host.Reset();
        string printed = Output(() => Program.Main(new string[0]));
        Assert.Contains("tip: Tips", printed);
        Assert.Contains("gold: 0", printed);
        Assert.Contains("level 2: 未解锁 / Unlock in advance", printed);
        Assert.Contains("scene: loading, level 1", printed);
    }
}
