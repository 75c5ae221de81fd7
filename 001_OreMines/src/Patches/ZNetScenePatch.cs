using HarmonyLib;
using OreMines.Functions;

namespace OreMines.Patches;

/// <summary>
/// Once the game's scene has indexed its prefabs, the mines' deposits and doors get the game's
/// ores and keys.
/// </summary>
[HarmonyPatch(typeof(ZNetScene), "Awake")]
public static class ZNetScenePatch
{
	[HarmonyPostfix]
	private static void Postfix(ZNetScene __instance)
	{
		MineSetup.InitMine(__instance);
	}
}
