using UnityEngine;

/// <summary>Calls into the native plugin (vibration, lifetime score events); a player build without the plugin logs the call.</summary>
public static class PluginManager
{
    public static void Call(PluginMethodName method, params object[] args)
    {
        Debug.Log($"Plugin {method}: {string.Join(", ", args)}");
    }
}
