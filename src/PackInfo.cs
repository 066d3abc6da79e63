/*
 * Serializable pack, XML root "Pack", listing its levels. It derives star and medal totals from
 * the level count and looks up levels by id.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;
using System.Xml.Serialization;

[Serializable]
[XmlRoot("Pack")]
public class PackInfo
{
    public string Name;

    public int Id;

    public List<LevelInfo> Levels = new List<LevelInfo>();

    public int MinStarCount;

    public bool IsStarBase = true;

    public int DayStarCount
    {
        get
        {
            // Three stars per level, so a pack of 10 levels gives 30.
            return Levels.Count() * 3;
        }
    }

    public int NightStarCount
    {
        get
        {
            // Night modes add nothing, so StarCount equals DayStarCount.
            return 0;
        }
    }

    public int StarCount
    {
        get
        {
            return DayStarCount + NightStarCount;
        }
    }

    public int MedalCount
    {
        get
        {
            // One medal per level, but only for star-based packs.
            return IsStarBase ? Levels.Count() : 0;
        }
    }

    public LevelInfo GetInfo(int levelId)
    {
        // Returns the first level with the id, or null when none matches.
        return Levels.Where(x => x.Id == levelId).FirstOrDefault();
    }

    public ModeInfo GetInfo(int levelId, bool isDayMode)
    {
        // An unknown levelId makes GetInfo return null, and reading its mode then throws.
        return isDayMode ? GetInfo(levelId).DayMode : GetInfo(levelId).NightMode;
    }
}
