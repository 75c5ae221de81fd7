/*
 * Serves as the plugin entry point. The constructor loads config and requirements into static
 * fields that the Harmony patches read, and Awake then applies those patches. Configuration must
 * be read before the startup message is built, since the message depends on its flags.
 */
using BepInEx;
using HarmonyLib;
using UnityEngine;
using BepInEx.Configuration;

namespace JaldaFen.ProgressionPortals
{
	[BepInProcess("valheim.exe")]
	[BepInPlugin(guid, modName, version)]
	public class ProgressionPortals : BaseUnityPlugin
	{
		private const string guid = "JaldaFen.ProgressionPortals";
		private const string modName = "Progression Portals";
		private const string version = "1.1.0";

		/// <summary>
		/// The plugin guid doubles as the Harmony instance id.
		/// </summary>
		private readonly Harmony harmony = new Harmony(guid);

		public static ItemManager ItemManager;
		public static Config Configuration;

		public ProgressionPortals()
		{
			this.Reload();
		}

		/// <summary>
		/// Builds a fresh ItemManager on each call, so requirements from the file replace any
		/// earlier set.
		/// </summary>
		public void Reload()
		{
			Configuration = FileIO.ReadConfig();
			DisplayMessage(createStartupMessage());

			ItemManager = new ItemManager();
			ItemManager.SetRequirements(FileIO.ReadRequirements());
		}


		private void Awake()
		{
			harmony.PatchAll();
		}
		

		private string createStartupMessage()
		{
			string startupMessage;
			if (Configuration.CheckAllItems)
			{
				if (Configuration.BlockByDefault)
				{
					startupMessage = "Starting with BlockByDefault enabled. Teleporation " +
									 "will be blocked by item not listed in TeleportRequirements.config " +
									 "or if requirements are not met.";
				}
				else
				{
					startupMessage = "Starting with CheckAllItems enabled. Teleportation will only be blocked" +
								     " by items if requirements are not met.";
				}
			}
			else
			{
				startupMessage = "Starting with default configuration. Requirements listed in TeleportRequirements.config will " +
								 "only be checked for items that are teleport-blocked by default.";
			}
			return startupMessage;
		}

		public static void DisplayMessage(string message)
		{
			// Log lines are prefixed with the mod name and version, for example "[Progression
			// Portals 1.1.0] message".
			Debug.Log($"[{modName} {version}] {message}");
		}
	}
}
