/*
 * Defines requirement checks for a player: either a list of materials that must all be known, or a
 * single unique key the player must hold.
 */
using System;
using BepInEx.Configuration;

namespace JaldaFen.ProgressionPortals
{
	public abstract class PortalRequirement
	{
		public abstract bool hasRequirement(Player player);
	}

	public class MaterialRequirement : PortalRequirement
	{
		string[] requirements;

		public MaterialRequirement()
		{
			requirements = new string[0];
		}

		/// <summary>
		/// Splits a comma list and trims each part, so "a, b" becomes ["a", "b"]. An empty string
		/// gives no requirements, which hasRequirement treats as met.
		/// </summary>
		public MaterialRequirement(string reqs)
		{
			if (reqs.Equals(string.Empty))
			{
				this.requirements = new string[0];
				return;
			}

			this.requirements = reqs.Split(',');
			for (int i = 0; i < requirements.Length; i++)
			{
				requirements[i] = requirements[i].Trim();
			}
		}

		public MaterialRequirement(string[] reqs)
		{
			this.requirements = reqs;
		}

		public override bool hasRequirement(Player player)
		{
			foreach (string s in requirements)
			{
				if (!player.IsKnownMaterial(s))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Joins with ", " so the string written to the requirements file parses back through the
		/// string constructor.
		/// </summary>
		public override string ToString()
		{
			string output = string.Empty;
			for(int i = 0; i < this.requirements.Length; ++i)
			{
				if (i != 0)
					output += ", ";
				output += this.requirements[i];
			}


			return output;
		}
	}

	public class ForesakenRequirement : PortalRequirement
	{
		public string requirement;

		public ForesakenRequirement(string req)
		{
			this.requirement = req;
		}

		public override bool hasRequirement(Player player)
		{
			return player.HaveUniqueKey(requirement);
		}
	}
}
