/*
 * Sets up sixteen spawnable mine locations, two variants for each of eight ore types, from one
 * asset bundle, along with four key items and six sound and visual effect prefabs. Init runs
 * first: it loads each mine prefab into a static field, wraps it in a LocationManager Location
 * whose placement rules come from the plugin's config entries, and lists the creatures for its
 * named spawner children. InitMine runs later with a ZNetScene and reads those same static fields.
 * It replaces each mine's mineable drop tables with ore from the scene, ties the drop chance and
 * the drop min and max to live config changes, and sets the item that opens the mine's door.
 * Calling InitMine before Init meets null fields, because every prefab field is only assigned
 * inside Init.
 */
using System.Collections.Generic;
using LocationManager;
using BepInEx.Configuration;
using ItemManager;
using UnityEngine;

namespace OreMines.Functions;

/// <summary>
/// Static holder for the mine prefabs. Init and the per-mine methods share state only through the
/// static fields below, so they must run in the order Init, then InitMine.
/// </summary>
public static class MineSetup
{
	/// <summary>
	/// Bundle opened in Init. Every prefab, item and effect in this class is loaded from it by
	/// name, so all of those lookups depend on this being assigned first.
	/// </summary>
	private static AssetBundle _mineBundle = null!;

	/// <summary>
	/// Sixteen prefab fields, two per ore type. The 01 variant is placed on the biome's Median area
	/// and the 02 variant on its Edge, except for silver, which uses Everything for both. The
	/// null-forgiving initialiser leaves them truly null until Init runs, and the Mines array reads
	/// them in this same order.
	/// </summary>
	private static GameObject _flintMine01 = null!;
	private static GameObject _flintMine02 = null!;
	private static GameObject _copperMine01 = null!;
	private static GameObject _copperMine02 = null!;
	private static GameObject _tinMine01 = null!;
	private static GameObject _tinMine02 = null!;
	private static GameObject _coalMine01 = null!;
	private static GameObject _coalMine02 = null!;
	private static GameObject _ironMine01 = null!;
	private static GameObject _ironMine02 = null!;
	private static GameObject _silverMine01 = null!;
	private static GameObject _silverMine02 = null!;
	private static GameObject _blackMetalMine01 = null!;
	private static GameObject _blackMetalMine02 = null!;
	private static GameObject _flametalMine01 = null!;
	private static GameObject _flametalMine02 = null!;

	/// <summary>
	/// The sixteen mine prefabs, so that the door patch can tell a mine's door from any other.
	/// </summary>
	internal static GameObject[] Mines => new[]
	{
		_flintMine01, _flintMine02, _copperMine01, _copperMine02, _tinMine01, _tinMine02, _coalMine01, _coalMine02,
		_ironMine01, _ironMine02, _silverMine01, _silverMine02, _blackMetalMine01, _blackMetalMine02, _flametalMine01, _flametalMine02
	};

