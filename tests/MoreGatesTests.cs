/*
 * Checks that MoreGates puts each prefab from its asset bundle into the scene under its own name
 * and onto the hammer's piece table in the same order. The list of names is read from the
 * plug-in's private field, so the tests follow that list.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx.Bootstrap;
using MoreGates;
using Xunit;

namespace Tests;

public class MoreGatesTests
{
	public MoreGatesTests() => Loaded.Reset();

	/// <summary>The prefab names of the bundle's 34 asset paths.</summary>
	private static string[] Gates => ((List<string>)typeof(Mod).GetField("moreGatesList", BindingFlags.Instance | BindingFlags.NonPublic)
		.GetValue(Chainloader.Plugins.OfType<Mod>().Single())).Select(Path.GetFileNameWithoutExtension).ToArray();

	[Fact]
	public void TheBundlesPrefabsAreInTheSceneUnderTheirNames()
	{
		Assert.Equal(34, Gates.Length);
		Assert.Equal("h_drawbridge01", Gates.First());
		Assert.Equal("corewood_stack", Gates.Last());
		Assert.All(Gates, gate => Assert.Equal(gate, Loaded.Game.Scene.GetPrefab(gate)?.name));
	}

	[Fact]
	public void TheSamePrefabsAreOnTheHammersPieceTable()
	{
		// Single also fails if more than one live table has this name.
		PieceTable hammer = UnityEngine.Resources.FindObjectsOfTypeAll<PieceTable>().Single(table => table.name == "_HammerPieceTable");

		// Assert.Equal compares the sequences in order, so the table must hold exactly these
		// prefabs in list order.
		Assert.Equal(Gates.Select(Loaded.Game.Scene.GetPrefab), hammer.m_pieces);
	}
}
