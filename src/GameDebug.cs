using UnityEngine;

/// <summary>
/// Debug output of the game's own scripts; forwards to Debug.Log.
/// </summary>
public static class GameDebug {
    public static void Log(object message) {
        Debug.Log(message);
    }
}
