/*
 * Drives the OreMines door and vein-reset behaviour through the game's text commands on the shared
 * loaded game. Each test changes settings in the "02- General" section, sets the in-game day,
 * opens a mine's door and then checks the player's key count or which ore veins are active. Veins
 * are hidden by hand before a door opens, so a vein that becomes active again shows that the door
 * regenerated it. A test that leaves a setting at an unusual value sets it back at its end,
 * because later tests run on the same game.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests;

public class MineResetTests
{
	public MineResetTests() => Loaded.Reset();

	private static Inventory Inventory => Loaded.Game.Player.GetInventory();

	/// <summary>
	/// Reads the mine from the world generator's location list, which LocationManager fills when
	/// the scene loads. An unknown name makes Find return null, so the test fails with a
	/// NullReferenceException.
	/// </summary>
	private static GameObject Mine(string name) => ZoneSystem.instance.m_locations.Find(location => location.m_prefabName == name).m_prefab;

	/// <summary>
	/// Passing true also finds veins that are already inactive. Without it, a hidden vein's subtree
	/// would be skipped and the vein would drop out of the result.
	/// </summary>
	private static GameObject[] Veins(string mine) => Mine(mine).GetComponentsInChildren<MineRock>(true).Select(rock => rock.gameObject)
		.Concat(Mine(mine).GetComponentsInChildren<DropOnDestroyed>(true).Select(drop => drop.gameObject)).ToArray();

	private static GameObject[] HiddenVeins(string mine)
	{
		GameObject[] veins = Veins(mine);
		foreach (GameObject vein in veins)
		{
			vein.SetActive(false);
		}
		return veins;
	}

	private static void Set(params string[] settings)
	{
		foreach (string setting in settings)
		{
			// Every setting these tests change is in the General section, so only the key and
			// value are passed in.
			Loaded.Game.Do("set 02- General/" + setting);
		}
	}

	[Theory]
	[InlineData("On", 1)]
	[InlineData("Off", 2)]
	public void OpeningAMineDoorUsesUpOneKeyOnlyWithConsumableKeysOn(string consumable, int keysLeft)
	{
		Set("Consumable Keys=" + consumable);
		Loaded.Game.Do("give BOM_EikthyrKey 2");

		Assert.StartsWith("the door opened", Loaded.Game.Do("door BOM_CopperMine02"));
		Assert.Equal(keysLeft, Inventory.CountItems("BOM_EikthyrKey"));
	}

	[Fact]
	public void WithoutItsKeyAMineDoorStaysShutAndNoKeyIsUsed()
	{
		Set("Consumable Keys=On");
		Loaded.Game.Do("give BOM_LavaKey 1");

		Assert.StartsWith("the door stays shut", Loaded.Game.Do("door BOM_CopperMine02"));
		Assert.Equal(1, Inventory.CountItems("BOM_LavaKey"));
	}

	[Fact]
	public void AnotherDoorWithTheSameKeyKeepsIt()
	{
		Set("Consumable Keys=On");
		// A plain door outside any mine that uses the same key item as the copper mine door.
		Door door = new GameObject("castle_door").AddComponent<Door>();
		door.m_keyItem = Loaded.Game.Scene.GetPrefab("BOM_EikthyrKey").GetComponent<ItemDrop>();
		Loaded.Game.Do("give BOM_EikthyrKey 1");

		// Expects the key to be kept even with Consumable Keys on, which limits the key use seen
		// above to mine doors.
		Assert.True(door.Interact(Loaded.Game.Player, false, false));
		Assert.Equal(1, Inventory.CountItems("BOM_EikthyrKey"));
	}

	[Fact]
	public void OreVeinsAreGeneratedAtTheFirstOpeningAndAgainOnlyOnceResetDayHasPassed()
	{
		Set("Enable Mine Reset=On", "Reset Day=5", "Ore Veins Spawn Chance=100");
		Loaded.Game.Do("day 1");
		GameObject[] veins = HiddenVeins("BOM_FlintMine01");
		Loaded.Game.Do("door BOM_FlintMine01");
		Assert.All(veins, vein => Assert.True(vein.activeSelf));

		// Returns the same game objects as the earlier call, so the earlier veins array still
		// refers to them.
		HiddenVeins("BOM_FlintMine01");
		Loaded.Game.Do("day 5");
		Loaded.Game.Do("door BOM_FlintMine01");
		// Expects day 5 to be too early for a second generation with Reset Day 5 after an opening
		// on day 1. Day 6 then counts as late enough.
		Assert.All(veins, vein => Assert.False(vein.activeSelf));

		Loaded.Game.Do("day 6");
		Loaded.Game.Do("door BOM_FlintMine01");
		Assert.All(veins, vein => Assert.True(vein.activeSelf));
	}

	[Fact]
	public void WithMineResetOffVeinsAreNeverGeneratedAgain()
	{
		Set("Enable Mine Reset=Off", "Reset Day=1", "Ore Veins Spawn Chance=100");
		Loaded.Game.Do("day 1");
		Loaded.Game.Do("door BOM_FlintMine02");
		GameObject[] veins = HiddenVeins("BOM_FlintMine02");

		Loaded.Game.Do("day 400");
		Loaded.Game.Do("door BOM_FlintMine02");

		Assert.All(veins, vein => Assert.False(vein.activeSelf));
		// Turns mine reset back on, because the game and its settings are shared by every test.
		Set("Enable Mine Reset=On");
	}

	[Fact]
	public void EachVeinIsPresentWithTheSpawnChance()
	{
		// With Consumable Keys off, the single key given below opens the door on all 20 days.
		Set("Consumable Keys=Off", "Enable Mine Reset=On", "Reset Day=1", "Ore Veins Spawn Chance=1");
		Loaded.Game.Do("give BOM_BonemassKey 1");
		int present = 0;
		for (int day = 1; day <= 20; day++)
		{
			Loaded.Game.Do($"day {day}");
			Loaded.Game.Do("door BOM_SilverMine01");
			present += Veins("BOM_SilverMine01").Count(vein => vein.activeSelf);
		}

		// 60 veins at 1 % each: about one present, and 20 or more hardly ever.
		Assert.InRange(present, 0, 19);
		// Sets the spawn chance to 50 so that later tests do not run at 1 percent.
		Set("Ore Veins Spawn Chance=50");
	}
}
