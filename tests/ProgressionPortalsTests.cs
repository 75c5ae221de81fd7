/*
 * Checks the ProgressionPortals plug-in by rewriting its two files in a subfolder of the config
 * path and reloading it. The tests then give items, stash items or learn materials through game
 * commands and ask the portal whether the player may pass. Item flags and the player's known
 * materials are reset for each test. Learned materials and given items add up across Passes calls
 * within a single test. The last test checks the debug helpers' log output.
 */
using System;
using System.IO;
using System.Linq;
using BepInEx.Bootstrap;
using JaldaFen.ProgressionPortals;
using Nortenex.ProgressivePortals;
using Xunit;

namespace Tests;

public class ProgressionPortalsTests
{
	private const string Allowed = "the portal lets you pass";
	/// <summary>
	/// Both settings off. Tests use this when only the rules file matters.
	/// </summary>
	private const string Defaults = "CheckAllItems=false\nBlockByDefault=false\n";
	private static readonly string folder = Path.Combine(Loaded.ConfigPath, "ProgressionPortals");

	public ProgressionPortalsTests() => Loaded.Reset();

	private static Config Configuration => ProgressionPortals.Configuration;

	/// <summary>
	/// The shared item data whose teleport flag the plug-in sets. Loaded.Reset restores this flag
	/// before each test.
	/// </summary>
	private static ItemDrop.ItemData.SharedData Item(string prefab) => Loaded.Game.Scene.GetPrefab(prefab).GetComponent<ItemDrop>().m_itemData.m_shared;

	/// <summary>Writes both files, or removes the one given as null as at a first start, then reloads; returns what it logged.</summary>
	private static string Use(string config, string requirements)
	{
		Directory.CreateDirectory(folder);
		// A null text deletes the file, as at a first start. File.Delete does not throw when the
		// file is already missing.
		foreach ((string name, string text) in new[] { ("ProgressionPortals.config", config), ("TeleportRequirements.config", requirements) })
		{
			if (text == null) File.Delete(Path.Combine(folder, name));
			else File.WriteAllText(Path.Combine(folder, name), text);
		}
		// Reload is passed as a method group, and its console output is captured and returned.
		return Loaded.Log(Chainloader.Plugins.OfType<ProgressionPortals>().Single().Reload);
	}

	private static bool Passes(params string[] actions)
	{
		foreach (string action in actions)
		{
			Loaded.Game.Do(action);
		}
		// Only this exact answer counts as passing. Any other message counts as a refusal.
		return Loaded.Game.Do("portal") == Allowed;
	}

	[Fact]
	public void TheFirstStartWritesTheSettingsFileAndLaterStartsReadIt()
	{
		Assert.Contains("Starting with default configuration", Loaded.LoadLog);
		Assert.Contains("Starting with default configuration", Use(null, null));
		// With the file deleted, the reload writes both settings back with the value false.
		Assert.Equal(new[] { "CheckAllItems=false", "BlockByDefault=false" }, File.ReadAllLines(Path.Combine(folder, "ProgressionPortals.config")));

		// A blank line and a line without '=' are passed over.
		string log = Use("CheckAllItems=On\n\nmy settings\nBlockByDefault=TRUE\n", null);

		// "On" and "TRUE" are both read as true, and the blank line and the line without '='
		// change nothing.
		Assert.True(Configuration.CheckAllItems && Configuration.BlockByDefault);
		Assert.Contains("Starting with BlockByDefault enabled", log);
	}

	[Theory]
	[InlineData("true", true)]
	[InlineData("ON", true)]
	[InlineData("False", false)]
	[InlineData("off", false)]
	[InlineData("yes", false)]
	public void SettingsReadTrueAndOnInAnyCaseAsTrueAndAnyOtherWordAsFalse(string word, bool value)
	{
		Use($"CheckAllItems={word}\nBlockByDefault=false\n", null);

		Assert.Equal(value, Configuration.CheckAllItems);
	}

	[Fact]
	public void TheFirstStartWritesTheEighteenDefaultRules()
	{
		// With the rules file deleted, the reload writes the default rules.
		Use(Defaults, null);
		string[] rules = File.ReadAllLines(Path.Combine(folder, "TeleportRequirements.config"));

		Assert.Equal(18, rules.Length);
		Assert.Contains("$item_ironpit: $item_trophy_shamanbro, $item_trophy_brutebro", rules);
	}

	[Fact]
	public void ARequirementsFileSkipsBlankAndCommentLinesAndReportsALineWithTwoColons()
	{
		// Were the repeated blank or comment lines read as rules, the second would throw.
		string log = Use("CheckAllItems=true\nBlockByDefault=false\n",
			"-- my rules\n\n-- my rules\n\n$item_copperore: $item_wishbone\n$item_tinore: $item_cryptkey: $item_wishbone\n");

		// The line with two colons is skipped, so TinOre has no rule at all.
		Assert.Contains("Skipping invalid requirement: $item_tinore: $item_cryptkey: $item_wishbone", log);
		Assert.True(Passes("give TinOre"));
		// CopperOre needs $item_wishbone, which is learned only on the next line.
		Assert.False(Passes("give CopperOre"));
		Assert.True(Passes("learn $item_wishbone"));
	}

