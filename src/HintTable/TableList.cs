/*
 * Asset holding the hint table prefab, the line offset passed to Table.Set, and all TableProperty
 * entries, which questions look up by id.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HintTable
{
    public class TableList : ScriptableObject
    {
        [SerializeField]
        private GameObject prefab;

        [SerializeField]
        private int lineOffset;

        public GameObject Prefab
        {
            get
            {
                return prefab;
            }
        }

        public int LineOffset
        {
            get
            {
                return lineOffset;
            }
        }

        [SerializeField]
        private List<TableProperty> elements = new List<TableProperty>();

        /// <summary>
        /// Returns a new list, in stored order, of every entry whose UniqueId matches exactly
        /// (ordinal comparison); several entries may share an id, and no match gives an empty list.
        /// </summary>
        public List<TableProperty> Get(string UniqueId)
        {
            List<TableProperty> tableProperties = new List<TableProperty>();

            foreach (TableProperty item in elements)
            {
                if(item.UniqueId.Equals(UniqueId))
                {
                    tableProperties.Add(item);
                }
            }

            return tableProperties;
        }
    }
}
