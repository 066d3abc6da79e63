using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Scene object holding the description of every goal; static lookups go through the instance that awoke last.
/// </summary>
public class ConditionDescriptionList : MonoBehaviour
{
    [SerializeField]
    private List<ConditionDescription> descriptions = new List<ConditionDescription>();

    private static ConditionDescriptionList i;

    void Awake()
    {
        i = this;
    }

    /// <summary>
    /// The first description of that type whose count is the given one, or that does not use its count.
    /// </summary>
    public static ConditionDescription Get(ConditionType type, int count)
    {
        return i.descriptions.FirstOrDefault(x => x.Type == type && (!x.UseCount || x.Count == count));
    }
}
