/*
 * Defines the plugin entry point, which declares every configuration setting for the ore mines,
 * wires each one into server synchronisation, starts the mine setup and applies the Harmony
 * patches. The helper config<T> is the single path by which a setting is created: it binds the
 * entry to the plugin's config file and registers it with the shared ConfigSync instance. Awake
 * must run in a fixed order: localisation first, then all bindings with auto-save switched off,
 * then MineSetup.Init, then one save, then patching. The public static ConfigEntry fields are the
 * shared state other code reads after Awake has filled them.
 */
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using OreMines.Functions;
using ServerSync;
using System.Reflection;

namespace OreMines
{
    /// <summary>
    /// The same modGUID constant also names the Harmony instance and the ConfigSync instance below,
    /// so all three share one identifier.
    /// </summary>
    [BepInPlugin(modGUID, modName, modVersion)]
    public class Plugin : BaseUnityPlugin
    {
        #region [Declarations]
        /// <summary>
        /// Two-state switch used instead of bool for every on/off setting, so the config file
        /// stores the member name (On or Off) as text.
        /// </summary>
        public enum Toggle
        {
            /// <summary>
            /// The explicit 1 and 0 give each member a fixed number, so any code that converts a
            /// toggle to an integer reads On as 1 and Off as 0.
            /// </summary>
            On = 1,
            Off = 0
        }

        /// <summary>
        /// Private because it is only needed inside this class, while the name, author, version and
        /// link constants are public for other code to read.
        /// </summary>
        private const string modGUID = "seltetor.OreMines";
        public const string modName = "OreMines";
        public const string modAuthor = "seltetor";
        /// <summary>
        /// Also used below as both the current and the minimum required version for ConfigSync, so
        /// a client's version must match this exact string.
        /// </summary>
        public const string modVersion = "1.1.7";
        public const string modLink = "https://mods.example/OreMines/";
        #endregion

        #region [ConfigurationVariables]
        /// <summary>
        /// Holds the lock switch handed to ConfigSync in Awake; it is private because only
        /// synchronisation uses it.
        /// </summary>
        private static ConfigEntry<Toggle> _serverConfigLocked;
        /// <summary>
        /// Static so other classes can read these settings without a Plugin reference; each stays
        /// null until Awake binds it.
        /// </summary>
        public static ConfigEntry<Toggle> _enableReset, _consumableKeys, _stackableKeys, _enableFlintMine, _enableCopperMine, _enableTinMine, _enableCoalMine, _enableIronMine, _enableSilverMine, _enableBlackMetalMine, _enableFlametalMine;
        /// <summary>
        /// Per-ore placement settings: altitude band, distance band from the map centre, and
        /// spacing from other mines. None of them is given an AcceptableValueRange, so any float
        /// can be entered.
        /// </summary>
        public static ConfigEntry<float> _flintMineSpawnAltitudeMin, _flintMineSpawnAltitudeMax, _flintMineSpawnDistanceMin, _flintMineSpawnDistanceMax,
            _flintMineMinDistanceFromGroup, _copperMineSpawnAltitudeMin,
            _copperMineSpawnAltitudeMax, _copperMineSpawnDistanceMin, _copperMineSpawnDistanceMax, _copperMineMinDistanceFromGroup, _tinMineSpawnAltitudeMin, _tinMineSpawnAltitudeMax, _tinMineSpawnDistanceMin,
            _tinMineSpawnDistanceMax, _tinMineMinDistanceFromGroup, _coalMineSpawnAltitudeMin, _coalMineSpawnAltitudeMax, _coalMineSpawnDistanceMin, _coalMineSpawnDistanceMax, _coalMineMinDistanceFromGroup, _ironMineSpawnAltitudeMin,
            _ironMineSpawnAltitudeMax, _ironMineSpawnDistanceMin, _ironMineSpawnDistanceMax, _ironMineMinDistanceFromGroup, _silverMineSpawnAltitudeMin, _silverMineSpawnAltitudeMax, _silverMineSpawnDistanceMin,
            _silverMineSpawnDistanceMax, _silverMineMinDistanceFromGroup, _blackMetalMineSpawnAltitudeMin, _blackMetalMineSpawnAltitudeMax, _blackMetalMineSpawnDistanceMin, _blackMetalMineSpawnDistanceMax, _blackMetalMineMinDistanceFromGroup,
            _flametalMineSpawnAltitudeMin, _flametalMineSpawnAltitudeMax, _flametalMineSpawnDistanceMin, _flametalMineSpawnDistanceMax, _flametalMineMinDistanceFromGroup;
        /// <summary>
        /// Reset interval in days plus the lower and upper drop counts per ore deposit, each
        /// clamped by the range given where it is bound.
        /// </summary>
        public static ConfigEntry<int> _resetDay, _coalDepositDropMin, _coalDepositDropMax, _copperDepositDropMin, _copperDepositDropMax, _flintDepositDropMin, _flintDepositDropMax, _ironDepositDropMin, _ironDepositDropMax,
            _silverDepositDropMin, _silverDepositDropMax, _tinDepositDropMin, _tinDepositDropMax, _blackMetalDepositDropMin, _blackMetalDepositDropMax, _flametalDepositDropMin, _flametalDepositDropMax;
        /// <summary>
        /// The spawn chance is on a 1 to 100 scale, while each deposit drop chance is bound with a
        /// 0 to 1 range.
        /// </summary>
        public static ConfigEntry<float> _oreSpawnChance, _coalDepositDropChance, _copperDepositDropChance, _flintDepositDropChance, _ironDepositDropChance, _silverDepositDropChance, _tinDepositDropChance,
            _blackMetalDepositDropChance, _flametalDepositDropChance;
        /// <summary>
        /// Heightmap.Biome is combined with the | operator in Awake, so one entry can hold several
        /// biomes at once.
        /// </summary>
        public static ConfigEntry<Heightmap.Biome> _flintMineBiome, _copperMineBiome, _tinMineBiome, _coalMineBiome, _ironMineBiome, _silverMineBiome, _blackMetalMineBiome, _flametalMineBiome;
        /// <summary>
        /// Upper limit on how many mines of each ore type are placed.
        /// </summary>
        public static ConfigEntry<int> _flintMineCount, _copperMineCount, _tinMineCount, _coalMineCount, _ironMineCount, _silverMineCount, _blackMetalMineCount, _flametalMineCount;
        #endregion

