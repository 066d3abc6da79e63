/*
 * Persists the store's hint mirror and free-hint settings in a text file under
 * Application.persistentDataPath, named from GameInfo.StoreProgressPath. All values live in the
 * first record of a list that ISaverLoader reads and writes. Each setter writes the file only when
 * its value actually changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MySoomlaStore
{
    public class MyStoreData
    {
        private ISaverLoader saverLoader;

        private List<_mystoredata> data = new List<_mystoredata>();

        public MyStoreData()
        {
            string path = GameInfo.StoreProgressPath;
            saverLoader = new SaverLoader(Application.persistentDataPath + "/" + path + ".txt");
            // Saving right after loading writes the file back, creating it with default values
            // when loading failed.
            Load();
            Save();

        }

        public int HintCount
        {
            // Every property works on data[0], the single record that Load creates when loading
            // fails.
            get { return data[0].HintCount; }
            set
            {
                if (data[0].HintCount == value) { return; }
                data[0].HintCount = value;
                Save();

            }
        }
        public int FreeHintCount
        {
            get
            {
                return data[0].FreeHintCount;
            }
            set
            {
                if (data[0].FreeHintCount == value) { return; }
                data[0].FreeHintCount = value;
                Save();
            }
        }

        public bool UseHintCount
        {
            get { return data[0].UseHintCount; }
            set
            {
                if (data[0].UseHintCount == value) { return; }
                data[0].UseHintCount = value;
                Save();
            }
        }

        public void Save()
        {

            var result = saverLoader.Save(data);
            if (!result)
            {
                Debug.LogError(" Save() failed for data");
            }


        }

        public void Load()
        {
            var result = saverLoader.Load(ref data);
            if (!result)
            {
                // A failed load discards whatever was read and starts from one default record:
                // zero hints, free hints not yet granted, and 10 free hints.
                Debug.LogError("Load() failed for data");
                data = new List<_mystoredata>();
                data.Add(new _mystoredata());
            }
        }

    }

    [Serializable]
    public class _mystoredata
    {
        public int HintCount = 0;
        public bool UseHintCount = false;
        public int FreeHintCount = 10;

    }

}
