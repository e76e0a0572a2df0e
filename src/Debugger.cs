using System;
using UnityEngine;

namespace U2
{
    /// <summary>
    /// The game's log: Log writes only while IsLog is on; LogError and ReportException always write.
    /// Called as U2.Debugger and, after "using U2;", as Debugger.
    /// </summary>
    public static class Debugger
    {
        public static bool IsLog = true;

        public static void Log(string message)
        {
            if (IsLog)
            {
                Debug.Log(message);
            }
        }

        public static void LogError(string message)
        {
            Debug.LogError(message);
        }

        /// <summary>
        /// Reports something that should not happen; the exception may be null.
        /// </summary>
        public static void ReportException(string message, Exception exception)
        {
            if (exception == null)
            {
                Debug.LogError(message);
            }
            else
            {
                Debug.LogError(message + ": " + exception);
            }
        }
    }
}
