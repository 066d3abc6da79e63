using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// File, resource and player-pref helpers. A file is named by its name and FileType under the folder of its
/// FilePathType, for example "packsInformation" + xml under dataPath.
/// </summary>
public static class Help
{
    public static void SaveList<T>(List<T> list, string name, FileType type, FilePathType pathType)
    {
        SaveClass(list, name, type, pathType);
    }

    public static List<T> LoadList<T>(string name, FileType type, FilePathType pathType)
    {
        return Load<List<T>>(GetPath(name, type, pathType));
    }

    public static void SaveClass<T>(T value, string name, FileType type, FilePathType pathType)
    {
        string path = GetPath(name, type, pathType);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (var writer = new StreamWriter(path, false, Encoding.UTF8))
        {
            new XmlSerializer(typeof(T)).Serialize(writer, value);
        }
    }

    /// <summary>
    /// Reads a class saved under persistentDataPath; null (the default) when the file is missing or unreadable.
    /// </summary>
    public static T LoadClass<T>(string name, FileType type)
    {
        return Load<T>(GetPath(name, type, FilePathType.persistantDataPath));
    }

    /// <summary>
    /// Reads a class from a text resource; the default when the resource is missing or unreadable.
    /// </summary>
    public static T LoadClassResources<T>(string name)
    {
        TextAsset asset = Resources.Load(name) as TextAsset;
        if (asset == null)
        {
            return default(T);
        }
        return Deserialize<T>(new StringReader(asset.text));
    }

    /// <summary>
    /// Converts a length in screen pixels to world units of the main camera.
    /// </summary>
    public static float ScreenToWorld(float pixels)
    {
        return pixels * Camera.main.orthographicSize * 2 / Screen.height;
    }

    /// <summary>
    /// Leaves value as it is when the key was never saved.
    /// </summary>
    public static void LoadPlayerPref(ref bool value, string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            value = PlayerPrefs.GetInt(key) == 1;
        }
    }

    public static void SavePlayerPref(bool value, string key)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    private static string GetPath(string name, FileType type, FilePathType pathType)
    {
        string folder = pathType == FilePathType.dataPath ? Application.dataPath : Application.persistentDataPath;
        return folder + "/" + name + "." + type;
    }

    private static T Load<T>(string path)
    {
        if (!File.Exists(path))
        {
            return default(T);
        }
        return Deserialize<T>(new StreamReader(path));
    }

    private static T Deserialize<T>(TextReader reader)
    {
        using (reader)
        {
            try
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
            catch (System.InvalidOperationException)
            {
                return default(T);
            }
        }
    }
}
