/*
 * Three Harmony patches on game methods: each initialized player gets a "craftMode" client RPC
 * with value 1, shared startup logs a load line and sets every blueprint's workbench requirement
 * to zero, and each server information update appends ",modded" to the Steam server game tags
 * through reflection.
 */
using System;
using System.Reflection;
using HarmonyLib;
using UnityEngine;
using Facepunch;

namespace NoWorkbench
{
    [HarmonyPatch(typeof(BasePlayer), "PlayerInit")]
    class BasePlayer_PlayerInit
    {
        [HarmonyPostfix]
        static void Postfix(BasePlayer __instance) => __instance.ClientRPCPlayer(null, __instance, "craftMode", 1);
    }

    [HarmonyPatch(typeof(Bootstrap), "StartupShared")]
    class Bootstrap_StartupShared
    {
        [HarmonyPrefix]
        static bool Prefix()
        {
            Debug.Log("[Harmony] Loaded: NoWorkbench by Syvelio.");
            // Returning true lets the original StartupShared still run.
            return true;
        }

        [HarmonyPostfix]
        static void Postfix()
        {
            foreach (var bp in ItemManager.GetBlueprints())
            {
                bp.workbenchLevelRequired = 0;
            }
        }
    }

    [HarmonyPatch(typeof(ServerMgr), "UpdateServerInformation")]
    class ServerMgr_UpdateServerInformation
    {
        private static readonly PropertyInfo GameTags = AccessTools.TypeByName("Steamworks.SteamServer").GetProperty("GameTags", BindingFlags.Static | BindingFlags.Public);

        [HarmonyPostfix]
        internal static void Postfix()
        {
            try
            {
                string tags = GetGameTags();
                // The check keeps repeated updates from stacking the tag, so "a,b" becomes
                // "a,b,modded" once and then stays.
                if (!tags.Contains(",modded"))
                {
                    SetGameTags($"{tags},modded");
                }
            }
            catch (Exception ex)
            {
                // Failures such as null tags are logged and not rethrown.
                Debug.LogException(ex);
            }
        }

        private static string GetGameTags() => GameTags.GetValue(null) as string;
        private static void SetGameTags(string value) => GameTags.SetValue(null, value);
    }
}