        #region [ConfigurationSetup]
        /// <summary>
        /// Created once per process; PatchAll at the end of Awake registers its patches under
        /// modGUID.
        /// </summary>
        private readonly static Harmony _harmony = new(modGUID);
        /// <summary>
        /// ModRequired together with MinimumRequiredVersion equal to modVersion means ServerSync
        /// expects both sides to run this mod at the same version.
        /// </summary>
        private static readonly ConfigSync _configSync = new(modGUID)
        { DisplayName = modName, CurrentVersion = modVersion, MinimumRequiredVersion = modVersion, ModRequired = true };

        /// <summary>
        /// The numeric prefixes give the sections a fixed order when they are sorted by name; "01-
        /// ServerSync" in Awake comes before these.
        /// </summary>
        private const string _generalSection = "02- General";
        private const string _flintSection = "03- Flint Mine";
        private const string _copperSection = "04- Copper Mine";
        private const string _tinSection = "05- Tin Mine";
        private const string _ironSection = "06- Iron Mine";
        private const string _coalSection = "07- Coal Mine";
        private const string _silverSection = "08- Silver Mine";
        private const string _blackMetalSection = "09- BlackMetal Mine";
        private const string _flametalSection = "10- Flametal Mine";

        /// <summary>
        /// Every setting goes through here, so the description suffix and the sync registration
        /// can't be skipped. Because synchronizedConfig defaults to true and no call in this class
        /// passes false, every entry ends up synced.
        /// </summary>
        private ConfigEntry<T> config<T>(string group, string name, T value, ConfigDescription description, bool synchronizedConfig = true)
        {
            // A new ConfigDescription is built rather than edited, and the AcceptableValues and
            // Tags are copied over so range limits survive. For example, "How many in-game days
            // needed to reset the content of the mine." becomes that text followed by " [Synced
            // with Server]".
            ConfigDescription extendedDescription = new(
                  description.Description +
                  (synchronizedConfig ? " [Synced with Server]" : " [Not Synced with Server]"),
                  description.AcceptableValues, description.Tags);

            // Binding returns the value already saved in the file for this group and name if there
            // is one; otherwise it uses value as the default.
            ConfigEntry<T> configEntry = Config.Bind(group, name, value, extendedDescription);

            // Registration makes ConfigSync track the entry, and the flag on the next line decides
            // whether the server's value overrides the local one.
            SyncedConfigEntry<T> synced = _configSync.AddConfigEntry(configEntry);
            synced.SynchronizedConfig = synchronizedConfig;

            // The plain ConfigEntry is returned, so callers read .Value without knowing about
            // synchronisation.
            return configEntry;
        }
        #endregion

