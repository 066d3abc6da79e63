/*
 * Inspector-editable pair linking a question uniqueId to a float time value; both are set only
 * through serialization and read through properties.
 */
using System;
using UnityEngine;

namespace HintTable
{
    [Serializable]
    public class QuestionInTime
    {
        [SerializeField]
        private string uniqueId;

        [SerializeField]
        private float time;

        public string UniqueId
        {
            get
            {
                return uniqueId;
            }
        }

        public float InTime
        {
            get
            {
                return time;
            }
        }
    }
}
