using UnityEngine;

/// <summary>
/// A plain singleton, made on first use; it lives as long as the game runs.
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T instance;

    public static T I
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
                EngineLoop.Resetting += () => instance = null;
            }
            return instance;
        }
    }
}
