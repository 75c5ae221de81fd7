/*
 * Checks what OreMines builds from its settings file and asset bundles on the shared loaded game.
 * That covers the config entries and their sync registration, the sixteen mine locations with
 * their spawners, keys, effects and deposit drop tables, and settings changed while the game runs.
 * The user edits written by Loaded show up here as values read from the file or clamped to a
 * range. Tests that change a setting set it back, because later tests use the same game.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using BepInEx.Bootstrap;
using OreMines;
using OreMines.Functions;
using ServerSync;
using UnityEngine;
using Xunit;

namespace Tests;

public class OreMinesTests
{
	/// <summary>
	/// Two mines per ore, in world-generator order: Flint01, Flint02, Copper01 and so on. Index 2
	/// is BOM_CopperMine01 and index 6 is BOM_CoalMine01.
	/// </summary>
	private static readonly string[] mines = new[] { "Flint", "Copper", "Tin", "Coal", "Iron", "Silver", "BlackMetal", "Flametal" }
		.SelectMany(ore => new[] { $"BOM_{ore}Mine01", $"BOM_{ore}Mine02" }).ToArray();

	public OreMinesTests() => Loaded.Reset();

	private static GameObject Mine(string name) => ZoneSystem.instance.m_locations.Find(location => location.m_prefabName == name).m_prefab;

	/// <summary>
	/// Each deposit's drop table, with MineRock deposits before DropOnDestroyed ones. Inactive
	/// deposits are included.
	/// </summary>
	private static DropTable[] Deposits(string mine) => Mine(mine).GetComponentsInChildren<MineRock>(true).Select(rock => rock.m_dropItems)
		.Concat(Mine(mine).GetComponentsInChildren<DropOnDestroyed>(true).Select(drop => drop.m_dropWhenDestroyed)).ToArray();

	[Fact]
	public void TheSettingsFileHoldsEveryEntryAndTheUsersValuesAndIsSavedAtQuit()
	{
		string path = Path.Combine(Loaded.ConfigPath, "seltetor.OreMines.cfg");
		string file = File.ReadAllText(path);
		// Counts entries written in BepInEx's file format, where each description line is followed
		// by its setting type and default value lines.
		Assert.Equal(94, Regex.Matches(file, @"\[Synced with Server\]\n# Setting type: \w+\n# Default value: ").Count);
		// Counts key-value lines, meaning lines that start with neither '#' nor '[' and contain "
		// = ".
		Assert.Equal(94, Regex.Matches(file, @"^[^#\[\n].* = ", RegexOptions.Multiline).Count);
		// Max = 3 and Copper Deposit DropMin = 2 come from the edited file, not from the defaults.
		Assert.Equal(3, Plugin._copperMineCount.Value);
		Assert.Equal(2, Plugin._copperDepositDropMin.Value);

		Plugin plugin = Chainloader.Plugins.OfType<Plugin>().Single();
		// With saving on set turned off, the change below stays in memory, and the assertion after
		// it proves the file is untouched.
		plugin.Config.SaveOnConfigSet = false;
		Plugin._flintMineCount.Value = 42;
		Assert.DoesNotContain("Max = 42", File.ReadAllText(path));
		// Runs the plug-in's private quit hook, which is expected to write the pending value to
		// the file.
		typeof(Plugin).GetMethod("OnDestroy", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(plugin, null);
		Assert.Contains("Max = 42", File.ReadAllText(path));
		Plugin._flintMineCount.Value = 70;
		plugin.Config.SaveOnConfigSet = true;
	}

	[Fact]
	public void AValueReadFromTheFileIsClampedToItsRange()
	{
		// The file says Reset Day = 0 and Iron Deposit DropMax = 99. The expected 1 and 15 mean
		// these are clamped to the ends of each setting's range.
		Assert.Equal(1, Plugin._resetDay.Value);
		Assert.Equal(15, Plugin._ironDepositDropMax.Value);
	}

	[Fact]
	public void EveryEntryIsRegisteredWithServerSyncWithTheLockingEntryNameAndVersion()
	{
		ConfigSync sync = (ConfigSync)typeof(Plugin).GetField("_configSync", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

		// Distinct makes sure there are 94 different entries, not one entry added several times.
		Assert.Equal(94, sync.Entries.Distinct().Count());
		Assert.Equal("Lock Configuration", sync.LockingEntry.Key);
		Assert.Equal(("seltetor.OreMines", "OreMines", "1.1.7", "1.1.7", true),
			(sync.Name, sync.DisplayName, sync.CurrentVersion, sync.MinimumRequiredVersion, sync.ModRequired));
	}

	[Fact]
	public void TheSixteenMinesReachTheWorldGeneratorWithTheirSettingsAndCreatures()
	{
		// The order is checked as well, which is why the fixed indexes below point at specific
		// mines.
		Assert.Equal(mines, ZoneSystem.instance.m_locations.Select(location => location.m_prefabName));
		ZoneSystem.ZoneLocation copper = ZoneSystem.instance.m_locations[2];
		Assert.Equal((true, Heightmap.Biome.BlackForest, Heightmap.BiomeArea.Median, 3, "OreMines", 400f),
			(copper.m_enable, copper.m_biome, copper.m_biomeArea, copper.m_quantity, copper.m_group, copper.m_minDistanceFromGroup));
		Assert.Equal((0.5f, 150f, 400f, 10000f), (copper.m_minAltitude, copper.m_maxAltitude, copper.m_minDistance, copper.m_maxDistance));
		// Slope rotation being true means the location's Rotation was Slope, by the mapping in
		// LocationManager's AddLocations.
		Assert.Equal((true, true, 0f, 40f, 0f, 3f), (copper.m_clearArea, copper.m_slopeRotation, copper.m_minTerrainDelta,
			copper.m_maxTerrainDelta, copper.m_forestTresholdMin, copper.m_forestTresholdMax));
		// Index 3 is BOM_CopperMine02.
		Assert.Equal(Heightmap.BiomeArea.Edge, ZoneSystem.instance.m_locations[3].m_biomeArea);
		Assert.Equal(Heightmap.Biome.Swamp | Heightmap.Biome.Mountain, ZoneSystem.instance.m_locations[6].m_biome);

		CreatureSpawner[] spawners = mines.SelectMany(mine => Mine(mine).GetComponentsInChildren<CreatureSpawner>(true)).ToArray();
		// AddLocations only logs and skips a spawner name or creature it cannot match, so an
		// unmatched pair would show up here as a null creature prefab.
		Assert.Equal(348, spawners.Length);
		Assert.All(spawners, spawner => Assert.NotNull(spawner.m_creaturePrefab));
		Assert.Equal("Greydwarf_Elite", Mine("BOM_TinMine01").GetComponentsInChildren<CreatureSpawner>(true)
			.Single(spawner => spawner.name == "ExteriorSpawner_GreydwarfElite(3)").m_creaturePrefab.name);
	}

	[Theory]
	[InlineData("BOM_BonemassKey", "Bonemass")]
	[InlineData("BOM_EikthyrKey", "Eikthyr")]
	[InlineData("BOM_CrystalKey", "Dragon")]
	[InlineData("BOM_LavaKey", "SeekerQueen")]
	public void EachBossKeyIsAnItemInTheSceneAndDropsFromItsBoss(string key, string boss)
	{
		GameObject item = Loaded.Game.Scene.GetPrefab(key);

		Assert.NotNull(item.GetComponent<ItemDrop>());
		// Compares object identity: the boss must drop this exact key prefab.
		Assert.Contains(Loaded.Game.Scene.GetPrefab(boss).GetComponent<CharacterDrop>().m_drops, drop => drop.m_prefab == item);
	}

	[Fact]
	public void TheSixEffectsAreInTheScene()
	{
		string[] effects = { "bom_sfx_rock_destroyed", "bom_sfx_rock_hit", "bom_vfx_RockDestroyed_Obsidian", "bom_vfx_RockHit_Obsidian", "bom_sfx_metalgate_close", "bom_sfx_metalgate_open" };

		Assert.All(effects, effect => Assert.Equal(effect, Loaded.Game.Scene.GetPrefab(effect)?.name));
	}

	[Fact]
	public void DepositsGetTheirOreAndSettingsAndDoorsTheirKeys()
	{
		DropTable copper = Deposits("BOM_CopperMine01")[0];
		// The drop minimum of 2 comes from the user's edit to the file.
		Assert.Equal(new[] { ("CopperOre", 0.85f), ("Stone", 1f) }, copper.m_drops.Select(drop => (drop.m_item.name, drop.m_weight)));
		Assert.Equal((1f, 2, 6), (copper.m_dropChance, copper.m_dropMin, copper.m_dropMax));
		DropTable flint = Deposits("BOM_FlintMine02")[0];
		Assert.Equal(new[] { "Flint" }, flint.m_drops.Select(drop => drop.m_item.name));
		Assert.Equal((1f, 6, 8), (flint.m_dropChance, flint.m_dropMin, flint.m_dropMax));

		// One key per ore in the order of the mines array, and each key is repeated below for
		// mines 01 and 02. Flint mines have no key, and the ?. turns that into null.
		string[] keys = { null, "BOM_EikthyrKey", "BOM_EikthyrKey", "CryptKey", "CryptKey", "BOM_BonemassKey", "BOM_CrystalKey", "BOM_LavaKey" };
		Assert.Equal(keys.SelectMany(key => new[] { key, key }), mines.Select(mine => Mine(mine).GetComponentInChildren<Door>(true).m_keyItem?.name));
	}

	[Fact]
	public void ADropSettingChangedWhileTheGameRunsReachesEveryDepositOfThatOreAndNoOther()
	{
		Loaded.Game.Do("set 04- Copper Mine/Copper Deposit DropChance=0.5");
		try
		{
			Assert.All(mines, mine => Assert.All(Deposits(mine),
				deposit => Assert.Equal(mine.StartsWith("BOM_Copper") ? 0.5f : 1f, deposit.m_dropChance)));
		}
		finally
		{
			// Runs in finally, so a failed assertion still puts the drop chance back for later
			// tests.
			Loaded.Game.Do("set 04- Copper Mine/Copper Deposit DropChance=1");
		}
	}

	[Theory]
	[InlineData(Plugin.Toggle.On, 10)]
	[InlineData(Plugin.Toggle.Off, 1)]
	public void StackableKeysMakesKeysStackToTenElseOne(Plugin.Toggle stackable, int stackSize)
	{
		// The value is set directly, so InitMine is run again to apply it to the key prefabs.
		Plugin._stackableKeys.Value = stackable;
		MineSetup.InitMine(Loaded.Game.Scene);

		Assert.All(new[] { "BOM_BonemassKey", "BOM_EikthyrKey", "BOM_CrystalKey", "BOM_LavaKey", "CryptKey" },
			key => Assert.Equal(stackSize, Loaded.Game.Scene.GetPrefab(key).GetComponent<ItemDrop>().m_itemData.m_shared.m_maxStackSize));
		Plugin._stackableKeys.Value = Plugin.Toggle.Off;
		// Puts the keys back at a stack size of 1 for later tests.
		MineSetup.InitMine(Loaded.Game.Scene);
	}

	[Fact]
	public void TranslationsAreLoadedAtStart()
	{
		// The Localizer logs the name of the calling assembly, so this line shows that the
		// OreMines assembly called Load while the game was loading.
		Assert.Contains("[Localizer] OreMines", Loaded.LoadLog);
	}
}
