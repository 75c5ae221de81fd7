/*
 * Holds the two flags, parsed from the config file, that steer item teleport checks.
 */
namespace JaldaFen.ProgressionPortals
{
	public class Config
	{
		public bool CheckAllItems = false;
		public bool BlockByDefault = false;

		public Config(bool checkAllItems, bool blockByDefault)
		{
			CheckAllItems = checkAllItems;
			BlockByDefault = blockByDefault;
		}
	}
}
