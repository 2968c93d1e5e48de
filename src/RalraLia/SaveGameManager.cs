/*
 * Maps keys to ISaveData objects registered by RegisterMandatoryData; Load hands each its
 * PlayerPrefs string and Save writes each one's GetData as JSON under its key.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RalraLia
{
    /// <summary>
    /// Keeps one saved entry per registered key in PlayerPrefs.
    /// </summary>
    public class SaveGameManager : Singleton<SaveGameManager>
    {
        private readonly Dictionary<string, ISaveData> mandatoryData = new Dictionary<string, ISaveData>();

        public void RegisterMandatoryData(string key, ISaveData data)
        {
            // A key registered twice keeps only the last object.
            mandatoryData[key] = data;
        }

        /// <summary>
        /// Hands each registered entry its saved data.
        /// </summary>
        public void Load(bool mandatory, bool local)
        {
            foreach (KeyValuePair<string, ISaveData> entry in mandatoryData)
            {
                entry.Value.SetData(PlayerPrefs.GetString(entry.Key, string.Empty));
            }
        }

        public void Save(bool mandatory, bool local)
        {
            foreach (KeyValuePair<string, ISaveData> entry in mandatoryData)
            {
                // Written in JsonUtility form; Load passes this same string back to SetData, and
                // PlayerPrefs.Save flushes all entries together.
                PlayerPrefs.SetString(entry.Key, JsonUtility.ToJson(entry.Value.GetData()));
            }
            PlayerPrefs.Save();
        }
    }
}
