/*
 * Applies the NoWorkbench Harmony patches to the stub server, then calls its methods and checks
 * the captured console text and the changed state. All tests share one writer, so the text checks
 * use Contains.
 */
using System;
using System.IO;
using System.Reflection;
using HarmonyLib;
using Steamworks;
using Xunit;

public class NoWorkbenchTests
{
    static readonly StringWriter output = new();

    static NoWorkbenchTests()
    {
        Console.SetOut(output);
        // The static constructor runs once for the test class, so the patches are applied only
        // once.
        new Harmony("NoWorkbench").PatchAll(Assembly.Load("NoWorkbench"));
    }

    [Fact]
    public void StartupLogsLoadedAndClearsWorkbenchLevels()
    {
        Bootstrap.StartupShared([new() { workbenchLevelRequired = 1 }, new() { workbenchLevelRequired = 3 }]);
        Assert.Contains("[Harmony] Loaded: NoWorkbench by Syvelio.", output.ToString());
        Assert.Equal([0, 0], ItemManager.GetBlueprints().ConvertAll(bp => bp.workbenchLevelRequired));
    }

    [Fact]
    public void JoiningPlayerGetsCraftMode()
    {
        new BasePlayer { displayName = "Alice" }.PlayerInit();
        Assert.Contains("Alice <- craftMode 1", output.ToString());
    }

    [Fact]
    public void UpdateLogsFailureAndAddsModdedOnce()
    {
        SteamServer.GameTags = null;
        ServerMgr.UpdateServerInformation();
        Assert.Contains("NullReferenceException", output.ToString());
        SteamServer.GameTags = "monthly";
        ServerMgr.UpdateServerInformation();
        // The second call checks that modded is not added again, so the tags stay monthly,modded.
        ServerMgr.UpdateServerInformation();
        Assert.Equal("monthly,modded", SteamServer.GameTags);
    }
}
