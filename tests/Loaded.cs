using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using Xunit;

// The plug-ins share one game for the whole run (Harmony patches are process-wide), so no two
// tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests;

/// <summary>
/// Loads the plug-ins once per test run through the start's own loader and scene, after a user
/// has edited the OreMines settings file.
/// </summary>
public static class Loaded
{
	public static readonly Game Game;
	public static readonly string ConfigPath;
	/// <summary>What the plug-ins logged while they and the scene loaded.</summary>
	public static readonly string LoadLog;
	private static readonly Dictionary<ItemDrop.ItemData.SharedData, bool> teleportFlags;

	static Loaded()
	{
		string folder = Path.Combine(Path.GetTempPath(), "plugin-tests-" + Guid.NewGuid().ToString("N"));
		ConfigPath = Path.Combine(folder, "BepInEx", "config");
		Directory.CreateDirectory(ConfigPath);
		File.WriteAllText(Path.Combine(ConfigPath, "seltetor.OreMines.cfg"),
			"[02- General]\nReset Day = 0\n\n[04- Copper Mine]\nMax = 3\nCopper Deposit DropMin = 2\n\n[06- Iron Mine]\nIron Deposit DropMax = 99\n");
		Game game = null;
		LoadLog = Log(() => game = new Game(folder));
		Game = game;
		teleportFlags = Game.Scene.m_prefabs.Select(prefab => prefab.GetComponent<ItemDrop>()).Where(item => item != null)
			.ToDictionary(item => item.m_itemData.m_shared, item => item.m_itemData.m_shared.m_teleportable);
	}

	/// <summary>What the code logs while the action runs.</summary>
	public static string Log(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	/// <summary>The player carries nothing and knows nothing, the chest is empty and every item has its own teleport flag.</summary>
	public static void Reset()
	{
		Game.Player.GetInventory().GetAllItems().Clear();
		Game.Chest.GetInventory().GetAllItems().Clear();
		Game.Player.m_knownMaterial.Clear();
		foreach (KeyValuePair<ItemDrop.ItemData.SharedData, bool> flag in teleportFlags)
		{
			flag.Key.m_teleportable = flag.Value;
		}
	}
}