	/// <summary>
	/// Builds and registers every mine location and mod item. Each mine repeats one pattern: load
	/// the prefab, construct a Location from config values, pass the prefab to ShaderReplacer, then
	/// name the spawner children and the creature each one spawns. All config values are read once
	/// here, when each Location is constructed, so a change made later is not seen by these
	/// placement settings.
	/// </summary>
	public static void Init()
	{
		// Opens the bundle named minebundle under assets through LocationManager's prefab manager.
		// The same bundle object is then reused for the Item registrations near the end of this
		// method.
		_mineBundle = Location.PrefabManager.RegisterAssetBundle("minebundle", "assets");

		// A static switch on Location, set before any Location is constructed below, so it is in
		// effect for all sixteen of them.
		Location.ConfigurationEnabled = true;

		// The asset name must match the prefab inside the bundle exactly. The loaded object is
		// kept in the static field because InitMine edits this same prefab later.
		_flintMine01 = _mineBundle.LoadAsset<GameObject>("BOM_FlintMine01");

		// Shared rules for every mine: CanSpawn is true only when the ore's toggle is On, the area
		// is cleared, the rotation follows the slope, and height delta is 0 to 40. Both variants
		// of an ore read the same Count, biome, group distance, altitude and distance settings.
		// For example, a flint count of 5 gives 5 to this Location and 5 to the 02 one. All
		// sixteen share the group name OreMines, and each ore applies its own minimum distance
		// from that group.
		Location flintLocation01 = new(_flintMine01)
		{
			CanSpawn = Plugin._enableFlintMine.Value == Plugin.Toggle.On,
			ClearArea = true,
			Biome = Plugin._flintMineBiome.Value,
			SpawnArea = Heightmap.BiomeArea.Median,
			Count = Plugin._flintMineCount.Value,
			GroupName = "OreMines",
			MinimumDistanceFromGroup = Plugin._flintMineMinDistanceFromGroup.Value,
			Rotation = Rotation.Slope,
			HeightDelta = new Range(0f, 40f),
			ForestThreshold = new Range(0f, 1f),
			SpawnAltitude = new Range(Plugin._flintMineSpawnAltitudeMin.Value, Plugin._flintMineSpawnAltitudeMax.Value),
			SpawnDistance = new Range(Plugin._flintMineSpawnDistanceMin.Value, Plugin._flintMineSpawnDistanceMax.Value)
		};

		// Each prefab goes through ShaderReplacer right after its Location is created and before
		// its spawners are listed. The same call is applied to the environment zone object further
		// down.
		ShaderReplacer.Replace(_flintMine01);

		// The first argument must match a child object's name in the prefab exactly, including any
		// spaces and suffixes such as " (1)". The second is the creature prefab it gets. This
		// variant has ten Spawner_ entries and four ExteriorSpawner_ entries, fourteen in all, and
		// every one uses Neck.
		flintLocation01.CreatureSpawner.Add("Spawner_Neck", "Neck");
		flintLocation01.CreatureSpawner.Add("Spawner_Neck2", "Neck");
		flintLocation01.CreatureSpawner.Add("Spawner_Neck3", "Neck");
		flintLocation01.CreatureSpawner.Add("Spawner_Neck4", "Neck");
		flintLocation01.CreatureSpawner.Add("Spawner_Neck5", "Neck");
		flintLocation01.CreatureSpawner.Add("Spawner_Neck6", "Neck");
		flintLocation01.CreatureSpawner.Add("Spawner_Neck7", "Neck");
		flintLocation01.CreatureSpawner.Add("Spawner_Neck8", "Neck");
		flintLocation01.CreatureSpawner.Add("Spawner_Neck9", "Neck");
		flintLocation01.CreatureSpawner.Add("Spawner_Neck10", "Neck");
		flintLocation01.CreatureSpawner.Add("ExteriorSpawner_Neck", "Neck");
		flintLocation01.CreatureSpawner.Add("ExteriorSpawner_Neck (1)", "Neck");
		flintLocation01.CreatureSpawner.Add("ExteriorSpawner_Neck (2)", "Neck");
		flintLocation01.CreatureSpawner.Add("ExteriorSpawner_Neck (3)", "Neck");

		// Second flint variant. It differs from the first only in being placed on the biome Edge
		// instead of the Median and in using Boar for its exterior spawners.
		_flintMine02 = _mineBundle.LoadAsset<GameObject>("BOM_FlintMine02");

		// Same ore-specific settings as the first flint Location. Forest threshold here is 0 to 1,
		// as for silver. The copper, tin, coal, iron, black metal and flametal mines use 0 to 3.
		Location flintLocation02 = new(_flintMine02)
		{
			CanSpawn = Plugin._enableFlintMine.Value == Plugin.Toggle.On,
			ClearArea = true,
			Biome = Plugin._flintMineBiome.Value,
			SpawnArea = Heightmap.BiomeArea.Edge,
			Count = Plugin._flintMineCount.Value,
			GroupName = "OreMines",
			MinimumDistanceFromGroup = Plugin._flintMineMinDistanceFromGroup.Value,
			Rotation = Rotation.Slope,
			HeightDelta = new Range(0f, 40f),
			ForestThreshold = new Range(0f, 1f),
			SpawnAltitude = new Range(Plugin._flintMineSpawnAltitudeMin.Value, Plugin._flintMineSpawnAltitudeMax.Value),
			SpawnDistance = new Range(Plugin._flintMineSpawnDistanceMin.Value, Plugin._flintMineSpawnDistanceMax.Value)
		};

		ShaderReplacer.Replace(_flintMine02);

		// The interior list matches the first flint variant, ten Neck entries.
		flintLocation02.CreatureSpawner.Add("Spawner_Neck", "Neck");
		flintLocation02.CreatureSpawner.Add("Spawner_Neck2", "Neck");
		flintLocation02.CreatureSpawner.Add("Spawner_Neck3", "Neck");
		flintLocation02.CreatureSpawner.Add("Spawner_Neck4", "Neck");
		flintLocation02.CreatureSpawner.Add("Spawner_Neck5", "Neck");
		flintLocation02.CreatureSpawner.Add("Spawner_Neck6", "Neck");
		flintLocation02.CreatureSpawner.Add("Spawner_Neck7", "Neck");
		flintLocation02.CreatureSpawner.Add("Spawner_Neck8", "Neck");
		flintLocation02.CreatureSpawner.Add("Spawner_Neck9", "Neck");
		flintLocation02.CreatureSpawner.Add("Spawner_Neck10", "Neck");
		// The four exterior spawners here use Boar, where the first variant used Neck.
		flintLocation02.CreatureSpawner.Add("ExteriorSpawner_Boar", "Boar");
		flintLocation02.CreatureSpawner.Add("ExteriorSpawner_Boar (1)", "Boar");
		flintLocation02.CreatureSpawner.Add("ExteriorSpawner_Boar (2)", "Boar");
		flintLocation02.CreatureSpawner.Add("ExteriorSpawner_Boar (3)", "Boar");

		// Copper variant one. Like the iron, silver, black metal and flametal mines, its mineable
		// pieces are MineRock components, and those are what CopperMine01 edits in InitMine.
		_copperMine01 = _mineBundle.LoadAsset<GameObject>("BOM_CopperMine01");

		// Copper reads the copper config entries and uses a forest threshold of 0 to 3.
		Location copperLocation01 = new(_copperMine01)
		{
			CanSpawn = Plugin._enableCopperMine.Value == Plugin.Toggle.On,
			ClearArea = true,
			Biome = Plugin._copperMineBiome.Value,
			SpawnArea = Heightmap.BiomeArea.Median,
			Count = Plugin._copperMineCount.Value,
			GroupName = "OreMines",
			MinimumDistanceFromGroup = Plugin._copperMineMinDistanceFromGroup.Value,
			Rotation = Rotation.Slope,
			HeightDelta = new Range(0f, 40f),
			ForestThreshold = new Range(0f, 3f),
			SpawnAltitude = new Range(Plugin._copperMineSpawnAltitudeMin.Value, Plugin._copperMineSpawnAltitudeMax.Value),
			SpawnDistance = new Range(Plugin._copperMineSpawnDistanceMin.Value, Plugin._copperMineSpawnDistanceMax.Value)
		};

		// The shader pass comes before spawner registration, the same order as for every other
		// mine.
		ShaderReplacer.Replace(_copperMine01);

		// Eighteen Spawner_Skeleton entries, numbered from the unsuffixed name up to 18, followed
		// by four exterior Skeleton spawners, twenty-two in all. Each name must exist in the
		// prefab as written.
		copperLocation01.CreatureSpawner.Add("Spawner_Skeleton", "Skeleton");
		copperLocation01.CreatureSpawner.Add("Spawner_Skeleton2", "Skeleton");
		copperLocation01.CreatureSpawner.Add("Spawner_Skeleton3", "Skeleton");
		copperLocation01.CreatureSpawner.Add("Spawner_Skeleton4", "Skeleton");
		copperLocation01.CreatureSpawner.Add("Spawner_Skeleton5", "Skeleton");
		copperLocation01.CreatureSpawner.Add("Spawner_Skeleton6", "Skeleton");
		copperLocation01.CreatureSpawner.Add("Spawner_Skeleton7", "Skeleton");
		copperLocation01.CreatureSpawner.Add("Spawner_Skeleton8", "Skeleton");
		copperLocation01.CreatureSpawner.Add("Spawner_Skeleton9", "Skeleton");
		copperLocation01.CreatureSpawner.Add("Spawner_Skeleton10", "Skeleton");
		copperLocation01.CreatureSpawner.Add("Spawner_Skeleton11", "Skeleton");
		copperLocation01.CreatureSpawner.Add("Spawner_Skeleton12", "Skeleton");
		copperLocation01.CreatureSpawner.Add("Spawner_Skeleton13", "Skeleton");
		copperLocation01.CreatureSpawner.Add("Spawner_Skeleton14", "Skeleton");
		copperLocation01.CreatureSpawner.Add("Spawner_Skeleton15", "Skeleton");
		copperLocation01.CreatureSpawner.Add("Spawner_Skeleton16", "Skeleton");
		copperLocation01.CreatureSpawner.Add("Spawner_Skeleton17", "Skeleton");
		copperLocation01.CreatureSpawner.Add("Spawner_Skeleton18", "Skeleton");
		// The exterior spawners use the suffixes (1) to (3) after a bare first name, a different
		// scheme from the interior numbering.
		copperLocation01.CreatureSpawner.Add("ExteriorSpawner_Skeleton", "Skeleton");
		copperLocation01.CreatureSpawner.Add("ExteriorSpawner_Skeleton (1)", "Skeleton");
		copperLocation01.CreatureSpawner.Add("ExteriorSpawner_Skeleton (2)", "Skeleton");
		copperLocation01.CreatureSpawner.Add("ExteriorSpawner_Skeleton (3)", "Skeleton");

		// Copper variant two, on the biome Edge, reading the same copper config entries as variant
		// one.
		_copperMine02 = _mineBundle.LoadAsset<GameObject>("BOM_CopperMine02");

		// The values match copperLocation01 except SpawnArea, so changing one copper setting
		// affects both variants.
		Location copperLocation02 = new(_copperMine02)
		{
			CanSpawn = Plugin._enableCopperMine.Value == Plugin.Toggle.On,
			ClearArea = true,
			Biome = Plugin._copperMineBiome.Value,
			SpawnArea = Heightmap.BiomeArea.Edge,
			Count = Plugin._copperMineCount.Value,
			GroupName = "OreMines",
			MinimumDistanceFromGroup = Plugin._copperMineMinDistanceFromGroup.Value,
			Rotation = Rotation.Slope,
			HeightDelta = new Range(0f, 40f),
			ForestThreshold = new Range(0f, 3f),
			SpawnAltitude = new Range(Plugin._copperMineSpawnAltitudeMin.Value, Plugin._copperMineSpawnAltitudeMax.Value),
			SpawnDistance = new Range(Plugin._copperMineSpawnDistanceMin.Value, Plugin._copperMineSpawnDistanceMax.Value)
		};

		ShaderReplacer.Replace(_copperMine02);

		// Sixteen interior Skeleton spawners plus four exterior ones, twenty in all, two fewer
		// interior than variant one.
		copperLocation02.CreatureSpawner.Add("Spawner_Skeleton", "Skeleton");
		copperLocation02.CreatureSpawner.Add("Spawner_Skeleton2", "Skeleton");
		copperLocation02.CreatureSpawner.Add("Spawner_Skeleton3", "Skeleton");
		copperLocation02.CreatureSpawner.Add("Spawner_Skeleton4", "Skeleton");
		copperLocation02.CreatureSpawner.Add("Spawner_Skeleton5", "Skeleton");
		copperLocation02.CreatureSpawner.Add("Spawner_Skeleton6", "Skeleton");
		copperLocation02.CreatureSpawner.Add("Spawner_Skeleton7", "Skeleton");
		copperLocation02.CreatureSpawner.Add("Spawner_Skeleton8", "Skeleton");
		copperLocation02.CreatureSpawner.Add("Spawner_Skeleton9", "Skeleton");
		copperLocation02.CreatureSpawner.Add("Spawner_Skeleton10", "Skeleton");
		copperLocation02.CreatureSpawner.Add("Spawner_Skeleton11", "Skeleton");
		copperLocation02.CreatureSpawner.Add("Spawner_Skeleton12", "Skeleton");
		copperLocation02.CreatureSpawner.Add("Spawner_Skeleton13", "Skeleton");
		copperLocation02.CreatureSpawner.Add("Spawner_Skeleton14", "Skeleton");
		copperLocation02.CreatureSpawner.Add("Spawner_Skeleton15", "Skeleton");
		copperLocation02.CreatureSpawner.Add("Spawner_Skeleton16", "Skeleton");
		copperLocation02.CreatureSpawner.Add("ExteriorSpawner_Skeleton", "Skeleton");
		copperLocation02.CreatureSpawner.Add("ExteriorSpawner_Skeleton (1)", "Skeleton");
		copperLocation02.CreatureSpawner.Add("ExteriorSpawner_Skeleton (2)", "Skeleton");
		copperLocation02.CreatureSpawner.Add("ExteriorSpawner_Skeleton (3)", "Skeleton");

		// Tin variant one. Its breakable pieces are DropOnDestroyed components, like the flint and
		// coal mines, so TinMine01 edits m_dropWhenDestroyed rather than MineRock drops.
		_tinMine01 = _mineBundle.LoadAsset<GameObject>("BOM_TinMine01");

		// Tin reads the tin config entries. A forest threshold of 0 to 3 lets it sit in more
		// forested ground than the 0 to 1 used by flint.
		Location tinLocation01 = new(_tinMine01)
		{
			CanSpawn = Plugin._enableTinMine.Value == Plugin.Toggle.On,
			ClearArea = true,
			Biome = Plugin._tinMineBiome.Value,
			SpawnArea = Heightmap.BiomeArea.Median,
			Count = Plugin._tinMineCount.Value,
			GroupName = "OreMines",
			MinimumDistanceFromGroup = Plugin._tinMineMinDistanceFromGroup.Value,
			Rotation = Rotation.Slope,
			HeightDelta = new Range(0f, 40f),
			ForestThreshold = new Range(0f, 3f),
			SpawnAltitude = new Range(Plugin._tinMineSpawnAltitudeMin.Value, Plugin._tinMineSpawnAltitudeMax.Value),
			SpawnDistance = new Range(Plugin._tinMineSpawnDistanceMin.Value, Plugin._tinMineSpawnDistanceMax.Value)
		};

		ShaderReplacer.Replace(_tinMine01);

		// Twenty interior Skeleton spawners, numbered up to Spawner_Skeleton20.
		tinLocation01.CreatureSpawner.Add("Spawner_Skeleton", "Skeleton");
		tinLocation01.CreatureSpawner.Add("Spawner_Skeleton2", "Skeleton");
		tinLocation01.CreatureSpawner.Add("Spawner_Skeleton3", "Skeleton");
		tinLocation01.CreatureSpawner.Add("Spawner_Skeleton4", "Skeleton");
		tinLocation01.CreatureSpawner.Add("Spawner_Skeleton5", "Skeleton");
		tinLocation01.CreatureSpawner.Add("Spawner_Skeleton6", "Skeleton");
		tinLocation01.CreatureSpawner.Add("Spawner_Skeleton7", "Skeleton");
		tinLocation01.CreatureSpawner.Add("Spawner_Skeleton8", "Skeleton");
		tinLocation01.CreatureSpawner.Add("Spawner_Skeleton9", "Skeleton");
		tinLocation01.CreatureSpawner.Add("Spawner_Skeleton10", "Skeleton");
		tinLocation01.CreatureSpawner.Add("Spawner_Skeleton11", "Skeleton");
		tinLocation01.CreatureSpawner.Add("Spawner_Skeleton12", "Skeleton");
		tinLocation01.CreatureSpawner.Add("Spawner_Skeleton13", "Skeleton");
		tinLocation01.CreatureSpawner.Add("Spawner_Skeleton14", "Skeleton");
		tinLocation01.CreatureSpawner.Add("Spawner_Skeleton15", "Skeleton");
		tinLocation01.CreatureSpawner.Add("Spawner_Skeleton16", "Skeleton");
		tinLocation01.CreatureSpawner.Add("Spawner_Skeleton17", "Skeleton");
		tinLocation01.CreatureSpawner.Add("Spawner_Skeleton18", "Skeleton");
		tinLocation01.CreatureSpawner.Add("Spawner_Skeleton19", "Skeleton");
		tinLocation01.CreatureSpawner.Add("Spawner_Skeleton20", "Skeleton");
		// Three exterior spawners use Greydwarf. The fourth, named without a space before its (3),
		// uses Greydwarf_Elite, twenty-four spawners in all.
		tinLocation01.CreatureSpawner.Add("ExteriorSpawner_Greydwarf", "Greydwarf");
		tinLocation01.CreatureSpawner.Add("ExteriorSpawner_Greydwarf (1)", "Greydwarf");
		tinLocation01.CreatureSpawner.Add("ExteriorSpawner_Greydwarf (2)", "Greydwarf");
		tinLocation01.CreatureSpawner.Add("ExteriorSpawner_GreydwarfElite(3)", "Greydwarf_Elite");

		// Tin variant two, on the biome Edge.
		_tinMine02 = _mineBundle.LoadAsset<GameObject>("BOM_TinMine02");

		// Same tin settings as tinLocation01, apart from the spawn area.
		Location tinLocation02 = new(_tinMine02)
		{
			CanSpawn = Plugin._enableTinMine.Value == Plugin.Toggle.On,
			ClearArea = true,
			Biome = Plugin._tinMineBiome.Value,
			SpawnArea = Heightmap.BiomeArea.Edge,
			Count = Plugin._tinMineCount.Value,
			GroupName = "OreMines",
			MinimumDistanceFromGroup = Plugin._tinMineMinDistanceFromGroup.Value,
			Rotation = Rotation.Slope,
			HeightDelta = new Range(0f, 40f),
			ForestThreshold = new Range(0f, 3f),
			SpawnAltitude = new Range(Plugin._tinMineSpawnAltitudeMin.Value, Plugin._tinMineSpawnAltitudeMax.Value),
			SpawnDistance = new Range(Plugin._tinMineSpawnDistanceMin.Value, Plugin._tinMineSpawnDistanceMax.Value)
		};

		ShaderReplacer.Replace(_tinMine02);

		// Eighteen interior Skeleton spawners, two fewer than tin variant one.
		tinLocation02.CreatureSpawner.Add("Spawner_Skeleton", "Skeleton");
		tinLocation02.CreatureSpawner.Add("Spawner_Skeleton2", "Skeleton");
		tinLocation02.CreatureSpawner.Add("Spawner_Skeleton3", "Skeleton");
		tinLocation02.CreatureSpawner.Add("Spawner_Skeleton4", "Skeleton");
		tinLocation02.CreatureSpawner.Add("Spawner_Skeleton5", "Skeleton");
		tinLocation02.CreatureSpawner.Add("Spawner_Skeleton6", "Skeleton");
		tinLocation02.CreatureSpawner.Add("Spawner_Skeleton7", "Skeleton");
		tinLocation02.CreatureSpawner.Add("Spawner_Skeleton8", "Skeleton");
		tinLocation02.CreatureSpawner.Add("Spawner_Skeleton9", "Skeleton");
		tinLocation02.CreatureSpawner.Add("Spawner_Skeleton10", "Skeleton");
		tinLocation02.CreatureSpawner.Add("Spawner_Skeleton11", "Skeleton");
		tinLocation02.CreatureSpawner.Add("Spawner_Skeleton12", "Skeleton");
		tinLocation02.CreatureSpawner.Add("Spawner_Skeleton13", "Skeleton");
		tinLocation02.CreatureSpawner.Add("Spawner_Skeleton14", "Skeleton");
		tinLocation02.CreatureSpawner.Add("Spawner_Skeleton15", "Skeleton");
		tinLocation02.CreatureSpawner.Add("Spawner_Skeleton16", "Skeleton");
		tinLocation02.CreatureSpawner.Add("Spawner_Skeleton17", "Skeleton");
		tinLocation02.CreatureSpawner.Add("Spawner_Skeleton18", "Skeleton");
		// Three Greydwarf exterior spawners, and a fourth named for and spawning Greydwarf_Shaman
		// in place of the elite used by variant one.
		tinLocation02.CreatureSpawner.Add("ExteriorSpawner_Greydwarf", "Greydwarf");
		tinLocation02.CreatureSpawner.Add("ExteriorSpawner_Greydwarf (1)", "Greydwarf");
		tinLocation02.CreatureSpawner.Add("ExteriorSpawner_Greydwarf (2)", "Greydwarf");
		tinLocation02.CreatureSpawner.Add("ExteriorSpawner_GreydwarfShaman (3)", "Greydwarf_Shaman");

		// Coal variant one, also built on DropOnDestroyed pieces, handled in CoalMine01.
		_coalMine01 = _mineBundle.LoadAsset<GameObject>("BOM_CoalMine01");

		// Reads the coal config entries. As with every ore, the group distance keeps it apart from
		// other OreMines locations by the coal-specific amount.
		Location coalLocation01 = new(_coalMine01)
		{
			CanSpawn = Plugin._enableCoalMine.Value == Plugin.Toggle.On,
			ClearArea = true,
			Biome = Plugin._coalMineBiome.Value,
			SpawnArea = Heightmap.BiomeArea.Median,
			Count = Plugin._coalMineCount.Value,
			GroupName = "OreMines",
			MinimumDistanceFromGroup = Plugin._coalMineMinDistanceFromGroup.Value,
			Rotation = Rotation.Slope,
			HeightDelta = new Range(0f, 40f),
			ForestThreshold = new Range(0f, 3f),
			SpawnAltitude = new Range(Plugin._coalMineSpawnAltitudeMin.Value, Plugin._coalMineSpawnAltitudeMax.Value),
			SpawnDistance = new Range(Plugin._coalMineSpawnDistanceMin.Value, Plugin._coalMineSpawnDistanceMax.Value)
		};

		ShaderReplacer.Replace(_coalMine01);

		// Sixteen interior Skeleton spawners and four exterior ones, twenty in all.
		coalLocation01.CreatureSpawner.Add("Spawner_Skeleton", "Skeleton");
		coalLocation01.CreatureSpawner.Add("Spawner_Skeleton2", "Skeleton");
		coalLocation01.CreatureSpawner.Add("Spawner_Skeleton3", "Skeleton");
		coalLocation01.CreatureSpawner.Add("Spawner_Skeleton4", "Skeleton");
		coalLocation01.CreatureSpawner.Add("Spawner_Skeleton5", "Skeleton");
		coalLocation01.CreatureSpawner.Add("Spawner_Skeleton6", "Skeleton");
		coalLocation01.CreatureSpawner.Add("Spawner_Skeleton7", "Skeleton");
		coalLocation01.CreatureSpawner.Add("Spawner_Skeleton8", "Skeleton");
		coalLocation01.CreatureSpawner.Add("Spawner_Skeleton9", "Skeleton");
		coalLocation01.CreatureSpawner.Add("Spawner_Skeleton10", "Skeleton");
		coalLocation01.CreatureSpawner.Add("Spawner_Skeleton11", "Skeleton");
		coalLocation01.CreatureSpawner.Add("Spawner_Skeleton12", "Skeleton");
		coalLocation01.CreatureSpawner.Add("Spawner_Skeleton13", "Skeleton");
		coalLocation01.CreatureSpawner.Add("Spawner_Skeleton14", "Skeleton");
		coalLocation01.CreatureSpawner.Add("Spawner_Skeleton15", "Skeleton");
		coalLocation01.CreatureSpawner.Add("Spawner_Skeleton16", "Skeleton");
		coalLocation01.CreatureSpawner.Add("ExteriorSpawner_Skeleton", "Skeleton");
		coalLocation01.CreatureSpawner.Add("ExteriorSpawner_Skeleton (1)", "Skeleton");
		coalLocation01.CreatureSpawner.Add("ExteriorSpawner_Skeleton (2)", "Skeleton");
		coalLocation01.CreatureSpawner.Add("ExteriorSpawner_Skeleton (3)", "Skeleton");

		// Coal variant two, on the biome Edge.
		_coalMine02 = _mineBundle.LoadAsset<GameObject>("BOM_CoalMine02");

		// Identical to coalLocation01 apart from SpawnArea.
		Location coalLocation02 = new(_coalMine02)
		{
			CanSpawn = Plugin._enableCoalMine.Value == Plugin.Toggle.On,
			ClearArea = true,
			Biome = Plugin._coalMineBiome.Value,
			SpawnArea = Heightmap.BiomeArea.Edge,
			Count = Plugin._coalMineCount.Value,
			GroupName = "OreMines",
			MinimumDistanceFromGroup = Plugin._coalMineMinDistanceFromGroup.Value,
			Rotation = Rotation.Slope,
			HeightDelta = new Range(0f, 40f),
			ForestThreshold = new Range(0f, 3f),
			SpawnAltitude = new Range(Plugin._coalMineSpawnAltitudeMin.Value, Plugin._coalMineSpawnAltitudeMax.Value),
			SpawnDistance = new Range(Plugin._coalMineSpawnDistanceMin.Value, Plugin._coalMineSpawnDistanceMax.Value)
		};

		ShaderReplacer.Replace(_coalMine02);

		// Twenty-four interior Skeleton spawners, the largest interior list together with iron
		// variant two, plus four exterior ones, twenty-eight in all.
		coalLocation02.CreatureSpawner.Add("Spawner_Skeleton", "Skeleton");
		coalLocation02.CreatureSpawner.Add("Spawner_Skeleton2", "Skeleton");
		coalLocation02.CreatureSpawner.Add("Spawner_Skeleton3", "Skeleton");
		coalLocation02.CreatureSpawner.Add("Spawner_Skeleton4", "Skeleton");
		coalLocation02.CreatureSpawner.Add("Spawner_Skeleton5", "Skeleton");
		coalLocation02.CreatureSpawner.Add("Spawner_Skeleton6", "Skeleton");
		coalLocation02.CreatureSpawner.Add("Spawner_Skeleton7", "Skeleton");
		coalLocation02.CreatureSpawner.Add("Spawner_Skeleton8", "Skeleton");
		coalLocation02.CreatureSpawner.Add("Spawner_Skeleton9", "Skeleton");
		coalLocation02.CreatureSpawner.Add("Spawner_Skeleton10", "Skeleton");
		coalLocation02.CreatureSpawner.Add("Spawner_Skeleton11", "Skeleton");
		coalLocation02.CreatureSpawner.Add("Spawner_Skeleton12", "Skeleton");
		coalLocation02.CreatureSpawner.Add("Spawner_Skeleton13", "Skeleton");
		coalLocation02.CreatureSpawner.Add("Spawner_Skeleton14", "Skeleton");
		coalLocation02.CreatureSpawner.Add("Spawner_Skeleton15", "Skeleton");
		coalLocation02.CreatureSpawner.Add("Spawner_Skeleton16", "Skeleton");
		coalLocation02.CreatureSpawner.Add("Spawner_Skeleton17", "Skeleton");
		coalLocation02.CreatureSpawner.Add("Spawner_Skeleton18", "Skeleton");
		coalLocation02.CreatureSpawner.Add("Spawner_Skeleton19", "Skeleton");
		coalLocation02.CreatureSpawner.Add("Spawner_Skeleton20", "Skeleton");
		coalLocation02.CreatureSpawner.Add("Spawner_Skeleton21", "Skeleton");
		coalLocation02.CreatureSpawner.Add("Spawner_Skeleton22", "Skeleton");
		coalLocation02.CreatureSpawner.Add("Spawner_Skeleton23", "Skeleton");
		coalLocation02.CreatureSpawner.Add("Spawner_Skeleton24", "Skeleton");
		coalLocation02.CreatureSpawner.Add("ExteriorSpawner_Skeleton", "Skeleton");
		coalLocation02.CreatureSpawner.Add("ExteriorSpawner_Skeleton (1)", "Skeleton");
		coalLocation02.CreatureSpawner.Add("ExteriorSpawner_Skeleton (2)", "Skeleton");
		coalLocation02.CreatureSpawner.Add("ExteriorSpawner_Skeleton (3)", "Skeleton");

		// Iron variant one, a MineRock-based mine whose drops IronMine01 rewrites.
		_ironMine01 = _mineBundle.LoadAsset<GameObject>("BOM_IronMine01");

		// Reads the iron config entries, forest threshold 0 to 3.
		Location ironLocation01 = new(_ironMine01)
		{
			CanSpawn = Plugin._enableIronMine.Value == Plugin.Toggle.On,
			ClearArea = true,
			Biome = Plugin._ironMineBiome.Value,
			SpawnArea = Heightmap.BiomeArea.Median,
			Count = Plugin._ironMineCount.Value,
			GroupName = "OreMines",
			MinimumDistanceFromGroup = Plugin._ironMineMinDistanceFromGroup.Value,
			Rotation = Rotation.Slope,
			HeightDelta = new Range(0f, 40f),
			ForestThreshold = new Range(0f, 3f),
			SpawnAltitude = new Range(Plugin._ironMineSpawnAltitudeMin.Value, Plugin._ironMineSpawnAltitudeMax.Value),
			SpawnDistance = new Range(Plugin._ironMineSpawnDistanceMin.Value, Plugin._ironMineSpawnDistanceMax.Value)
		};

		ShaderReplacer.Replace(_ironMine01);

		// Twenty interior Draugr spawners and four exterior Draugr spawners, twenty-four in all.
		ironLocation01.CreatureSpawner.Add("Spawner_Draugr", "Draugr");
		ironLocation01.CreatureSpawner.Add("Spawner_Draugr2", "Draugr");
		ironLocation01.CreatureSpawner.Add("Spawner_Draugr3", "Draugr");
		ironLocation01.CreatureSpawner.Add("Spawner_Draugr4", "Draugr");
		ironLocation01.CreatureSpawner.Add("Spawner_Draugr5", "Draugr");
		ironLocation01.CreatureSpawner.Add("Spawner_Draugr6", "Draugr");
		ironLocation01.CreatureSpawner.Add("Spawner_Draugr7", "Draugr");
		ironLocation01.CreatureSpawner.Add("Spawner_Draugr8", "Draugr");
		ironLocation01.CreatureSpawner.Add("Spawner_Draugr9", "Draugr");
		ironLocation01.CreatureSpawner.Add("Spawner_Draugr10", "Draugr");
		ironLocation01.CreatureSpawner.Add("Spawner_Draugr11", "Draugr");
		ironLocation01.CreatureSpawner.Add("Spawner_Draugr12", "Draugr");
		ironLocation01.CreatureSpawner.Add("Spawner_Draugr13", "Draugr");
		ironLocation01.CreatureSpawner.Add("Spawner_Draugr14", "Draugr");
		ironLocation01.CreatureSpawner.Add("Spawner_Draugr15", "Draugr");
		ironLocation01.CreatureSpawner.Add("Spawner_Draugr16", "Draugr");
		ironLocation01.CreatureSpawner.Add("Spawner_Draugr17", "Draugr");
		ironLocation01.CreatureSpawner.Add("Spawner_Draugr18", "Draugr");
		ironLocation01.CreatureSpawner.Add("Spawner_Draugr19", "Draugr");
		ironLocation01.CreatureSpawner.Add("Spawner_Draugr20", "Draugr");
		ironLocation01.CreatureSpawner.Add("ExteriorSpawner_Draugr", "Draugr");
		ironLocation01.CreatureSpawner.Add("ExteriorSpawner_Draugr (1)", "Draugr");
		ironLocation01.CreatureSpawner.Add("ExteriorSpawner_Draugr (2)", "Draugr");
		ironLocation01.CreatureSpawner.Add("ExteriorSpawner_Draugr (3)", "Draugr");

		// Iron variant two, on the biome Edge.
		_ironMine02 = _mineBundle.LoadAsset<GameObject>("BOM_IronMine02");

		// Same iron settings as ironLocation01 apart from the spawn area.
		Location ironLocation02 = new(_ironMine02)
		{
			CanSpawn = Plugin._enableIronMine.Value == Plugin.Toggle.On,
			ClearArea = true,
			Biome = Plugin._ironMineBiome.Value,
			SpawnArea = Heightmap.BiomeArea.Edge,
			Count = Plugin._ironMineCount.Value,
			GroupName = "OreMines",
			MinimumDistanceFromGroup = Plugin._ironMineMinDistanceFromGroup.Value,
			Rotation = Rotation.Slope,
			HeightDelta = new Range(0f, 40f),
			ForestThreshold = new Range(0f, 3f),
			SpawnAltitude = new Range(Plugin._ironMineSpawnAltitudeMin.Value, Plugin._ironMineSpawnAltitudeMax.Value),
			SpawnDistance = new Range(Plugin._ironMineSpawnDistanceMin.Value, Plugin._ironMineSpawnDistanceMax.Value)
		};

		ShaderReplacer.Replace(_ironMine02);

		// Twenty-four interior Draugr spawners plus four exterior ones, twenty-eight in all.
		ironLocation02.CreatureSpawner.Add("Spawner_Draugr", "Draugr");
		ironLocation02.CreatureSpawner.Add("Spawner_Draugr2", "Draugr");
		ironLocation02.CreatureSpawner.Add("Spawner_Draugr3", "Draugr");
		ironLocation02.CreatureSpawner.Add("Spawner_Draugr4", "Draugr");
		ironLocation02.CreatureSpawner.Add("Spawner_Draugr5", "Draugr");
		ironLocation02.CreatureSpawner.Add("Spawner_Draugr6", "Draugr");
		ironLocation02.CreatureSpawner.Add("Spawner_Draugr7", "Draugr");
		ironLocation02.CreatureSpawner.Add("Spawner_Draugr8", "Draugr");
		ironLocation02.CreatureSpawner.Add("Spawner_Draugr9", "Draugr");
		ironLocation02.CreatureSpawner.Add("Spawner_Draugr10", "Draugr");
		ironLocation02.CreatureSpawner.Add("Spawner_Draugr11", "Draugr");
		ironLocation02.CreatureSpawner.Add("Spawner_Draugr12", "Draugr");
		ironLocation02.CreatureSpawner.Add("Spawner_Draugr13", "Draugr");
		ironLocation02.CreatureSpawner.Add("Spawner_Draugr14", "Draugr");
		ironLocation02.CreatureSpawner.Add("Spawner_Draugr15", "Draugr");
		ironLocation02.CreatureSpawner.Add("Spawner_Draugr16", "Draugr");
		ironLocation02.CreatureSpawner.Add("Spawner_Draugr17", "Draugr");
		ironLocation02.CreatureSpawner.Add("Spawner_Draugr18", "Draugr");
		ironLocation02.CreatureSpawner.Add("Spawner_Draugr19", "Draugr");
		ironLocation02.CreatureSpawner.Add("Spawner_Draugr20", "Draugr");
		ironLocation02.CreatureSpawner.Add("Spawner_Draugr21", "Draugr");
		ironLocation02.CreatureSpawner.Add("Spawner_Draugr22", "Draugr");
		ironLocation02.CreatureSpawner.Add("Spawner_Draugr23", "Draugr");
		ironLocation02.CreatureSpawner.Add("Spawner_Draugr24", "Draugr");
		ironLocation02.CreatureSpawner.Add("ExteriorSpawner_Draugr", "Draugr");
		ironLocation02.CreatureSpawner.Add("ExteriorSpawner_Draugr (1)", "Draugr");
		ironLocation02.CreatureSpawner.Add("ExteriorSpawner_Draugr (2)", "Draugr");
		ironLocation02.CreatureSpawner.Add("ExteriorSpawner_Draugr (3)", "Draugr");

		// Silver variant one. Unlike every other ore, both silver variants use
		// BiomeArea.Everything, so the two variants are not split between Median and Edge.
		_silverMine01 = _mineBundle.LoadAsset<GameObject>("BOM_SilverMine01");

		// Reads the silver config entries. Its forest threshold is 0 to 1, the same narrower range
		// used by flint.
		Location silverLocation01 = new(_silverMine01)
		{
			CanSpawn = Plugin._enableSilverMine.Value == Plugin.Toggle.On,
			ClearArea = true,
			Biome = Plugin._silverMineBiome.Value,
			SpawnArea = Heightmap.BiomeArea.Everything,
			Count = Plugin._silverMineCount.Value,
			GroupName = "OreMines",
			MinimumDistanceFromGroup = Plugin._silverMineMinDistanceFromGroup.Value,
			Rotation = Rotation.Slope,
			HeightDelta = new Range(0f, 40f),
			ForestThreshold = new Range(0f, 1f),
			SpawnAltitude = new Range(Plugin._silverMineSpawnAltitudeMin.Value, Plugin._silverMineSpawnAltitudeMax.Value),
			SpawnDistance = new Range(Plugin._silverMineSpawnDistanceMin.Value, Plugin._silverMineSpawnDistanceMax.Value)
		};

		ShaderReplacer.Replace(_silverMine01);

		// Twenty interior Fenring spawners.
		silverLocation01.CreatureSpawner.Add("Spawner_Fenring", "Fenring");
		silverLocation01.CreatureSpawner.Add("Spawner_Fenring2", "Fenring");
		silverLocation01.CreatureSpawner.Add("Spawner_Fenring3", "Fenring");
		silverLocation01.CreatureSpawner.Add("Spawner_Fenring4", "Fenring");
		silverLocation01.CreatureSpawner.Add("Spawner_Fenring5", "Fenring");
		silverLocation01.CreatureSpawner.Add("Spawner_Fenring6", "Fenring");
		silverLocation01.CreatureSpawner.Add("Spawner_Fenring7", "Fenring");
		silverLocation01.CreatureSpawner.Add("Spawner_Fenring8", "Fenring");
		silverLocation01.CreatureSpawner.Add("Spawner_Fenring9", "Fenring");
		silverLocation01.CreatureSpawner.Add("Spawner_Fenring10", "Fenring");
		silverLocation01.CreatureSpawner.Add("Spawner_Fenring11", "Fenring");
		silverLocation01.CreatureSpawner.Add("Spawner_Fenring12", "Fenring");
		silverLocation01.CreatureSpawner.Add("Spawner_Fenring13", "Fenring");
		silverLocation01.CreatureSpawner.Add("Spawner_Fenring14", "Fenring");
		silverLocation01.CreatureSpawner.Add("Spawner_Fenring15", "Fenring");
		silverLocation01.CreatureSpawner.Add("Spawner_Fenring16", "Fenring");
		silverLocation01.CreatureSpawner.Add("Spawner_Fenring17", "Fenring");
		silverLocation01.CreatureSpawner.Add("Spawner_Fenring18", "Fenring");
		silverLocation01.CreatureSpawner.Add("Spawner_Fenring19", "Fenring");
		silverLocation01.CreatureSpawner.Add("Spawner_Fenring20", "Fenring");
		// The exterior spawners use Wolf rather than the interior creature.
		silverLocation01.CreatureSpawner.Add("ExteriorSpawner_Wolf", "Wolf");
		silverLocation01.CreatureSpawner.Add("ExteriorSpawner_Wolf (1)", "Wolf");
		silverLocation01.CreatureSpawner.Add("ExteriorSpawner_Wolf (2)", "Wolf");
		silverLocation01.CreatureSpawner.Add("ExteriorSpawner_Wolf (3)", "Wolf");

		// Silver variant two. Its placement settings are identical to variant one, since both use
		// Everything.
		_silverMine02 = _mineBundle.LoadAsset<GameObject>("BOM_SilverMine02");

		// Every value matches silverLocation01. Only the prefab passed to the constructor differs.
		Location silverLocation02 = new(_silverMine02)
		{
			CanSpawn = Plugin._enableSilverMine.Value == Plugin.Toggle.On,
			ClearArea = true,
			Biome = Plugin._silverMineBiome.Value,
			SpawnArea = Heightmap.BiomeArea.Everything,
			Count = Plugin._silverMineCount.Value,
			GroupName = "OreMines",
			MinimumDistanceFromGroup = Plugin._silverMineMinDistanceFromGroup.Value,
			Rotation = Rotation.Slope,
			HeightDelta = new Range(0f, 40f),
			ForestThreshold = new Range(0f, 1f),
			SpawnAltitude = new Range(Plugin._silverMineSpawnAltitudeMin.Value, Plugin._silverMineSpawnAltitudeMax.Value),
			SpawnDistance = new Range(Plugin._silverMineSpawnDistanceMin.Value, Plugin._silverMineSpawnDistanceMax.Value)
		};

		ShaderReplacer.Replace(_silverMine02);

		// Sixteen interior Fenring spawners and four exterior Wolf spawners, twenty in all.
		silverLocation02.CreatureSpawner.Add("Spawner_Fenring", "Fenring");
		silverLocation02.CreatureSpawner.Add("Spawner_Fenring2", "Fenring");
		silverLocation02.CreatureSpawner.Add("Spawner_Fenring3", "Fenring");
		silverLocation02.CreatureSpawner.Add("Spawner_Fenring4", "Fenring");
		silverLocation02.CreatureSpawner.Add("Spawner_Fenring5", "Fenring");
		silverLocation02.CreatureSpawner.Add("Spawner_Fenring6", "Fenring");
		silverLocation02.CreatureSpawner.Add("Spawner_Fenring7", "Fenring");
		silverLocation02.CreatureSpawner.Add("Spawner_Fenring8", "Fenring");
		silverLocation02.CreatureSpawner.Add("Spawner_Fenring9", "Fenring");
		silverLocation02.CreatureSpawner.Add("Spawner_Fenring10", "Fenring");
		silverLocation02.CreatureSpawner.Add("Spawner_Fenring11", "Fenring");
		silverLocation02.CreatureSpawner.Add("Spawner_Fenring12", "Fenring");
		silverLocation02.CreatureSpawner.Add("Spawner_Fenring13", "Fenring");
		silverLocation02.CreatureSpawner.Add("Spawner_Fenring14", "Fenring");
		silverLocation02.CreatureSpawner.Add("Spawner_Fenring15", "Fenring");
		silverLocation02.CreatureSpawner.Add("Spawner_Fenring16", "Fenring");
		silverLocation02.CreatureSpawner.Add("ExteriorSpawner_Wolf", "Wolf");
		silverLocation02.CreatureSpawner.Add("ExteriorSpawner_Wolf (1)", "Wolf");
		silverLocation02.CreatureSpawner.Add("ExteriorSpawner_Wolf (2)", "Wolf");
		silverLocation02.CreatureSpawner.Add("ExteriorSpawner_Wolf (3)", "Wolf");

		// Black metal variant one, MineRock-based, handled in BlackMetalMine01.
		_blackMetalMine01 = _mineBundle.LoadAsset<GameObject>("BOM_BlackMetalMine01");

		// Reads the black metal config entries, forest threshold 0 to 3.
		Location blackMetalLocation01 = new(_blackMetalMine01)
		{
			CanSpawn = Plugin._enableBlackMetalMine.Value == Plugin.Toggle.On,
			ClearArea = true,
			Biome = Plugin._blackMetalMineBiome.Value,
			SpawnArea = Heightmap.BiomeArea.Median,
			Count = Plugin._blackMetalMineCount.Value,
			GroupName = "OreMines",
			MinimumDistanceFromGroup = Plugin._blackMetalMineMinDistanceFromGroup.Value,
			Rotation = Rotation.Slope,
			HeightDelta = new Range(0f, 40f),
			ForestThreshold = new Range(0f, 3f),
			SpawnAltitude = new Range(Plugin._blackMetalMineSpawnAltitudeMin.Value, Plugin._blackMetalMineSpawnAltitudeMax.Value),
			SpawnDistance = new Range(Plugin._blackMetalMineSpawnDistanceMin.Value, Plugin._blackMetalMineSpawnDistanceMax.Value)
		};

		ShaderReplacer.Replace(_blackMetalMine01);

		// Eighteen interior Goblin spawners.
		blackMetalLocation01.CreatureSpawner.Add("Spawner_Goblin", "Goblin");
		blackMetalLocation01.CreatureSpawner.Add("Spawner_Goblin2", "Goblin");
		blackMetalLocation01.CreatureSpawner.Add("Spawner_Goblin3", "Goblin");
		blackMetalLocation01.CreatureSpawner.Add("Spawner_Goblin4", "Goblin");
		blackMetalLocation01.CreatureSpawner.Add("Spawner_Goblin5", "Goblin");
		blackMetalLocation01.CreatureSpawner.Add("Spawner_Goblin6", "Goblin");
		blackMetalLocation01.CreatureSpawner.Add("Spawner_Goblin7", "Goblin");
		blackMetalLocation01.CreatureSpawner.Add("Spawner_Goblin8", "Goblin");
		blackMetalLocation01.CreatureSpawner.Add("Spawner_Goblin9", "Goblin");
		blackMetalLocation01.CreatureSpawner.Add("Spawner_Goblin10", "Goblin");
		blackMetalLocation01.CreatureSpawner.Add("Spawner_Goblin11", "Goblin");
		blackMetalLocation01.CreatureSpawner.Add("Spawner_Goblin12", "Goblin");
		blackMetalLocation01.CreatureSpawner.Add("Spawner_Goblin13", "Goblin");
		blackMetalLocation01.CreatureSpawner.Add("Spawner_Goblin14", "Goblin");
		blackMetalLocation01.CreatureSpawner.Add("Spawner_Goblin15", "Goblin");
		blackMetalLocation01.CreatureSpawner.Add("Spawner_Goblin16", "Goblin");
		blackMetalLocation01.CreatureSpawner.Add("Spawner_Goblin17", "Goblin");
		blackMetalLocation01.CreatureSpawner.Add("Spawner_Goblin18", "Goblin");
		// Three exterior Goblin spawners, and a fourth that spawns GoblinBrute, twenty-two
		// spawners in all.
		blackMetalLocation01.CreatureSpawner.Add("ExteriorSpawner_Goblin", "Goblin");
		blackMetalLocation01.CreatureSpawner.Add("ExteriorSpawner_Goblin (1)", "Goblin");
		blackMetalLocation01.CreatureSpawner.Add("ExteriorSpawner_Goblin (2)", "Goblin");
		blackMetalLocation01.CreatureSpawner.Add("ExteriorSpawner_GoblinBrute (3)", "GoblinBrute");

		// Black metal variant two, on the biome Edge.
		_blackMetalMine02 = _mineBundle.LoadAsset<GameObject>("BOM_BlackMetalMine02");

		// Same black metal settings as blackMetalLocation01 apart from SpawnArea.
		Location blackMetalLocation02 = new(_blackMetalMine02)
		{
			CanSpawn = Plugin._enableBlackMetalMine.Value == Plugin.Toggle.On,
			ClearArea = true,
			Biome = Plugin._blackMetalMineBiome.Value,
			SpawnArea = Heightmap.BiomeArea.Edge,
			Count = Plugin._blackMetalMineCount.Value,
			GroupName = "OreMines",
			MinimumDistanceFromGroup = Plugin._blackMetalMineMinDistanceFromGroup.Value,
			Rotation = Rotation.Slope,
			HeightDelta = new Range(0f, 40f),
			ForestThreshold = new Range(0f, 3f),
			SpawnAltitude = new Range(Plugin._blackMetalMineSpawnAltitudeMin.Value, Plugin._blackMetalMineSpawnAltitudeMax.Value),
			SpawnDistance = new Range(Plugin._blackMetalMineSpawnDistanceMin.Value, Plugin._blackMetalMineSpawnDistanceMax.Value)
		};

		ShaderReplacer.Replace(_blackMetalMine02);

		// Sixteen interior Goblin spawners.
		blackMetalLocation02.CreatureSpawner.Add("Spawner_Goblin", "Goblin");
		blackMetalLocation02.CreatureSpawner.Add("Spawner_Goblin2", "Goblin");
		blackMetalLocation02.CreatureSpawner.Add("Spawner_Goblin3", "Goblin");
		blackMetalLocation02.CreatureSpawner.Add("Spawner_Goblin4", "Goblin");
		blackMetalLocation02.CreatureSpawner.Add("Spawner_Goblin5", "Goblin");
		blackMetalLocation02.CreatureSpawner.Add("Spawner_Goblin6", "Goblin");
		blackMetalLocation02.CreatureSpawner.Add("Spawner_Goblin7", "Goblin");
		blackMetalLocation02.CreatureSpawner.Add("Spawner_Goblin8", "Goblin");
		blackMetalLocation02.CreatureSpawner.Add("Spawner_Goblin9", "Goblin");
		blackMetalLocation02.CreatureSpawner.Add("Spawner_Goblin10", "Goblin");
		blackMetalLocation02.CreatureSpawner.Add("Spawner_Goblin11", "Goblin");
		blackMetalLocation02.CreatureSpawner.Add("Spawner_Goblin12", "Goblin");
		blackMetalLocation02.CreatureSpawner.Add("Spawner_Goblin13", "Goblin");
		blackMetalLocation02.CreatureSpawner.Add("Spawner_Goblin14", "Goblin");
		blackMetalLocation02.CreatureSpawner.Add("Spawner_Goblin15", "Goblin");
		blackMetalLocation02.CreatureSpawner.Add("Spawner_Goblin16", "Goblin");
		// Three exterior Goblin spawners, and a fourth that spawns GoblinShaman in place of the
		// brute used by variant one.
		blackMetalLocation02.CreatureSpawner.Add("ExteriorSpawner_Goblin", "Goblin");
		blackMetalLocation02.CreatureSpawner.Add("ExteriorSpawner_Goblin (1)", "Goblin");
		blackMetalLocation02.CreatureSpawner.Add("ExteriorSpawner_Goblin (2)", "Goblin");
		blackMetalLocation02.CreatureSpawner.Add("ExteriorSpawner_GoblinShaman (3)", "GoblinShaman");

		// Flametal variant one, MineRock-based, handled in FlametalMine01.
		_flametalMine01 = _mineBundle.LoadAsset<GameObject>("BOM_FlametalMine01");

		// Reads the flametal config entries, forest threshold 0 to 3.
		Location flametalLocation01 = new(_flametalMine01)
		{
			CanSpawn = Plugin._enableFlametalMine.Value == Plugin.Toggle.On,
			ClearArea = true,
			Biome = Plugin._flametalMineBiome.Value,
			SpawnArea = Heightmap.BiomeArea.Median,
			Count = Plugin._flametalMineCount.Value,
			GroupName = "OreMines",
			MinimumDistanceFromGroup = Plugin._flametalMineMinDistanceFromGroup.Value,
			Rotation = Rotation.Slope,
			HeightDelta = new Range(0f, 40f),
			ForestThreshold = new Range(0f, 3f),
			SpawnAltitude = new Range(Plugin._flametalMineSpawnAltitudeMin.Value, Plugin._flametalMineSpawnAltitudeMax.Value),
			SpawnDistance = new Range(Plugin._flametalMineSpawnDistanceMin.Value, Plugin._flametalMineSpawnDistanceMax.Value)
		};

		ShaderReplacer.Replace(_flametalMine01);

		// Twenty interior spawners, all using the creature prefab Charred_Melee. The spawner names
		// drop the underscore that the creature name has.
		flametalLocation01.CreatureSpawner.Add("Spawner_CharredMelee", "Charred_Melee");
		flametalLocation01.CreatureSpawner.Add("Spawner_CharredMelee2", "Charred_Melee");
		flametalLocation01.CreatureSpawner.Add("Spawner_CharredMelee3", "Charred_Melee");
		flametalLocation01.CreatureSpawner.Add("Spawner_CharredMelee4", "Charred_Melee");
		flametalLocation01.CreatureSpawner.Add("Spawner_CharredMelee5", "Charred_Melee");
		flametalLocation01.CreatureSpawner.Add("Spawner_CharredMelee6", "Charred_Melee");
		flametalLocation01.CreatureSpawner.Add("Spawner_CharredMelee7", "Charred_Melee");
		flametalLocation01.CreatureSpawner.Add("Spawner_CharredMelee8", "Charred_Melee");
		flametalLocation01.CreatureSpawner.Add("Spawner_CharredMelee9", "Charred_Melee");
		flametalLocation01.CreatureSpawner.Add("Spawner_CharredMelee10", "Charred_Melee");
		flametalLocation01.CreatureSpawner.Add("Spawner_CharredMelee11", "Charred_Melee");
		flametalLocation01.CreatureSpawner.Add("Spawner_CharredMelee12", "Charred_Melee");
		flametalLocation01.CreatureSpawner.Add("Spawner_CharredMelee13", "Charred_Melee");
		flametalLocation01.CreatureSpawner.Add("Spawner_CharredMelee14", "Charred_Melee");
		flametalLocation01.CreatureSpawner.Add("Spawner_CharredMelee15", "Charred_Melee");
		flametalLocation01.CreatureSpawner.Add("Spawner_CharredMelee16", "Charred_Melee");
		flametalLocation01.CreatureSpawner.Add("Spawner_CharredMelee17", "Charred_Melee");
		flametalLocation01.CreatureSpawner.Add("Spawner_CharredMelee18", "Charred_Melee");
		flametalLocation01.CreatureSpawner.Add("Spawner_CharredMelee19", "Charred_Melee");
		flametalLocation01.CreatureSpawner.Add("Spawner_CharredMelee20", "Charred_Melee");
		// Three exterior Charred_Melee spawners, and a fourth that spawns Charred_Archer,
		// twenty-four in all.
		flametalLocation01.CreatureSpawner.Add("ExteriorSpawner_CharredMelee", "Charred_Melee");
		flametalLocation01.CreatureSpawner.Add("ExteriorSpawner_CharredMelee (1)", "Charred_Melee");
		flametalLocation01.CreatureSpawner.Add("ExteriorSpawner_CharredMelee (2)", "Charred_Melee");
		flametalLocation01.CreatureSpawner.Add("ExteriorSpawner_CharredArcher (3)", "Charred_Archer");

		// Flametal variant two, on the biome Edge.
		_flametalMine02 = _mineBundle.LoadAsset<GameObject>("BOM_FlametalMine02");

		// Same flametal settings as flametalLocation01 apart from the spawn area.
		Location flametalLocation02 = new(_flametalMine02)
		{
			CanSpawn = Plugin._enableFlametalMine.Value == Plugin.Toggle.On,
			ClearArea = true,
			Biome = Plugin._flametalMineBiome.Value,
			SpawnArea = Heightmap.BiomeArea.Edge,
			Count = Plugin._flametalMineCount.Value,
			GroupName = "OreMines",
			MinimumDistanceFromGroup = Plugin._flametalMineMinDistanceFromGroup.Value,
			Rotation = Rotation.Slope,
			HeightDelta = new Range(0f, 40f),
			ForestThreshold = new Range(0f, 3f),
			SpawnAltitude = new Range(Plugin._flametalMineSpawnAltitudeMin.Value, Plugin._flametalMineSpawnAltitudeMax.Value),
			SpawnDistance = new Range(Plugin._flametalMineSpawnDistanceMin.Value, Plugin._flametalMineSpawnDistanceMax.Value)
		};

		ShaderReplacer.Replace(_flametalMine02);

		// Eighteen interior Charred_Melee spawners.
		flametalLocation02.CreatureSpawner.Add("Spawner_CharredMelee", "Charred_Melee");
		flametalLocation02.CreatureSpawner.Add("Spawner_CharredMelee2", "Charred_Melee");
		flametalLocation02.CreatureSpawner.Add("Spawner_CharredMelee3", "Charred_Melee");
		flametalLocation02.CreatureSpawner.Add("Spawner_CharredMelee4", "Charred_Melee");
		flametalLocation02.CreatureSpawner.Add("Spawner_CharredMelee5", "Charred_Melee");
		flametalLocation02.CreatureSpawner.Add("Spawner_CharredMelee6", "Charred_Melee");
		flametalLocation02.CreatureSpawner.Add("Spawner_CharredMelee7", "Charred_Melee");
		flametalLocation02.CreatureSpawner.Add("Spawner_CharredMelee8", "Charred_Melee");
		flametalLocation02.CreatureSpawner.Add("Spawner_CharredMelee9", "Charred_Melee");
		flametalLocation02.CreatureSpawner.Add("Spawner_CharredMelee10", "Charred_Melee");
		flametalLocation02.CreatureSpawner.Add("Spawner_CharredMelee11", "Charred_Melee");
		flametalLocation02.CreatureSpawner.Add("Spawner_CharredMelee12", "Charred_Melee");
		flametalLocation02.CreatureSpawner.Add("Spawner_CharredMelee13", "Charred_Melee");
		flametalLocation02.CreatureSpawner.Add("Spawner_CharredMelee14", "Charred_Melee");
		flametalLocation02.CreatureSpawner.Add("Spawner_CharredMelee15", "Charred_Melee");
		flametalLocation02.CreatureSpawner.Add("Spawner_CharredMelee16", "Charred_Melee");
		flametalLocation02.CreatureSpawner.Add("Spawner_CharredMelee17", "Charred_Melee");
		flametalLocation02.CreatureSpawner.Add("Spawner_CharredMelee18", "Charred_Melee");
		// Three exterior Charred_Melee spawners, and a fourth that spawns Charred_Mage.
		flametalLocation02.CreatureSpawner.Add("ExteriorSpawner_CharredMelee", "Charred_Melee");
		flametalLocation02.CreatureSpawner.Add("ExteriorSpawner_CharredMelee (1)", "Charred_Melee");
		flametalLocation02.CreatureSpawner.Add("ExteriorSpawner_CharredMelee (2)", "Charred_Melee");
		flametalLocation02.CreatureSpawner.Add("ExteriorSpawner_CharredMage (3)", "Charred_Mage");

		// This object is only loaded and passed through ShaderReplacer. It is kept in a local, not
		// in a field or a Location, so nothing else in this class refers to it.
		GameObject envZoneFix = _mineBundle.LoadAsset<GameObject>("bom_InteriorEnvironmentZoneForce");
		ShaderReplacer.Replace(envZoneFix);

		// Register items from mod asset bundle
		// Keys
		Item bonemassKey = new(_mineBundle, "BOM_BonemassKey");
		// Each key is registered from the same bundle and listed as a drop of one named creature.
		// Marking it Disabled for configuration keeps its settings fixed in code. InitMine later
		// looks these keys up by the same names in the ZNetScene.
		bonemassKey.DropsFrom.Add("Bonemass");
		// Set after DropsFrom, on the same Item object. The same two-step pattern repeats for all
		// four keys.
		bonemassKey.Configurable = Configurability.Disabled;
		// The Eikthyr key later opens the copper and tin mine doors.
		Item eikthyrKey = new(_mineBundle, "BOM_EikthyrKey");
		eikthyrKey.DropsFrom.Add("Eikthyr");
		eikthyrKey.Configurable = Configurability.Disabled;
		// Registered under the name BOM_CrystalKey and dropped by Dragon. It later opens the black
		// metal mine doors.
		Item crystalKey = new(_mineBundle, "BOM_CrystalKey");
		crystalKey.DropsFrom.Add("Dragon");
		crystalKey.Configurable = Configurability.Disabled;
		// Dropped by SeekerQueen. It later opens the flametal mine doors.
		Item lavaKey = new(_mineBundle, "BOM_LavaKey");
		lavaKey.DropsFrom.Add("SeekerQueen");
		lavaKey.Configurable = Configurability.Disabled;

		// SFX and VFX
		PrefabManager.RegisterPrefab(_mineBundle, "bom_sfx_rock_destroyed");
		// Each effect prefab is registered by its asset name from the mine bundle. None of them is
		// kept in a field or referenced again in this class.
		PrefabManager.RegisterPrefab(_mineBundle, "bom_sfx_rock_hit");
		PrefabManager.RegisterPrefab(_mineBundle, "bom_vfx_RockDestroyed_Obsidian");
		PrefabManager.RegisterPrefab(_mineBundle, "bom_vfx_RockHit_Obsidian");
		PrefabManager.RegisterPrefab(_mineBundle, "bom_sfx_metalgate_close");
		PrefabManager.RegisterPrefab(_mineBundle, "bom_sfx_metalgate_open");
	}

