using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Voxterium.Entity.FriendlyWeapons;

public sealed class CampaignManager
{

    public Dictionary<Guid, PlayerProfile> LevelsById;
    public List<PlayerProfile> OrderedLevels;
    public List<Guid> CompletedLevelIds;
    Guid HeadLevel;
    public WordFilter SaveLocation;
    public string LastSavePath;
    public string Summary;

    public CampaignManager()
    {
        CompletedLevelIds = new List<Guid>(); LevelsById = new Dictionary<Guid, PlayerProfile>(); OrderedLevels = new List<PlayerProfile>(); SaveLocation = new WordFilter("LevelEditor", false);
        HeadLevel = Guid.Empty;

        var l = new PlayerProfile();

        Summary = "Enter: Save Updated Text\n" + Environment.NewLine + "F2: Load Default Level\n" + Environment.NewLine + "Ctrl-C/V: Copy/Paste From Clipboard\n" + Environment.NewLine + "--------------------------------------";

        #region Default Levels 

        #region 0
        l = new PlayerProfile();
        l.Enabled = true;

        l.Visible = false;

        l.Id = Guid.Parse(StringTable.Get(1909445487));
        HeadLevel = l.Id;
        l.ParentId = Guid.Parse(StringTable.Get(1909445442));
        l.Difficulty = LevelType.Normal;
        l.Mode = GameMode2.Arcade;

        l.ScoreMode = ScoreCategory.HiScores;
        l.LevelAdvance = LevelProgression.NextLevel;

        l.Title = StringTable.Get(1909445525);

        l.Description = StringTable.Get(1909445504) + Environment.NewLine + StringTable.Get(1909445595) + Environment.NewLine + StringTable.Get(1909447708);

        l.DisplayTitle = StringTable.Get(1909447784);
        l.UsesCustomTitle = true;
        l.CustomTitle = StringTable.Get(1909447776) + Environment.NewLine + StringTable.Get(1909447759) + Environment.NewLine + StringTable.Get(1909447867) + Environment.NewLine + StringTable.Get(1909447851) + Environment.NewLine + StringTable.Get(1909448127);

        l.Controls.Values[LevelSetting.ReproductionRate] = 500;
        l.Controls.Values[LevelSetting.Growth] = 50;
        l.Controls.Values[LevelSetting.ProjectileSpeedModifier] = 103;
        l.Controls.Values[LevelSetting.PowerUpSpeedModifier] = 50;
        l.Controls.Values[LevelSetting.AttackTimer] = 10;
        l.Controls.Values[LevelSetting.AttackTimerRange] = 0;
        l.Controls.Values[LevelSetting.LasersActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfLasers] = 0;
        l.Controls.Values[LevelSetting.LaserRotationSpeed] = 0;
        l.Controls.Values[LevelSetting.AAGunsActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfAAGuns] = 1;
        l.Controls.Values[LevelSetting.AARotationSpeed] = 0;
        l.Controls.Values[LevelSetting.BloomActive] = 0;
        l.Controls.Values[LevelSetting.BloomBullets] = 0;
        l.Controls.Values[LevelSetting.TurrentsActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfTurrents] = 0;
        l.Controls.Values[LevelSetting.MisslesActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfMissles] = 0;
        l.Controls.Values[LevelSetting.FlakActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfFlak] = 0;
        l.Controls.Values[LevelSetting.FlakSplit] = 0;
        l.Controls.Values[LevelSetting.Direct] = 0;
        l.Controls.Values[LevelSetting.DirectShots] = 0;
        l.Controls.Values[LevelSetting.MinesActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfMines] = 0;
        l.Controls.Values[LevelSetting.TimeAllowed] = 0;
        l.Controls.Values[LevelSetting.MutationRate] = 0;
        l.Controls.Values[LevelSetting.MaxMutations] = 1;

        l.Controls.Values[LevelSetting.Bonus] = 0;
        l.Controls.Values[LevelSetting.ArmoredBlocks] = 0;
        l.Controls.Values[LevelSetting.DefenseBlocks] = 0;
        l.Controls.Values[LevelSetting.ArmoredChance] = 80;
        l.Controls.Values[LevelSetting.DefenseChance] = 100;
        l.Controls.Values[LevelSetting.DefenseFireRate] = 5;

        l.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 3, 3, 3, BlockType.Static, 0, false));

        LevelsById.Add(l.Id, l);
        #endregion

        #region 1
        l = new PlayerProfile();
        l.Enabled = false;
        l.Visible = false;

        l.Id = Guid.Parse(StringTable.Get(1909445442));
        l.ParentId = Guid.Parse(StringTable.Get(1909448251));
        l.Difficulty = LevelType.Normal;
        l.Mode = GameMode2.Arcade;

        l.ScoreMode = ScoreCategory.HiScores;
        l.LevelAdvance = LevelProgression.NextLevel;

        l.Title = StringTable.Get(1909448206);

        l.Description = StringTable.Get(1909448313) + Environment.NewLine + StringTable.Get(1909448372);

        l.DisplayTitle = StringTable.Get(1909448435);
        l.UsesCustomTitle = false;

        l.Controls.Values[LevelSetting.ReproductionRate] = 500;
        l.Controls.Values[LevelSetting.Growth] = 50;
        l.Controls.Values[LevelSetting.ProjectileSpeedModifier] = 106;
        l.Controls.Values[LevelSetting.PowerUpSpeedModifier] = 56;
        l.Controls.Values[LevelSetting.AttackTimer] = 10;
        l.Controls.Values[LevelSetting.AttackTimerRange] = 0;
        l.Controls.Values[LevelSetting.LasersActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfLasers] = 0;
        l.Controls.Values[LevelSetting.LaserRotationSpeed] = 2;
        l.Controls.Values[LevelSetting.AAGunsActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfAAGuns] = 2;
        l.Controls.Values[LevelSetting.AARotationSpeed] = 0;
        l.Controls.Values[LevelSetting.BloomActive] = 0;
        l.Controls.Values[LevelSetting.BloomBullets] = 156;
        l.Controls.Values[LevelSetting.TurrentsActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfTurrents] = 0;
        l.Controls.Values[LevelSetting.MisslesActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfMissles] = 2;
        l.Controls.Values[LevelSetting.FlakActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfFlak] = 2;
        l.Controls.Values[LevelSetting.FlakSplit] = 0;
        l.Controls.Values[LevelSetting.Direct] = 0;
        l.Controls.Values[LevelSetting.DirectShots] = 0;
        l.Controls.Values[LevelSetting.MinesActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfMines] = 0;
        l.Controls.Values[LevelSetting.TimeAllowed] = 0;
        l.Controls.Values[LevelSetting.MutationRate] = 0;
        l.Controls.Values[LevelSetting.MaxMutations] = 0;

        l.Controls.Values[LevelSetting.Bonus] = 0;
        l.Controls.Values[LevelSetting.ArmoredBlocks] = 0;
        l.Controls.Values[LevelSetting.DefenseBlocks] = 0;
        l.Controls.Values[LevelSetting.ArmoredChance] = 0;
        l.Controls.Values[LevelSetting.DefenseChance] = 0;
        l.Controls.Values[LevelSetting.DefenseFireRate] = 0;

        l.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 2, 2, 2, BlockType.Static, 0, false));
        l.SpawnSpecs.Add(new SettingsRecord(1612, 1600, -1612, 2, 2, 2, BlockType.Static, 0, false));
        l.SpawnSpecs.Add(new SettingsRecord(1612, 1600, -1588, 2, 2, 2, BlockType.Static, 0, false));
        l.SpawnSpecs.Add(new SettingsRecord(1588, 1600, -1588, 2, 2, 2, BlockType.Static, 0, false));
        l.SpawnSpecs.Add(new SettingsRecord(1588, 1600, -1612, 2, 2, 2, BlockType.Static, 0, false));

        LevelsById.Add(l.Id, l);
        #endregion

        #region 2
        l = new PlayerProfile();
        l.Enabled = false;
        l.Visible = false;

        l.Id = Guid.Parse(StringTable.Get(1909448251));
        l.ParentId = Guid.Parse(StringTable.Get(1909448427));
        l.Difficulty = LevelType.Normal;
        l.Mode = GameMode2.Arcade;

        l.ScoreMode = ScoreCategory.HiScores;
        l.LevelAdvance = LevelProgression.NextLevel;

        l.Title = StringTable.Get(1909448510);

        l.Description = StringTable.Get(1909448495) + Environment.NewLine + StringTable.Get(1909448459);

        l.DisplayTitle = StringTable.Get(1909448514);
        l.UsesCustomTitle = true;
        l.CustomTitle = StringTable.Get(1909448634) + Environment.NewLine + StringTable.Get(1909447759) + Environment.NewLine + StringTable.Get(1909447867) + Environment.NewLine + StringTable.Get(1909448610) + Environment.NewLine + StringTable.Get(1909446843);

        l.Controls.Values[LevelSetting.ReproductionRate] = 600;
        l.Controls.Values[LevelSetting.Growth] = 65;
        l.Controls.Values[LevelSetting.ProjectileSpeedModifier] = 109;
        l.Controls.Values[LevelSetting.PowerUpSpeedModifier] = 59;
        l.Controls.Values[LevelSetting.AttackTimer] = 9;
        l.Controls.Values[LevelSetting.AttackTimerRange] = 0;
        l.Controls.Values[LevelSetting.LasersActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfLasers] = 1;
        l.Controls.Values[LevelSetting.LaserRotationSpeed] = 2;
        l.Controls.Values[LevelSetting.AAGunsActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfAAGuns] = 2;
        l.Controls.Values[LevelSetting.AARotationSpeed] = 1;
        l.Controls.Values[LevelSetting.BloomActive] = 0;
        l.Controls.Values[LevelSetting.BloomBullets] = 184;
        l.Controls.Values[LevelSetting.TurrentsActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfTurrents] = 1;
        l.Controls.Values[LevelSetting.MisslesActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfMissles] = 2;
        l.Controls.Values[LevelSetting.FlakActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfFlak] = 2;
        l.Controls.Values[LevelSetting.FlakSplit] = 1;
        l.Controls.Values[LevelSetting.Direct] = 0;
        l.Controls.Values[LevelSetting.DirectShots] = 5;
        l.Controls.Values[LevelSetting.MinesActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfMines] = 1;
        l.Controls.Values[LevelSetting.TimeAllowed] = 0;
        l.Controls.Values[LevelSetting.MutationRate] = 15;
        l.Controls.Values[LevelSetting.MaxMutations] = 1;

        l.Controls.Values[LevelSetting.Bonus] = 0;
        l.Controls.Values[LevelSetting.ArmoredBlocks] = 0;
        l.Controls.Values[LevelSetting.DefenseBlocks] = 0;
        l.Controls.Values[LevelSetting.ArmoredChance] = 80;
        l.Controls.Values[LevelSetting.DefenseChance] = 100;
        l.Controls.Values[LevelSetting.DefenseFireRate] = 5;

        l.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 4, 2, 2, BlockType.Reproducing, 0, false));
        l.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 5, 3, 3, BlockType.Static, 0, false));

        LevelsById.Add(l.Id, l);
        #endregion

        #region 3
        l = new PlayerProfile();
        l.Enabled = false;
        l.Visible = false;

        l.Id = Guid.Parse(StringTable.Get(1909448427));
        l.ParentId = Guid.Parse(StringTable.Get(1909446936));
        l.Difficulty = LevelType.Normal;
        l.Mode = GameMode2.Arcade;

        l.ScoreMode = ScoreCategory.HiScores;
        l.LevelAdvance = LevelProgression.NextLevel;

        l.Title = StringTable.Get(1909447027);

        l.Description = StringTable.Get(1909447000);

        l.DisplayTitle = StringTable.Get(1909447121);
        l.UsesCustomTitle = false;

        l.Controls.Values[LevelSetting.ReproductionRate] = 600;
        l.Controls.Values[LevelSetting.Growth] = 50;
        l.Controls.Values[LevelSetting.ProjectileSpeedModifier] = 112;
        l.Controls.Values[LevelSetting.PowerUpSpeedModifier] = 62;
        l.Controls.Values[LevelSetting.AttackTimer] = 9;
        l.Controls.Values[LevelSetting.AttackTimerRange] = 0;
        l.Controls.Values[LevelSetting.LasersActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfLasers] = 1;
        l.Controls.Values[LevelSetting.LaserRotationSpeed] = 3;
        l.Controls.Values[LevelSetting.AAGunsActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfAAGuns] = 3;
        l.Controls.Values[LevelSetting.AARotationSpeed] = 1;
        l.Controls.Values[LevelSetting.BloomActive] = 0;
        l.Controls.Values[LevelSetting.BloomBullets] = 212;
        l.Controls.Values[LevelSetting.TurrentsActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfTurrents] = 1;
        l.Controls.Values[LevelSetting.MisslesActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfMissles] = 3;
        l.Controls.Values[LevelSetting.FlakActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfFlak] = 3;
        l.Controls.Values[LevelSetting.FlakSplit] = 1;
        l.Controls.Values[LevelSetting.Direct] = 0;
        l.Controls.Values[LevelSetting.DirectShots] = 5;
        l.Controls.Values[LevelSetting.MinesActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfMines] = 1;
        l.Controls.Values[LevelSetting.TimeAllowed] = 0;
        l.Controls.Values[LevelSetting.MutationRate] = 15;
        l.Controls.Values[LevelSetting.MaxMutations] = 1;

        l.Controls.Values[LevelSetting.Bonus] = 0;
        l.Controls.Values[LevelSetting.ArmoredBlocks] = 0;
        l.Controls.Values[LevelSetting.DefenseBlocks] = 0;
        l.Controls.Values[LevelSetting.ArmoredChance] = 100;
        l.Controls.Values[LevelSetting.DefenseChance] = 100;
        l.Controls.Values[LevelSetting.DefenseFireRate] = 5;

        l.SpawnSpecs.Add(new SettingsRecord(1600, 1605, -1600, 2, 1, 1, BlockType.Reproducing, 0, false));
        l.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 2, 2, 2, BlockType.Reproducing, 0, false));
        l.SpawnSpecs.Add(new SettingsRecord(1600, 1595, -1600, 2, 1, 1, BlockType.Reproducing, 0, false));
        l.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 1, 3, 7, BlockType.Static, 0, false));

        LevelsById.Add(l.Id, l);
        #endregion

        #region 4
        l = new PlayerProfile();
        l.Enabled = false;
        l.Visible = false;

        l.Id = Guid.Parse(StringTable.Get(1909446936));
        l.ParentId = Guid.Parse(StringTable.Get(1909447113));
        l.Difficulty = LevelType.Normal;
        l.Mode = GameMode2.Arcade;

        l.ScoreMode = ScoreCategory.HiScores;
        l.LevelAdvance = LevelProgression.NextLevel;

        l.Title = StringTable.Get(1909447196);

        l.Description = StringTable.Get(1909447183) + Environment.NewLine + StringTable.Get(1909447257) + Environment.NewLine + StringTable.Get(1909447384) + Environment.NewLine;

        l.DisplayTitle = StringTable.Get(1909447462);
        l.UsesCustomTitle = true;
        l.CustomTitle = StringTable.Get(1909447776) + Environment.NewLine + StringTable.Get(1909447454) + Environment.NewLine + StringTable.Get(1909447867) + Environment.NewLine + StringTable.Get(1909447434) + Environment.NewLine + StringTable.Get(1909447644);

        l.PowerUps.Add(PowerUpType.Throughput);

        l.Controls.Values[LevelSetting.ReproductionRate] = 500;
        l.Controls.Values[LevelSetting.Growth] = 75;
        l.Controls.Values[LevelSetting.ProjectileSpeedModifier] = 112;
        l.Controls.Values[LevelSetting.PowerUpSpeedModifier] = 62;
        l.Controls.Values[LevelSetting.AttackTimer] = 9;
        l.Controls.Values[LevelSetting.AttackTimerRange] = 0;
        l.Controls.Values[LevelSetting.LasersActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfLasers] = 1;
        l.Controls.Values[LevelSetting.LaserRotationSpeed] = 3;
        l.Controls.Values[LevelSetting.AAGunsActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfAAGuns] = 3;
        l.Controls.Values[LevelSetting.AARotationSpeed] = 1;
        l.Controls.Values[LevelSetting.BloomActive] = 0;
        l.Controls.Values[LevelSetting.BloomBullets] = 212;
        l.Controls.Values[LevelSetting.TurrentsActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfTurrents] = 1;
        l.Controls.Values[LevelSetting.MisslesActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfMissles] = 3;
        l.Controls.Values[LevelSetting.FlakActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfFlak] = 3;
        l.Controls.Values[LevelSetting.FlakSplit] = 1;
        l.Controls.Values[LevelSetting.Direct] = 0;
        l.Controls.Values[LevelSetting.DirectShots] = 5;
        l.Controls.Values[LevelSetting.MinesActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfMines] = 1;
        l.Controls.Values[LevelSetting.TimeAllowed] = 0;
        l.Controls.Values[LevelSetting.MutationRate] = 15;
        l.Controls.Values[LevelSetting.MaxMutations] = 1;

        l.Controls.Values[LevelSetting.Bonus] = 45;
        l.Controls.Values[LevelSetting.ArmoredBlocks] = 0;
        l.Controls.Values[LevelSetting.DefenseBlocks] = 0;
        l.Controls.Values[LevelSetting.ArmoredChance] = 80;
        l.Controls.Values[LevelSetting.DefenseChance] = 100;
        l.Controls.Values[LevelSetting.DefenseFireRate] = 5;

        l.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 10, 10, 2, BlockType.Static, 50, false));

        LevelsById.Add(l.Id, l);
        #endregion

        #region 5
        l = new PlayerProfile();
        l.Enabled = false;
        l.Visible = false;

        l.Id = Guid.Parse(StringTable.Get(1909447113));
        l.ParentId = Guid.Parse(StringTable.Get(1909449845));
        l.Difficulty = LevelType.Normal;
        l.Mode = GameMode2.Arcade;

        l.ScoreMode = ScoreCategory.HiScores;
        l.LevelAdvance = LevelProgression.NextLevel;

        l.Title = StringTable.Get(1909449800);

        l.Description = StringTable.Get(1909449913);

        l.DisplayTitle = StringTable.Get(1909450039);
        l.UsesCustomTitle = false;

        l.PowerUps.Add(PowerUpType.Throughput);

        l.Controls.Values[LevelSetting.ReproductionRate] = 500;
        l.Controls.Values[LevelSetting.Growth] = 75;
        l.Controls.Values[LevelSetting.ProjectileSpeedModifier] = 112;
        l.Controls.Values[LevelSetting.PowerUpSpeedModifier] = 62;
        l.Controls.Values[LevelSetting.AttackTimer] = 9;
        l.Controls.Values[LevelSetting.AttackTimerRange] = 0;
        l.Controls.Values[LevelSetting.LasersActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfLasers] = 1;
        l.Controls.Values[LevelSetting.LaserRotationSpeed] = 3;
        l.Controls.Values[LevelSetting.AAGunsActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfAAGuns] = 3;
        l.Controls.Values[LevelSetting.AARotationSpeed] = 1;
        l.Controls.Values[LevelSetting.BloomActive] = 0;
        l.Controls.Values[LevelSetting.BloomBullets] = 212;
        l.Controls.Values[LevelSetting.TurrentsActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfTurrents] = 1;
        l.Controls.Values[LevelSetting.MisslesActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfMissles] = 3;
        l.Controls.Values[LevelSetting.FlakActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfFlak] = 3;
        l.Controls.Values[LevelSetting.FlakSplit] = 1;
        l.Controls.Values[LevelSetting.Direct] = 0;
        l.Controls.Values[LevelSetting.DirectShots] = 5;
        l.Controls.Values[LevelSetting.MinesActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfMines] = 1;
        l.Controls.Values[LevelSetting.TimeAllowed] = 0;
        l.Controls.Values[LevelSetting.MutationRate] = 15;
        l.Controls.Values[LevelSetting.MaxMutations] = 1;

        l.Controls.Values[LevelSetting.Bonus] = 45;
        l.Controls.Values[LevelSetting.ArmoredBlocks] = 0;
        l.Controls.Values[LevelSetting.DefenseBlocks] = 0;
        l.Controls.Values[LevelSetting.ArmoredChance] = 80;
        l.Controls.Values[LevelSetting.DefenseChance] = 100;
        l.Controls.Values[LevelSetting.DefenseFireRate] = 5;

        l.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 10, 10, 2, BlockType.Static, 50, false));
        l.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 2, 8, 10, BlockType.Static, 50, false));

        LevelsById.Add(l.Id, l);
        #endregion

        #region 6
        l = new PlayerProfile();
        l.Enabled = false;
        l.Visible = false;

        l.Id = Guid.Parse(StringTable.Get(1909449845));
        l.ParentId = Guid.Parse(StringTable.Get(1909450031));
        l.Difficulty = LevelType.Normal;
        l.Mode = GameMode2.Arcade;

        l.ScoreMode = ScoreCategory.HiScores;
        l.LevelAdvance = LevelProgression.NextLevel;

        l.Title = StringTable.Get(1909449986);

        l.Description = StringTable.Get(1909450094) + Environment.NewLine + StringTable.Get(1909450168) + Environment.NewLine;

        l.DisplayTitle = StringTable.Get(1909450236);
        l.UsesCustomTitle = false;

        l.PowerUps.Add(PowerUpType.Throughput);

        l.Controls.Values[LevelSetting.ReproductionRate] = 600;
        l.Controls.Values[LevelSetting.Growth] = 75;
        l.Controls.Values[LevelSetting.ProjectileSpeedModifier] = 116;
        l.Controls.Values[LevelSetting.PowerUpSpeedModifier] = 66;
        l.Controls.Values[LevelSetting.AttackTimer] = 9;
        l.Controls.Values[LevelSetting.AttackTimerRange] = 0;
        l.Controls.Values[LevelSetting.LasersActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfLasers] = 1;
        l.Controls.Values[LevelSetting.LaserRotationSpeed] = 3;
        l.Controls.Values[LevelSetting.AAGunsActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfAAGuns] = 3;
        l.Controls.Values[LevelSetting.AARotationSpeed] = 1;
        l.Controls.Values[LevelSetting.BloomActive] = 0;
        l.Controls.Values[LevelSetting.BloomBullets] = 241;
        l.Controls.Values[LevelSetting.TurrentsActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfTurrents] = 1;
        l.Controls.Values[LevelSetting.MisslesActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfMissles] = 3;
        l.Controls.Values[LevelSetting.FlakActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfFlak] = 3;
        l.Controls.Values[LevelSetting.FlakSplit] = 1;
        l.Controls.Values[LevelSetting.Direct] = 0;
        l.Controls.Values[LevelSetting.DirectShots] = 5;
        l.Controls.Values[LevelSetting.MinesActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfMines] = 1;
        l.Controls.Values[LevelSetting.TimeAllowed] = 0;
        l.Controls.Values[LevelSetting.MutationRate] = 15;
        l.Controls.Values[LevelSetting.MaxMutations] = 1;

        l.Controls.Values[LevelSetting.Bonus] = 46;
        l.Controls.Values[LevelSetting.ArmoredBlocks] = 0;
        l.Controls.Values[LevelSetting.DefenseBlocks] = 0;
        l.Controls.Values[LevelSetting.ArmoredChance] = 80;
        l.Controls.Values[LevelSetting.DefenseChance] = 100;
        l.Controls.Values[LevelSetting.DefenseFireRate] = 5;

        l.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 2, 2, 2, BlockType.Static, 70, false));
        l.SpawnSpecs.Add(new SettingsRecord(1610, 1610, -1610, 2, 2, 2, BlockType.Reproducing, 70, false));
        l.SpawnSpecs.Add(new SettingsRecord(1610, 1610, -1590, 2, 2, 2, BlockType.Static, 70, false));
        l.SpawnSpecs.Add(new SettingsRecord(1610, 1590, -1590, 2, 2, 2, BlockType.Static, 70, false));
        l.SpawnSpecs.Add(new SettingsRecord(1610, 1590, -1610, 2, 2, 2, BlockType.Static, 70, false));
        l.SpawnSpecs.Add(new SettingsRecord(1590, 1610, -1590, 2, 2, 2, BlockType.Static, 70, false));
        l.SpawnSpecs.Add(new SettingsRecord(1590, 1610, -1610, 2, 2, 2, BlockType.Static, 70, false));
        l.SpawnSpecs.Add(new SettingsRecord(1590, 1590, -1610, 2, 2, 2, BlockType.Static, 70, false));
        l.SpawnSpecs.Add(new SettingsRecord(1590, 1590, -1590, 2, 2, 2, BlockType.Reproducing, 70, false));

        LevelsById.Add(l.Id, l);
        #endregion

        #region 7
        l = new PlayerProfile();
        l.Enabled = false;
        l.Visible = false;

        l.Id = Guid.Parse(StringTable.Get(1909450031));
        l.ParentId = Guid.Parse(StringTable.Get(1909450228));
        l.Difficulty = LevelType.Normal;
        l.Mode = GameMode2.Arcade;

        l.ScoreMode = ScoreCategory.HiScores;
        l.LevelAdvance = LevelProgression.NextLevel;

        l.Title = StringTable.Get(1909450191);

        l.Description = StringTable.Get(1909450297) + Environment.NewLine + Environment.NewLine + StringTable.Get(1909450365);

        l.DisplayTitle = StringTable.Get(1909450318);
        l.UsesCustomTitle = false;

        l.PowerUps.Add(PowerUpType.Throughput);

        l.Controls.Values[LevelSetting.ReproductionRate] = 600;
        l.Controls.Values[LevelSetting.Growth] = 85;
        l.Controls.Values[LevelSetting.ProjectileSpeedModifier] = 119;
        l.Controls.Values[LevelSetting.PowerUpSpeedModifier] = 69;
        l.Controls.Values[LevelSetting.AttackTimer] = 8;
        l.Controls.Values[LevelSetting.AttackTimerRange] = 0;
        l.Controls.Values[LevelSetting.LasersActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfLasers] = 1;
        l.Controls.Values[LevelSetting.LaserRotationSpeed] = 4;
        l.Controls.Values[LevelSetting.AAGunsActive] = 1;
        l.Controls.Values[LevelSetting.NumberOfAAGuns] = 4;
        l.Controls.Values[LevelSetting.AARotationSpeed] = 1;
        l.Controls.Values[LevelSetting.BloomActive] = 0;
        l.Controls.Values[LevelSetting.BloomBullets] = 0;
        l.Controls.Values[LevelSetting.TurrentsActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfTurrents] = 1;
        l.Controls.Values[LevelSetting.MisslesActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfMissles] = 4;
        l.Controls.Values[LevelSetting.FlakActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfFlak] = 4;
        l.Controls.Values[LevelSetting.FlakSplit] = 1;
        l.Controls.Values[LevelSetting.Direct] = 0;
        l.Controls.Values[LevelSetting.DirectShots] = 5;
        l.Controls.Values[LevelSetting.MinesActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfMines] = 1;
        l.Controls.Values[LevelSetting.TimeAllowed] = 0;
        l.Controls.Values[LevelSetting.MutationRate] = 15;
        l.Controls.Values[LevelSetting.MaxMutations] = 1;

        l.Controls.Values[LevelSetting.Bonus] = 48;
        l.Controls.Values[LevelSetting.ArmoredBlocks] = 0;
        l.Controls.Values[LevelSetting.DefenseBlocks] = 0;
        l.Controls.Values[LevelSetting.ArmoredChance] = 80;
        l.Controls.Values[LevelSetting.DefenseChance] = 100;
        l.Controls.Values[LevelSetting.DefenseFireRate] = 5;

        l.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 3, 3, 1, BlockType.Reproducing, 200, false));
        l.SpawnSpecs.Add(new SettingsRecord(1600, 1612, -1600, 8, 8, 1, BlockType.Static, 150, false));
        l.SpawnSpecs.Add(new SettingsRecord(1600, 1588, -1600, 8, 8, 1, BlockType.Static, 150, false));
        l.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 1, 1, 12, BlockType.Static, 150, false));
        l.SpawnSpecs.Add(new SettingsRecord(1600, 1586, -1600, 1, 1, 1, BlockType.Reproducing, 0, false));
        l.SpawnSpecs.Add(new SettingsRecord(1600, 1614, -1600, 1, 1, 1, BlockType.Reproducing, 0, false));

        LevelsById.Add(l.Id, l);
        #endregion

        #region 8
        l = new PlayerProfile();
        l.Enabled = false;
        l.Visible = false;

        l.Id = Guid.Parse(StringTable.Get(1909450228));
        l.ParentId = Guid.Parse(StringTable.Get(1909450310));
        l.Difficulty = LevelType.Normal;
        l.Mode = GameMode2.Arcade;

        l.ScoreMode = ScoreCategory.HiScores;
        l.LevelAdvance = LevelProgression.NextLevel;

        l.Title = StringTable.Get(1909450393);

        l.Description = StringTable.Get(1909450369) + Environment.NewLine;

        l.DisplayTitle = StringTable.Get(1909450559);
        l.UsesCustomTitle = true;
        l.CustomTitle = StringTable.Get(1909447776) + Environment.NewLine + StringTable.Get(1909450551) + Environment.NewLine + StringTable.Get(1909447867) + Environment.NewLine + StringTable.Get(1909450531) + Environment.NewLine + StringTable.Get(1909450569);

        l.PowerUps.Add(PowerUpType.Throughput);
        l.PowerUps.Add(PowerUpType.Health);

        l.Controls.Values[LevelSetting.ReproductionRate] = 550;
        l.Controls.Values[LevelSetting.Growth] = 80;
        l.Controls.Values[LevelSetting.ProjectileSpeedModifier] = 122;
        l.Controls.Values[LevelSetting.PowerUpSpeedModifier] = 72;
        l.Controls.Values[LevelSetting.AttackTimer] = 8;
        l.Controls.Values[LevelSetting.AttackTimerRange] = 0;
        l.Controls.Values[LevelSetting.LasersActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfLasers] = 1;
        l.Controls.Values[LevelSetting.LaserRotationSpeed] = 4;
        l.Controls.Values[LevelSetting.AAGunsActive] = 1;
        l.Controls.Values[LevelSetting.NumberOfAAGuns] = 5;
        l.Controls.Values[LevelSetting.AARotationSpeed] = 1;
        l.Controls.Values[LevelSetting.BloomActive] = 0;
        l.Controls.Values[LevelSetting.BloomBullets] = 297;
        l.Controls.Values[LevelSetting.TurrentsActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfTurrents] = 1;
        l.Controls.Values[LevelSetting.MisslesActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfMissles] = 4;
        l.Controls.Values[LevelSetting.FlakActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfFlak] = 4;
        l.Controls.Values[LevelSetting.FlakSplit] = 1;
        l.Controls.Values[LevelSetting.Direct] = 0;
        l.Controls.Values[LevelSetting.DirectShots] = 5;
        l.Controls.Values[LevelSetting.MinesActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfMines] = 1;
        l.Controls.Values[LevelSetting.TimeAllowed] = 0;
        l.Controls.Values[LevelSetting.MutationRate] = 15;
        l.Controls.Values[LevelSetting.MaxMutations] = 1;

        l.Controls.Values[LevelSetting.Bonus] = 49;
        l.Controls.Values[LevelSetting.ArmoredBlocks] = 0;
        l.Controls.Values[LevelSetting.DefenseBlocks] = 0;
        l.Controls.Values[LevelSetting.ArmoredChance] = 80;
        l.Controls.Values[LevelSetting.DefenseChance] = 100;
        l.Controls.Values[LevelSetting.DefenseFireRate] = 5;

        l.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 2, 2, 5, BlockType.Reproducing, 90, false));
        l.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 2, 5, 2, BlockType.Reproducing, 0, false));
        l.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 2, 7, 7, BlockType.Static, 100, false));

        LevelsById.Add(l.Id, l);
        #endregion

        #region 9
        l = new PlayerProfile();
        l.Enabled = false;
        l.Visible = false;

        l.Id = Guid.Parse(StringTable.Get(1909450310));
        l.ParentId = Guid.Empty;
        l.Difficulty = LevelType.Normal;
        l.Mode = GameMode2.Arcade;

        l.ScoreMode = ScoreCategory.HiScores;
        l.LevelAdvance = LevelProgression.NextLevel;

        l.Title = StringTable.Get(1909450627);

        l.Description = StringTable.Get(1909450732);

        l.DisplayTitle = StringTable.Get(1909448717);
        l.UsesCustomTitle = true;
        l.CustomTitle = StringTable.Get(1909447776) + Environment.NewLine + StringTable.Get(1909448710) + Environment.NewLine + StringTable.Get(1909447867) + Environment.NewLine + StringTable.Get(1909448818);

        l.PowerUps.Add(PowerUpType.Kilobyte);

        l.Controls.Values[LevelSetting.ReproductionRate] = 500;
        l.Controls.Values[LevelSetting.Growth] = 50;
        l.Controls.Values[LevelSetting.ProjectileSpeedModifier] = 125;
        l.Controls.Values[LevelSetting.PowerUpSpeedModifier] = 75;
        l.Controls.Values[LevelSetting.AttackTimer] = 8;
        l.Controls.Values[LevelSetting.AttackTimerRange] = 0;
        l.Controls.Values[LevelSetting.LasersActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfLasers] = 2;
        l.Controls.Values[LevelSetting.LaserRotationSpeed] = 4;
        l.Controls.Values[LevelSetting.AAGunsActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfAAGuns] = 4;
        l.Controls.Values[LevelSetting.AARotationSpeed] = 2;
        l.Controls.Values[LevelSetting.BloomActive] = 0;
        l.Controls.Values[LevelSetting.BloomBullets] = 325;
        l.Controls.Values[LevelSetting.TurrentsActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfTurrents] = 1;
        l.Controls.Values[LevelSetting.MisslesActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfMissles] = 4;
        l.Controls.Values[LevelSetting.FlakActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfFlak] = 4;
        l.Controls.Values[LevelSetting.FlakSplit] = 2;
        l.Controls.Values[LevelSetting.Direct] = 0;
        l.Controls.Values[LevelSetting.DirectShots] = 5;
        l.Controls.Values[LevelSetting.MinesActive] = 0;
        l.Controls.Values[LevelSetting.NumberOfMines] = 2;
        l.Controls.Values[LevelSetting.TimeAllowed] = 0;
        l.Controls.Values[LevelSetting.MutationRate] = 15;
        l.Controls.Values[LevelSetting.MaxMutations] = 1;

        l.Controls.Values[LevelSetting.Bonus] = 50;
        l.Controls.Values[LevelSetting.ArmoredBlocks] = 0;
        l.Controls.Values[LevelSetting.DefenseBlocks] = 0;
        l.Controls.Values[LevelSetting.ArmoredChance] = 80;
        l.Controls.Values[LevelSetting.DefenseChance] = 100;
        l.Controls.Values[LevelSetting.DefenseFireRate] = 5;

        l.SpawnSpecs.Add(new SettingsRecord(1600, 1600, -1600, 14, 4, 4, BlockType.Static, 200, false));

        LevelsById.Add(l.Id, l);
        #endregion

        #endregion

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

        path = ContentLoader.ModsFolder + "/" + "hs" + this.SaveLocation.Name + ".dat";

        CompletedLevelIds.Clear();

        if (File.Exists(path))
        {
            using BinaryReader bReader = new BinaryReader(new FileStream(path, FileMode.Open));

            int listSize = bReader.ReadInt32();

            for (int j = 0; j < listSize; j++)
            {
                byte[] ba = bReader.ReadBytes(16);
                CompletedLevelIds.Add(new Guid(ba));
            }

            bReader.Close();
        }

        foreach (PlayerProfile l in OrderedLevels)
        {
            if (CompletedLevelIds.Contains(l.Id))
            {
                l.Visible = false;
            }
            else
            {
                l.Visible = true;
            }
        }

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
        List<PlayerProfile> retList = new List<PlayerProfile>();
        int sIdx = (page * 8);
        if (sIdx < 0) sIdx = 0;

        for (int i = sIdx; i < sIdx + 8 && i < OrderedLevels.Count; i++)
        {
            retList.Add(OrderedLevels[i]);
        }

        return retList;
    }
    //--------------------------------------------------
    public void RebuildOrderedLevels()
    {
        OrderedLevels.Clear();
        Guid ID = HeadLevel;

        while (ID != Guid.Empty)
        {
            OrderedLevels.Add(LevelsById[ID]);
            ID = LevelsById[ID].ParentId;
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
            File.Delete(path);
        }

        using FileStream fs = new FileStream(path, FileMode.OpenOrCreate);
        using BinaryWriter bWriter = new BinaryWriter(fs);

        bWriter.Write(CompletedLevelIds.Count);

        foreach (Guid l in CompletedLevelIds)
        {
            bWriter.Write(l.ToByteArray());
        }

        bWriter.Close();
        fs.Close();
    }
    //--------------------------------------------------
    public void SaveLevelsXml()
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

        XmlElement summaryElement = textsDocument.CreateElement(StringTable.Get(1909449047));
        XmlText summaryText = textsDocument.CreateTextNode(Summary);
        root2.AppendChild(summaryElement);
        summaryElement.AppendChild(summaryText);

        levelsDocument.Save(SaveLocation.Folder + SaveLocation.Name + StringTable.Get(1909449072));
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

            level.ExportLines(blockData);

            blockData.Add(StringTable.Get(1909449195));
        }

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
