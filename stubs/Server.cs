// A stand-in for the game server: only what NoWorkbench patches and calls, and the host's start.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using HarmonyLib;
using Network;
using Steamworks;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Writes to standard output in this stub, whereas Unity's Debug.Log sends the message to
        /// Unity's log handler.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogException(Exception exception) => Console.WriteLine(exception);
    }
}

namespace Network
{
    public class Connection { }
}

namespace Steamworks
{
    public static class SteamServer
    {
        public static string GameTags { get; set; }
    }
}

public class ItemBlueprint
{
    public string shortname;
    public int workbenchLevelRequired;
}

public static class ItemManager
{
    internal static List<ItemBlueprint> blueprints;

    public static List<ItemBlueprint> GetBlueprints() => blueprints;
}

public static class Bootstrap
{
    public static void StartupShared(List<ItemBlueprint> items) => ItemManager.blueprints = items;
}

public static class ServerMgr
{
    public static void UpdateServerInformation() => Console.WriteLine($"Tags: {SteamServer.GameTags}");
}

public class BasePlayer
{
    public string displayName;

    public void PlayerInit() { }

    public void ClientRPCPlayer<T1>(Connection sourceConnection, BasePlayer player, string funcName, T1 arg1) =>
        Console.WriteLine($"{player.displayName} <- {funcName} {arg1}");
}

namespace Facepunch
{
    static class Host
    {
        static void Main(string[] args)
        {
            var mod = Assembly.LoadFrom(args[0]);
            new Harmony(mod.GetName().Name).PatchAll(mod);
            SteamServer.GameTags = args[1];
            Bootstrap.StartupShared(args[2].Split(',').Select(item => item.Split('='))
                .Select(pair => new ItemBlueprint { shortname = pair[0], workbenchLevelRequired = int.Parse(pair[1]) }).ToList());
            foreach (var bp in ItemManager.GetBlueprints())
                Console.WriteLine($"{bp.shortname}: workbench level {bp.workbenchLevelRequired}");
            ServerMgr.UpdateServerInformation();
            ServerMgr.UpdateServerInformation();
            foreach (var name in args.Skip(3))
                new BasePlayer { displayName = name }.PlayerInit();
        }
    }
}
