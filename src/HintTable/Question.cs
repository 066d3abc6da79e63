/*
 * A trigger that, on contact with the player, hides itself and spawns one hint table for each
 * TableList entry sharing its uniqueId, keeping them in tableList until Deactivate destroys them
 * and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HintTable
{
    public class Question : MonoBehaviour
    {
        public string uniqueId;
        public TableList list;

        public List<GameObject> tableList = new List<GameObject>();

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.gameObject.tag.Equals("Player"))
            {
                // The spawning below still runs after deactivation; deactivating only stops
                // further triggers until the object is enabled again.
                gameObject.SetActive(false);
                ActivateQuestion(uniqueId);
            }
        }

        private void ActivateQuestion(string uniqueId)
        {
            List<TableProperty> TableProperties = list.Get(uniqueId);

            foreach (TableProperty e in TableProperties)
            {
                GameObject table = Instantiate(list.Prefab);

                table.GetComponent<Table>().Set(e, list.LineOffset);

                tableList.Add(table);
            }
        }

        public void Deactivate()
        {
            foreach (GameObject e in tableList)
            {
                Destroy(e);
            }

            tableList.Clear();
        }
    }
}
