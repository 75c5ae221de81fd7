/*
 * Checks that the loader has started the expected plug-ins with their Harmony patches, and that
 * bad text commands to the game come back as a one-line report. The constructor calls Loaded.Reset
 * before each test.
 */
using System.Linq;
using BepInEx.Bootstrap;
using HarmonyLib;
using Xunit;

namespace Tests;

public class StartTests
{
	/// <summary>
	/// xUnit builds a fresh instance for every test case, including each InlineData row, so no
	/// state carries from one case to the next.
	/// </summary>
	public StartTests() => Loaded.Reset();

	[Fact]
	public void TheLoaderLoadsTheThreePlugInsAndJotunnLibAndRunsTheirAwake()
	{
		// Ordinal sorting fixes the expected order whatever order the plug-ins loaded in;
		// uppercase "J" sorts before lowercase "c", so JaldaFen comes first.
		Assert.Equal(new[] { "JaldaFen.ProgressionPortals", "com.bepinex.plugins.jotunnlib", "fenvivio.Moregates", "seltetor.OreMines" },
			Chainloader.Plugins.Select(plugin => plugin.Info.GUID).OrderBy(guid => guid, System.StringComparer.Ordinal));
		Assert.True(Harmony.HasAnyPatches("seltetor.OreMines"));
		Assert.True(Harmony.HasAnyPatches("JaldaFen.ProgressionPortals"));
		Assert.True(Harmony.HasAnyPatches("com.bepinex.plugins.jotunnlib"));
		// MoreGates' Awake subscribed to JotunnLib's events, which put its gates into the scene.
		Assert.NotNull(Loaded.Game.Scene.GetPrefab("h_chain"));
	}

	[Theory]
	[InlineData("give NoSuchThing", "error: no item prefab named NoSuchThing")]
	[InlineData("give", "error: missing argument: a prefab")]
	[InlineData("give Flint many", "error: ")]
	[InlineData("mine BOM_GoldMine01", "error: no mine location named BOM_GoldMine01")]
	[InlineData("set General=On", "error: write it as set <section>/<key>=<value>")]
	[InlineData("fly", "no such action: fly")]
	public void AWrongNameOrAMissingArgumentIsReportedInOneLine(string action, string report)
	{
		string answer = Loaded.Game.Do(action);

		// StartsWith lets extra text follow the prefix, so the "give Flint many" case only needs
		// to start with "error: ".
		Assert.StartsWith(report, answer);
		Assert.DoesNotContain("\n", answer);
	}
}
