/*
 * Reads and writes the plugin's two text files in a ProgressionPortals folder under the BepInEx
 * config path. ReadConfig parses key=value flags into a Config, and ReadRequirements parses "item:
 * material" lines into MaterialRequirement objects. When either file is missing or empty, defaults
 * are written out. Both readers go through ReadFile, which turns any read error into an empty
 * array.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using BepInEx;

namespace JaldaFen.ProgressionPortals
{
	internal class FileIO
	{
		private static int BufferSize = 512;
		private static string path = "ProgressionPortals" + Path.DirectorySeparatorChar;
		private static string reqFileName = "TeleportRequirements.config";
		private static string configFileName = "ProgressionPortals.config";

		/// <summary>
		/// Builds the built-in requirement table and saves it in the same "item: material,
		/// material" format that ReadRequirements parses. It returns the table directly, so the
		/// first run works without reading the file back.
		/// </summary>
		private static Dictionary<string, PortalRequirement> CreateDefaultReqs()
		{
			var defaultReqs = new Dictionary<string, PortalRequirement>
			{
				{ "$item_tinore", new MaterialRequirement("$item_cryptkey") },
				{ "$item_tin", new MaterialRequirement("$item_cryptkey") },

				{ "$item_copperore", new MaterialRequirement("$item_cryptkey") },
				{ "$item_copperscrap", new MaterialRequirement("$item_cryptkey") },
				{ "$item_copper", new MaterialRequirement("$item_cryptkey") },
				{ "$item_bronze", new MaterialRequirement("$item_cryptkey") },

				{ "$item_ironscrap", new MaterialRequirement("$item_wishbone") },
				{ "$item_iron", new MaterialRequirement("$item_wishbone") },

				{ "$item_silverore", new MaterialRequirement("$item_dragontear") },
				{ "$item_silver", new MaterialRequirement("$item_dragontear") },

				{ "$item_dragonegg", new MaterialRequirement("$item_dragontear") },

				{ "$item_blackmetalscrap", new MaterialRequirement("$item_yagluththing") },
				{ "$item_blackmetal", new MaterialRequirement("$item_yagluththing") },

				{ "$item_mechanicalspring", new MaterialRequirement("$item_queen_drop") },
				{ "$item_dvergrneedle", new MaterialRequirement("$item_queen_drop") },

				{ "$item_ironpit", new MaterialRequirement(new string[] { "$item_trophy_shamanbro", "$item_trophy_brutebro" }) },

				{ "$item_flametalore", new MaterialRequirement("never") },
				{ "$item_flametal", new MaterialRequirement("never") },
			};

			var f = Path.Combine(Paths.ConfigPath, path, reqFileName);
			using (StreamWriter file = new StreamWriter(f))
			{
				foreach (var entry in defaultReqs)
				{
					// The value prints through MaterialRequirement.ToString, so the ironpit entry
					// becomes "$item_ironpit: $item_trophy_shamanbro, $item_trophy_brutebro".
					file.WriteLine(entry.Key + ": " + entry.Value);
				}
			}

			return defaultReqs;
		}

		public static void WriteDefaultConfig()
		{
			WriteFile(configFileName, new string[] { "CheckAllItems=false", "BlockByDefault=false" });
		}

		public static Config ReadConfig()
		{
			string[] lines = ReadFile(configFileName);
			// ReadFile yields an empty array rather than null on failure. After the defaults are
			// written, the loop below still sees no lines, so both flags stay false.
			if (lines == null || lines.Length == 0)
			{
				WriteDefaultConfig();
			}

			bool checkAll = false;
			bool block = false;

			foreach (string line in lines)
			{
				// A blank line or one without '=' has no value and is skipped.
				string[] input = line.Split('=');
				if (input.Length < 2)
					continue;
				string key = input[0].Trim();
				string val = input[1].Trim();

				switch (key)
				{
					case "CheckAllItems":
						checkAll = ReadBool(val);
						break;
					case "BlockByDefault":
						block = ReadBool(val);
						break;
				}
			}
			return new Config(checkAll, block);
		}

		public static bool ReadBool(string s)
		{
			// Lower-casing makes the match case-insensitive, so "TRUE" and "On" both count; any
			// unrecognised text reads as false.
			s = s.ToLower();
			switch (s)
			{
				case "true":
				case "on":
					return true;
				case "false":
				case "off":
					return false;
				default:

					return false;
			}
		}

		public static Dictionary<string, PortalRequirement> ReadRequirements()
		{
			Dictionary<string, PortalRequirement> reqs = new Dictionary<string, PortalRequirement>();

			string[] lines = ReadFile(reqFileName);
			if (lines == null || lines.Length == 0)
			{
				return CreateDefaultReqs();
			}

			foreach (string line in lines)
			{
				// Lines starting with "--" are treated as comments.
				if (line.Equals(string.Empty) || line.StartsWith("--"))
					continue;

				string[] input = line.Split(':');
				
				// Only one colon may separate the item from its materials, and a second colon
				// makes the line invalid. A line without a colon gives that item an empty
				// requirement, which always passes.
				if (input.Length > 2)
				{
					ProgressionPortals.DisplayMessage("Skipping invalid requirement: " + line);
					continue;
				}
					
				// A repeated item key replaces the earlier rule for that item.
				reqs[input[0].Trim()] = new MaterialRequirement(input.Length > 1 ? input[1].Trim() : string.Empty);

			}
			return reqs;
		}

		public static void WriteFile(string fileName, string[] data)
		{
			// The path ends with a separator, so the FileInfo's Directory is the
			// ProgressionPortals folder itself, which Create makes if it is absent.
			FileInfo fileInfo = new FileInfo(Path.Combine(Paths.ConfigPath, path));
			fileInfo.Directory.Create();

			var f = Path.Combine(Paths.ConfigPath, path, fileName);
			using (StreamWriter file = new StreamWriter(f))
			{
				foreach (var line in data)
				{
					file.WriteLine(line);
				}
			}
		}

		public static string[] ReadFile(string fileName)
		{	
			try {
				// A missing file throws here and is caught below, which returns an empty array.
				var input = File.OpenRead(Path.Combine(Paths.ConfigPath, path, fileName));
				if (input == null) { return null; }
				// UTF-8 is assumed unless a byte order mark says otherwise.
				var r = new StreamReader(input, Encoding.UTF8, true, BufferSize);

				List<string> list = new List<string>();

				string line;
				while ((line = r.ReadLine()) != null)
				{
					list.Add(line);
				}

				input.Close();

				return list.ToArray();
			} catch
			{
				return new string[0];
			}
		}
	}
}
