/*
 * Replaces the inventory teleport check. Items already blocked, or every item when CheckAllItems
 * is on, are judged by the item manager, and each verdict is written back to the item's flag.
 */
using HarmonyLib;
using UnityEngine;

namespace JaldaFen.ProgressionPortals
{
	
	[HarmonyPatch(typeof(Inventory), "IsTeleportable")]
	public static class InventoryTeleportablePatch
	{
		[HarmonyPrefix]
		static bool Prefix(ref bool __result, Inventory __instance)
		{
			ItemDrop.ItemData[] items = __instance.GetAllItems().ToArray();
			for (int i = 0; i < __instance.GetAllItems().Count; i++)
			{
				ItemDrop.ItemData item = items[i];
				if (!item.m_shared.m_teleportable || ProgressionPortals.Configuration.CheckAllItems)
				{
					if (ProgressionPortals.ItemManager.CanItemTeleport(Player.m_localPlayer, item.m_shared.m_name))
					{
						item.m_shared.m_teleportable = true;
					}
					else
					{
						item.m_shared.m_teleportable = false;
						__result = false;
						// Returning false skips the game's own IsTeleportable, so this verdict is
						// final; the first failing item ends the scan.
						return false;
					}
				}
			}

			__result = true;
			return false;
		}
	}
}
