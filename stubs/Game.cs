// Stand-in for the game's own types (plain, not rebuilt): the members that the plug-ins and the
// start call, with the game's plain behaviour. The game's content (its items, creatures, bosses and
// piece tables) is set up by the start, not here. Methods that plug-ins patch are not inlined, so
// that their patches run.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

public class Heightmap : MonoBehaviour
{
	[Flags]
	public enum Biome
	{
		None = 0,
		Meadows = 1,
		Swamp = 2,
		Mountain = 4,
		BlackForest = 8,
		Plains = 16,
		AshLands = 32,
		DeepNorth = 64,
		Ocean = 256,
		Mistlands = 512
	}

	public enum BiomeArea
	{
		Edge = 1,
		Median = 2,
		Everything = 3
	}
}

/// <summary>The scene's prefabs, indexed by name when the scene awakes.</summary>
public class ZNetScene : MonoBehaviour
{
	public List<GameObject> m_prefabs = new();
	private readonly Dictionary<string, GameObject> m_namedPrefabs = new();

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		foreach (GameObject prefab in m_prefabs)
		{
			m_namedPrefabs[prefab.name] = prefab;
		}
	}

	public GameObject GetPrefab(string name) => m_namedPrefabs.TryGetValue(name, out GameObject prefab) ? prefab : null;
}

/// <summary>The world generator: the locations it may place.</summary>
public class ZoneSystem : MonoBehaviour
{
	public static ZoneSystem instance;
	public List<ZoneLocation> m_locations = new();

	private void Awake() => instance = this;

	public class ZoneLocation
	{
		public bool m_enable;
		public string m_prefabName;
		public GameObject m_prefab;
		public Heightmap.Biome m_biome;
		public Heightmap.BiomeArea m_biomeArea;
		public int m_quantity;
		public bool m_clearArea;
		public string m_group;
		public float m_minDistanceFromGroup;
		public bool m_randomRotation;
		public bool m_slopeRotation;
		public float m_minTerrainDelta;
		public float m_maxTerrainDelta;
		public float m_forestTresholdMin;
		public float m_forestTresholdMax;
		public float m_minAltitude;
		public float m_maxAltitude;
		public float m_minDistance;
		public float m_maxDistance;
	}
}

/// <summary>The environment, here only the in-game day.</summary>
public class EnvMan : MonoBehaviour
{
	public static EnvMan instance;
	public int m_day = 1;

	private void Awake() => instance = this;

	public int GetCurrentDay() => m_day;
}

/// <summary>A networked object's saved data.</summary>
public class ZNetView : MonoBehaviour
{
	private readonly ZDO m_zdo = new();

	public ZDO GetZDO() => m_zdo;
}

public class ZDO
{
	private readonly Dictionary<string, int> m_ints = new();

	public int GetInt(string name, int defaultValue) => m_ints.TryGetValue(name, out int value) ? value : defaultValue;

	public void Set(string name, int value) => m_ints[name] = value;
}

public class ItemDrop : MonoBehaviour
{
	public ItemData m_itemData = new();

	/// <summary>A placeholder prefab carries no item name, so its item is known by the prefab's name.</summary>
	private void Awake()
	{
		if (m_itemData.m_shared.m_name == "")
		{
			m_itemData.m_shared.m_name = gameObject.name;
		}
	}

	public class ItemData
	{
		/// <summary>Shared by every stack of one item.</summary>
		public SharedData m_shared = new();
		public int m_stack = 1;

		public class SharedData
		{
			public string m_name = "";
			public int m_maxStackSize = 1;
			public bool m_teleportable = true;
		}
	}
}

public class Inventory
{
	private readonly List<ItemDrop.ItemData> m_inventory = new();

	public List<ItemDrop.ItemData> GetAllItems() => m_inventory;