	/// <summary>
	/// Second setup stage. It needs a ZNetScene whose prefabs already include the game's ores,
	/// Stone, CryptKey and the four keys registered in Init. It must follow Init, because each
	/// per-mine method dereferences a prefab field that only Init assigns. Any null field ends the
	/// call at that mine with a NullReferenceException, and the mines after it are then left unset.
	/// </summary>
	public static void InitMine(ZNetScene zNetScene)
	{
		// The sixteen calls are independent of each other, and their order matches the Mines
		// array. Each edits only its own prefab, apart from key stack sizes, which several mines
		// write to the same key item.
		FlintMine01(zNetScene);
		FlintMine02(zNetScene);
		CopperMine01(zNetScene);
		CopperMine02(zNetScene);
		TinMine01(zNetScene);
		TinMine02(zNetScene);
		CoalMine01(zNetScene);
		CoalMine02(zNetScene);
		IronMine01(zNetScene);
		IronMine02(zNetScene);
		SilverMine01(zNetScene);
		SilverMine02(zNetScene);
		BlackMetalMine01(zNetScene);
		BlackMetalMine02(zNetScene);
		FlametalMine01(zNetScene);
		FlametalMine02(zNetScene);
	}

	/// <summary>
	/// Flint mines use DropOnDestroyed components and get no door key here. Only the drop table of
	/// each breakable piece is rewritten.
	/// </summary>
	private static void FlintMine01(ZNetScene zNetScene)
	{
		// Passing true includes inactive children, so pieces that are disabled in the prefab are
		// updated as well. With no matching components the loop below has nothing to visit.
		DropOnDestroyed[] dropOnDestroyedChildren = _flintMine01.GetComponentsInChildren<DropOnDestroyed>(true);
		if (dropOnDestroyedChildren == null)
		{
			return;
		}
		
		foreach (DropOnDestroyed drop in dropOnDestroyedChildren)
		{
			// Replaces the whole authored drop list with a single Flint entry giving a stack of
			// exactly one. How many drops occur is then left to the min and max set below.
			drop.m_dropWhenDestroyed.m_drops = new List<DropTable.DropData>
			{
				new()
				{
					// Looked up by prefab name in the scene passed in, so this depends on the
					// scene already holding Flint when InitMine runs.
					m_item = zNetScene.GetPrefab("Flint"),
					m_stackMin = 1,
					m_stackMax = 1,
					m_weight = 1f
				}
			};
			// Subscribes before the initial assignment. The handler reads the config value when
			// the event fires, so later edits to the setting reach this component. The foreach
			// variable is captured per iteration, so each handler writes only to its own piece.
			// The handlers write to the prefab's components, not to any placed copy.
			Plugin._flintDepositDropChance.SettingChanged += (_, _) => drop.m_dropWhenDestroyed.m_dropChance = Plugin._flintDepositDropChance.Value;
			// Sets the starting value now, since the handler above only runs on a later change.
			drop.m_dropWhenDestroyed.m_dropChance = Plugin._flintDepositDropChance.Value;
			// Min and max follow the same subscribe-then-assign pattern. Both come from separate
			// entries, and nothing here checks that min does not exceed max.
			Plugin._flintDepositDropMin.SettingChanged += (_, _) => drop.m_dropWhenDestroyed.m_dropMin = Plugin._flintDepositDropMin.Value;
			drop.m_dropWhenDestroyed.m_dropMin = Plugin._flintDepositDropMin.Value;
			Plugin._flintDepositDropMax.SettingChanged += (_, _) => drop.m_dropWhenDestroyed.m_dropMax = Plugin._flintDepositDropMax.Value;
			drop.m_dropWhenDestroyed.m_dropMax = Plugin._flintDepositDropMax.Value;
		}
	}

