// Stand-in for the one member of HarmonyX (the Harmony that BepInEx ships) that Lib.Harmony lacks
// and MoreGates calls: UnpatchSelf removes every patch of this Harmony instance.
namespace HarmonyLib
{
	public static class HarmonyXExtensions
	{
		public static void UnpatchSelf(this Harmony harmony) => harmony.UnpatchAll(harmony.Id);
	}
}
