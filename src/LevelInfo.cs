/*
 * Serializable level record holding its name, id and separate day and night mode data.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelInfo
{
    public string Name;

    public int Id;

    public ModeInfo DayMode;
    public ModeInfo NightMode;
}