	/// <summary>
	/// Same as FlintMine01 but for the Edge variant. Both flint variants subscribe to the same
	/// three config entries, so one settings change updates every flint piece in both prefabs.
	/// </summary>
	private static void FlintMine02(ZNetScene zNetScene)
	{
		// Inactive children are included here too.
		DropOnDestroyed[] dropOnDestroyedChildren = _flintMine02.GetComponentsInChildren<DropOnDestroyed>(true);
		if (dropOnDestroyedChildren == null)
		{
			return;
		}

		foreach (DropOnDestroyed drop in dropOnDestroyedChildren)
		{
			// One Flint entry, one per stack, replacing whatever the prefab had.
			drop.m_dropWhenDestroyed.m_drops = new List<DropTable.DropData>
			{
				new()
				{
					m_item = zNetScene.GetPrefab("Flint"),
					m_stackMin = 1,
					m_stackMax = 1,
					m_weight = 1f
				}
			};
			// Same per-piece live binding as the first flint variant.
			Plugin._flintDepositDropChance.SettingChanged += (_, _) => drop.m_dropWhenDestroyed.m_dropChance = Plugin._flintDepositDropChance.Value;
			drop.m_dropWhenDestroyed.m_dropChance = Plugin._flintDepositDropChance.Value;
			Plugin._flintDepositDropMin.SettingChanged += (_, _) => drop.m_dropWhenDestroyed.m_dropMin = Plugin._flintDepositDropMin.Value;
			drop.m_dropWhenDestroyed.m_dropMin = Plugin._flintDepositDropMin.Value;
			Plugin._flintDepositDropMax.SettingChanged += (_, _) => drop.m_dropWhenDestroyed.m_dropMax = Plugin._flintDepositDropMax.Value;
			drop.m_dropWhenDestroyed.m_dropMax = Plugin._flintDepositDropMax.Value;
		}
	}
	
