/*
 * Static holder of the active gameplay settings profile. The selected id lives in PlayerPrefs
 * under "settingId" and defaults to 0. The static constructor loads that profile into i. Profile 0
 * comes from Resources and is never written. Other ids use an XML file named path plus id, which
 * is created with defaults when it cannot be loaded. Use switches the profile, reloads it and
 * raises Update.
 */
using UnityEngine;
using System;

public class SettingInfo
{
    static string path = "settingsProfile";

    static string prefSettingId = "settingId";

    /// <summary>
    /// -1 means the saved id has not been read yet.
    /// </summary>
    static int id = -1;
    public static int Id
    {
        get
        {
            if (id < 0)
            {
                // On the first run, 0 is both stored and used.
                if (!PlayerPrefs.HasKey(prefSettingId))
                {
                    PlayerPrefs.SetInt(prefSettingId, 0);
                    id = 0;
                }
                else
                {
                    id = PlayerPrefs.GetInt(prefSettingId);
                }
            }
            return id;
        }
        private set
        {
            id = value;
            PlayerPrefs.SetInt(prefSettingId, value);
        }
    }

    public static SettingInformation i { get; private set; }

    public static event Action Update;

    static SettingInfo()
    {
        i = Get(Id);
    }


    public static SettingInformation Get(int id)
    {
        if (id != 0)
        {
            // For id 2 the file name is "settingsProfile2".
            SettingInformation value = Help.LoadClass<SettingInformation>(path + id, FileType.xml);
            if (value == null)
            {
                Debug.Log("profile is null");
                value = new SettingInformation();
                // Saving the defaults means the next load of this id finds a file.
                Help.SaveClass(value, path + id, FileType.xml, FilePathType.persistantDataPath);
            }
            return value;
        }
        else
        {
            SettingInformation value = Help.LoadClassResources<SettingInformation>(path);
            if (value == null)
            {
                Debug.Log("profile is null");
                value = new SettingInformation();
            }
            return value;
        }
    }

    public static void Use(int id)
    {
        Id = id;
        i = Get(id);
        if (Update != null)
            Update();
        Debug.Log("Use setting " + id);
    }

    public static void Save(SettingInformation value, int id)
    {
        // Profile 0 is never saved.
        if (id != 0)
           Help.SaveClass(value, path + id, FileType.xml, FilePathType.persistantDataPath);
    }
}
