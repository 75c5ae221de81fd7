using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using BepInEx.Bootstrap;
using BepInEx.Configuration;
using UnityEngine;

namespace Example;

/// <summary>
/// Plays the loader's and the game's part: loads the plug-ins, builds and awakes the scene, spawns
/// the local player and one chest, and carries out the player's actions.
/// </summary>
public class Game
{
	/// <summary>
	/// Every class marked [BepInPlugin] in these assemblies is created by Chainloader.Start, each
	/// after the plug-ins it depends on.
	/// </summary>
	public static readonly Assembly[] PluginAssemblies =
	{
		typeof(OreMines.Plugin).Assembly,
		typeof(MoreGates.Mod).Assembly,
		typeof(JaldaFen.ProgressionPortals.ProgressionPortals).Assembly,
		typeof(JotunnLib.JotunnLibMain).Assembly
	};

	/// <summary>The game's items that the plug-ins name: prefab, item name, teleport flag.</summary>
	private static readonly (string Prefab, string Name, bool Teleportable)[] items =
	{
		("Flint", "$item_flint", true),
		("Stone", "$item_stone", true),
		("Coal", "$item_coal", true),
		("CopperOre", "$item_copperore", false),
		("TinOre", "$item_tinore", false),
		("IronOre", "$item_ironore", false),
		("SilverOre", "$item_silverore", false),
		("BlackMetalScrap", "$item_blackmetalscrap", false),
		("FlametalOreNew", "$item_flametalore", false),
		("CryptKey", "$item_cryptkey", true)
	};

	/// <summary>
	/// These are bare objects with no components; they exist only so that a name resolves through
	/// ZNetScene.GetPrefab.
	/// </summary>
	private static readonly string[] creatures =
	{
		"Neck", "Boar", "Skeleton", "Greydwarf", "Greydwarf_Elite", "Greydwarf_Shaman", "Draugr", "Fenring", "Wolf",
		"Goblin", "GoblinBrute", "GoblinShaman", "Charred_Melee", "Charred_Archer", "Charred_Mage"
	};

	/// <summary>
	/// Unlike the creatures, bosses get a CharacterDrop, because ItemManager's AddDrops skips any
	/// prefab without one and only logs it.
	/// </summary>
	private static readonly string[] bosses = { "Eikthyr", "Bonemass", "Dragon", "SeekerQueen" };

	public readonly ZNetScene Scene;
	public readonly Player Player;
	public readonly Container Chest;

	public Game(string gameFolder)
	{
		// Loading the plug-ins comes first, so any patch they make while loading is already in
		// place when the scene awakes below.
		Chainloader.Start(gameFolder, PluginAssemblies);

		GameObject main = new("_GameMain");
		// In Unity, Awake waits on an inactive object, so ZNetScene does not index m_prefabs until
		// SetActive(true) below.
		main.SetActive(false);
		main.AddComponent<ZoneSystem>();
		main.AddComponent<EnvMan>();
		main.AddComponent<InventoryGui>();
		Scene = main.AddComponent<ZNetScene>();
		foreach ((string prefabName, string itemName, bool teleportable) in items)
		{
			GameObject prefab = new(prefabName);
			ItemDrop.ItemData.SharedData shared = prefab.AddComponent<ItemDrop>().m_itemData.m_shared;
			// The prefab is active, so ItemDrop's Awake has already run on AddComponent and named
			// the item after the prefab; this replaces that with the game's item name.
			shared.m_name = itemName;
			shared.m_teleportable = teleportable;
			// With 50 per stack, "give Coal 120" fills stacks of 50, 50 and 20 through
			// Inventory.AddItem.
			shared.m_maxStackSize = 50;
			Scene.m_prefabs.Add(prefab);
		}
		Scene.m_prefabs.AddRange(creatures.Select(name => new GameObject(name)));
		foreach (string boss in bosses)
		{
			GameObject prefab = new(boss);
			prefab.AddComponent<CharacterDrop>();
			Scene.m_prefabs.Add(prefab);
		}
		new GameObject("_HammerPieceTable").AddComponent<PieceTable>();
		// The held components awake now: the static instances are set, and ZNetScene indexes its
		// prefabs together with whatever the patches on its Awake add.
		main.SetActive(true);

		// The player is made after the scene, and its Awake sets Player.m_localPlayer.
		Player = new GameObject("Player").AddComponent<Player>();
		Chest = new GameObject("piece_chest_wood").AddComponent<Container>();
	}

