using UnityEngine;

namespace OreMines.Functions;

/// <summary>
/// What opening a mine's door does: with Consumable Keys On it takes one key from the user, and
/// the mine's ore veins are generated on the first opening and, with Enable Mine Reset On, again at
/// the first opening Reset Day or more in-game days after the last generation.
/// </summary>
public static class MineReset
{
	/// <summary>
	/// The door keeps the day of the last generation in its saved data, so it stays with that mine.
	/// </summary>
	private const string _generatedDayKey = "bom_veinsGeneratedDay";

	public static void OnDoorOpened(Door door, Humanoid user)
	{
		// A placed mine is named after its prefab, with "(Clone)" after it. Doors of anything else
		// are left as they were.
		GameObject mine = door.transform.root.gameObject;
		if (!System.Array.Exists(MineSetup.Mines, prefab => mine.name.StartsWith(prefab.name)))
		{
			return;
		}

		// Flint doors have no key, so nothing is taken there.
		if (door.m_keyItem != null && Plugin._consumableKeys.Value == Plugin.Toggle.On)
		{
			user.GetInventory().RemoveItem(door.m_keyItem.m_itemData.m_shared.m_name, 1);
		}

		ZDO zdo = door.GetComponent<ZNetView>().GetZDO();
		int today = EnvMan.instance.GetCurrentDay();
		int generatedDay = zdo.GetInt(_generatedDayKey, int.MinValue);
		bool firstOpening = generatedDay == int.MinValue;
		if (!firstOpening && (Plugin._enableReset.Value == Plugin.Toggle.Off || today - generatedDay < Plugin._resetDay.Value))
		{
			return;
		}

		GenerateVeins(mine);
		zdo.Set(_generatedDayKey, today);
	}

	/// <summary>
	/// Each vein, MineRock or DropOnDestroyed, inactive ones included, is present with Ore Veins
	/// Spawn Chance percent.
	/// </summary>
	private static void GenerateVeins(GameObject mine)
	{
		foreach (MineRock rock in mine.GetComponentsInChildren<MineRock>(true))
		{
			rock.gameObject.SetActive(Random.Range(0f, 100f) < Plugin._oreSpawnChance.Value);
		}
		foreach (DropOnDestroyed drop in mine.GetComponentsInChildren<DropOnDestroyed>(true))
		{
			drop.gameObject.SetActive(Random.Range(0f, 100f) < Plugin._oreSpawnChance.Value);
		}
	}
}
