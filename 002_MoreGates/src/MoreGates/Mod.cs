/*
 * Adds a set of gate, door, window and log building pieces from an asset bundle embedded in the
 * plugin. Awake only subscribes two handlers to JotunnLib events and applies this assembly's
 * Harmony patches. When the prefab event fires, each listed asset is loaded from the bundle and
 * registered under a short name derived from its path. When the piece event fires, the same
 * derived names are registered as Hammer pieces, so both handlers depend on the one shared path
 * list.
 */
using System;
using System.Collections.Generic;
using BepInEx;
using HarmonyLib;
using JotunnLib.Entities;
using JotunnLib.Managers;
using Shared;
using UnityEngine;

namespace MoreGates;

[BepInPlugin("fenvivio.Moregates", "More Gates", "1.0.7")]
[BepInDependency("com.bepinex.plugins.jotunnlib", BepInDependency.DependencyFlags.HardDependency)]
public class Mod : BaseUnityPlugin
{
    /// <summary>
    /// Uses the same ID as the plugin GUID; UnpatchSelf in OnDestroy removes only the patches made
    /// through this instance.
    /// </summary>
    private readonly Harmony harmony = new Harmony("fenvivio.Moregates");

    /// <summary>
    /// Full paths inside the bundle; a new piece needs an entry here and an asset at that exact
    /// path.
    /// </summary>
    private List<string> moreGatesList = new()
    {
        "Assets/CustomItems/h_siegemod/gates/h_drawbridge01.prefab",
        "Assets/CustomItems/h_siegemod/gates/h_drawbridge02.prefab",
        "Assets/CustomItems/h_siegemod/gates/lift_gate.prefab",
        "Assets/CustomItems/h_siegemod/gates/lift_gate2.prefab",
        "Assets/CustomItems/h_siegemod/gates/Fenvivio_gate_01.prefab",
        "Assets/CustomItems/h_siegemod/gates/Fenvivio_gate_02.prefab",
        "Assets/CustomItems/h_siegemod/gates/Fenvivio_gate_03.prefab",
        "Assets/CustomItems/h_siegemod/gates/Fenvivio_gate_04.prefab",
        "Assets/CustomItems/h_siegemod/gates/Fenvivio_gate_05.prefab",
        "Assets/CustomItems/h_siegemod/gates/Fenvivio_gate_06.prefab",
        "Assets/CustomItems/h_siegemod/gates/h_door_01.prefab",
        "Assets/CustomItems/h_siegemod/gates/h_door_02.prefab",
        "Assets/CustomItems/h_siegemod/gates/h_shutter_01.prefab",
        "Assets/CustomItems/h_siegemod/gates/h_trapdoor.prefab",
        "Assets/CustomItems/h_siegemod/gates/h_trapdoorbig.prefab",
        "Assets/CustomItems/h_siegemod/gates/h_trapdoor2.prefab",
        "Assets/CustomItems/h_siegemod/gates/h_trapdoorbig2.prefab",
        "Assets/CustomItems/h_siegemod/gates/Fenvivio_halfgate_01.prefab",
        "Assets/CustomItems/h_siegemod/gates/Fenvivio_halfgate_02.prefab",
        "Assets/CustomItems/h_siegemod/gates/hayzestake_01.prefab",
        "Assets/CustomItems/h_siegemod/gates/h_loglong26.prefab",
        "Assets/CustomItems/h_siegemod/gates/h_loglong45.prefab",
        "Assets/CustomItems/h_siegemod/gates/h_logshort26.prefab",
        "Assets/CustomItems/h_siegemod/gates/h_logshort45.prefab",
        "Assets/CustomItems/h_siegemod/gates/h_window_01.prefab",
        "Assets/CustomItems/h_siegemod/gates/h_window_02.prefab",
        "Assets/CustomItems/h_siegemod/gates/h_window_03.prefab",
        "Assets/CustomItems/h_siegemod/gates/h_window_04.prefab",
        "Assets/CustomItems/h_siegemod/gates/h_window_05.prefab",
        "Assets/CustomItems/h_siegemod/gates/h_window_06.prefab",
        "Assets/CustomItems/h_siegemod/gates/h_window_07.prefab",
        "Assets/CustomItems/h_siegemod/gates/h_window_08.prefab",
        "Assets/CustomItems/h_siegemod/gates/h_chain.prefab",
        "Assets/CustomItems/h_siegemod/gates/corewood_stack.prefab"
    };

    private void Awake()
    {
        PrefabManager.Instance.PrefabRegister += RegisterPrefabs;
        PieceManager.Instance.PieceRegister += RegisterPieces;

        // With no arguments, PatchAll applies every Harmony patch class found in this assembly.
        harmony.PatchAll();
    }

    private void OnDestroy()
    {
        harmony.UnpatchSelf();
    }

    /// <summary>
    /// Strips the extension and the folder prefix, so
    /// "Assets/CustomItems/h_siegemod/gates/lift_gate.prefab" becomes "lift_gate"; Replace removes
    /// every occurrence, not just a leading or trailing one.
    /// </summary>
    private string GetPrefabName(string filePath)
    {
        var name = filePath.Replace(".prefab", "");
        name = name.Replace("Assets/CustomItems/h_siegemod/gates/", "");

        return name;
    }

    private void RegisterPrefabs(object sender, EventArgs e)
    {
        // The bundle is loaded again from the embedded resource each time this event is raised.
        var bundle = AssetBundleHelper.GetAssetBundleFromResources("moregates");

        foreach (var gate in moreGatesList)
        {
            var prefabName = GetPrefabName(gate);
            var go = bundle.LoadAsset<GameObject>(gate);

            // AccessTools finds the (GameObject, string) overload by name whatever its access
            // modifier; the lookup is repeated for each gate.
            var info = AccessTools.Method(typeof(PrefabManager), "RegisterPrefab", new Type[] { typeof(GameObject), typeof(string) });
            info.Invoke(PrefabManager.Instance, new object[] { go, prefabName });
        }
    }

    private void RegisterPieces(object sender, EventArgs e)
    {
        foreach (var gate in moreGatesList)
        {
            var prefabName = GetPrefabName(gate);
            // The name must match one registered in RegisterPrefabs, because the piece is looked
            // up by that name.
            PieceManager.Instance.RegisterPiece("Hammer", prefabName);
        }
    }
}
