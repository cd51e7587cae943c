/*
 * Builds a fixed campaign of ten levels, links them into a play order, and stores player progress
 * and level data. The constructor fills LevelsById with PlayerProfile objects whose ParentId names
 * the next level and records the first one in HeadLevel. RebuildOrderedLevels walks that chain
 * into OrderedLevels, which every later method reads. LoadProgress reads completed-level ids from
 * a binary file and sets each ordered level's Visible flag, while MarkLevelCompleted adds an id
 * and rewrites the same file. GetLevelPage and GetLastCompletedPage split the order into pages of
 * eight, and the save and export methods write every ordered level to XML or plain text.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Voxterium.Entity.FriendlyWeapons;

/// <summary>
/// Keeps all campaign state in one instance. LevelsById and OrderedLevels hold the same
/// PlayerProfile objects, so a change to a level made through either collection shows in the other.
/// LoadProgress relies on this when it sets Visible by iterating the list.
/// </summary>
public sealed class CampaignManager
{

    /// <summary>
    /// Every known level, keyed by its Id. Dictionary.Add throws on a repeated key, so each Id set
    /// in the constructor or passed to RegisterLevel must be unique. RebuildOrderedLevels looks up
    /// each link of the chain here.
    /// </summary>
    public Dictionary<Guid, PlayerProfile> LevelsById;
    /// <summary>
    /// Play order derived from HeadLevel by RebuildOrderedLevels, with the head at index 0. Paging,
    /// visibility updates and all exports iterate this list rather than LevelsById, so a level that
    /// is registered but not reachable through the chain is never paged or saved.
    /// </summary>
    public List<PlayerProfile> OrderedLevels;
    /// <summary>
    /// Ids of finished levels in the order they were recorded. After LoadProgress or
    /// MarkLevelCompleted it matches the progress file. Only its count feeds GetLastCompletedPage.
    /// </summary>
    public List<Guid> CompletedLevelIds;
    /// <summary>
    /// Id where the ParentId chain starts. While it is Guid.Empty, a rebuild leaves OrderedLevels
    /// empty.
    /// </summary>
    Guid HeadLevel;
    /// <summary>
    /// Its Name forms part of the progress file name and of both XML file names. Its Folder is the
    /// directory prefix for the XML saves.
    /// </summary>
    public WordFilter SaveLocation;
    public string LastSavePath;
    /// <summary>
    /// Help text that ExportLevelsXml writes into the texts document. Each line ends with "\n"
    /// followed by Environment.NewLine.
    /// </summary>
    public string Summary;

    /// <summary>
    /// Creates the collections, adds the ten built-in levels, and ends by building OrderedLevels,
    /// so a new instance is ready for paging and for LoadProgress without further calls.
    /// </summary>
    public CampaignManager()
    {
        // The collections must exist before any level below is added to them.
        CompletedLevelIds = new List<Guid>(); LevelsById = new Dictionary<Guid, PlayerProfile>(); OrderedLevels = new List<PlayerProfile>(); SaveLocation = new WordFilter("LevelEditor", false);
        // Stays empty until level 0 assigns its own Id. That is the only assignment in the
        // constructor, so the built-in chain always starts at level 0.
        HeadLevel = Guid.Empty;

        var level = new PlayerProfile();

        Summary = "Enter: Save Updated Text\n" + Environment.NewLine + "F2: Load Default Level\n" + Environment.NewLine + "Ctrl-C/V: Copy/Paste From Clipboard\n" + Environment.NewLine + "--------------------------------------";

        #region Default Levels 

        #region 0
        // Level 0 is the only built-in level constructed with Enabled true. All ten start with
        // Visible false until LoadProgress recomputes visibility from saved progress.
        level = new PlayerProfile();
        level.Enabled = true;

        level.Visible = false;

        // Ids are parsed from StringTable entries. Guid.Parse throws FormatException if the entry
        // is not GUID text, which would abort the whole constructor.
        level.Id = Guid.Parse(StringTable.Get(1909445487));
        HeadLevel = level.Id;
        // ParentId points forward: it uses the same key as the next region's Id. Levels 0 to 9
        // therefore chain in region order, and RebuildOrderedLevels lists them in that order.
        level.ParentId = Guid.Parse(StringTable.Get(1909445442));
        level.Difficulty = LevelType.Normal;
        level.Mode = GameMode2.Arcade;

        level.ScoreMode = ScoreCategory.HiScores;
        level.LevelAdvance = LevelProgression.NextLevel;

        // Title, Description, DisplayTitle and CustomTitle are all StringTable lookups. Multi-line
        // text is built by putting Environment.NewLine between entries.
        level.Title = StringTable.Get(1909445525);

        level.Description = StringTable.Get(1909445504) + Environment.NewLine + StringTable.Get(1909445595) + Environment.NewLine + StringTable.Get(1909447708);

        level.DisplayTitle = StringTable.Get(1909447784);
        level.UsesCustomTitle = true;
        // The first and third keys here reappear in the custom titles of later levels, so those
        // lines repeat across levels. Changing one table entry changes every title that uses it.
        level.CustomTitle = StringTable.Get(1909447776) + Environment.NewLine + StringTable.Get(1909447759) + Environment.NewLine + StringTable.Get(1909447867) + Environment.NewLine + StringTable.Get(1909447851) + Environment.NewLine + StringTable.Get(1909448127);

        // Every level assigns the same 34 LevelSetting keys in the same order, so comparing
        // regions line by line shows how the campaign changes. ProjectileSpeedModifier, for
        // example, rises from 103 here to 125 in level 9, and PowerUpSpeedModifier rises from 50
        // to 75.
        level.Controls.Values[LevelSetting.ReproductionRate] = 500;
        level.Controls.Values[LevelSetting.Growth] = 50;
        level.Controls.Values[LevelSetting.ProjectileSpeedModifier] = 103;
        level.Controls.Values[LevelSetting.PowerUpSpeedModifier] = 50;
        level.Controls.Values[LevelSetting.AttackTimer] = 10;
        level.Controls.Values[LevelSetting.AttackTimerRange] = 0;
        level.Controls.Values[LevelSetting.LasersActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfLasers] = 0;
        level.Controls.Values[LevelSetting.LaserRotationSpeed] = 0;
        level.Controls.Values[LevelSetting.AAGunsActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfAAGuns] = 1;
        level.Controls.Values[LevelSetting.AARotationSpeed] = 0;
        level.Controls.Values[LevelSetting.BloomActive] = 0;
        level.Controls.Values[LevelSetting.BloomBullets] = 0;
        level.Controls.Values[LevelSetting.TurrentsActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfTurrents] = 0;
        level.Controls.Values[LevelSetting.MisslesActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfMissles] = 0;
        level.Controls.Values[LevelSetting.FlakActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfFlak] = 0;
        level.Controls.Values[LevelSetting.FlakSplit] = 0;
        level.Controls.Values[LevelSetting.Direct] = 0;
        level.Controls.Values[LevelSetting.DirectShots] = 0;
        level.Controls.Values[LevelSetting.MinesActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfMines] = 0;
        level.Controls.Values[LevelSetting.TimeAllowed] = 0;
        level.Controls.Values[LevelSetting.MutationRate] = 0;
        level.Controls.Values[LevelSetting.MaxMutations] = 1;

        // Bonus is 0 in levels 0 to 3 and climbs from 45 in level 4 to 50 in level 9.
        level.Controls.Values[LevelSetting.Bonus] = 0;
        level.Controls.Values[LevelSetting.ArmoredBlocks] = 0;
        level.Controls.Values[LevelSetting.DefenseBlocks] = 0;
        level.Controls.Values[LevelSetting.ArmoredChance] = 80;
        level.Controls.Values[LevelSetting.DefenseChance] = 100;
        level.Controls.Values[LevelSetting.DefenseFireRate] = 5;

        // SpawnSpecs keeps SettingsRecord entries in the order they are added. Each record takes
        // nine positional arguments, and in every level the first three stay within 14 of 1600,
        // 1600 and -1600.
        level.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 3, 3, 3, BlockType.Static, 0, false));

        // Add throws ArgumentException if this Id is already present, so no two regions may parse
        // the same Id key.
        LevelsById.Add(level.Id, level);
        #endregion

        #region 1
        // Level 1 and every later built-in level start with Enabled false. Only RegisterLevel can
        // move the head away from level 0.
        level = new PlayerProfile();
        level.Enabled = false;
        level.Visible = false;

        level.Id = Guid.Parse(StringTable.Get(1909445442));
        level.ParentId = Guid.Parse(StringTable.Get(1909448251));
        level.Difficulty = LevelType.Normal;
        level.Mode = GameMode2.Arcade;

        level.ScoreMode = ScoreCategory.HiScores;
        level.LevelAdvance = LevelProgression.NextLevel;

        level.Title = StringTable.Get(1909448206);

        level.Description = StringTable.Get(1909448313) + Environment.NewLine + StringTable.Get(1909448372);

        level.DisplayTitle = StringTable.Get(1909448435);
        // UsesCustomTitle is false here, so no CustomTitle is assigned for this level.
        level.UsesCustomTitle = false;

        level.Controls.Values[LevelSetting.ReproductionRate] = 500;
        level.Controls.Values[LevelSetting.Growth] = 50;
        level.Controls.Values[LevelSetting.ProjectileSpeedModifier] = 106;
        level.Controls.Values[LevelSetting.PowerUpSpeedModifier] = 56;
        level.Controls.Values[LevelSetting.AttackTimer] = 10;
        level.Controls.Values[LevelSetting.AttackTimerRange] = 0;
        level.Controls.Values[LevelSetting.LasersActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfLasers] = 0;
        level.Controls.Values[LevelSetting.LaserRotationSpeed] = 2;
        level.Controls.Values[LevelSetting.AAGunsActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfAAGuns] = 2;
        level.Controls.Values[LevelSetting.AARotationSpeed] = 0;
        level.Controls.Values[LevelSetting.BloomActive] = 0;
        level.Controls.Values[LevelSetting.BloomBullets] = 156;
        level.Controls.Values[LevelSetting.TurrentsActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfTurrents] = 0;
        level.Controls.Values[LevelSetting.MisslesActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfMissles] = 2;
        level.Controls.Values[LevelSetting.FlakActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfFlak] = 2;
        level.Controls.Values[LevelSetting.FlakSplit] = 0;
        level.Controls.Values[LevelSetting.Direct] = 0;
        level.Controls.Values[LevelSetting.DirectShots] = 0;
        level.Controls.Values[LevelSetting.MinesActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfMines] = 0;
        level.Controls.Values[LevelSetting.TimeAllowed] = 0;
        level.Controls.Values[LevelSetting.MutationRate] = 0;
        level.Controls.Values[LevelSetting.MaxMutations] = 0;

        level.Controls.Values[LevelSetting.Bonus] = 0;
        level.Controls.Values[LevelSetting.ArmoredBlocks] = 0;
        level.Controls.Values[LevelSetting.DefenseBlocks] = 0;
        level.Controls.Values[LevelSetting.ArmoredChance] = 0;
        level.Controls.Values[LevelSetting.DefenseChance] = 0;
        level.Controls.Values[LevelSetting.DefenseFireRate] = 0;

        // Five specs: one at 1600, 1600, -1600 and four whose first and third values each move by
        // 12. Together they cover the pairs 1612/-1612, 1612/-1588, 1588/-1588 and 1588/-1612.
        level.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 2, 2, 2, BlockType.Static, 0, false));
        level.SpawnSpecs.Add(new SettingsRecord(1612, 1600, -1612, 2, 2, 2, BlockType.Static, 0, false));
        level.SpawnSpecs.Add(new SettingsRecord(1612, 1600, -1588, 2, 2, 2, BlockType.Static, 0, false));
        level.SpawnSpecs.Add(new SettingsRecord(1588, 1600, -1588, 2, 2, 2, BlockType.Static, 0, false));
        level.SpawnSpecs.Add(new SettingsRecord(1588, 1600, -1612, 2, 2, 2, BlockType.Static, 0, false));

        LevelsById.Add(level.Id, level);
        #endregion

        #region 2
        // Level 2 is the first level with a nonzero MutationRate. It is set to 15 here and stays
        // at 15 in every later level.
        level = new PlayerProfile();
        level.Enabled = false;
        level.Visible = false;

        level.Id = Guid.Parse(StringTable.Get(1909448251));
        level.ParentId = Guid.Parse(StringTable.Get(1909448427));
        level.Difficulty = LevelType.Normal;
        level.Mode = GameMode2.Arcade;

        level.ScoreMode = ScoreCategory.HiScores;
        level.LevelAdvance = LevelProgression.NextLevel;

        level.Title = StringTable.Get(1909448510);

        level.Description = StringTable.Get(1909448495) + Environment.NewLine + StringTable.Get(1909448459);

        level.DisplayTitle = StringTable.Get(1909448514);
        level.UsesCustomTitle = true;
        // Shares its second and third lines with level 0's custom title because it uses the same
        // two keys. Its first and last lines are its own.
        level.CustomTitle = StringTable.Get(1909448634) + Environment.NewLine + StringTable.Get(1909447759) + Environment.NewLine + StringTable.Get(1909447867) + Environment.NewLine + StringTable.Get(1909448610) + Environment.NewLine + StringTable.Get(1909446843);

        level.Controls.Values[LevelSetting.ReproductionRate] = 600;
        level.Controls.Values[LevelSetting.Growth] = 65;
        level.Controls.Values[LevelSetting.ProjectileSpeedModifier] = 109;
        level.Controls.Values[LevelSetting.PowerUpSpeedModifier] = 59;
        level.Controls.Values[LevelSetting.AttackTimer] = 9;
        level.Controls.Values[LevelSetting.AttackTimerRange] = 0;
        level.Controls.Values[LevelSetting.LasersActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfLasers] = 1;
        level.Controls.Values[LevelSetting.LaserRotationSpeed] = 2;
        level.Controls.Values[LevelSetting.AAGunsActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfAAGuns] = 2;
        level.Controls.Values[LevelSetting.AARotationSpeed] = 1;
        level.Controls.Values[LevelSetting.BloomActive] = 0;
        level.Controls.Values[LevelSetting.BloomBullets] = 184;
        level.Controls.Values[LevelSetting.TurrentsActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfTurrents] = 1;
        level.Controls.Values[LevelSetting.MisslesActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfMissles] = 2;
        level.Controls.Values[LevelSetting.FlakActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfFlak] = 2;
        level.Controls.Values[LevelSetting.FlakSplit] = 1;
        level.Controls.Values[LevelSetting.Direct] = 0;
        level.Controls.Values[LevelSetting.DirectShots] = 5;
        level.Controls.Values[LevelSetting.MinesActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfMines] = 1;
        level.Controls.Values[LevelSetting.TimeAllowed] = 0;
        level.Controls.Values[LevelSetting.MutationRate] = 15;
        level.Controls.Values[LevelSetting.MaxMutations] = 1;

        level.Controls.Values[LevelSetting.Bonus] = 0;
        level.Controls.Values[LevelSetting.ArmoredBlocks] = 0;
        level.Controls.Values[LevelSetting.DefenseBlocks] = 0;
        level.Controls.Values[LevelSetting.ArmoredChance] = 80;
        level.Controls.Values[LevelSetting.DefenseChance] = 100;
        level.Controls.Values[LevelSetting.DefenseFireRate] = 5;

        // Both specs share the same first three values but differ in the next three and in
        // BlockType. This is the first level to mix Reproducing and Static specs.
        level.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 4, 2, 2, BlockType.Reproducing, 0, false));
        level.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 5, 3, 3, BlockType.Static, 0, false));

        LevelsById.Add(level.Id, level);
        #endregion

        #region 3
        level = new PlayerProfile();
        level.Enabled = false;
        level.Visible = false;

        // Level 3 sets ArmoredChance to 100. Level 1 uses 0, and all other built-in levels use 80.
        level.Id = Guid.Parse(StringTable.Get(1909448427));
        level.ParentId = Guid.Parse(StringTable.Get(1909446936));
        level.Difficulty = LevelType.Normal;
        level.Mode = GameMode2.Arcade;

        level.ScoreMode = ScoreCategory.HiScores;
        level.LevelAdvance = LevelProgression.NextLevel;

        level.Title = StringTable.Get(1909447027);

        level.Description = StringTable.Get(1909447000);

        level.DisplayTitle = StringTable.Get(1909447121);
        level.UsesCustomTitle = false;

        level.Controls.Values[LevelSetting.ReproductionRate] = 600;
        level.Controls.Values[LevelSetting.Growth] = 50;
        level.Controls.Values[LevelSetting.ProjectileSpeedModifier] = 112;
        level.Controls.Values[LevelSetting.PowerUpSpeedModifier] = 62;
        level.Controls.Values[LevelSetting.AttackTimer] = 9;
        level.Controls.Values[LevelSetting.AttackTimerRange] = 0;
        level.Controls.Values[LevelSetting.LasersActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfLasers] = 1;
        level.Controls.Values[LevelSetting.LaserRotationSpeed] = 3;
        level.Controls.Values[LevelSetting.AAGunsActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfAAGuns] = 3;
        level.Controls.Values[LevelSetting.AARotationSpeed] = 1;
        level.Controls.Values[LevelSetting.BloomActive] = 0;
        level.Controls.Values[LevelSetting.BloomBullets] = 212;
        level.Controls.Values[LevelSetting.TurrentsActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfTurrents] = 1;
        level.Controls.Values[LevelSetting.MisslesActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfMissles] = 3;
        level.Controls.Values[LevelSetting.FlakActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfFlak] = 3;
        level.Controls.Values[LevelSetting.FlakSplit] = 1;
        level.Controls.Values[LevelSetting.Direct] = 0;
        level.Controls.Values[LevelSetting.DirectShots] = 5;
        level.Controls.Values[LevelSetting.MinesActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfMines] = 1;
        level.Controls.Values[LevelSetting.TimeAllowed] = 0;
        level.Controls.Values[LevelSetting.MutationRate] = 15;
        level.Controls.Values[LevelSetting.MaxMutations] = 1;

        level.Controls.Values[LevelSetting.Bonus] = 0;
        level.Controls.Values[LevelSetting.ArmoredBlocks] = 0;
        level.Controls.Values[LevelSetting.DefenseBlocks] = 0;
        level.Controls.Values[LevelSetting.ArmoredChance] = 100;
        level.Controls.Values[LevelSetting.DefenseChance] = 100;
        level.Controls.Values[LevelSetting.DefenseFireRate] = 5;

        // Three Reproducing specs differ only in the second value (1605, 1600, 1595). They are
        // followed by one Static spec with 1, 3, 7 as its fourth to sixth arguments.
        level.SpawnSpecs.Add(new SettingsRecord(1600, 1605, -1600, 2, 1, 1, BlockType.Reproducing, 0, false));
        level.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 2, 2, 2, BlockType.Reproducing, 0, false));
        level.SpawnSpecs.Add(new SettingsRecord(1600, 1595, -1600, 2, 1, 1, BlockType.Reproducing, 0, false));
        level.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 1, 3, 7, BlockType.Static, 0, false));

        LevelsById.Add(level.Id, level);
        #endregion

        #region 4
        // From level 4 on, each level adds entries to PowerUps. Levels 0 to 3 add none.
        level = new PlayerProfile();
        level.Enabled = false;
        level.Visible = false;

        level.Id = Guid.Parse(StringTable.Get(1909446936));
        level.ParentId = Guid.Parse(StringTable.Get(1909447113));
        level.Difficulty = LevelType.Normal;
        level.Mode = GameMode2.Arcade;

        level.ScoreMode = ScoreCategory.HiScores;
        level.LevelAdvance = LevelProgression.NextLevel;

        level.Title = StringTable.Get(1909447196);

        // The trailing Environment.NewLine leaves this description ending in a line break, as the
        // descriptions of levels 6 and 8 also do.
        level.Description = StringTable.Get(1909447183) + Environment.NewLine + StringTable.Get(1909447257) + Environment.NewLine + StringTable.Get(1909447384) + Environment.NewLine;

        level.DisplayTitle = StringTable.Get(1909447462);
        level.UsesCustomTitle = true;
        level.CustomTitle = StringTable.Get(1909447776) + Environment.NewLine + StringTable.Get(1909447454) + Environment.NewLine + StringTable.Get(1909447867) + Environment.NewLine + StringTable.Get(1909447434) + Environment.NewLine + StringTable.Get(1909447644);

        // Levels 4 to 8 all list Throughput. Level 8 also lists Health, and level 9 lists only
        // Kilobyte.
        level.PowerUps.Add(PowerUpType.Throughput);

        level.Controls.Values[LevelSetting.ReproductionRate] = 500;
        level.Controls.Values[LevelSetting.Growth] = 75;
        level.Controls.Values[LevelSetting.ProjectileSpeedModifier] = 112;
        level.Controls.Values[LevelSetting.PowerUpSpeedModifier] = 62;
        level.Controls.Values[LevelSetting.AttackTimer] = 9;
        level.Controls.Values[LevelSetting.AttackTimerRange] = 0;
        level.Controls.Values[LevelSetting.LasersActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfLasers] = 1;
        level.Controls.Values[LevelSetting.LaserRotationSpeed] = 3;
        level.Controls.Values[LevelSetting.AAGunsActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfAAGuns] = 3;
        level.Controls.Values[LevelSetting.AARotationSpeed] = 1;
        level.Controls.Values[LevelSetting.BloomActive] = 0;
        level.Controls.Values[LevelSetting.BloomBullets] = 212;
        level.Controls.Values[LevelSetting.TurrentsActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfTurrents] = 1;
        level.Controls.Values[LevelSetting.MisslesActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfMissles] = 3;
        level.Controls.Values[LevelSetting.FlakActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfFlak] = 3;
        level.Controls.Values[LevelSetting.FlakSplit] = 1;
        level.Controls.Values[LevelSetting.Direct] = 0;
        level.Controls.Values[LevelSetting.DirectShots] = 5;
        level.Controls.Values[LevelSetting.MinesActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfMines] = 1;
        level.Controls.Values[LevelSetting.TimeAllowed] = 0;
        level.Controls.Values[LevelSetting.MutationRate] = 15;
        level.Controls.Values[LevelSetting.MaxMutations] = 1;

        level.Controls.Values[LevelSetting.Bonus] = 45;
        level.Controls.Values[LevelSetting.ArmoredBlocks] = 0;
        level.Controls.Values[LevelSetting.DefenseBlocks] = 0;
        level.Controls.Values[LevelSetting.ArmoredChance] = 80;
        level.Controls.Values[LevelSetting.DefenseChance] = 100;
        level.Controls.Values[LevelSetting.DefenseFireRate] = 5;

        // The eighth argument is 50 here, the first spawn spec in the campaign where it is
        // nonzero. Levels 0 to 3 use 0 throughout.
        level.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 10, 10, 2, BlockType.Static, 50, false));

        LevelsById.Add(level.Id, level);
        #endregion

        #region 5
        // Level 5 assigns exactly the same 34 setting values as level 4. It differs only in its
        // text keys, Id, ParentId and a second spawn spec.
        level = new PlayerProfile();
        level.Enabled = false;
        level.Visible = false;

        level.Id = Guid.Parse(StringTable.Get(1909447113));
        level.ParentId = Guid.Parse(StringTable.Get(1909449845));
        level.Difficulty = LevelType.Normal;
        level.Mode = GameMode2.Arcade;

        level.ScoreMode = ScoreCategory.HiScores;
        level.LevelAdvance = LevelProgression.NextLevel;

        level.Title = StringTable.Get(1909449800);

        level.Description = StringTable.Get(1909449913);

        level.DisplayTitle = StringTable.Get(1909450039);
        level.UsesCustomTitle = false;

        level.PowerUps.Add(PowerUpType.Throughput);

        level.Controls.Values[LevelSetting.ReproductionRate] = 500;
        level.Controls.Values[LevelSetting.Growth] = 75;
        level.Controls.Values[LevelSetting.ProjectileSpeedModifier] = 112;
        level.Controls.Values[LevelSetting.PowerUpSpeedModifier] = 62;
        level.Controls.Values[LevelSetting.AttackTimer] = 9;
        level.Controls.Values[LevelSetting.AttackTimerRange] = 0;
        level.Controls.Values[LevelSetting.LasersActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfLasers] = 1;
        level.Controls.Values[LevelSetting.LaserRotationSpeed] = 3;
        level.Controls.Values[LevelSetting.AAGunsActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfAAGuns] = 3;
        level.Controls.Values[LevelSetting.AARotationSpeed] = 1;
        level.Controls.Values[LevelSetting.BloomActive] = 0;
        level.Controls.Values[LevelSetting.BloomBullets] = 212;
        level.Controls.Values[LevelSetting.TurrentsActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfTurrents] = 1;
        level.Controls.Values[LevelSetting.MisslesActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfMissles] = 3;
        level.Controls.Values[LevelSetting.FlakActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfFlak] = 3;
        level.Controls.Values[LevelSetting.FlakSplit] = 1;
        level.Controls.Values[LevelSetting.Direct] = 0;
        level.Controls.Values[LevelSetting.DirectShots] = 5;
        level.Controls.Values[LevelSetting.MinesActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfMines] = 1;
        level.Controls.Values[LevelSetting.TimeAllowed] = 0;
        level.Controls.Values[LevelSetting.MutationRate] = 15;
        level.Controls.Values[LevelSetting.MaxMutations] = 1;

        level.Controls.Values[LevelSetting.Bonus] = 45;
        level.Controls.Values[LevelSetting.ArmoredBlocks] = 0;
        level.Controls.Values[LevelSetting.DefenseBlocks] = 0;
        level.Controls.Values[LevelSetting.ArmoredChance] = 80;
        level.Controls.Values[LevelSetting.DefenseChance] = 100;
        level.Controls.Values[LevelSetting.DefenseFireRate] = 5;

        level.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 10, 10, 2, BlockType.Static, 50, false));
        // Added after the first spec, so it comes second in SpawnSpecs. Its fourth to sixth
        // arguments are 2, 8, 10 against 10, 10, 2 in the first spec.
        level.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 2, 8, 10, BlockType.Static, 50, false));

        LevelsById.Add(level.Id, level);
        #endregion

        #region 6
        level = new PlayerProfile();
        level.Enabled = false;
        level.Visible = false;

        level.Id = Guid.Parse(StringTable.Get(1909449845));
        level.ParentId = Guid.Parse(StringTable.Get(1909450031));
        level.Difficulty = LevelType.Normal;
        level.Mode = GameMode2.Arcade;

        level.ScoreMode = ScoreCategory.HiScores;
        level.LevelAdvance = LevelProgression.NextLevel;

        level.Title = StringTable.Get(1909449986);

        level.Description = StringTable.Get(1909450094) + Environment.NewLine + StringTable.Get(1909450168) + Environment.NewLine;

        level.DisplayTitle = StringTable.Get(1909450236);
        level.UsesCustomTitle = false;

        level.PowerUps.Add(PowerUpType.Throughput);

        // ReproductionRate returns to 600 here after 500 in levels 4 and 5. Over the campaign it
        // only takes the values 500, 550 and 600.
        level.Controls.Values[LevelSetting.ReproductionRate] = 600;
        level.Controls.Values[LevelSetting.Growth] = 75;
        level.Controls.Values[LevelSetting.ProjectileSpeedModifier] = 116;
        level.Controls.Values[LevelSetting.PowerUpSpeedModifier] = 66;
        level.Controls.Values[LevelSetting.AttackTimer] = 9;
        level.Controls.Values[LevelSetting.AttackTimerRange] = 0;
        level.Controls.Values[LevelSetting.LasersActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfLasers] = 1;
        level.Controls.Values[LevelSetting.LaserRotationSpeed] = 3;
        level.Controls.Values[LevelSetting.AAGunsActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfAAGuns] = 3;
        level.Controls.Values[LevelSetting.AARotationSpeed] = 1;
        level.Controls.Values[LevelSetting.BloomActive] = 0;
        level.Controls.Values[LevelSetting.BloomBullets] = 241;
        level.Controls.Values[LevelSetting.TurrentsActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfTurrents] = 1;
        level.Controls.Values[LevelSetting.MisslesActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfMissles] = 3;
        level.Controls.Values[LevelSetting.FlakActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfFlak] = 3;
        level.Controls.Values[LevelSetting.FlakSplit] = 1;
        level.Controls.Values[LevelSetting.Direct] = 0;
        level.Controls.Values[LevelSetting.DirectShots] = 5;
        level.Controls.Values[LevelSetting.MinesActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfMines] = 1;
        level.Controls.Values[LevelSetting.TimeAllowed] = 0;
        level.Controls.Values[LevelSetting.MutationRate] = 15;
        level.Controls.Values[LevelSetting.MaxMutations] = 1;

        level.Controls.Values[LevelSetting.Bonus] = 46;
        level.Controls.Values[LevelSetting.ArmoredBlocks] = 0;
        level.Controls.Values[LevelSetting.DefenseBlocks] = 0;
        level.Controls.Values[LevelSetting.ArmoredChance] = 80;
        level.Controls.Values[LevelSetting.DefenseChance] = 100;
        level.Controls.Values[LevelSetting.DefenseFireRate] = 5;

        // Nine specs: a Static centre plus eight at every combination of ±10 around 1600, 1600,
        // -1600. The two opposite corners 1610/1610/-1610 and 1590/1590/-1590 are Reproducing, and
        // the other six are Static.
        level.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 2, 2, 2, BlockType.Static, 70, false));
        level.SpawnSpecs.Add(new SettingsRecord(1610, 1610, -1610, 2, 2, 2, BlockType.Reproducing, 70, false));
        level.SpawnSpecs.Add(new SettingsRecord(1610, 1610, -1590, 2, 2, 2, BlockType.Static, 70, false));
        level.SpawnSpecs.Add(new SettingsRecord(1610, 1590, -1590, 2, 2, 2, BlockType.Static, 70, false));
        level.SpawnSpecs.Add(new SettingsRecord(1610, 1590, -1610, 2, 2, 2, BlockType.Static, 70, false));
        level.SpawnSpecs.Add(new SettingsRecord(1590, 1610, -1590, 2, 2, 2, BlockType.Static, 70, false));
        level.SpawnSpecs.Add(new SettingsRecord(1590, 1610, -1610, 2, 2, 2, BlockType.Static, 70, false));
        level.SpawnSpecs.Add(new SettingsRecord(1590, 1590, -1610, 2, 2, 2, BlockType.Static, 70, false));
        level.SpawnSpecs.Add(new SettingsRecord(1590, 1590, -1590, 2, 2, 2, BlockType.Reproducing, 70, false));

        LevelsById.Add(level.Id, level);
        #endregion

        #region 7
        // Levels 7 and 8 are the only built-in levels with AAGunsActive set to 1. Every other
        // setting whose name ends in Active is 0 in every level.
        level = new PlayerProfile();
        level.Enabled = false;
        level.Visible = false;

        level.Id = Guid.Parse(StringTable.Get(1909450031));
        level.ParentId = Guid.Parse(StringTable.Get(1909450228));
        level.Difficulty = LevelType.Normal;
        level.Mode = GameMode2.Arcade;

        level.ScoreMode = ScoreCategory.HiScores;
        level.LevelAdvance = LevelProgression.NextLevel;

        level.Title = StringTable.Get(1909450191);

        level.Description = StringTable.Get(1909450297) + Environment.NewLine + Environment.NewLine + StringTable.Get(1909450365);

        level.DisplayTitle = StringTable.Get(1909450318);
        level.UsesCustomTitle = false;

        level.PowerUps.Add(PowerUpType.Throughput);

        level.Controls.Values[LevelSetting.ReproductionRate] = 600;
        level.Controls.Values[LevelSetting.Growth] = 85;
        level.Controls.Values[LevelSetting.ProjectileSpeedModifier] = 119;
        level.Controls.Values[LevelSetting.PowerUpSpeedModifier] = 69;
        level.Controls.Values[LevelSetting.AttackTimer] = 8;
        level.Controls.Values[LevelSetting.AttackTimerRange] = 0;
        level.Controls.Values[LevelSetting.LasersActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfLasers] = 1;
        level.Controls.Values[LevelSetting.LaserRotationSpeed] = 4;
        level.Controls.Values[LevelSetting.AAGunsActive] = 1;
        level.Controls.Values[LevelSetting.NumberOfAAGuns] = 4;
        level.Controls.Values[LevelSetting.AARotationSpeed] = 1;
        level.Controls.Values[LevelSetting.BloomActive] = 0;
        level.Controls.Values[LevelSetting.BloomBullets] = 0;
        level.Controls.Values[LevelSetting.TurrentsActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfTurrents] = 1;
        level.Controls.Values[LevelSetting.MisslesActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfMissles] = 4;
        level.Controls.Values[LevelSetting.FlakActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfFlak] = 4;
        level.Controls.Values[LevelSetting.FlakSplit] = 1;
        level.Controls.Values[LevelSetting.Direct] = 0;
        level.Controls.Values[LevelSetting.DirectShots] = 5;
        level.Controls.Values[LevelSetting.MinesActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfMines] = 1;
        level.Controls.Values[LevelSetting.TimeAllowed] = 0;
        level.Controls.Values[LevelSetting.MutationRate] = 15;
        level.Controls.Values[LevelSetting.MaxMutations] = 1;

        level.Controls.Values[LevelSetting.Bonus] = 48;
        level.Controls.Values[LevelSetting.ArmoredBlocks] = 0;
        level.Controls.Values[LevelSetting.DefenseBlocks] = 0;
        level.Controls.Values[LevelSetting.ArmoredChance] = 80;
        level.Controls.Values[LevelSetting.DefenseChance] = 100;
        level.Controls.Values[LevelSetting.DefenseFireRate] = 5;

        // Specs in one level may differ in BlockType and eighth value. Here Reproducing specs with
        // 200 and 0 sit alongside Static ones with 150.
        level.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 3, 3, 1, BlockType.Reproducing, 200, false));
        level.SpawnSpecs.Add(new SettingsRecord(1600, 1612, -1600, 8, 8, 1, BlockType.Static, 150, false));
        level.SpawnSpecs.Add(new SettingsRecord(1600, 1588, -1600, 8, 8, 1, BlockType.Static, 150, false));
        level.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 1, 1, 12, BlockType.Static, 150, false));
        level.SpawnSpecs.Add(new SettingsRecord(1600, 1586, -1600, 1, 1, 1, BlockType.Reproducing, 0, false));
        level.SpawnSpecs.Add(new SettingsRecord(1600, 1614, -1600, 1, 1, 1, BlockType.Reproducing, 0, false));

        LevelsById.Add(level.Id, level);
        #endregion

        #region 8
        level = new PlayerProfile();
        level.Enabled = false;
        level.Visible = false;

        level.Id = Guid.Parse(StringTable.Get(1909450228));
        level.ParentId = Guid.Parse(StringTable.Get(1909450310));
        level.Difficulty = LevelType.Normal;
        level.Mode = GameMode2.Arcade;

        level.ScoreMode = ScoreCategory.HiScores;
        level.LevelAdvance = LevelProgression.NextLevel;

        level.Title = StringTable.Get(1909450393);

        level.Description = StringTable.Get(1909450369) + Environment.NewLine;

        level.DisplayTitle = StringTable.Get(1909450559);
        level.UsesCustomTitle = true;
        level.CustomTitle = StringTable.Get(1909447776) + Environment.NewLine + StringTable.Get(1909450551) + Environment.NewLine + StringTable.Get(1909447867) + Environment.NewLine + StringTable.Get(1909450531) + Environment.NewLine + StringTable.Get(1909450569);

        level.PowerUps.Add(PowerUpType.Throughput);
        // PowerUps can hold more than one type. Level 8 is the only built-in level with two.
        level.PowerUps.Add(PowerUpType.Health);

        level.Controls.Values[LevelSetting.ReproductionRate] = 550;
        level.Controls.Values[LevelSetting.Growth] = 80;
        level.Controls.Values[LevelSetting.ProjectileSpeedModifier] = 122;
        level.Controls.Values[LevelSetting.PowerUpSpeedModifier] = 72;
        level.Controls.Values[LevelSetting.AttackTimer] = 8;
        level.Controls.Values[LevelSetting.AttackTimerRange] = 0;
        level.Controls.Values[LevelSetting.LasersActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfLasers] = 1;
        level.Controls.Values[LevelSetting.LaserRotationSpeed] = 4;
        level.Controls.Values[LevelSetting.AAGunsActive] = 1;
        level.Controls.Values[LevelSetting.NumberOfAAGuns] = 5;
        level.Controls.Values[LevelSetting.AARotationSpeed] = 1;
        level.Controls.Values[LevelSetting.BloomActive] = 0;
        level.Controls.Values[LevelSetting.BloomBullets] = 297;
        level.Controls.Values[LevelSetting.TurrentsActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfTurrents] = 1;
        level.Controls.Values[LevelSetting.MisslesActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfMissles] = 4;
        level.Controls.Values[LevelSetting.FlakActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfFlak] = 4;
        level.Controls.Values[LevelSetting.FlakSplit] = 1;
        level.Controls.Values[LevelSetting.Direct] = 0;
        level.Controls.Values[LevelSetting.DirectShots] = 5;
        level.Controls.Values[LevelSetting.MinesActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfMines] = 1;
        level.Controls.Values[LevelSetting.TimeAllowed] = 0;
        level.Controls.Values[LevelSetting.MutationRate] = 15;
        level.Controls.Values[LevelSetting.MaxMutations] = 1;

        level.Controls.Values[LevelSetting.Bonus] = 49;
        level.Controls.Values[LevelSetting.ArmoredBlocks] = 0;
        level.Controls.Values[LevelSetting.DefenseBlocks] = 0;
        level.Controls.Values[LevelSetting.ArmoredChance] = 80;
        level.Controls.Values[LevelSetting.DefenseChance] = 100;
        level.Controls.Values[LevelSetting.DefenseFireRate] = 5;

        level.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 2, 2, 5, BlockType.Reproducing, 90, false));
        level.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 2, 5, 2, BlockType.Reproducing, 0, false));
        level.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 2, 7, 7, BlockType.Static, 100, false));

        LevelsById.Add(level.Id, level);
        #endregion

        #region 9
        level = new PlayerProfile();
        level.Enabled = false;
        level.Visible = false;

        level.Id = Guid.Parse(StringTable.Get(1909450310));
        // Guid.Empty ends the chain. RebuildOrderedLevels stops after adding this level, so the
        // built-in campaign yields ten ordered levels.
        level.ParentId = Guid.Empty;
        level.Difficulty = LevelType.Normal;
        level.Mode = GameMode2.Arcade;

        level.ScoreMode = ScoreCategory.HiScores;
        level.LevelAdvance = LevelProgression.NextLevel;

        level.Title = StringTable.Get(1909450627);

        level.Description = StringTable.Get(1909450732);

        level.DisplayTitle = StringTable.Get(1909448717);
        level.UsesCustomTitle = true;
        level.CustomTitle = StringTable.Get(1909447776) + Environment.NewLine + StringTable.Get(1909448710) + Environment.NewLine + StringTable.Get(1909447867) + Environment.NewLine + StringTable.Get(1909448818);

        level.PowerUps.Add(PowerUpType.Kilobyte);

        level.Controls.Values[LevelSetting.ReproductionRate] = 500;
        level.Controls.Values[LevelSetting.Growth] = 50;
        level.Controls.Values[LevelSetting.ProjectileSpeedModifier] = 125;
        level.Controls.Values[LevelSetting.PowerUpSpeedModifier] = 75;
        level.Controls.Values[LevelSetting.AttackTimer] = 8;
        level.Controls.Values[LevelSetting.AttackTimerRange] = 0;
        level.Controls.Values[LevelSetting.LasersActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfLasers] = 2;
        level.Controls.Values[LevelSetting.LaserRotationSpeed] = 4;
        level.Controls.Values[LevelSetting.AAGunsActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfAAGuns] = 4;
        level.Controls.Values[LevelSetting.AARotationSpeed] = 2;
        level.Controls.Values[LevelSetting.BloomActive] = 0;
        level.Controls.Values[LevelSetting.BloomBullets] = 325;
        level.Controls.Values[LevelSetting.TurrentsActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfTurrents] = 1;
        level.Controls.Values[LevelSetting.MisslesActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfMissles] = 4;
        level.Controls.Values[LevelSetting.FlakActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfFlak] = 4;
        level.Controls.Values[LevelSetting.FlakSplit] = 2;
        level.Controls.Values[LevelSetting.Direct] = 0;
        level.Controls.Values[LevelSetting.DirectShots] = 5;
        level.Controls.Values[LevelSetting.MinesActive] = 0;
        level.Controls.Values[LevelSetting.NumberOfMines] = 2;
        level.Controls.Values[LevelSetting.TimeAllowed] = 0;
        level.Controls.Values[LevelSetting.MutationRate] = 15;
        level.Controls.Values[LevelSetting.MaxMutations] = 1;

        level.Controls.Values[LevelSetting.Bonus] = 50;
        level.Controls.Values[LevelSetting.ArmoredBlocks] = 0;
        level.Controls.Values[LevelSetting.DefenseBlocks] = 0;
        level.Controls.Values[LevelSetting.ArmoredChance] = 80;
        level.Controls.Values[LevelSetting.DefenseChance] = 100;
        level.Controls.Values[LevelSetting.DefenseFireRate] = 5;

        // A single Static spec with 14, 4, 4 as its fourth to sixth arguments and 200 as its
        // eighth.
        level.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 14, 4, 4, BlockType.Static, 200, false));

        LevelsById.Add(level.Id, level);
        #endregion

        #endregion

        // Must run after every level is added, because the walk looks up each chained id in
        // LevelsById. LoadProgress and the export methods read the list this call fills.
        RebuildOrderedLevels();
    }
    //--------------------------------------------------
    public void RegisterLevel(PlayerProfile level)
    {
        LevelsById.Add(level.Id, level);
        if (level.Enabled) HeadLevel = level.Id;
    }
    //--------------------------------------------------        
    public void LoadProgress()
    {
        string path = string.Empty;

        // MarkLevelCompleted builds this path the same way, and the two must stay identical or
        // saved progress is not found. For a Name of "X" the result is ModsFolder + "/hsX.dat".
        path = ContentLoader.ModsFolder + "/" + "hs" + this.SaveLocation.Name + ".dat";

        // Cleared before the existence check, so with no file every level counts as unfinished.
        CompletedLevelIds.Clear();

        if (File.Exists(path))
        {
            using BinaryReader reader = new BinaryReader(new FileStream(path, FileMode.Open));

            // A count of zero or less skips the loop. A count larger than the data makes ReadBytes
            // return fewer than 16 bytes, and the Guid constructor throws on any array whose
            // length is not 16.
            int listSize = reader.ReadInt32();

            for (int j = 0; j < listSize; j++)
            {
                byte[] idBytes = reader.ReadBytes(16);
                // Ids are appended as read without a Contains check, so repeated ids in the file
                // stay repeated in the list and raise its count.
                CompletedLevelIds.Add(new Guid(idBytes));
            }

            reader.Close();
        }

        // After this loop, Visible is true exactly for the ordered levels whose Id is not in
        // CompletedLevelIds.
        foreach (PlayerProfile level in OrderedLevels)
        {
            if (CompletedLevelIds.Contains(level.Id))
            {
                level.Visible = false;
            }
            else
            {
                level.Visible = true;
            }
        }

        // The head level is hidden whatever the progress. With an empty OrderedLevels this index
        // throws ArgumentOutOfRangeException.
        OrderedLevels[0].Visible = false;
    }
    //--------------------------------------------------
    public int GetLastCompletedPage()
    {
        return (CompletedLevelIds.Count - 1) / 8;
    }
    //--------------------------------------------------
    public List<PlayerProfile> GetLevelPage(int page)
    {
        List<PlayerProfile> levels = new List<PlayerProfile>();
        int startIndex = (page * 8);
        // Negative pages fall back to page 0. In an unchecked context the product can also wrap:
        // page = int.MaxValue gives -8, which this clamps to 0.
        if (startIndex < 0) startIndex = 0;

        // Both bounds are tested so a short final page stops at Count instead of indexing past the
        // list.
        for (int i = startIndex; i < startIndex + 8 && i < OrderedLevels.Count; i++)
        {
            levels.Add(OrderedLevels[i]);
        }

        return levels;
    }
    //--------------------------------------------------
    public void RebuildOrderedLevels()
    {
        // Cleared first so that repeated calls rebuild the order rather than append to it.
        OrderedLevels.Clear();
        Guid levelId = HeadLevel;

        while (levelId != Guid.Empty)
        {
            OrderedLevels.Add(LevelsById[levelId]);
            levelId = LevelsById[levelId].ParentId;
        }
    }
    //--------------------------------------------------
    public void MarkLevelCompleted(Guid id)
    {
        if (CompletedLevelIds.Contains(id)) { return; }

        CompletedLevelIds.Add(id);

        string path = string.Empty;
        path = ContentLoader.ModsFolder + "/" + "hs" + this.SaveLocation.Name + ".dat";

        if (File.Exists(path))
        {
            // FileMode.OpenOrCreate does not truncate an existing file, so deleting it first keeps
            // bytes from a longer earlier file from remaining after the new data.
            File.Delete(path);
        }

        using FileStream fs = new FileStream(path, FileMode.OpenOrCreate);
        using BinaryWriter writer = new BinaryWriter(fs);

        // Matches the layout LoadProgress reads: a 4-byte little-endian count, then 16 bytes per
        // id. Three ids give 4 + 3 × 16 = 52 bytes.
        writer.Write(CompletedLevelIds.Count);

        foreach (Guid completedId in CompletedLevelIds)
        {
            // ToByteArray yields the byte order that the Guid(byte[]) constructor in LoadProgress
            // reads back into the same Guid.
            writer.Write(completedId.ToByteArray());
        }

        writer.Close();
        fs.Close();
    }
    //--------------------------------------------------
    public void SaveLevelsXml()
    {
        XmlDocument levelsDocument = new XmlDocument();
        XmlDeclaration xmlDeclaration = levelsDocument.CreateXmlDeclaration(StringTable.Get(1909444643), StringTable.Get(1909444629), null);
        // The document has no root yet, so DocumentElement is null and InsertBefore appends the
        // declaration. This puts it before the root element added next, as XML requires.
        levelsDocument.InsertBefore(xmlDeclaration, levelsDocument.DocumentElement);

        XmlElement root = levelsDocument.CreateElement(StringTable.Get(1909448979));
        levelsDocument.AppendChild(root);

        XmlDocument textsDocument = new XmlDocument();
        // The texts document gets its own declaration built from the same two entries, so both
        // files declare the same version and encoding.
        XmlDeclaration xmlDeclaration2 = textsDocument.CreateXmlDeclaration(StringTable.Get(1909444643), StringTable.Get(1909444629), null);
        textsDocument.InsertBefore(xmlDeclaration2, textsDocument.DocumentElement);

        XmlElement root2 = textsDocument.CreateElement(StringTable.Get(1909448960));
        textsDocument.AppendChild(root2);

        // Each level writes into both documents in the same pass, so the two files list levels in
        // the same order.
        foreach (PlayerProfile level in OrderedLevels)
        {
            level.WriteSettings(levelsDocument, root);
            level.WriteBasicFields(textsDocument, root2);
        }

        // No separator is inserted between Folder and Name, so Folder must already end with one if
        // it names a directory. XmlDocument.Save replaces any existing file at the path.
        levelsDocument.Save(SaveLocation.Folder + SaveLocation.Name + StringTable.Get(1909449072));
        textsDocument.Save(SaveLocation.Folder + SaveLocation.Name + StringTable.Get(1909449067) + LocaleLoader.GetLocaleName() + StringTable.Get(1909449059));
    }
    //--------------------------------------------------
    public void ExportLevelsXml(string id)
    {
        XmlDocument levelsDocument = new XmlDocument();
        XmlDeclaration xmlDeclaration = levelsDocument.CreateXmlDeclaration(StringTable.Get(1909444643), StringTable.Get(1909444629), null);
        levelsDocument.InsertBefore(xmlDeclaration, levelsDocument.DocumentElement);

        XmlElement root = levelsDocument.CreateElement(StringTable.Get(1909448979));
        levelsDocument.AppendChild(root);

        XmlDocument textsDocument = new XmlDocument();
        XmlDeclaration xmlDeclaration2 = textsDocument.CreateXmlDeclaration(StringTable.Get(1909444643), StringTable.Get(1909444629), null);
        textsDocument.InsertBefore(xmlDeclaration2, textsDocument.DocumentElement);

        XmlElement root2 = textsDocument.CreateElement(StringTable.Get(1909448960));
        textsDocument.AppendChild(root2);

        foreach (PlayerProfile level in OrderedLevels)
        {
            level.WriteSettings(levelsDocument, root);
            level.WriteBasicFields(textsDocument, root2);
        }

        // Appended after the loop, so the summary is the last child of the texts root, after every
        // level's fields.
        XmlElement summaryElement = textsDocument.CreateElement(StringTable.Get(1909449047));
        XmlText summaryText = textsDocument.CreateTextNode(Summary);
        root2.AppendChild(summaryElement);
        summaryElement.AppendChild(summaryText);

        levelsDocument.Save(SaveLocation.Folder + SaveLocation.Name + StringTable.Get(1909449072));
        // The id is placed into the file name as given, between the same prefix and suffix keys
        // that SaveLevelsXml uses.
        textsDocument.Save(SaveLocation.Folder + SaveLocation.Name + StringTable.Get(1909449067) + id + StringTable.Get(1909449059));
    }
    //--------------------------------------------------
    public void ExportLevelsText()
    {
        List<string> blockData = new List<string>();

        blockData.Add(StringTable.Get(1909449149));
        foreach (PlayerProfile level in OrderedLevels)
        {
            blockData.Add(StringTable.Get(1909449096));

            // ExportLines appends to the shared list, so each level's lines fall between its own
            // two markers in play order.
            level.ExportLines(blockData);

            blockData.Add(StringTable.Get(1909449195));
        }

        // The file name is a StringTable entry. If it is a relative path, it resolves against the
        // process's current working directory.
        using (TextWriter writer = new StreamWriter(StringTable.Get(1909449159)))
        {
            foreach (string line in blockData)
            {
                writer.WriteLine(line);
            }
            writer.Close();
            writer.Dispose();
        }
    }
    //--------------------------------------------------
}
