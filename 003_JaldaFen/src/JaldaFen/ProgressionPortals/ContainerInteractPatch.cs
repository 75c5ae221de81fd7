/*
 * Before a container interaction runs, refreshes the teleport flags of the container's items
 * through the item manager.
 */
using HarmonyLib;

namespace JaldaFen.ProgressionPortals
{
	[HarmonyPatch(typeof(Container), "Interact")]
	public static class ContainerInteractPatch
	{
		[HarmonyPrefix]
		static void Prefix(ref Container __instance)
		{
            ProgressionPortals.ItemManager.SetInvTeleportability(__instance.GetInventory());
        }
	}
}