	/// <summary>
	/// The hammer pieces are found through Resources.FindObjectsOfTypeAll, so they come from every
	/// PieceTable and not only from the one made above.
	/// </summary>
	public string Summary() => string.Join("\n",
		"plug-ins: " + string.Join(", ", Chainloader.Plugins.Select(plugin => $"{plugin.Info.GUID} {plugin.Info.Version}")),
		$"the scene holds {Scene.m_prefabs.Count} prefabs",
		"mine locations: " + string.Join(", ", ZoneSystem.instance.m_locations.Select(location => location.m_prefabName)),
		"hammer pieces: " + string.Join(", ", Resources.FindObjectsOfTypeAll<PieceTable>().SelectMany(table => table.m_pieces).Select(piece => piece.name)));

	/// <summary>Carries out one action; a wrong name or a missing argument is reported in one line.</summary>
	public string Do(string line)
	{
		// The line splits at most once, so "give Coal 3" gives "give" and "Coal 3". A blank line
		// gives no words, which leads to the null case.
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string argument = words.Length > 1 ? words[1].Trim() : "";
		try
		{
			// Action words are matched case-sensitively.
			switch (words.FirstOrDefault())
			{
				case null:
					return "";
				case "learn":
					Player.m_knownMaterial.Add(Required(argument, "a material"));
					return $"you learned {argument}";
				case "give":
					return Give(Player.GetInventory(), argument) + " into your inventory";
				case "stash":
					return Give(Chest.GetInventory(), argument) + " into the chest";
				case "inventory":
					// Show is called so that any patch on opening the inventory screen runs before
					// the items are listed.
					InventoryGui.instance.Show(null);
					return "your inventory:" + List(Player.GetInventory());
				case "chest":
					Chest.Interact(Player, false, false);
					return "the chest holds:" + List(Chest.GetInventory());
				case "portal":
					return Player.GetInventory().IsTeleportable() ? "the portal lets you pass" : "the portal refuses: an item you carry may not pass";
				case "day":
					// Text that is not an integer, or one out of int range, ends in the catch
					// below.
					EnvMan.instance.m_day = int.Parse(Required(argument, "a day"), CultureInfo.InvariantCulture);
					return $"it is day {EnvMan.instance.GetCurrentDay()}";
				case "door":
					return UseDoor(Location(argument));
				case "mine":
					return Describe(Location(argument));
				case "set":
					return Set(argument);
				default:
					// words[0] exists here, because an empty array already returned at the null
					// case.
					return $"no such action: {words[0]}";
			}
		}
		catch (Exception exception) when (exception is ArgumentException or FormatException or OverflowException)
		{
			// Other exceptions, such as a NullReferenceException, are not caught and leave Do.
			return "error: " + exception.Message;
		}
	}

	public void Quit() => Chainloader.Quit();

	private static string Required(string argument, string what) =>
		argument != "" ? argument : throw new ArgumentException($"missing argument: {what}");

	private string Give(Inventory inventory, string argument)
	{
		string[] parts = Required(argument, "a prefab").Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Only prefabs indexed when the scene awoke can be found, so anything added to m_prefabs
		// later is not found.
		GameObject prefab = Scene.GetPrefab(parts[0]);
		if (prefab?.GetComponent<ItemDrop>() == null) throw new ArgumentException($"no item prefab named {parts[0]}");
		// "Coal" alone gives 1; "Coal x" throws a FormatException, which Do reports.
		int count = parts.Length > 1 ? int.Parse(parts[1], CultureInfo.InvariantCulture) : 1;
		if (count < 1) throw new ArgumentException("the count must be at least 1");
		inventory.AddItem(prefab, count);
		return $"{count} {parts[0]}";
	}

	private static string List(Inventory inventory) => inventory.GetAllItems().Count == 0 ? " nothing" :
		string.Concat(inventory.GetAllItems().Select(item => $"\n  {item.m_shared.m_name} x{item.m_stack} (teleportable: {item.m_shared.m_teleportable})"));

