using HarmonyLib;
using OreMines.Functions;

namespace OreMines.Patches;

/// <summary>
/// When a door opens, MineReset takes the key and generates the ore veins if it is a mine's door.
/// </summary>
[HarmonyPatch(typeof(Door), "Interact")]
public static class DoorPatch
{
	[HarmonyPostfix]
	private static void Postfix(Door __instance, Humanoid character, bool __result)
	{
		if (__result)
		{
			MineReset.OnDoorOpened(__instance, character);
		}
	}
}
