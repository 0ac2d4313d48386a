using ConVar;
using HarmonyLib;
using RenleTia.UltimatePerfomance;
using Rust;
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Rendering;

namespace RenleTia.Patches
{
    internal class GraphicsPatch
    {
        [HarmonyPatch(typeof(FoliageCell), "CalculateLOD")]
        internal static class FoliageCellPatch
        {
            [Obfuscation(ApplyToMembers = true, Exclude = true)]
            [HarmonyPostfix]
            public static void Postfix(ref float __result)
            {
                if (Settings.OptimizeGrass.Value)
                {
                    __result = 1f;
                }
            }
        }

        [HarmonyPatch(typeof(CameraSettings), "Update")]
        internal static class CameraSettingsPatch
        {
            [Obfuscation(ApplyToMembers = true, Exclude = true)]
            [HarmonyPrefix]
            public static bool Prefix(CameraSettings __instance)
            {
                if (Settings.OptimizeGraphic.Value)
                {
                    __instance.cam.farClipPlane = 400f;
                    return false;
                }
                return true;
            }
        }

        [HarmonyPatch(typeof(LightLOD), "UpdateLight", new Type[]
        {
            typeof(float),
            typeof(float)
        })]
        internal static class LightLODPatch
        {
            [Obfuscation(ApplyToMembers = true, Exclude = true)]
            [HarmonyPrefix]
            public static void Prefix(ref float lightIntensity, ref float shadowIntensity)
            {
                if (Settings.OptimizeShadows.Value)
                {
                    lightIntensity = 0f;
                    shadowIntensity = 0f;
                }
            }
        }

        [HarmonyPatch(typeof(TreeLOD.State), "Show")]
        internal static class TreeLODPatch
        {
            [Obfuscation(ApplyToMembers = true, Exclude = true)]
            [HarmonyPrefix]
            public static bool Prefix(TreeLOD.State __instance)
            {
                if (Settings.OptimizeShadows.Value)
                {
                    __instance.shadowMode = ShadowCastingMode.Off;
                }
                return true;
            }
        }

        [HarmonyPatch(typeof(MeshLOD.State), "Show")]
        internal static class MeshLODPatch
        {
            [Obfuscation(ApplyToMembers = true, Exclude = true)]
            [HarmonyPrefix]
            public static bool Prefix(ref ShadowCastingMode shadowMode)
            {
                if (Settings.OptimizeShadows.Value)
                {
                    shadowMode = ShadowCastingMode.Off;
                }
                return true;
            }
        }

        [HarmonyPatch(typeof(RendererLOD.State), "Show")]
        internal static class RendererLODPatch
        {
            [Obfuscation(ApplyToMembers = true, Exclude = true)]
            [HarmonyPrefix]
            public static bool Prefix(RendererLOD.State __instance)
            {
                if (Settings.OptimizeShadows.Value)
                {
                    __instance.shadowMode = ShadowCastingMode.Off;
                }
                return true;
            }
        }

        [HarmonyPatch(typeof(ConVar.Graphics), "EnforceShadowDistanceBounds")]
        internal static class ShadowDistancePatch
        {
            [Obfuscation(ApplyToMembers = true, Exclude = true)]
            [HarmonyPrefix]
            public static bool Prefix(ref float __result)
            {
                if (Settings.OptimizeShadows.Value)
                {
                    __result = 0f;
                    return false;
                }
                return true;
            }
        }

        [HarmonyPatch(typeof(Climate), "GetFog")]
        internal static class FogPatch
        {
            [Obfuscation(ApplyToMembers = true, Exclude = true)]
            [HarmonyPrefix]
            public static bool Prefix(ref float __result)
            {
                if (Settings.OptimizeWeatherEffects.Value)
                {
                    __result = 0f;
                    return false;
                }
                return true;
            }
        }

        [HarmonyPatch(typeof(Climate), "GetRain")]
        internal static class RainPatch
        {
            [Obfuscation(ApplyToMembers = true, Exclude = true)]
            [HarmonyPrefix]
            public static bool Prefix(ref float __result)
            {
                if (Settings.OptimizeWeatherEffects.Value)
                {
                    __result = 0f;
                    return false;
                }
                return true;
            }
        }

        [HarmonyPatch(typeof(Climate), "GetSnow")]
        internal static class SnowPatch
        {
            [Obfuscation(ApplyToMembers = true, Exclude = true)]
            [HarmonyPrefix]
            public static bool Prefix(ref float __result)
            {
                if (Settings.OptimizeWeatherEffects.Value)
                {
                    __result = 0f;
                    return false;
                }
                return true;
            }
        }

        [HarmonyPatch(typeof(Climate), "GetWind")]
        internal static class WindPatch
        {
            [Obfuscation(ApplyToMembers = true, Exclude = true)]
            [HarmonyPrefix]
            public static bool Prefix(ref float __result)
            {
                if (Settings.OptimizeWeatherEffects.Value)
                {
                    __result = 0f;
                    return false;
                }
                return true;
            }
        }
    }
}