        /// <summary>
        /// BepInEx calls this once when the plugin loads; every static ConfigEntry is null until
        /// this has run.
        /// </summary>
        public void Awake()
        {
            // Loaded before anything else, so text lookups made during MineSetup.Init or later can
            // be resolved.
            LocalizationManager.Localizer.Load();
            // Turning off auto-save stops each of the roughly ninety binds below from rewriting
            // the file; it is switched back on and saved once at the end.
            Config.SaveOnConfigSet = false;

            // Placed in its own "01-" section so it comes ahead of the mine settings; its default
            // of On leaves the configuration locked.
            _serverConfigLocked = config("01- ServerSync", "Lock Configuration", Toggle.On, new ConfigDescription("If On, the configuration is locked and can be changed by server admins only."));
            // Hands the toggle to ConfigSync as the lock switch, so its value decides whether
            // synced entries can be changed locally.
            _configSync.AddLockingConfigEntry(_serverConfigLocked);

            _enableReset = config(_generalSection, "Enable Mine Reset", Toggle.On, new ConfigDescription("If On, mines contents will be reset according to Reset Day value."));
            // Limited to 1 through 500 days; a value outside that range is clamped by the
            // AcceptableValueRange.
            _resetDay = config(_generalSection, "Reset Day", 15, new ConfigDescription("How many in-game days needed to reset the content of the mine.", new AcceptableValueRange<int>(1, 500)));
            // Limited to 1 through 100, so the chance can never be zero; the default of 50 means
            // half.
            _oreSpawnChance = config(_generalSection, "Ore Veins Spawn Chance", 50f, new ConfigDescription("Percentage chance that the ore veins will spawn upon mine generation and reset.", new AcceptableValueRange<float>(1f, 100f)));
            _consumableKeys = config(_generalSection, "Consumable Keys", Toggle.Off, new ConfigDescription("If On, keys are consumed when you open a mine."));
            // The reference to logging out shows the value is read when items are set up, not on
            // each change.
            _stackableKeys = config(_generalSection, "Stackable Keys", Toggle.Off, new ConfigDescription("If On, keys are stackable upto 10. (Requires a Logout)"));

            // Each mine section below follows the same pattern: enable, biome, count, drop chance,
            // drop min and max, altitude band, distance band and spacing.
            _enableFlintMine = config(_flintSection, "Enable", Toggle.On, new ConfigDescription("Enable/Disables flint mine from generating into the world.\nOnly applies at world generation."));
            _flintMineBiome = config(_flintSection, "Biome", Heightmap.Biome.Meadows, new ConfigDescription("Biome where to generate flint mines at world generation.\nOnly applies at world generation."));
            // The texts for Enable, Biome and Max say they only matter at world generation, so
            // changing them later does not affect a world that already exists.
            _flintMineCount = config(_flintSection, "Max", 70, new ConfigDescription("Maximum amount of flint mine to generate into the world.\nOnly applies at world generation."));
            // The range is 0 to 1, so the default of 1 is the top of the scale even though the
            // text says percentage.
            _flintDepositDropChance = config(_flintSection, "Flint Deposit DropChance", 1f, new ConfigDescription("Flint drop chance percentage.", new AcceptableValueRange<float>(0f, 1f)));
            // Min is limited to 1 through 10 and max to 1 through 15, so with the defaults a
            // deposit gives between 6 and 8 items.
            _flintDepositDropMin = config(_flintSection, "Flint Deposit DropMin", 6, new ConfigDescription("Minimum drops from flint deposits.", new AcceptableValueRange<int>(1, 10)));
            _flintDepositDropMax = config(_flintSection, "Flint Deposit DropMax", 8, new ConfigDescription("Maximum drops from flint deposits.", new AcceptableValueRange<int>(1, 15)));
            // Altitude is bounded from 0.5 to 150 by default, and distance from the map centre
            // from 400 to 10000.
            _flintMineSpawnAltitudeMin = config(_flintSection, "Spawn Altitude Min", 0.5f, new ConfigDescription("Minimum altitude of the mine."));
            _flintMineSpawnAltitudeMax = config(_flintSection, "Spawn Altitude Max", 150f, new ConfigDescription("Maximum altitude of the mine."));
            _flintMineSpawnDistanceMin = config(_flintSection, "Spawn Distance Min", 400f, new ConfigDescription("Minimum range from the center of the map."));
            _flintMineSpawnDistanceMax = config(_flintSection, "Spawn Distance Max", 10000f, new ConfigDescription("Maximum range from the center of the map."));
            // The same key name is reused in every section; the section keeps the entries apart in
            // the file.
            _flintMineMinDistanceFromGroup = config(_flintSection, "Minimum Distance From Group", 400f, new ConfigDescription("Mininum distance from other mines."));

            // Copper and tin both default to BlackForest, so with default settings the two mine
            // types compete for the same biome.
            _enableCopperMine = config(_copperSection, "Enable", Toggle.On, new ConfigDescription("Enable/Disables copper mine from generating into the world.\nOnly applies at world generation."));
            _copperMineBiome = config(_copperSection, "Biome", Heightmap.Biome.BlackForest, new ConfigDescription("Biome where to generate copper mines at world generation.\nOnly applies at world generation."));
            _copperMineCount = config(_copperSection, "Max", 70, new ConfigDescription("Maximum amount of copper mine to generate into the world.\nOnly applies at world generation."));
            _copperDepositDropChance = config(_copperSection, "Copper Deposit DropChance", 1f, new ConfigDescription("Copper ore drop chance percentage.", new AcceptableValueRange<float>(0f, 1f)));
            _copperDepositDropMin = config(_copperSection, "Copper Deposit DropMin", 4, new ConfigDescription("Minimum drops from copper ore deposits.", new AcceptableValueRange<int>(1, 10)));
            _copperDepositDropMax = config(_copperSection, "Copper Deposit DropMax", 6, new ConfigDescription("Maximum drops from copper ore deposits.", new AcceptableValueRange<int>(1, 15)));
            _copperMineSpawnAltitudeMin = config(_copperSection, "Spawn Altitude Min", 0.5f, new ConfigDescription("Minimum altitude of the mine."));
            _copperMineSpawnAltitudeMax = config(_copperSection, "Spawn Altitude Max", 150f, new ConfigDescription("Maximum altitude of the mine."));
            _copperMineSpawnDistanceMin = config(_copperSection, "Spawn Distance Min", 400f, new ConfigDescription("Minimum range from the center of the map."));
            _copperMineSpawnDistanceMax = config(_copperSection, "Spawn Distance Max", 10000f, new ConfigDescription("Maximum range from the center of the map."));
            _copperMineMinDistanceFromGroup = config(_copperSection, "Minimum Distance From Group", 400f, new ConfigDescription("Minimum distance from other mines."));

            _enableTinMine = config(_tinSection, "Enable", Toggle.On, new ConfigDescription("Enable/Disables tin mine from generating into the world.\nOnly applies at world generation."));
            _tinMineBiome = config(_tinSection, "Biome", Heightmap.Biome.BlackForest, new ConfigDescription("Biome where to generate tin mines at world generation.\nOnly applies at world generation."));
            _tinMineCount = config(_tinSection, "Max", 70, new ConfigDescription("Maximum amount of tin mine to generate into the world.\nOnly applies at world generation."));
            _tinDepositDropChance = config(_tinSection, "Tin Deposit DropChance", 1f, new ConfigDescription("Tin ore drop chance percentage.", new AcceptableValueRange<float>(0f, 1f)));
            _tinDepositDropMin = config(_tinSection, "Tin Deposit DropMin", 6, new ConfigDescription("Minimum drops from tin ore deposits.", new AcceptableValueRange<int>(1, 10)));
            // The key here is "TinMine DropMax" rather than following the "Tin Deposit DropMax"
            // pattern, so the file entry has that name.
            _tinDepositDropMax = config(_tinSection, "TinMine DropMax", 8, new ConfigDescription("Maximum drops from tin deposits.", new AcceptableValueRange<int>(1, 15)));
            _tinMineSpawnAltitudeMin = config(_tinSection, "Spawn Altitude Min", 0.5f, new ConfigDescription("Minimum altitude of the mine."));
            _tinMineSpawnAltitudeMax = config(_tinSection, "Spawn Altitude Max", 150f, new ConfigDescription("Maximum altitude of the mine."));
            _tinMineSpawnDistanceMin = config(_tinSection, "Spawn Distance Min", 400f, new ConfigDescription("Minimum range from the center of the map."));
            _tinMineSpawnDistanceMax = config(_tinSection, "Spawn Distance Max", 10000f, new ConfigDescription("Maximum range from the center of the map."));
            _tinMineMinDistanceFromGroup = config(_tinSection, "Minimum Distance From Group", 400f, new ConfigDescription("Minimum distance from other mines."));

            _enableCoalMine = config(_coalSection, "Enable", Toggle.On, new ConfigDescription("Enable/Disables coal mine from generating into the world.\nOnly applies at world generation."));
            // Swamp | Mountain stores both flags in one value, so coal mines may go in either
            // biome by default.
            _coalMineBiome = config(_coalSection, "Biome", Heightmap.Biome.Swamp | Heightmap.Biome.Mountain, new ConfigDescription("Biome where to generate coal mines at world generation.\nOnly applies at world generation."));
            _coalMineCount = config(_coalSection, "Max", 70, new ConfigDescription("Maximum amount of coal mine to generate into the world.\nOnly applies at world generation."));
            _coalDepositDropChance = config(_coalSection, "Coal Deposit DropChance", 1f, new ConfigDescription("Coal ore drop chance percentage.", new AcceptableValueRange<float>(0f, 1f)));
            _coalDepositDropMin = config(_coalSection, "Coal Deposit DropMin", 6, new ConfigDescription("Minimum drops from coal deposits.", new AcceptableValueRange<int>(1, 10)));
            _coalDepositDropMax = config(_coalSection, "Coal Deposit DropMax", 8, new ConfigDescription("Maximum drops from coal deposits.", new AcceptableValueRange<int>(1, 15)));
            _coalMineSpawnAltitudeMin = config(_coalSection, "Spawn Altitude Min", 0.5f, new ConfigDescription("Minimum altitude of the mine."));
            // The maximum altitude is 1000 here, against 150 for the lowland ores, so mines on
            // high ground are allowed.
            _coalMineSpawnAltitudeMax = config(_coalSection, "Spawn Altitude Max", 1000f, new ConfigDescription("Maximum altitude of the mine."));
            _coalMineSpawnDistanceMin = config(_coalSection, "Spawn Distance Min", 400f, new ConfigDescription("Minimum range from the center of the map."));
            _coalMineSpawnDistanceMax = config(_coalSection, "Spawn Distance Max", 10000f, new ConfigDescription("Maximum range from the center of the map."));
            _coalMineMinDistanceFromGroup = config(_coalSection, "Minimum Distance From Group", 400f, new ConfigDescription("Minimum distance from other mines."));

            _enableIronMine = config(_ironSection, "Enable", Toggle.On, new ConfigDescription("Enable/disables iron mine from generating into the world.\nOnly applies at world generation."));
            _ironMineBiome = config(_ironSection, "Biome", Heightmap.Biome.Swamp | Heightmap.Biome.Plains, new ConfigDescription("Biome where to generate iron mine at world generation.\nOnly applies at world generation."));
            _ironMineCount = config(_ironSection, "Max", 70, new ConfigDescription("Maximum amount of iron mine to generate into the world.\nOnly applies at world generation."));
            _ironDepositDropChance = config(_ironSection, "Iron Deposit DropChance", 1f, new ConfigDescription("Iron ore drop chance percentage.", new AcceptableValueRange<float>(0f, 1f)));
            // Iron is the only ore whose minimum range reaches 15, matching its maximum's range.
            _ironDepositDropMin = config(_ironSection, "Iron Deposit DropMin", 4, new ConfigDescription("Minimum drops from iron ore deposits.", new AcceptableValueRange<int>(1, 15)));
            _ironDepositDropMax = config(_ironSection, "Iron Deposit DropMax", 6, new ConfigDescription("Maximum drops from iron ore deposits.", new AcceptableValueRange<int>(1, 15)));
            _ironMineSpawnAltitudeMin = config(_ironSection, "Spawn Altitude Min", 0.5f, new ConfigDescription("Minimum altitude of the mine."));
            _ironMineSpawnAltitudeMax = config(_ironSection, "Spawn Altitude Max", 150f, new ConfigDescription("Maximum altitude of the mine."));
            _ironMineSpawnDistanceMin = config(_ironSection, "Spawn Distance Min", 400f, new ConfigDescription("Minimum range from the center of the map."));
            _ironMineSpawnDistanceMax = config(_ironSection, "Spawn Distance Max", 10000f, new ConfigDescription("Maximum range from the center of the map."));
            _ironMineMinDistanceFromGroup = config(_ironSection, "Minimum Distance From Group", 400f, new ConfigDescription("Minimum distance from other mines."));

            _enableSilverMine = config(_silverSection, "Enable", Toggle.On, new ConfigDescription("Enable/Disables silver mine from generating into the world.\nOnly applies at world generation."));
            _silverMineBiome = config(_silverSection, "Biome", Heightmap.Biome.Mountain, new ConfigDescription("Biome where to generate silver mine at world generation.\nOnly applies at world generation."));
            _silverMineCount = config(_silverSection, "Max", 70, new ConfigDescription("Maximum amount of silver mine to generate into the world.\nOnly applies at world generation."));
            _silverDepositDropChance = config(_silverSection, "Silver Deposit DropChance", 1f, new ConfigDescription("Silver ore drop chance percentage.", new AcceptableValueRange<float>(0f, 1f)));
            _silverDepositDropMin = config(_silverSection, "Silver Deposit DropMin", 4, new ConfigDescription("Minimum drops from silver ore deposits.", new AcceptableValueRange<int>(1, 10)));
            _silverDepositDropMax = config(_silverSection, "Silver Deposit DropMax", 6, new ConfigDescription("Maximum drops from silver ore deposits.", new AcceptableValueRange<int>(1, 15)));
            _silverMineSpawnAltitudeMin = config(_silverSection, "Spawn Altitude Min", 0.5f, new ConfigDescription("Minimum altitude of the mine."));
            _silverMineSpawnAltitudeMax = config(_silverSection, "Spawn Altitude Max", 1000f, new ConfigDescription("Maximum altitude of the mine."));
            // Silver uses 300 for both the minimum distance from the centre and the spacing,
            // instead of the 400 used by most ores.
            _silverMineSpawnDistanceMin = config(_silverSection, "Spawn Distance Min", 300f, new ConfigDescription("Minimum range from the center of the map."));
            _silverMineSpawnDistanceMax = config(_silverSection, "Spawn Distance Max", 10000f, new ConfigDescription("Maximum range from the center of the map."));
            _silverMineMinDistanceFromGroup = config(_silverSection, "Minimum Distance From Group", 300f, new ConfigDescription("Minimum distance from other mines."));

            _enableBlackMetalMine = config(_blackMetalSection, "Enable", Toggle.On, new ConfigDescription("Enable/Disables blackmetal mine from generating into the world.\nOnly applies at world generation."));
            // Plains | Mistlands lets blackmetal mines go in either biome by default.
            _blackMetalMineBiome = config(_blackMetalSection, "Biome", Heightmap.Biome.Plains | Heightmap.Biome.Mistlands, new ConfigDescription("Biome where to generate blackmetal mine at world generation.\nOnly applies at world generation."));
            _blackMetalMineCount = config(_blackMetalSection, "Max", 70, new ConfigDescription("Maximum amount of blackmetal mine to generate into the world.\nOnly applies at world generation."));
            _blackMetalDepositDropChance = config(_blackMetalSection, "BlackMetal Deposit DropChance", 1f, new ConfigDescription("Blackmetal scrap drop chance percentage.", new AcceptableValueRange<float>(0f, 1f)));
            _blackMetalDepositDropMin = config(_blackMetalSection, "BlackMetal Deposit DropMin", 4, new ConfigDescription("Minimum drops from blackmetal scrap deposits.", new AcceptableValueRange<int>(1, 10)));
            _blackMetalDepositDropMax = config(_blackMetalSection, "BlackMetal Deposit DropMax", 6, new ConfigDescription("Maximum drops from blackmetal scrap deposits.", new AcceptableValueRange<int>(1, 15)));
            _blackMetalMineSpawnAltitudeMin = config(_blackMetalSection, "Spawn Altitude Min", 0.5f, new ConfigDescription("Minimum altitude of the mine."));
            _blackMetalMineSpawnAltitudeMax = config(_blackMetalSection, "Spawn Altitude Max", 1000f, new ConfigDescription("Maximum altitude of the mine."));
            _blackMetalMineSpawnDistanceMin = config(_blackMetalSection, "Spawn Distance Min", 400f, new ConfigDescription("Minimum range from the center of the map."));
            _blackMetalMineSpawnDistanceMax = config(_blackMetalSection, "Spawn Distance Max", 10000f, new ConfigDescription("Maximum range from the center of the map."));
            _blackMetalMineMinDistanceFromGroup = config(_blackMetalSection, "Minimum Distance From Group", 400f, new ConfigDescription("Minimum distance from other mines."));

            _enableFlametalMine = config(_flametalSection, "Enable", Toggle.On, new ConfigDescription("Enable/Disables flametal mine from generating into the world.\nOnly applies at world generation."));
            // AshLands is used alone; the altitude cap returns to 150.
            _flametalMineBiome = config(_flametalSection, "Biome", Heightmap.Biome.AshLands, new ConfigDescription("Biome where to generate flametal mine at world generation.\nOnly applies at world generation."));
            _flametalMineCount = config(_flametalSection, "Max", 70, new ConfigDescription("Maximum amount of flametal mine to generate into the world.\nOnly applies at world generation."));
            _flametalDepositDropChance = config(_flametalSection, "Flametal Deposit DropChance", 1f, new ConfigDescription("Flametal ore drop chance percentage.", new AcceptableValueRange<float>(0f, 1f)));
            _flametalDepositDropMin = config(_flametalSection, "Flametal Deposit DropMin", 4, new ConfigDescription("Minimum drops from flametal ore deposits.", new AcceptableValueRange<int>(1, 10)));
            _flametalDepositDropMax = config(_flametalSection, "Flametal Deposit DropMax", 6, new ConfigDescription("Maximum drops from flametal ore deposits.", new AcceptableValueRange<int>(1, 15)));
            _flametalMineSpawnAltitudeMin = config(_flametalSection, "Spawn Altitude Min", 0.5f, new ConfigDescription("Minimum altitude of the mine."));
            _flametalMineSpawnAltitudeMax = config(_flametalSection, "Spawn Altitude Max", 150f, new ConfigDescription("Maximum altitude of the mine."));
            _flametalMineSpawnDistanceMin = config(_flametalSection, "Spawn Distance Min", 300f, new ConfigDescription("Minimum range from the center of the map."));
            _flametalMineSpawnDistanceMax = config(_flametalSection, "Spawn Distance Max", 10000f, new ConfigDescription("Maximum range from the center of the map."));
            _flametalMineMinDistanceFromGroup = config(_flametalSection, "Minimum Distance From Group", 300f, new ConfigDescription("Minimum distance from other mines."));

            // Runs only after every entry above is bound, so any setting MineSetup reads is
            // already populated.
            MineSetup.Init();

            // Re-enabling auto-save before Save means later changes at runtime are written
            // straight away.
            Config.SaveOnConfigSet = true;
            // One write saves all the defaults and description text created above.
            Config.Save();

            // Patching comes last, so the patch code runs only once settings and mine setup are
            // ready.
            _harmony.PatchAll(Assembly.GetExecutingAssembly());
        }
        /// <summary>
        /// Unity calls this when the plugin object is destroyed, such as on game exit.
        /// </summary>
        private void OnDestroy()
        {
            // Writes out any values still held in memory, for example ones changed while auto-save
            // was off.
            Config.Save();
        }
    }
}
