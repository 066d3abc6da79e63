/*
 * Scene component that holds every pack's data and also runs in edit mode. Awake stores the
 * instance in a static field, and all the static lookups and totals read through it. They
 * therefore need an Awake to have run first. The Save and Load context-menu commands write the
 * list to XML, or replace it from XML, under the data path through Help.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

[ExecuteInEditMode]
public class PacksInfo : MonoBehaviour
{
    public List<PackInfo> packsInfo = new List<PackInfo>();

    public string path = "packsInformation";

    /// <summary>
    /// Set by the most recent Awake, so when there are several instances, the last one to wake is
    /// used.
    /// </summary>
    private static PacksInfo i;

    public static List<PackInfo> PackInfo
    {
        get
        {
            return i.packsInfo;
        }
    }

    void Awake()
    {
        i = this;
    }

    public static PackInfo GetInfo(int Id)
    {
        return i.packsInfo.Where(x => x.Id == Id).FirstOrDefault();
    }

    public static LevelInfo GetInfo(int packId, int levelId)
    {
        // An unknown packId gives a null pack, and the level lookup then throws.
        return GetInfo(packId).GetInfo(levelId);
    }

    public static ModeInfo GetInfo(int packId, int levelId, bool isDayMode)
    {
        return GetInfo(packId).GetInfo(levelId, isDayMode);
    }

    [ContextMenu("save")]
    public void Save()
    {
        Help.SaveList(packsInfo, path, FileType.xml, FilePathType.dataPath);
    }

    [ContextMenu("Load")]
    public void Load()
    {
        packsInfo = Help.LoadList<PackInfo>(path, FileType.xml, FilePathType.dataPath);
    }

    public static int StarCount
    {
        get
        {
            int sum = 0;
            // Adds the StarCount of each pack. For example, packs of 10 and 5 levels give 30 + 15
            // = 45.
            foreach (var item in PackInfo)
            {
                sum += item.StarCount;
            }
            return sum;
        }
    }

    public static int MedalCount
    {
        get
        {
            int sum = 0;
            foreach (var item in PackInfo)
            {
                sum += item.MedalCount;
            }
            return sum;
        }
    }
}