	[Fact]
	public void APortalRefusesAnItemWhoseMaterialsThePlayerDoesNotKnowAndAllowsItOnceKnown()
	{
		Use(null, null);

		// Under the default rules, CopperOre is refused until $item_cryptkey is known.
		Assert.False(Passes("give CopperOre 1"));
		Assert.True(Passes("learn $item_cryptkey"));
	}

	[Fact]
	public void ARuleWithSeveralMaterialsNeedsAllOfThem()
	{
		Use(Defaults, "$item_copperore: $item_wishbone, $item_dragontear\n");

		// Knowing one of the two materials is not enough.
		Assert.False(Passes("give CopperOre", "learn $item_wishbone"));
		Assert.True(Passes("learn $item_dragontear"));
	}

	[Theory]
	[InlineData("true", false)]
	[InlineData("false", true)]
	public void WithCheckAllItemsBlockByDefaultDecidesForAnUnlistedItem(string blockByDefault, bool passes)
	{
		Use($"CheckAllItems=true\nBlockByDefault={blockByDefault}\n", "$item_copperore: $item_cryptkey\n");

		// Flint has no rule here, so BlockByDefault decides whether it passes.
		Assert.Equal(passes, Passes("give Flint"));
	}

	[Theory]
	[InlineData("false", true)]
	[InlineData("true", false)]
	public void AnItemTeleportableByDefaultIsCheckedOnlyWithCheckAllItems(string checkAllItems, bool passes)
	{
		Use($"CheckAllItems={checkAllItems}\nBlockByDefault=false\n", "$item_flint: $item_wishbone\n");

		// Flint has a rule but is teleportable by default, so the rule is applied only when
		// CheckAllItems is on.
		Assert.Equal(passes, Passes("give Flint"));
	}

	[Fact]
	public void TheFirstFailingItemDecidesAndLaterItemsKeepTheirFlag()
	{
		Use("CheckAllItems=true\nBlockByDefault=false\n", "$item_copperore: $item_wishbone\n$item_flint: $item_dragontear\n");

		// CopperOre is given first and fails. The check stops there, so Flint keeps its own flag.
		Assert.False(Passes("give CopperOre", "give Flint"));
		Assert.Equal((false, true), (Item("CopperOre").m_teleportable, Item("Flint").m_teleportable));
	}

	[Fact]
	public void OpeningTheInventoryOrAChestSetsEachItemsTeleportFlag()
	{
		Use(null, null);
		Loaded.Game.Do("learn $item_cryptkey");
		Loaded.Game.Do("give CopperOre");
		Loaded.Game.Do("stash TinOre");

		Loaded.Game.Do("inventory");
		// Opening the inventory sets flags only for the player's own items. TinOre, which is only
		// in the chest, stays not teleportable until the chest is opened.
		Assert.Equal((true, false), (Item("CopperOre").m_teleportable, Item("TinOre").m_teleportable));
		Loaded.Game.Do("chest");
		Assert.True(Item("TinOre").m_teleportable);
	}

	[Fact]
	public void ReloadReadsBothFilesAgainAndReplacesTheRules()
	{
		Use(null, null);
		Use("CheckAllItems=true\nBlockByDefault=false\n", "$item_copperore: $item_wishbone\n");

		Assert.True(Configuration.CheckAllItems);
		// The first reload's default rules are gone: knowing $item_cryptkey no longer lets
		// CopperOre pass.
		Assert.False(Passes("give CopperOre", "learn $item_cryptkey"));
		Assert.True(Passes("learn $item_wishbone"));
	}

	[Fact]
	public void DebugHelpersLogOneLineARecipeAndEveryPieceOfEveryPieceTable()
	{
		// Builds a recipe requirement from a scene item and an amount.
		Piece.Requirement Needs(string item, int amount) => new() { m_resItem = Loaded.Game.Scene.GetPrefab(item).GetComponent<ItemDrop>(), m_amount = amount };
		Recipe[] recipes =
		{
			new() { name = "Club", m_resources = new[] { Needs("Stone", 2), Needs("Flint", 1) } },
			new() { name = "Torch", m_resources = new[] { Needs("Coal", 1) } }
		};

		// One line per recipe, and each requirement is followed by "; ".
		Assert.Equal("Club (Stone x2; Flint x1; )\nTorch (Coal x1; )\n", Loaded.Log(() => DebugUtil.PrintRecipes(recipes)));
		string[] pieces = Loaded.Log(DebugUtil.GetPieceTable).Split('\n', StringSplitOptions.RemoveEmptyEntries);
		// The 34 pieces are the MoreGates gates on the hammer's table. Removing empty entries
		// drops the text after the final newline.
		Assert.Equal(34, pieces.Length);
		Assert.Equal("h_drawbridge01", pieces[0]);
	}
}
