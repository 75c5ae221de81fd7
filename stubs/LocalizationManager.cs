// Stand-in for the LocalizationManager library (plain): no translations ship, so Load only logs
// that it ran for the calling plug-in.
using System.Reflection;
using System.Runtime.CompilerServices;

namespace LocalizationManager
{
	public static class Localizer
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Load() => UnityEngine.Debug.Log($"[Localizer] {Assembly.GetCallingAssembly().GetName().Name}: no translations to load");
	}
}
