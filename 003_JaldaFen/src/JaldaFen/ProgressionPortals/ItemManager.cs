/*
 * Maps item names to portal requirements loaded from file and decides, item by item, whether each
 * may pass a portal. The patches call it to set item teleport flags.
 */
using System.Collections.Generic;
using BepInEx.Configuration;

namespace JaldaFen.ProgressionPortals
{
	public class ItemManager
	{
		private Dictionary<string, PortalRequirement> teleportRequirements = new Dictionary<string, PortalRequirement>();

		public bool CanItemTeleport(Player player, string teleportedItem)
		{
			if (teleportRequirements.TryGetValue(teleportedItem, out PortalRequirement reqs))
				return reqs.hasRequirement(player);
			else
			{
				// Unlisted items pass only when CheckAllItems is on and BlockByDefault is off.
				// With default settings, an unlisted item that is normally blocked stays blocked.
				return (ProgressionPortals.Configuration.CheckAllItems && !ProgressionPortals.Configuration.BlockByDefault);
			}
		}

		public void SetRequirements(Dictionary<string, PortalRequirement> reqs)
		{
			this.teleportRequirements = reqs;
		}

		public void SetInvTeleportability(Inventory inv)
		{
			if (inv == null) { return; }
			foreach (ItemDrop.ItemData item in inv.GetAllItems())
			{
				if (!item.m_shared.m_teleportable || ProgressionPortals.Configuration.CheckAllItems)
				{
					item.m_shared.m_teleportable = ProgressionPortals.ItemManager.CanItemTeleport(Player.m_localPlayer, item.m_shared.m_name);
				}
			}
		}
	}
}
