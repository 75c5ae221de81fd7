// Replacement for the JotunnLib library (own code, written from its callers): a plug-in that, when
// the scene loads and before the scene indexes its prefabs, raises PrefabRegister and then
// PieceRegister; registered prefabs go into the scene, and registered pieces onto a piece table.
using System;
using System.Collections.Generic;
using System.Linq;
using BepInEx;
using HarmonyLib;
using JotunnLib.Managers;
using UnityEngine;

namespace JotunnLib
{
	[BepInPlugin("com.bepinex.plugins.jotunnlib", "JotunnLib", "0.2.0")]
	public class JotunnLibMain : BaseUnityPlugin
	{
		private readonly Harmony harmony = new("com.bepinex.plugins.jotunnlib");

		private void Awake() => harmony.Patch(AccessTools.Method(typeof(ZNetScene), "Awake"),
			prefix: new HarmonyMethod(AccessTools.Method(typeof(JotunnLibMain), nameof(Register))));

		private static void Register(ZNetScene __instance)
		{
			PrefabManager.Instance.Register(__instance);
			PieceManager.Instance.Register();
		}
	}
}

namespace JotunnLib.Managers
{
	public class PrefabManager
	{
		public static PrefabManager Instance { get; } = new();

		private readonly Dictionary<string, GameObject> prefabs = new();
		private ZNetScene scene;

		public event EventHandler PrefabRegister;

		internal void Register(ZNetScene zNetScene)
		{
			scene = zNetScene;
			PrefabRegister?.Invoke(this, EventArgs.Empty);
		}

		internal GameObject GetPrefab(string name) => prefabs.TryGetValue(name, out GameObject prefab) ? prefab : null;

		/// <summary>Puts the prefab into the scene under that name.</summary>
		private void RegisterPrefab(GameObject prefab, string name)
		{
			prefab.name = name;
			prefabs[name] = prefab;
			scene.m_prefabs.Add(prefab);
		}
	}

	public class PieceManager
	{
		public static PieceManager Instance { get; } = new();

		public event EventHandler PieceRegister;

		internal void Register() => PieceRegister?.Invoke(this, EventArgs.Empty);

		/// <summary>Puts the prefab registered under that name on the piece table of that tool.</summary>
		public void RegisterPiece(string pieceTable, string prefabName)
		{
			PieceTable table = Resources.FindObjectsOfTypeAll<PieceTable>().First(candidate => candidate.name == $"_{pieceTable}PieceTable");
			table.m_pieces.Add(PrefabManager.Instance.GetPrefab(prefabName));
		}
	}
}

namespace JotunnLib.Entities
{
	/// <summary>MoreGates imports this namespace; none of its types is used, so it holds only this.</summary>
	internal static class NamespaceMarker
	{
	}
}
