// Stand-in for the ServerSync library (plain): it keeps the entries, the locking entry and the
// mod's name and versions that it is given; the server that syncs them is not rebuilt.
using System.Collections.Generic;
using BepInEx.Configuration;

namespace ServerSync
{
	public class ConfigSync
	{
		public readonly string Name;
		public string DisplayName;
		public string CurrentVersion;
		public string MinimumRequiredVersion;
		public bool ModRequired;
		public readonly List<ConfigEntryBase> Entries = new();
		public ConfigEntryBase LockingEntry;

		public ConfigSync(string name) => Name = name;

		public SyncedConfigEntry<T> AddConfigEntry<T>(ConfigEntry<T> configEntry)
		{
			Entries.Add(configEntry);
			return new SyncedConfigEntry<T>();
		}

		public void AddLockingConfigEntry<T>(ConfigEntry<T> lockingConfig) => LockingEntry = lockingConfig;
	}

	public class SyncedConfigEntry<T>
	{
		public bool SynchronizedConfig = true;
	}
}