	/// <summary>Fills the stacks of that item up to its stack size, then starts new ones.</summary>
	public void AddItem(GameObject prefab, int amount)
	{
		ItemDrop.ItemData.SharedData shared = prefab.GetComponent<ItemDrop>().m_itemData.m_shared;
		int stackSize = Math.Max(shared.m_maxStackSize, 1);
		while (amount > 0)
		{
			ItemDrop.ItemData stack = m_inventory.Find(item => item.m_shared.m_name == shared.m_name && item.m_stack < stackSize);
			if (stack == null)
			{
				stack = new ItemDrop.ItemData { m_shared = shared, m_stack = 0 };
				m_inventory.Add(stack);
			}
			int added = Math.Min(amount, stackSize - stack.m_stack);
			stack.m_stack += added;
			amount -= added;
		}
	}

	public int CountItems(string name) => m_inventory.Where(item => item.m_shared.m_name == name).Sum(item => item.m_stack);

	public bool HaveItem(string name) => CountItems(name) > 0;

	public void RemoveItem(string name, int amount)
	{
		foreach (ItemDrop.ItemData item in m_inventory.Where(item => item.m_shared.m_name == name).ToList())
		{
			int taken = Math.Min(amount, item.m_stack);
			item.m_stack -= taken;
			amount -= taken;
			if (item.m_stack == 0)
			{
				m_inventory.Remove(item);
			}
		}
	}

	/// <summary>False while any item may not pass a portal.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool IsTeleportable() => m_inventory.All(item => item.m_shared.m_teleportable);
}

public class Humanoid : MonoBehaviour
{
	private readonly Inventory m_inventory = new();

	public Inventory GetInventory() => m_inventory;
}

public class Player : Humanoid
{
	public static Player m_localPlayer;
	public HashSet<string> m_knownMaterial = new();
	public HashSet<string> m_uniques = new();

	private void Awake() => m_localPlayer = this;

	public bool IsKnownMaterial(string name) => m_knownMaterial.Contains(name);

	public bool HaveUniqueKey(string name) => m_uniques.Contains(name);
}

public class InventoryGui : MonoBehaviour
{
	public static InventoryGui instance;

	private void Awake() => instance = this;

	/// <summary>Opens the inventory screen, beside the container if one is given; nothing is drawn.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Show(Container container)
	{
	}
}

public class Container : MonoBehaviour
{
	private readonly Inventory m_inventory = new();

	public Inventory GetInventory() => m_inventory;

	/// <summary>Opens the chest on the inventory screen.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool Interact(Humanoid character, bool hold, bool alt)
	{
		InventoryGui.instance.Show(this);
		return true;
	}
}

public class Door : MonoBehaviour
{
	public ItemDrop m_keyItem;

	/// <summary>Opens when the door needs no key or the user holds it; returns whether it opened.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool Interact(Humanoid character, bool hold, bool alt) =>
		m_keyItem == null || character.GetInventory().HaveItem(m_keyItem.m_itemData.m_shared.m_name);
}

public class DropTable
{
	public List<DropData> m_drops = new();
	public int m_dropMin = 1;
	public int m_dropMax = 1;
	public float m_dropChance = 1f;

	public struct DropData
	{
		public GameObject m_item;
		public int m_stackMin;
		public int m_stackMax;
		public float m_weight;
	}
}

public class MineRock : MonoBehaviour
{
	public DropTable m_dropItems = new();
}

public class DropOnDestroyed : MonoBehaviour
{
	public DropTable m_dropWhenDestroyed = new();
}

public class CreatureSpawner : MonoBehaviour
{
	public GameObject m_creaturePrefab;
}

public class CharacterDrop : MonoBehaviour
{
	public List<Drop> m_drops = new();

	public class Drop
	{
		public GameObject m_prefab;
	}
}

public class Piece : MonoBehaviour
{
	public class Requirement
	{
		public ItemDrop m_resItem;
		public int m_amount = 1;
	}
}

public class PieceTable : MonoBehaviour
{
	public List<GameObject> m_pieces = new();
}

public class Recipe : ScriptableObject
{
	public Piece.Requirement[] m_resources = new Piece.Requirement[0];
}
