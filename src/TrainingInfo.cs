using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Scene object listing the tutorial sprites shown at the start of given levels.
/// </summary>
public class TrainingInfo : MonoBehaviour
{
    [Serializable]
    public class Training
    {
        public int packId;
        public int levelId;
        public Sprite[] sprites = new Sprite[0];
    }

    [SerializeField]
    private List<Training> trainings = new List<Training>();

    private static TrainingInfo i;

    void Awake()
    {
        i = this;
    }

    /// <summary>
    /// The sprites of that level, or none.
    /// </summary>
    public static Sprite[] Get(int packId, int levelId)
    {
        var training = i == null ? null : i.trainings.FirstOrDefault(x => x.packId == packId && x.levelId == levelId);
        return training != null ? training.sprites : new Sprite[0];
    }
}
