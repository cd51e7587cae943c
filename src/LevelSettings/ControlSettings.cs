/*
 * Keeps one integer per LevelSetting, filled first from a default table indexed by the enum's
 * value and then from any XML children named after settings. Scaling multiplies threat settings by
 * a difficulty factor and divides the timers and reproduction rate by it. GetRating averages each
 * setting's clamped ratio to its default into a score from 0 to 1.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Xna.Framework;

public class ControlSettings
{
  /// <summary>
  /// Read by position as Defaults[(int)setting], so its order must follow LevelSetting, and it
  /// needs an entry for every value below NumberOfSettings.
  /// </summary>
  private static readonly int[] Defaults = { 500, 100, 125, 75, 8, 0, 1, 2, 4, 1, 4, 2, 1, 325, 1, 1, 1, 4, 1, 4, 2, 1, 5, 1, 2, 0, 15, 3, 50, 1, 1, 80, 100, 5 };
  private static readonly LevelSetting[] Threats = { LevelSetting.Growth, LevelSetting.ProjectileSpeedModifier, LevelSetting.NumberOfLasers, LevelSetting.LaserRotationSpeed, LevelSetting.NumberOfAAGuns, LevelSetting.AARotationSpeed, LevelSetting.BloomBullets, LevelSetting.NumberOfTurrents, LevelSetting.NumberOfMissles, LevelSetting.NumberOfFlak, LevelSetting.FlakSplit, LevelSetting.DirectShots, LevelSetting.NumberOfMines, LevelSetting.MaxMutations };
  private static readonly LevelSetting[] Timers = { LevelSetting.AttackTimer, LevelSetting.MutationRate, LevelSetting.DefenseFireRate };

  public Dictionary<LevelSetting, int> Values = new Dictionary<LevelSetting, int>();

  public ControlSettings()
  {
    for (LevelSetting setting = 0; setting < LevelSetting.NumberOfSettings; setting++)
    {
      Values[setting] = Defaults[(int)setting];
    }
  }

  public ControlSettings(XmlNode node) : this()
  {
    foreach (XmlNode child in node.ChildNodes)
    {
      // An unknown element name or non-integer text makes Enum.Parse or int.Parse throw, and
      // settings absent from the XML keep their defaults.
      Values[(LevelSetting)Enum.Parse(typeof(LevelSetting), child.Name)] = int.Parse(child.InnerText);
    }
  }

  public ControlSettings Clone()
  {
    ControlSettings copy = new ControlSettings();
    copy.Values = new Dictionary<LevelSetting, int>(Values);
    return copy;
  }

  public void WriteXml(XmlDocument doc, XmlNode parentNode)
  {
    XmlElement element = doc.CreateElement(StringTable.Get(1909449313));
    parentNode.AppendChild(element);
    foreach (KeyValuePair<LevelSetting, int> pair in Values)
    {
      XmlElement child = doc.CreateElement(pair.Key.ToString());
      child.InnerText = pair.Value.ToString();
      element.AppendChild(child);
    }
  }

  public void ExportLines(List<string> list)
  {
    foreach (KeyValuePair<LevelSetting, int> pair in Values)
    {
      list.Add("l.Controls.Values[LevelSetting." + pair.Key + "] = " + pair.Value + ";");
    }
  }

  public void ScaleDifficulty(float factor)
  {
    foreach (LevelSetting setting in Threats)
    {
      // Factor 2 doubles 4 lasers to 8 and halves a 100 timer to 50; Math.Round sends halves to
      // the even neighbour, so 2.5 gives 2.
      Values[setting] = (int)Math.Round(Values[setting] * factor);
    }
    foreach (LevelSetting setting in Timers)
    {
      Values[setting] = (int)Math.Round(Values[setting] / factor);
    }
  }

  public void ScaleSpawnRate(float factor)
  {
    Values[LevelSetting.ReproductionRate] = (int)Math.Round(Values[LevelSetting.ReproductionRate] / factor);
  }

  public float GetRating()
  {
    float sum = Ratio(LevelSetting.ReproductionRate, false);
    foreach (LevelSetting setting in Threats)
    {
      sum += Ratio(setting, true);
    }
    foreach (LevelSetting setting in Timers)
    {
      sum += Ratio(setting, false);
    }
    return sum / (Threats.Length + Timers.Length + 1);
  }

  private float Ratio(LevelSetting setting, bool rising)
  {
    float value = Values[setting];
    // Against a default of 4, a rising value of 8 clamps to 1 and a value of 2 gives 0.5; a
    // falling value of 0 scores 0.
    float ratio = rising ? value / Defaults[(int)setting] : (value == 0 ? 0 : Defaults[(int)setting] / value);
    return MathHelper.Clamp(ratio, 0, 1);
  }
}