	/// <summary>
	/// Required runs only inside the search. With no locations at all, an empty name gives "no mine
	/// location named" instead of "missing argument".
	/// </summary>
	private static ZoneSystem.ZoneLocation Location(string name) =>
		ZoneSystem.instance.m_locations.Find(location => location.m_prefabName == Required(name, "a mine location"))
		?? throw new ArgumentException($"no mine location named {name}");

	private string UseDoor(ZoneSystem.ZoneLocation location)
	{
		Door door = location.m_prefab.GetComponentInChildren<Door>(true);
		// This goes through Door.Interact, so DoorPatch's postfix runs when the door opens; it may
		// take a key and regenerate the veins before the count below.
		bool opened = door.Interact(Player, false, false);
		string key = door.m_keyItem?.m_itemData.m_shared.m_name;
		return (opened ? "the door opened" : $"the door stays shut: it needs {key}") +
			(key == null ? "; it needs no key" : $"; keys left: {Player.GetInventory().CountItems(key)}");
	}

	private static string Describe(ZoneSystem.ZoneLocation location)
	{
		GameObject mine = location.m_prefab;
		// Every public field of the location is listed through reflection except the prefab, which
		// is described below.
		IEnumerable<string> settings = typeof(ZoneSystem.ZoneLocation).GetFields()
			.Where(field => field.Name != nameof(location.m_prefab))
			.Select(field => $"{field.Name}={Invariant(field.GetValue(location))}");
		// MineRock and DropOnDestroyed deposits are listed together, inactive ones included,
		// because a deposit's active state is what shows whether it is present.
		IEnumerable<(Component Deposit, DropTable Drops)> deposits = mine.GetComponentsInChildren<MineRock>(true).Select(rock => ((Component)rock, rock.m_dropItems))
			.Concat(mine.GetComponentsInChildren<DropOnDestroyed>(true).Select(drop => ((Component)drop, drop.m_dropWhenDestroyed)));
		Door door = mine.GetComponentInChildren<Door>(true);
		return $"{location.m_prefabName}\n  settings: {string.Join(", ", settings)}" +
			string.Concat(deposits.Select(deposit => $"\n  deposit {deposit.Deposit.name}: {(deposit.Deposit.gameObject.activeSelf ? "present" : "absent")}, drops " +
				string.Join(" ", deposit.Drops.m_drops.Select(drop => $"{drop.m_item?.name}({Invariant(drop.m_weight)})")) +
				$", chance {Invariant(deposit.Drops.m_dropChance)}, min {deposit.Drops.m_dropMin}, max {deposit.Drops.m_dropMax}")) +
			$"\n  door key: {(door?.m_keyItem == null ? "none" : $"{door.m_keyItem.name} (stacks to {door.m_keyItem.m_itemData.m_shared.m_maxStackSize})")}" +
			"\n  spawners: " + string.Join(", ", mine.GetComponentsInChildren<CreatureSpawner>(true).Select(spawner => $"{spawner.name}={spawner.m_creaturePrefab?.name ?? "none"}"));
	}

	/// <summary>Changes a setting while the game runs, as the in-game settings screen does.</summary>
	private static string Set(string argument)
	{
		int slash = argument.IndexOf('/');
		// The '=' is looked for only from the slash on, so the section part may not hold '=' but
		// the value may. For "A/B = 7", slash is 1 and equals is 4, which gives section "A", key
		// "B" and value "7".
		int equals = argument.IndexOf('=', Math.Max(slash, 0));
		if (slash < 0 || equals < 0) throw new ArgumentException("write it as set <section>/<key>=<value>");
		string section = argument.Substring(0, slash).Trim();
		string key = argument.Substring(slash + 1, equals - slash - 1).Trim();
		// The first plug-in whose file binds that section and key wins, and the stub indexer's
		// null means "not bound here".
		ConfigEntryBase entry = Chainloader.Plugins.Select(plugin => plugin.Config[section, key]).FirstOrDefault(found => found != null)
			?? throw new ArgumentException($"no setting {section}/{key}");
		// Unparseable text only logs and leaves the value as it was, and a range clamps the value,
		// so the line returned shows the value actually kept.
		entry.SetSerializedValue(argument.Substring(equals + 1).Trim());
		return $"{section}/{key} = {entry.GetSerializedValue()}";
	}

	/// <summary>
	/// The invariant culture keeps decimal points the same on every system.
	/// </summary>
	private static string Invariant(object value) => Convert.ToString(value, CultureInfo.InvariantCulture);
}
