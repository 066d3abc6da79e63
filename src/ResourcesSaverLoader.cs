/*
 * Saves and loads any object that XmlSerializer can handle, as UTF-8 XML at a fixed file path. A
 * separate static helper reads the same format from a TextAsset in Unity's Resources instead of
 * the file system.
 */
using System.Xml.Serialization;
using System.Text;
using System.IO;
using UnityEngine;

public class ResourcesSaverLoader : ISaverLoader
{
    private string path = string.Empty;
    public ResourcesSaverLoader(string path)
    {
        this.path = path;
    }
    public bool Save<T>(T source)
    {
        // Overwrites the whole file. Write errors propagate, so true only means no exception was
        // thrown.
        SaveClass(path, source);
        return true;
    }

    public bool Load<T>(ref T source)
    {
        return LoadClass(path, ref source);
    }
    public static void SaveClass<T>(string path, T Source)
    {
        var serializer = new XmlSerializer(typeof(T));
        bool c = false;/* appendはtrueが追記でfalseが上書き*/

        using (var sw = new StreamWriter(path, c, Encoding.UTF8)) //StreamWriterを作成
        {
            serializer.Serialize(sw, Source);
        }
    }
    public static bool LoadResources<T>(string path, ref T _source)
    {
        // A missing asset gives the default value and false, and a malformed one ends the same way
        // through the catch.
        TextAsset txt = (TextAsset)Resources.Load(path);
        var serializer = new XmlSerializer(typeof(T));
        if (txt == null)
        {
            _source = default(T);
            return false;
        }
        StringReader reader = new StringReader(txt.text);
        try
        {
            _source = (T)serializer.Deserialize(reader);
            return true;
        }
        catch (System.Exception)
        {
            _source = default(T);
            return false;
        }
        finally
        {
            if (reader != null)
                reader.Dispose();
        }
    }
    public static bool LoadClass<T>(string path, ref T source)
    {
        var serializer = new XmlSerializer(typeof(T));
        // The file is opened with FileMode.Open outside the try, so a missing file throws to the
        // caller; only deserialization errors are turned into false.
        using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
        {
            try
            {
                source = (T)serializer.Deserialize(stream);
                return true;
            }
            catch (System.Exception)
            {
                source = default(T);
                return false;
            }
        }
    }
}
