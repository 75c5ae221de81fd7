// Replacement for the ItemManager library (own code, written from its callers): an Item and a
// registered prefab are put into the scene when it loads, before the scene indexes its prefabs,
// and an item is added to the drops of each creature named in DropsFrom.
using System.Collections.Generic;
using HarmonyLib;
using UnityEngine;

namespace ItemManager
{
	public enum Configurability
	{
		Disabled = 0
	}

	public class Item
	{
		internal static readonly List<Item> items = new();

		public readonly GameObject Prefab;
		public readonly DropTargets DropsFrom = new();
		public Configurability Configurable;

		public Item(AssetBundle bundle, string prefabName)
		{
			Prefab = PrefabManager.RegisterPrefab(bundle, prefabName);
			items.Add(this);
		}
	}

	public class DropTargets
	{
		internal readonly List<string> creatures = new();

		public void Add(string creatureName) => creatures.Add(creatureName);
	}

	public static class PrefabManager
	{
		private static readonly List<GameObject> prefabs = new();

		static PrefabManager()
		{
			new Harmony("ItemManager").Patch(AccessTools.Method(typeof(ZNetScene), "Awake"),
				prefix: new HarmonyMethod(AccessTools.Method(typeof(PrefabManager), nameof(AddPrefabs))),
				postfix: new HarmonyMethod(AccessTools.Method(typeof(PrefabManager), nameof(AddDrops))));
		}

		public static GameObject RegisterPrefab(AssetBundle assets, string prefabName)
		{
			GameObject prefab = assets.LoadAsset<GameObject>(prefabName);
			prefabs.Add(prefab);
			return prefab;
		}

		private static void AddPrefabs(ZNetScene __instance) => __instance.m_prefabs.AddRange(prefabs);

		private static void AddDrops(ZNetScene __instance)
		{
			foreach (Item item in Item.items)
			{
				foreach (string creatureName in item.DropsFrom.creatures)
				{
					CharacterDrop drops = __instance.GetPrefab(creatureName)?.GetComponent<CharacterDrop>();
					if (drops == null)
					{
						Debug.Log($"[ItemManager] {item.Prefab.name}: no creature {creatureName} with drops");
						continue;
					}
					drops.m_drops.Add(new CharacterDrop.Drop { m_prefab = item.Prefab });
				}
			}
		}
	}
}