	/// <summary>
	/// Copper variant one. Its mineable pieces are MineRock components, and unlike the flint
	/// methods it goes on to assign a door key. The null guard wraps the loop instead of returning,
	/// so the door step runs either way.
	/// </summary>
	private static void CopperMine01(ZNetScene zNetScene)
	{
		// Collects every MineRock under the prefab, inactive ones included.
		MineRock[] mineRockChildren = _copperMine01.GetComponentsInChildren<MineRock>(true);
		if (mineRockChildren != null)
		{
			foreach (MineRock mine in mineRockChildren)
			{
				// Two entries replace the authored list: copper ore weighted 0.85 and Stone
				// weighted 1, each giving one item. Read as shares of the summed weight, 0.85 out
				// of 1.85, copper is about 46 percent of picks.
				mine.m_dropItems.m_drops = new List<DropTable.DropData>
				{
					new()
					{
						m_item = zNetScene.GetPrefab("CopperOre"),
						m_stackMin = 1,
						m_stackMax = 1,
						m_weight = 0.85f
					},
					new()
					{
						m_item = zNetScene.GetPrefab("Stone"),
						m_stackMin = 1,
						m_stackMax = 1,
						m_weight = 1f
					}
				};
				// Each MineRock gets its own handlers for chance, min and max, bound to the copper
				// config entries and shared with copper variant two.
				Plugin._copperDepositDropChance.SettingChanged += (_, _) => mine.m_dropItems.m_dropChance = Plugin._copperDepositDropChance.Value;
				mine.m_dropItems.m_dropChance = Plugin._copperDepositDropChance.Value;
				Plugin._copperDepositDropMin.SettingChanged += (_, _) => mine.m_dropItems.m_dropMin = Plugin._copperDepositDropMin.Value;
				mine.m_dropItems.m_dropMin = Plugin._copperDepositDropMin.Value;
				Plugin._copperDepositDropMax.SettingChanged += (_, _) => mine.m_dropItems.m_dropMax = Plugin._copperDepositDropMax.Value;
				mine.m_dropItems.m_dropMax = Plugin._copperDepositDropMax.Value;
			}
		}

		// Takes the first Door found under the prefab, inactive ones included. Only that one door
		// is given a key. A mine with no Door stops here, after its drops have already been set.
		Door door = _copperMine01.GetComponentInChildren<Door>(true);
		if (door == null)
		{
			return;
		}
		
		// The key is found by name in the scene, so BOM_EikthyrKey from Init must already be
		// there. Its ItemDrop component becomes the item the door checks for.
		door.m_keyItem = zNetScene.GetPrefab("BOM_EikthyrKey").GetComponent<ItemDrop>();
		// This writes to the key's shared item data, so it changes the stack limit of that item
		// type as a whole: 10 when the toggle is On, otherwise 1. Unlike the drop settings, it is
		// read once per call and has no change handler.
		door.m_keyItem.m_itemData.m_shared.m_maxStackSize = Plugin._stackableKeys.Value == Plugin.Toggle.On ? 10 : 1;
	}

