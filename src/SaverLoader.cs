/*
 * The same XML save and load as ResourcesSaverLoader, with each step logged through a shared
 * Response. Progress uses it for its save file.
 */
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System;
using UnityEngine;

//сохранение
public class SaverLoader : ISaverLoader
{
    private string path = string.Empty;
    public SaverLoader(string path)
    {
        this.path = path;
    }
    static Response response = new Response("<b><color=green>" + "SaverLoader" + "</color></b>.");
    public bool Save<T>(T source)
    {
        SaveClass(path, source);
        return true;
    }

    //Loads of the data * - empty 
    public bool Load<T>(ref T source)
    {
        // Returns false, with source set to default, when the file is empty or cannot be parsed.
        return LoadClass(path, ref source);
    }
    //Saves of the data (XML)
    public static void SaveClass<T>(string path, T Source)
    {
        //создаем XmlSerializer с указанием того, 
        // что будет сериализоваться данная коллекция
        var serializer = new XmlSerializer(typeof(T));
        bool c = false;/* appendはtrueが追記でfalseが上書き*/
        
        using (var sw = new StreamWriter(path, c, Encoding.UTF8)) //StreamWriterを作成
        {
            response.Log(string.Format("SaveClass({0})", path));
            serializer.Serialize(sw, Source);
        }
    } 
    //Loads of the data (XML)
    public static T LoadResources<T>(string path)
    {
        TextAsset txt = (TextAsset)Resources.Load(path);
        var serializer = new XmlSerializer(typeof(T));
        
        if (txt == null)
        {
            return default(T);
        }

        StringReader reader = new StringReader(txt.text);
        try
        {
            // This is logged before parsing, so a malformed asset logs both the success and the
            // failed line and returns default, as a missing asset does.
            response.Log(string.Format("LoadResources({0}) success", path));
            return (T)serializer.Deserialize(reader);
        }
        catch (System.Exception)
        {
            response.Log(string.Format("LoadResources({0}) failed", path));
            return default(T);
        }
        finally
        {
            if (reader != null)
                reader.Dispose();
        }
     }

    public static bool LoadClass<T> (string path, ref T source)
    {
        var serializer = new XmlSerializer(typeof(T));
        // OpenOrCreate turns a missing file into an empty one. Deserializing it throws, and the
        // catch sets source to default and returns false; Progress then builds fresh progress and
        // saves it.
        using (var stream = new FileStream(path, FileMode.OpenOrCreate))
        {

            try
            {
                // This is logged before deserialization runs, so a failed load logs both lines.
                response.Log(string.Format("LoadClass({0}) success", path));
                source = (T)serializer.Deserialize(stream);
                return true;
            }
            catch (System.Exception)
            {
                response.Log(string.Format("LoadClass({0}) failed", path));
                source = default(T);
                return false;
            }
        }
    }
}
