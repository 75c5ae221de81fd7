// Stand-in for the BepInEx plug-in loader (plain, not rebuilt): its attributes, BaseUnityPlugin,
// Paths, and one loader routine that the start and the tests both use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx.Configuration;
using UnityEngine;

namespace BepInEx
{
	[AttributeUsage(AttributeTargets.Class)]
	public class BepInPlugin : Attribute
	{
		public BepInPlugin(string GUID, string Name, string Version)
		{
			this.GUID = GUID;
			this.Name = Name;
			this.Version = Version;
		}

		public string GUID { get; }
		public string Name { get; }
		public string Version { get; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class BepInDependency : Attribute
	{
		public enum DependencyFlags
		{
			HardDependency = 1
		}

		/// <summary>Every dependency here is hard: the plug-in loads only after it.</summary>
		public BepInDependency(string DependencyGUID, DependencyFlags Flags = DependencyFlags.HardDependency) => this.DependencyGUID = DependencyGUID;

		public string DependencyGUID { get; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class BepInProcess : Attribute
	{
		public BepInProcess(string ProcessName) => this.ProcessName = ProcessName;

		public string ProcessName { get; }
	}

	public static class Paths
	{
		public static string ConfigPath { get; internal set; }
	}

	public abstract class BaseUnityPlugin : MonoBehaviour
	{
		protected BaseUnityPlugin()
		{
			Info = GetType().GetCustomAttribute<BepInPlugin>();
			Config = new ConfigFile(Path.Combine(Paths.ConfigPath, Info.GUID + ".cfg"));
		}

		public BepInPlugin Info { get; }
		public ConfigFile Config { get; }
	}
}

namespace BepInEx.Bootstrap
{
	public static class Chainloader
	{
		private static GameObject manager;

		public static List<BaseUnityPlugin> Plugins { get; } = new();

		/// <summary>
		/// Sets the paths for the game folder, then creates every [BepInPlugin] class of the
		/// assemblies on one game object (constructor, then Awake), each after the plug-ins it
		/// depends on. A plug-in whose dependency is missing, or that throws, is not loaded.
		/// </summary>
		public static void Start(string gameFolder, params Assembly[] assemblies)
		{
			Paths.ConfigPath = Path.Combine(Path.GetFullPath(gameFolder), "BepInEx", "config");
			Directory.CreateDirectory(Paths.ConfigPath);
			manager = new GameObject("BepInEx_Manager");
			List<Type> pending = assemblies.SelectMany(assembly => assembly.GetTypes())
				.Where(type => type.GetCustomAttribute<BepInPlugin>() != null).ToList();
			for (Type next; (next = pending.Find(DependenciesLoaded)) != null; pending.Remove(next))
			{
				try
				{
					Plugins.Add((BaseUnityPlugin)manager.AddComponent(next));
				}
				catch (TargetInvocationException exception)
				{
					Debug.Log($"[BepInEx] {next.GetCustomAttribute<BepInPlugin>().GUID} failed to load: {exception.InnerException?.Message}");
				}
			}
			foreach (Type type in pending)
			{
				Debug.Log($"[BepInEx] {type.GetCustomAttribute<BepInPlugin>().GUID} is not loaded: a plug-in it needs is missing");
			}
		}

		private static bool DependenciesLoaded(Type type) =>
			type.GetCustomAttributes<BepInDependency>().All(dependency => Plugins.Any(plugin => plugin.Info.GUID == dependency.DependencyGUID));

		/// <summary>Destroys the plug-ins (OnDestroy), as the game does when it quits.</summary>
		public static void Quit()
		{
			UnityEngine.Object.Destroy(manager);
			Plugins.Clear();
		}
	}
}
