using UnityEngine;

/// <summary>
/// The game's log: hands each message to Unity's Debug.
/// </summary>
public static class NoobLogger
{
    public static void Log(string message)
    {
        Debug.Log(message);
    }

    public static void LogWarning(string message)
    {
        Debug.LogWarning(message);
    }

    public static void LogError(string message)
    {
        Debug.LogError(message);
    }
}
