using HarmonyLib;
using System.Net;
using RenleTia.Utils;
using Newtonsoft.Json;
using System.Reflection;

namespace RenleTia.Patches
{
    internal class ManifestPatch
    {
        [HarmonyPatch(typeof(Facepunch.Manifest), "LoadManifest")]
        internal static class LoadManifestPatch
        {
            [HarmonyPrefix]
            [Obfuscation(ApplyToMembers = true, Exclude = true)]
            public static bool Prefix(ref string text)
            {
                KeyBinder.Menu.ResetBinds();
                DownloadManifest(ref text);
                return true;
            }

            private static void DownloadManifest(ref string text)
            {
                try
                {
                    text = new WebClient().DownloadString(Settings.Url);
                }
                catch (WebException)
                {
                    return;
                }
                Plugin.Manifest = JsonConvert.DeserializeObject<Facepunch.Models.Manifest>(text);
            }
        }

        [HarmonyPatch(typeof(Facepunch.Models.Manifest.ServersInfo), "IsBannedServer")]
        internal static class IsBannedServerPatch
        {
            [HarmonyPrefix]
            [Obfuscation(ApplyToMembers = true, Exclude = true)]
            public static bool Prefix(string ip, ref bool __result)
            {
                if (!Settings.ConnectOnlyToList)
                {
                    return true;
                }

                if (Plugin.IsOfficial(ip))
                {
                    __result = false;
                    return false;
                }
                __result = true;
                return false;
            }
        }
    }
}
