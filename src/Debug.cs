/*
 * Shadows UnityEngine.Debug for code in the global namespace. A global type takes precedence over
 * the `using UnityEngine` import, so Debug.Log, LogWarning, LogError, DrawLine, Break and the rest
 * resolve here and do nothing. Only print still writes to Unity's console.
 */
#define LOG
#define DEBUG
#define COMMENT

using System;
using System.Diagnostics;
using UnityEngine;



public class Debug
{
    public static bool debugsOffWarningShown = false;

    public static bool isDebugBuild
    {
        get
        {
            // Always false, so code testing it takes the non-debug branch.
            return false;
        }
    }

    public static void Log(object msg)
    {
    }
    public static void print (object message)
    {
        // The only member that forwards output, and it forwards to Unity's Log.
        UnityEngine.Debug.Log(message);
    }

    public static void Log(object msg, UnityEngine.Object context)
    {
    }

    public static void LogError(object msg)
    {
    }

    public static void LogError(object msg, UnityEngine.Object sender)
    {
    }

    public static void LogWarning(object msg)
    {
    }

    public static void LogWarning(object msg, UnityEngine.Object sender)
    {
    }

    public static void LogException(Exception ex)
    {
    }

    public static void LogException(Exception ex, UnityEngine.Object context)
    {
    }

    public static void DebugBreak()
    {
    }

    public static void Break()
    {
    }

    public static void DrawLine(Vector3 a, Vector3 b)
    {
    }

    public static void DrawRay(Vector3 origin, Vector3 direction)
    {
    }

    /// <summary>
    /// Optional parameters mirror Unity's overloads so existing call sites compile unchanged.
    /// </summary>
    public static void DrawLine(Vector3 a, Vector3 b,UnityEngine.Color color,float duration = 0f,bool depthTest = true)
    {
    }

    public static void DrawRay(Vector3 origin, Vector3 direction, UnityEngine.Color color, float duration = 0f, bool depthTest = true)
    {
    }
}