	/// <summary>
	/// Copper variant two, the same steps applied to the Edge prefab.
	/// </summary>
	private static void CopperMine02(ZNetScene zNetScene)
	{
		MineRock[] mineRockChildren = _copperMine02.GetComponentsInChildren<MineRock>(true);
		if (mineRockChildren != null)
		{
			foreach (MineRock mine in mineRockChildren)
			{
				// Same two-entry table: copper 0.85 against Stone 1.
				mine.m_dropItems.m_drops = new List<DropTable.DropData>
				{
					new()
					{
						m_item = zNetScene.GetPrefab("CopperOre"),
						m_stackMin = 1,
						m_stackMax = 1,
						m_weight = 0.85f
					},
					new()
					{
						m_item = zNetScene.GetPrefab("Stone"),
						m_stackMin = 1,
						m_stackMax = 1,
						m_weight = 1f
					}
				};
				// Handlers on the same copper entries as variant one. One setting change updates
				// the pieces of both copper prefabs.
				Plugin._copperDepositDropChance.SettingChanged += (_, _) => mine.m_dropItems.m_dropChance = Plugin._copperDepositDropChance.Value;
				mine.m_dropItems.m_dropChance = Plugin._copperDepositDropChance.Value;
				Plugin._copperDepositDropMin.SettingChanged += (_, _) => mine.m_dropItems.m_dropMin = Plugin._copperDepositDropMin.Value;
				mine.m_dropItems.m_dropMin = Plugin._copperDepositDropMin.Value;
				Plugin._copperDepositDropMax.SettingChanged += (_, _) => mine.m_dropItems.m_dropMax = Plugin._copperDepositDropMax.Value;
				mine.m_dropItems.m_dropMax = Plugin._copperDepositDropMax.Value;
			}
		}

		// Only the first Door under this prefab is changed.
		Door door = _copperMine02.GetComponentInChildren<Door>(true);
		if (door == null)
		{
			return;
		}
		
		// Also uses the Eikthyr key, so copper and tin doors all share one key item.
		door.m_keyItem = zNetScene.GetPrefab("BOM_EikthyrKey").GetComponent<ItemDrop>();
		// Writes the same value to the same shared key data as CopperMine01.
		door.m_keyItem.m_itemData.m_shared.m_maxStackSize = Plugin._stackableKeys.Value == Plugin.Toggle.On ? 10 : 1;
	}

	/// <summary>
	/// Tin variant one. It combines the DropOnDestroyed drop path used by flint with the door-key
	/// step used by the MineRock mines.
	/// </summary>
	private static void TinMine01(ZNetScene zNetScene)
	{
		// DropOnDestroyed pieces, inactive ones included.
		DropOnDestroyed[] dropOnDestroyedChildren = _tinMine01.GetComponentsInChildren<DropOnDestroyed>(true);
		if (dropOnDestroyedChildren != null)
		{
			foreach (DropOnDestroyed drop in dropOnDestroyedChildren)
			{
				// A single TinOre entry with a stack of one and weight 1, so every pick is tin.
				drop.m_dropWhenDestroyed.m_drops = new List<DropTable.DropData>
				{
					new()
					{
						m_item = zNetScene.GetPrefab("TinOre"),
						m_stackMin = 1,
						m_stackMax = 1,
						m_weight = 1f
					}
				};
				// Bound live to the tin entries, shared with tin variant two.
				Plugin._tinDepositDropChance.SettingChanged += (_, _) => drop.m_dropWhenDestroyed.m_dropChance = Plugin._tinDepositDropChance.Value;
				drop.m_dropWhenDestroyed.m_dropChance = Plugin._tinDepositDropChance.Value;
				Plugin._tinDepositDropMin.SettingChanged += (_, _) => drop.m_dropWhenDestroyed.m_dropMin = Plugin._tinDepositDropMin.Value;
				drop.m_dropWhenDestroyed.m_dropMin = Plugin._tinDepositDropMin.Value;
				Plugin._tinDepositDropMax.SettingChanged += (_, _) => drop.m_dropWhenDestroyed.m_dropMax = Plugin._tinDepositDropMax.Value;
				drop.m_dropWhenDestroyed.m_dropMax = Plugin._tinDepositDropMax.Value;
			}
		}

		// First Door only. A mine without one returns after its drops are set.
		Door door = _tinMine01.GetComponentInChildren<Door>(true);
		if (door == null)
		{
			return;
		}
		
		// Tin doors take the same Eikthyr key as copper doors.
		door.m_keyItem = zNetScene.GetPrefab("BOM_EikthyrKey").GetComponent<ItemDrop>();
		door.m_keyItem.m_itemData.m_shared.m_maxStackSize = Plugin._stackableKeys.Value == Plugin.Toggle.On ? 10 : 1;
	}
	
