/*
 * After the inventory screen opens, refreshes the teleport flags on the local player's items
 * through the item manager.
 */
using HarmonyLib;

namespace JaldaFen.ProgressionPortals
{
    [HarmonyPatch(typeof(InventoryGui), "Show")]
    public static class InventoryShowPatch
    {
        [HarmonyPostfix]
        static void Postfix()
        {
            ProgressionPortals.ItemManager.SetInvTeleportability(Player.m_localPlayer.GetInventory());
        }
    }
}
