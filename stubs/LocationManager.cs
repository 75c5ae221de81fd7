// Replacement for the LocationManager library (own code, written from its callers): a Location
// keeps its placement settings and spawners; when the scene loads, each one is handed with its
// settings to the world generator, and each named spawner child gets its creature prefab from the
// scene. Also ShaderReplacer, plain: the renderer is not rebuilt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using HarmonyLib;
using UnityEngine;

namespace LocationManager
{
	public enum Rotation
	{
		Random,
		Slope
	}

	public struct Range
	{
		public float min;
		public float max;

		public Range(float min, float max)
		{
			this.min = min;
			this.max = max;
		}
	}

	public static class ShaderReplacer
	{
		/// <summary>The renderer is not rebuilt, so there is no shader to replace.</summary>
		public static void Replace(GameObject gameObject)
		{
		}
	}

	public class Location
	{
		private static readonly List<Location> locations = new();

		public static bool ConfigurationEnabled;

		public readonly GameObject Prefab;
		public bool CanSpawn = true;
		public bool ClearArea;
		public Heightmap.Biome Biome;
		public Heightmap.BiomeArea SpawnArea;
		public int Count;
		public string GroupName;
		public float MinimumDistanceFromGroup;
		public Rotation Rotation;
		public Range HeightDelta;
		public Range ForestThreshold;
		public Range SpawnAltitude;
		public Range SpawnDistance;
		/// <summary>Spawner child name to the creature prefab it spawns.</summary>
		public readonly Dictionary<string, string> CreatureSpawner = new();

		static Location()
		{
			new Harmony("LocationManager").Patch(AccessTools.Method(typeof(ZNetScene), "Awake"),
				postfix: new HarmonyMethod(AccessTools.Method(typeof(Location), nameof(AddLocations))));
		}

		public Location(GameObject prefab)
		{
			Prefab = prefab;
			locations.Add(this);
		}

		private static void AddLocations(ZNetScene __instance)
		{
			foreach (Location location in locations)
			{
				ZoneSystem.instance.m_locations.Add(new ZoneSystem.ZoneLocation
				{
					m_enable = location.CanSpawn,
					m_prefabName = location.Prefab.name,
					m_prefab = location.Prefab,
					m_biome = location.Biome,
					m_biomeArea = location.SpawnArea,
					m_quantity = location.Count,
					m_clearArea = location.ClearArea,
					m_group = location.GroupName,
					m_minDistanceFromGroup = location.MinimumDistanceFromGroup,
					m_randomRotation = location.Rotation == Rotation.Random,
					m_slopeRotation = location.Rotation == Rotation.Slope,
					m_minTerrainDelta = location.HeightDelta.min,
					m_maxTerrainDelta = location.HeightDelta.max,
					m_forestTresholdMin = location.ForestThreshold.min,
					m_forestTresholdMax = location.ForestThreshold.max,
					m_minAltitude = location.SpawnAltitude.min,
					m_maxAltitude = location.SpawnAltitude.max,
					m_minDistance = location.SpawnDistance.min,
					m_maxDistance = location.SpawnDistance.max
				});

				CreatureSpawner[] spawners = location.Prefab.GetComponentsInChildren<CreatureSpawner>(true);
				foreach (KeyValuePair<string, string> pair in location.CreatureSpawner)
				{
					CreatureSpawner spawner = Array.Find(spawners, candidate => candidate.name == pair.Key);
					GameObject creature = __instance.GetPrefab(pair.Value);
					if (spawner == null || creature == null)
					{
						Debug.Log($"[LocationManager] {location.Prefab.name}: " + (spawner == null ? $"no spawner named {pair.Key}" : $"no creature prefab {pair.Value}"));
						continue;
					}
					spawner.m_creaturePrefab = creature;
				}
			}
		}

		public static class PrefabManager
		{
			/// <summary>Loads the bundle that the calling plug-in embeds as folder/file.</summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static AssetBundle RegisterAssetBundle(string assetBundleFileName, string folderName)
			{
				Assembly assembly = Assembly.GetCallingAssembly();
				string resource = assembly.GetManifestResourceNames().Single(name => name.EndsWith(folderName + "." + assetBundleFileName));
				using Stream stream = assembly.GetManifestResourceStream(resource);
				return AssetBundle.LoadFromStream(stream);
			}
		}
	}
}
