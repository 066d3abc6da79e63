using System;
using System.Collections.Generic;

/// <summary>
/// Counters of the running level, one per ConditionType. Update gets the type boxed and its new value.
/// </summary>
public static class LevelStatistic
{
    private static Dictionary<ConditionType, int> values = new Dictionary<ConditionType, int>();

    public static event Action<object, int> Update;
    public static event Action ResetAll;

    public static int Get(ConditionType type)
    {
        int value;
        values.TryGetValue(type, out value);
        return value;
    }

    public static void Add(ConditionType type)
    {
        Set(type, Get(type) + 1);
    }

    public static void Set(ConditionType type, int value)
    {
        values[type] = value;
        if (Update != null) Update(type, value);
    }

    public static void Reset()
    {
        values.Clear();
        if (ResetAll != null) ResetAll();
    }

    /// <summary>
    /// A star goal needs at least its value, a "don't touch" goal none at all, every other goal at most its value.
    /// </summary>
    public static bool IsMet(ConditionInfo condition)
    {
        int value = Get(condition.Type);
        switch (condition.Type)
        {
            case ConditionType.star:
                return value >= condition.Value;
            case ConditionType.punchbag:
            case ConditionType.flag:
            case ConditionType.flame:
            case ConditionType.glove:
                return value == 0;
            default:
                return value <= condition.Value;
        }
    }
}