	/// <summary>
	/// Tin variant two, identical steps on the Edge prefab.
	/// </summary>
	private static void TinMine02(ZNetScene zNetScene)
	{
		DropOnDestroyed[] dropOnDestroyedChildren = _tinMine02.GetComponentsInChildren<DropOnDestroyed>(true);
		if (dropOnDestroyedChildren != null)
		{
			foreach (DropOnDestroyed drop in dropOnDestroyedChildren)
			{
				// Same single TinOre entry as variant one.
				drop.m_dropWhenDestroyed.m_drops = new List<DropTable.DropData>
				{
					new()
					{
						m_item = zNetScene.GetPrefab("TinOre"),
						m_stackMin = 1,
						m_stackMax = 1,
						m_weight = 1f
					}
				};
				// Same tin bindings, one set per piece.
				Plugin._tinDepositDropChance.SettingChanged += (_, _) => drop.m_dropWhenDestroyed.m_dropChance = Plugin._tinDepositDropChance.Value;
				drop.m_dropWhenDestroyed.m_dropChance = Plugin._tinDepositDropChance.Value;
				Plugin._tinDepositDropMin.SettingChanged += (_, _) => drop.m_dropWhenDestroyed.m_dropMin = Plugin._tinDepositDropMin.Value;
				drop.m_dropWhenDestroyed.m_dropMin = Plugin._tinDepositDropMin.Value;
				Plugin._tinDepositDropMax.SettingChanged += (_, _) => drop.m_dropWhenDestroyed.m_dropMax = Plugin._tinDepositDropMax.Value;
				drop.m_dropWhenDestroyed.m_dropMax = Plugin._tinDepositDropMax.Value;
			}
		}

		// First Door under the prefab, inactive included.
		Door door = _tinMine02.GetComponentInChildren<Door>(true);
		if (door == null)
		{
			return;
		}
		
		// Eikthyr key again, so its shared stack size is written four times in one InitMine pass,
		// always with the same value.
		door.m_keyItem = zNetScene.GetPrefab("BOM_EikthyrKey").GetComponent<ItemDrop>();
		door.m_keyItem.m_itemData.m_shared.m_maxStackSize = Plugin._stackableKeys.Value == Plugin.Toggle.On ? 10 : 1;
	}

	/// <summary>
	/// Coal variant one, on the DropOnDestroyed path with a door.
	/// </summary>
	private static void CoalMine01(ZNetScene zNetScene)
	{
		// Inactive pieces are included.
		DropOnDestroyed[] dropOnDestroyedChildren = _coalMine01.GetComponentsInChildren<DropOnDestroyed>(true);
		if (dropOnDestroyedChildren != null)
		{
			foreach (DropOnDestroyed drop in dropOnDestroyedChildren)
			{
				// A single Coal entry, one per stack.
				drop.m_dropWhenDestroyed.m_drops = new List<DropTable.DropData>
				{
					new()
					{
						m_item = zNetScene.GetPrefab("Coal"),
						m_stackMin = 1,
						m_stackMax = 1,
						m_weight = 1f
					}
				};
				// Live-bound to the coal entries, which coal variant two shares.
				Plugin._coalDepositDropChance.SettingChanged += (_, _) => drop.m_dropWhenDestroyed.m_dropChance = Plugin._coalDepositDropChance.Value;
				drop.m_dropWhenDestroyed.m_dropChance = Plugin._coalDepositDropChance.Value;
				Plugin._coalDepositDropMin.SettingChanged += (_, _) => drop.m_dropWhenDestroyed.m_dropMin = Plugin._coalDepositDropMin.Value;
				drop.m_dropWhenDestroyed.m_dropMin = Plugin._coalDepositDropMin.Value;
				Plugin._coalDepositDropMax.SettingChanged += (_, _) => drop.m_dropWhenDestroyed.m_dropMax = Plugin._coalDepositDropMax.Value;
				drop.m_dropWhenDestroyed.m_dropMax = Plugin._coalDepositDropMax.Value;
			}
		}

		// First Door only.
		Door door = _coalMine01.GetComponentInChildren<Door>(true);
		if (door == null)
		{
			return;
		}
		
		// CryptKey is not one of the four items registered in Init, so setting its stack size
		// below changes an item that comes from the game's own scene.
		door.m_keyItem = zNetScene.GetPrefab("CryptKey").GetComponent<ItemDrop>();
		// The write goes to CryptKey's shared data, so the toggle sets the stack limit of every
		// CryptKey, not only those used on these doors.
		door.m_keyItem.m_itemData.m_shared.m_maxStackSize = Plugin._stackableKeys.Value == Plugin.Toggle.On ? 10 : 1;
	}

	/// <summary>
	/// Coal variant two, the same steps on the Edge prefab.
	/// </summary>
	private static void CoalMine02(ZNetScene zNetScene)
	{
		DropOnDestroyed[] dropOnDestroyedChildren = _coalMine02.GetComponentsInChildren<DropOnDestroyed>(true);
		if (dropOnDestroyedChildren != null)
		{
			foreach (DropOnDestroyed drop in dropOnDestroyedChildren)
			{
				// Same single Coal entry.
				drop.m_dropWhenDestroyed.m_drops = new List<DropTable.DropData>
				{
					new()
					{
						m_item = zNetScene.GetPrefab("Coal"),
						m_stackMin = 1,
						m_stackMax = 1,
						m_weight = 1f
					}
				};
				// Same coal bindings for each piece.
				Plugin._coalDepositDropChance.SettingChanged += (_, _) => drop.m_dropWhenDestroyed.m_dropChance = Plugin._coalDepositDropChance.Value;
				drop.m_dropWhenDestroyed.m_dropChance = Plugin._coalDepositDropChance.Value;
				Plugin._coalDepositDropMin.SettingChanged += (_, _) => drop.m_dropWhenDestroyed.m_dropMin = Plugin._coalDepositDropMin.Value;
				drop.m_dropWhenDestroyed.m_dropMin = Plugin._coalDepositDropMin.Value;
				Plugin._coalDepositDropMax.SettingChanged += (_, _) => drop.m_dropWhenDestroyed.m_dropMax = Plugin._coalDepositDropMax.Value;
				drop.m_dropWhenDestroyed.m_dropMax = Plugin._coalDepositDropMax.Value;
			}
		}

		// First Door only.
		Door door = _coalMine02.GetComponentInChildren<Door>(true);
		if (door == null)
		{
			return;
		}
		
		// CryptKey again, shared with both iron variants.
		door.m_keyItem = zNetScene.GetPrefab("CryptKey").GetComponent<ItemDrop>();
		door.m_keyItem.m_itemData.m_shared.m_maxStackSize = Plugin._stackableKeys.Value == Plugin.Toggle.On ? 10 : 1;
	}

	/// <summary>
	/// Iron variant one, on the MineRock path with a door.
	/// </summary>
	private static void IronMine01(ZNetScene zNetScene)
	{
		// MineRock pieces, inactive included.
		MineRock[] mineRockChildren = _ironMine01.GetComponentsInChildren<MineRock>(true);
		if (mineRockChildren != null)
		{
			foreach (MineRock mine in mineRockChildren)
			{
				// Iron ore is weighted 0.65 against Stone at 1, lighter than copper's 0.85. As a
				// share of 1.65 that is about 39 percent of picks.
				mine.m_dropItems.m_drops = new List<DropTable.DropData>
				{
					new()
					{
						m_item = zNetScene.GetPrefab("IronOre"),
						m_stackMin = 1,
						m_stackMax = 1,
						m_weight = 0.65f
					},
					new()
					{
						m_item = zNetScene.GetPrefab("Stone"),
						m_stackMin = 1,
						m_stackMax = 1,
						m_weight = 1f
					}
				};
				// Live-bound to the iron entries, shared with iron variant two.
				Plugin._ironDepositDropChance.SettingChanged += (_, _) => mine.m_dropItems.m_dropChance = Plugin._ironDepositDropChance.Value;
				mine.m_dropItems.m_dropChance = Plugin._ironDepositDropChance.Value;
				Plugin._ironDepositDropMin.SettingChanged += (_, _) => mine.m_dropItems.m_dropMin = Plugin._ironDepositDropMin.Value;
				mine.m_dropItems.m_dropMin = Plugin._ironDepositDropMin.Value;
				Plugin._ironDepositDropMax.SettingChanged += (_, _) => mine.m_dropItems.m_dropMax = Plugin._ironDepositDropMax.Value;
				mine.m_dropItems.m_dropMax = Plugin._ironDepositDropMax.Value;
			}
		}

		// First Door only. The method returns here if there is none.
		Door door = _ironMine01.GetComponentInChildren<Door>(true);
		if (door == null)
		{
			return;
		}
		
		// Iron doors use CryptKey, the same key item as the coal doors.
		door.m_keyItem = zNetScene.GetPrefab("CryptKey").GetComponent<ItemDrop>();
		door.m_keyItem.m_itemData.m_shared.m_maxStackSize = Plugin._stackableKeys.Value == Plugin.Toggle.On ? 10 : 1;
	}

	/// <summary>
	/// Iron variant two, the same steps on the Edge prefab.
	/// </summary>
	private static void IronMine02(ZNetScene zNetScene)
	{
		MineRock[] mineRockChildren = _ironMine02.GetComponentsInChildren<MineRock>(true);
		if (mineRockChildren != null)
		{
			foreach (MineRock mine in mineRockChildren)
			{
				// Same 0.65 to 1 ore-to-Stone weighting as variant one.
				mine.m_dropItems.m_drops = new List<DropTable.DropData>
				{
					new()
					{
						m_item = zNetScene.GetPrefab("IronOre"),
						m_stackMin = 1,
						m_stackMax = 1,
						m_weight = 0.65f
					},
					new()
					{
						m_item = zNetScene.GetPrefab("Stone"),
						m_stackMin = 1,
						m_stackMax = 1,
						m_weight = 1f
					}
				};
				// Same iron bindings for each piece.
				Plugin._ironDepositDropChance.SettingChanged += (_, _) => mine.m_dropItems.m_dropChance = Plugin._ironDepositDropChance.Value;
				mine.m_dropItems.m_dropChance = Plugin._ironDepositDropChance.Value;
				Plugin._ironDepositDropMin.SettingChanged += (_, _) => mine.m_dropItems.m_dropMin = Plugin._ironDepositDropMin.Value;
				mine.m_dropItems.m_dropMin = Plugin._ironDepositDropMin.Value;
				Plugin._ironDepositDropMax.SettingChanged += (_, _) => mine.m_dropItems.m_dropMax = Plugin._ironDepositDropMax.Value;
				mine.m_dropItems.m_dropMax = Plugin._ironDepositDropMax.Value;
			}
		}

		// First Door only.
		Door door = _ironMine02.GetComponentInChildren<Door>(true);
		if (door == null)
		{
			return;
		}
		
		// CryptKey again. This is the fourth write to its shared stack size in one pass.
		door.m_keyItem = zNetScene.GetPrefab("CryptKey").GetComponent<ItemDrop>();
		door.m_keyItem.m_itemData.m_shared.m_maxStackSize = Plugin._stackableKeys.Value == Plugin.Toggle.On ? 10 : 1;
	}

