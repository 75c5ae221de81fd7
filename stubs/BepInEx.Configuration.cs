// Stand-in for BepInEx's settings file, doing its real work: Bind reads the value that the
// plug-in's .cfg file holds for a section and key (or takes the default), values are clamped to
// their acceptable range, setting a value raises SettingChanged and saves when SaveOnConfigSet,
// and Save writes every entry with its description, type, default and value.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace BepInEx.Configuration
{
	public class ConfigFile
	{
		private readonly string path;
		private readonly Dictionary<(string, string), string> fileValues = new();
		private readonly List<ConfigEntryBase> entries = new();

		public ConfigFile(string configPath)
		{
			path = configPath;
			if (File.Exists(path))
			{
				string section = "";
				foreach (string line in File.ReadAllLines(path).Select(line => line.Trim()))
				{
					if (line.StartsWith("[") && line.EndsWith("]"))
					{
						section = line.Substring(1, line.Length - 2);
					}
					else if (!line.StartsWith("#") && line.Contains('='))
					{
						string[] pair = line.Split('=', 2);
						fileValues[(section, pair[0].Trim())] = pair[1].Trim();
					}
				}
			}
		}

		public bool SaveOnConfigSet { get; set; } = true;

		/// <summary>
		/// A section and key that are not bound give null in this stub, whereas BepInEx's indexer
		/// throws a KeyNotFoundException for them.
		/// </summary>
		public ConfigEntryBase this[string section, string key] =>
			entries.Find(entry => entry.Section == section && entry.Key == key);

		public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription = null)
		{
			if (this[section, key] is ConfigEntry<T> bound) return bound;
			ConfigEntry<T> entry = new(this, section, key, defaultValue, configDescription ?? new ConfigDescription(""));
			if (fileValues.TryGetValue((section, key), out string stored))
			{
				entry.SetSerializedValue(stored);
			}
			entries.Add(entry);
			if (SaveOnConfigSet) Save();
			return entry;
		}

		/// <summary>Writes the sections in name order, each entry under its description.</summary>
		public void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			using StreamWriter writer = new(path);
			foreach (IGrouping<string, ConfigEntryBase> section in entries.GroupBy(entry => entry.Section).OrderBy(group => group.Key, StringComparer.Ordinal))
			{
				writer.WriteLine($"[{section.Key}]");
				foreach (ConfigEntryBase entry in section)
				{
					writer.WriteLine();
					foreach (string line in entry.Description.Description.Split('\n'))
					{
						writer.WriteLine("## " + line);
					}
					writer.WriteLine("# Setting type: " + entry.SettingType.Name);
					writer.WriteLine("# Default value: " + ConfigEntryBase.Serialize(entry.DefaultValue));
					if (entry.Description.AcceptableValues != null)
					{
						writer.WriteLine("# " + entry.Description.AcceptableValues.ToDescriptionString());
					}
					writer.WriteLine($"{entry.Key} = {entry.GetSerializedValue()}");
				}
				writer.WriteLine();
			}
		}
	}

	public class ConfigDescription
	{
		public ConfigDescription(string description, AcceptableValueBase acceptableValues = null, params object[] tags)
		{
			Description = description;
			AcceptableValues = acceptableValues;
			Tags = tags;
		}

		public string Description { get; }
		public AcceptableValueBase AcceptableValues { get; }
		public object[] Tags { get; }
	}

	public abstract class AcceptableValueBase
	{
		public abstract object Clamp(object value);
		public abstract string ToDescriptionString();
	}

	public class AcceptableValueRange<T> : AcceptableValueBase where T : IComparable
	{
		/// <summary>
		/// This stub accepts any minimum and maximum, whereas BepInEx throws an ArgumentException
		/// when the minimum is not below the maximum.
		/// </summary>
		public AcceptableValueRange(T minValue, T maxValue)
		{
			MinValue = minValue;
			MaxValue = maxValue;
		}

		public T MinValue { get; }
		public T MaxValue { get; }

		public override object Clamp(object value) =>
			MinValue.CompareTo(value) > 0 ? MinValue : MaxValue.CompareTo(value) < 0 ? MaxValue : value;

		public override string ToDescriptionString() => $"Acceptable value range: From {MinValue} to {MaxValue}";
	}

	public abstract class ConfigEntryBase
	{
		private readonly ConfigFile file;

		protected ConfigEntryBase(ConfigFile file, string section, string key, Type settingType, object defaultValue, ConfigDescription description)
		{
			this.file = file;
			Section = section;
			Key = key;
			SettingType = settingType;
			DefaultValue = defaultValue;
			Description = description;
		}

		public string Section { get; }
		public string Key { get; }
		public Type SettingType { get; }
		public object DefaultValue { get; }
		public ConfigDescription Description { get; }

		public event EventHandler SettingChanged;

		/// <summary>Clamped to the acceptable range; a change raises SettingChanged.</summary>
		public abstract object BoxedValue { get; set; }

		public string GetSerializedValue() => Serialize(BoxedValue);

		/// <summary>Parses the text for the setting's type; text that does not parse changes nothing.</summary>
		public void SetSerializedValue(string value)
		{
			try
			{
				BoxedValue = SettingType.IsEnum
					? Enum.Parse(SettingType, value, true)
					: Convert.ChangeType(value, SettingType, CultureInfo.InvariantCulture);
			}
			catch (Exception exception) when (exception is FormatException or ArgumentException or OverflowException)
			{
				UnityEngine.Debug.Log($"[BepInEx] {Section}/{Key}: '{value}' is not a {SettingType.Name}");
			}
		}

		internal static string Serialize(object value) => Convert.ToString(value, CultureInfo.InvariantCulture);

		protected void OnSettingChanged()
		{
			SettingChanged?.Invoke(this, EventArgs.Empty);
			if (file.SaveOnConfigSet) file.Save();
		}
	}

	public class ConfigEntry<T> : ConfigEntryBase
	{
		private T value;

		internal ConfigEntry(ConfigFile file, string section, string key, T defaultValue, ConfigDescription description)
			: base(file, section, key, typeof(T), defaultValue, description)
		{
			value = defaultValue;
		}

		public T Value
		{
			get => value;
			set
			{
				T clamped = Description.AcceptableValues == null ? value : (T)Description.AcceptableValues.Clamp(value);
				if (EqualityComparer<T>.Default.Equals(this.value, clamped)) return;
				this.value = clamped;
				OnSettingChanged();
			}
		}

		public override object BoxedValue
		{
			get => Value;
			set => Value = (T)value;
		}
	}
}
