/*
 * Static wrappers that pass messages on to Unity's Debug.Log, Debug.LogWarning and Debug.LogError.
 */
using UnityEngine;

namespace DebugTool
{
    /// <summary>
    /// 日志输出
    /// </summary>
    public class Debuger
    {
        public static void Log(object message)
        {
            Debug.Log(message);
        }

        public static void LogWarning(object message)
        {
            Debug.LogWarning(message);
        }

        public static void LogError(object message, Object context = null)
        {
            Debug.LogError(message);
        }
    }
}