	/// <summary>
	/// Silver variant one, MineRock-based, with a door.
	/// </summary>
	private static void SilverMine01(ZNetScene zNetScene)
	{
		// Includes inactive MineRock children.
		MineRock[] mineRockChildren = _silverMine01.GetComponentsInChildren<MineRock>(true);
		if (mineRockChildren != null)
		{
			foreach (MineRock mine in mineRockChildren)
			{
				// Silver ore shares iron's 0.65 weight against Stone at 1.
				mine.m_dropItems.m_drops = new List<DropTable.DropData>
				{
					new()
					{
						m_item = zNetScene.GetPrefab("SilverOre"),
						m_stackMin = 1,
						m_stackMax = 1,
						m_weight = 0.65f
					},
					new()
					{
						m_item = zNetScene.GetPrefab("Stone"),
						m_stackMin = 1,
						m_stackMax = 1,
						m_weight = 1f
					}
				};
				// Live-bound to the silver entries, shared with silver variant two.
				Plugin._silverDepositDropChance.SettingChanged += (_, _) => mine.m_dropItems.m_dropChance = Plugin._silverDepositDropChance.Value;
				mine.m_dropItems.m_dropChance = Plugin._silverDepositDropChance.Value;
				Plugin._silverDepositDropMin.SettingChanged += (_, _) => mine.m_dropItems.m_dropMin = Plugin._silverDepositDropMin.Value;
				mine.m_dropItems.m_dropMin = Plugin._silverDepositDropMin.Value;
				Plugin._silverDepositDropMax.SettingChanged += (_, _) => mine.m_dropItems.m_dropMax = Plugin._silverDepositDropMax.Value;
				mine.m_dropItems.m_dropMax = Plugin._silverDepositDropMax.Value;
			}
		}

		// First Door only.
		Door door = _silverMine01.GetComponentInChildren<Door>(true);
		if (door == null)
		{
			return;
		}
		
		// Silver doors take the key that Init lists as a Bonemass drop. Only the two silver mines
		// use it.
		door.m_keyItem = zNetScene.GetPrefab("BOM_BonemassKey").GetComponent<ItemDrop>();
		door.m_keyItem.m_itemData.m_shared.m_maxStackSize = Plugin._stackableKeys.Value == Plugin.Toggle.On ? 10 : 1;
	}

	/// <summary>
	/// Silver variant two, the same steps on its own prefab.
	/// </summary>
	private static void SilverMine02(ZNetScene zNetScene)
	{
		MineRock[] mineRockChildren = _silverMine02.GetComponentsInChildren<MineRock>(true);
		if (mineRockChildren != null)
		{
			foreach (MineRock mine in mineRockChildren)
			{
				// Same silver and Stone weighting.
				mine.m_dropItems.m_drops = new List<DropTable.DropData>
				{
					new()
					{
						m_item = zNetScene.GetPrefab("SilverOre"),
						m_stackMin = 1,
						m_stackMax = 1,
						m_weight = 0.65f
					},
					new()
					{
						m_item = zNetScene.GetPrefab("Stone"),
						m_stackMin = 1,
						m_stackMax = 1,
						m_weight = 1f
					}
				};
				// Same silver bindings for each piece.
				Plugin._silverDepositDropChance.SettingChanged += (_, _) => mine.m_dropItems.m_dropChance = Plugin._silverDepositDropChance.Value;
				mine.m_dropItems.m_dropChance = Plugin._silverDepositDropChance.Value;
				Plugin._silverDepositDropMin.SettingChanged += (_, _) => mine.m_dropItems.m_dropMin = Plugin._silverDepositDropMin.Value;
				mine.m_dropItems.m_dropMin = Plugin._silverDepositDropMin.Value;
				Plugin._silverDepositDropMax.SettingChanged += (_, _) => mine.m_dropItems.m_dropMax = Plugin._silverDepositDropMax.Value;
				mine.m_dropItems.m_dropMax = Plugin._silverDepositDropMax.Value;
			}
		}

		// First Door only.
		Door door = _silverMine02.GetComponentInChildren<Door>(true);
		if (door == null)
		{
			return;
		}
		
		// Bonemass key again, with the same stack-size write as SilverMine01.
		door.m_keyItem = zNetScene.GetPrefab("BOM_BonemassKey").GetComponent<ItemDrop>();
		door.m_keyItem.m_itemData.m_shared.m_maxStackSize = Plugin._stackableKeys.Value == Plugin.Toggle.On ? 10 : 1;
	}

	/// <summary>
	/// Black metal variant one, MineRock-based, with a door.
	/// </summary>
	private static void BlackMetalMine01(ZNetScene zNetScene)
	{
		// Inactive pieces are included.
		MineRock[] mineRockChildren = _blackMetalMine01.GetComponentsInChildren<MineRock>(true);
		if (mineRockChildren != null)
		{
			foreach (MineRock mine in mineRockChildren)
			{
				// Black metal scrap is weighted 0.85 against Stone at 1, the same as copper and
				// flametal.
				mine.m_dropItems.m_drops = new List<DropTable.DropData>
				{
					new()
					{
						m_item = zNetScene.GetPrefab("BlackMetalScrap"),
						m_stackMin = 1,
						m_stackMax = 1,
						m_weight = 0.85f
					},
					new()
					{
						m_item = zNetScene.GetPrefab("Stone"),
						m_stackMin = 1,
						m_stackMax = 1,
						m_weight = 1f
					}
				};
				// Live-bound to the black metal entries, shared with variant two.
				Plugin._blackMetalDepositDropChance.SettingChanged += (_, _) => mine.m_dropItems.m_dropChance = Plugin._blackMetalDepositDropChance.Value;
				mine.m_dropItems.m_dropChance = Plugin._blackMetalDepositDropChance.Value;
				Plugin._blackMetalDepositDropMin.SettingChanged += (_, _) => mine.m_dropItems.m_dropMin = Plugin._blackMetalDepositDropMin.Value;
				mine.m_dropItems.m_dropMin = Plugin._blackMetalDepositDropMin.Value;
				Plugin._blackMetalDepositDropMax.SettingChanged += (_, _) => mine.m_dropItems.m_dropMax = Plugin._blackMetalDepositDropMax.Value;
				mine.m_dropItems.m_dropMax = Plugin._blackMetalDepositDropMax.Value;
			}
		}

		// First Door only.
		Door door = _blackMetalMine01.GetComponentInChildren<Door>(true);
		if (door == null)
		{
			return;
		}
		
		// Black metal doors use the crystal key, listed in Init as a Dragon drop.
		door.m_keyItem = zNetScene.GetPrefab("BOM_CrystalKey").GetComponent<ItemDrop>();
		door.m_keyItem.m_itemData.m_shared.m_maxStackSize = Plugin._stackableKeys.Value == Plugin.Toggle.On ? 10 : 1;
	}

	/// <summary>
	/// Black metal variant two, the same steps on the Edge prefab.
	/// </summary>
	private static void BlackMetalMine02(ZNetScene zNetScene)
	{
		MineRock[] mineRockChildren = _blackMetalMine02.GetComponentsInChildren<MineRock>(true);
		if (mineRockChildren != null)
		{
			foreach (MineRock mine in mineRockChildren)
			{
				// Same 0.85 to 1 table.
				mine.m_dropItems.m_drops = new List<DropTable.DropData>
				{
					new()
					{
						m_item = zNetScene.GetPrefab("BlackMetalScrap"),
						m_stackMin = 1,
						m_stackMax = 1,
						m_weight = 0.85f
					},
					new()
					{
						m_item = zNetScene.GetPrefab("Stone"),
						m_stackMin = 1,
						m_stackMax = 1,
						m_weight = 1f
					}
				};
				// Same black metal bindings for each piece.
				Plugin._blackMetalDepositDropChance.SettingChanged += (_, _) => mine.m_dropItems.m_dropChance = Plugin._blackMetalDepositDropChance.Value;
				mine.m_dropItems.m_dropChance = Plugin._blackMetalDepositDropChance.Value;
				Plugin._blackMetalDepositDropMin.SettingChanged += (_, _) => mine.m_dropItems.m_dropMin = Plugin._blackMetalDepositDropMin.Value;
				mine.m_dropItems.m_dropMin = Plugin._blackMetalDepositDropMin.Value;
				Plugin._blackMetalDepositDropMax.SettingChanged += (_, _) => mine.m_dropItems.m_dropMax = Plugin._blackMetalDepositDropMax.Value;
				mine.m_dropItems.m_dropMax = Plugin._blackMetalDepositDropMax.Value;
			}
		}

		// First Door only.
		Door door = _blackMetalMine02.GetComponentInChildren<Door>(true);
		if (door == null)
		{
			return;
		}
		
		// Crystal key again, shared by both black metal mines.
		door.m_keyItem = zNetScene.GetPrefab("BOM_CrystalKey").GetComponent<ItemDrop>();
		door.m_keyItem.m_itemData.m_shared.m_maxStackSize = Plugin._stackableKeys.Value == Plugin.Toggle.On ? 10 : 1;
	}
	
	/// <summary>
	/// Flametal variant one, MineRock-based, with a door.
	/// </summary>
	private static void FlametalMine01(ZNetScene zNetScene)
	{
		// Inactive pieces are included.
		MineRock[] mineRockChildren = _flametalMine01.GetComponentsInChildren<MineRock>(true);
		if (mineRockChildren != null)
		{
			foreach (MineRock mine in mineRockChildren)
			{
				mine.m_dropItems.m_drops = new List<DropTable.DropData>
				{
					new()
					{
						// The ore prefab name FlametalOreNew must exist in the scene. It is
						// weighted 0.85 against Stone at 1.
						m_item = zNetScene.GetPrefab("FlametalOreNew"),
						m_stackMin = 1,
						m_stackMax = 1,
						m_weight = 0.85f
					},
					new()
					{
						m_item = zNetScene.GetPrefab("Stone"),
						m_stackMin = 1,
						m_stackMax = 1,
						m_weight = 1f
					}
				};
				// Live-bound to the flametal entries, shared with flametal variant two.
				Plugin._flametalDepositDropChance.SettingChanged += (_, _) => mine.m_dropItems.m_dropChance = Plugin._flametalDepositDropChance.Value;
				mine.m_dropItems.m_dropChance = Plugin._flametalDepositDropChance.Value;
				Plugin._flametalDepositDropMin.SettingChanged += (_, _) => mine.m_dropItems.m_dropMin = Plugin._flametalDepositDropMin.Value;
				mine.m_dropItems.m_dropMin = Plugin._flametalDepositDropMin.Value;
				Plugin._flametalDepositDropMax.SettingChanged += (_, _) => mine.m_dropItems.m_dropMax = Plugin._flametalDepositDropMax.Value;
				mine.m_dropItems.m_dropMax = Plugin._flametalDepositDropMax.Value;
			}
		}

		// First Door only.
		Door door = _flametalMine01.GetComponentInChildren<Door>(true);
		if (door == null)
		{
			return;
		}
		
		// Flametal doors use the lava key, listed in Init as a SeekerQueen drop.
		door.m_keyItem = zNetScene.GetPrefab("BOM_LavaKey").GetComponent<ItemDrop>();
		door.m_keyItem.m_itemData.m_shared.m_maxStackSize = Plugin._stackableKeys.Value == Plugin.Toggle.On ? 10 : 1;
	}

	/// <summary>
	/// Flametal variant two and the last mine InitMine handles, with the same steps on the Edge
	/// prefab.
	/// </summary>
	private static void FlametalMine02(ZNetScene zNetScene)
	{
		MineRock[] mineRockChildren = _flametalMine02.GetComponentsInChildren<MineRock>(true);
		if (mineRockChildren != null)
		{
			foreach (MineRock mine in mineRockChildren)
			{
				// Same FlametalOreNew and Stone table as variant one.
				mine.m_dropItems.m_drops = new List<DropTable.DropData>
				{
					new()
					{
						m_item = zNetScene.GetPrefab("FlametalOreNew"),
						m_stackMin = 1,
						m_stackMax = 1,
						m_weight = 0.85f
					},
					new()
					{
						m_item = zNetScene.GetPrefab("Stone"),
						m_stackMin = 1,
						m_stackMax = 1,
						m_weight = 1f
					}
				};
				// Same flametal bindings for each piece.
				Plugin._flametalDepositDropChance.SettingChanged += (_, _) => mine.m_dropItems.m_dropChance = Plugin._flametalDepositDropChance.Value;
				mine.m_dropItems.m_dropChance = Plugin._flametalDepositDropChance.Value;
				Plugin._flametalDepositDropMin.SettingChanged += (_, _) => mine.m_dropItems.m_dropMin = Plugin._flametalDepositDropMin.Value;
				mine.m_dropItems.m_dropMin = Plugin._flametalDepositDropMin.Value;
				Plugin._flametalDepositDropMax.SettingChanged += (_, _) => mine.m_dropItems.m_dropMax = Plugin._flametalDepositDropMax.Value;
				mine.m_dropItems.m_dropMax = Plugin._flametalDepositDropMax.Value;
			}
		}
		
		// First Door only. Returning here ends the whole InitMine pass, since this is its final
		// call.
		Door door = _flametalMine02.GetComponentInChildren<Door>(true);
		if (door == null)
		{
			return;
		}
		
		// Lava key again, with the same toggle-driven stack limit written to its shared data.
		door.m_keyItem = zNetScene.GetPrefab("BOM_LavaKey").GetComponent<ItemDrop>();
		door.m_keyItem.m_itemData.m_shared.m_maxStackSize = Plugin._stackableKeys.Value == Plugin.Toggle.On ? 10 : 1;
	}
}
