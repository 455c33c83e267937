using UnityEngine;

/// <summary>
/// Log switch: messages reach Debug only while EnableLog is on.
/// </summary>
public class Debuger
{
    public static bool EnableLog = true;

    public static void Log(string format, params object[] args)
    {
        if (EnableLog)
            Debug.Log(args.Length == 0 ? format : string.Format(format, args));
    }

    public static void LogError(string format, params object[] args)
    {
        if (EnableLog)
            Debug.LogError(args.Length == 0 ? format : string.Format(format, args));
    }
}
