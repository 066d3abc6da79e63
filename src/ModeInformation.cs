/*
 * Serializable per-mode data: the scene to load, its boosts, and a list of condition type and
 * value pairs.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class ModeInfo
{
    public string SceneName;
    public List<BoostType> Boost = new List<BoostType>();
    public List<ConditionInfo> Conditions = new List<ConditionInfo>();
}

[Serializable]
public class ConditionInfo
{
    public ConditionType Type;
    public int Value;
}
