using System.Collections.Generic;
using UnityEngine;

namespace Platform.GameData
{
    /// <summary>
    /// A config table loaded from Resources; GetRecord reads a record by its position.
    /// </summary>
    public class BNDataTable<T> : ScriptableObject
    {
        public List<T> records = new List<T>();

        public T GetRecord(int index)
        {
            return records[index];
        }
    }
}
