namespace RalraLia
{
    /// <summary>
    /// Data saved under one key by SaveGameManager.
    /// </summary>
    public interface ISaveData
    {
        object GetData();

        /// <summary>
        /// Receives the saved entry, or an empty string when there is none.
        /// </summary>
        void SetData(string data);

        void RegisterSaveData();
    }
}
