using System;
using System.Runtime.CompilerServices;

namespace BraneVia
{
    public static class Utilities
    {
        /// <summary>
        /// Writes to the same daily log as Program.WriteLog; the caller's file and line are handed
        /// on, so the log names the real caller.
        /// </summary>
        public static void writeLog(string message, [CallerFilePath] string fileName = "", [CallerLineNumber] int lineNumber = 0)
        {
            Program.WriteLog(message, fileName, lineNumber);
        }

        /// <summary>
        /// Seconds as mm:ss, so 120 shows as 02:00.
        /// </summary>
        public static string GetTimeFormat(ushort seconds)
        {
            return String.Format("{0}:{1}", (seconds / 60).ToString("D2"), (seconds % 60).ToString("D2"));
        }

        /// <summary>
        /// The date printed on the photo.
        /// </summary>
        public static string GetDate()
        {
            return DateTime.Now.ToString("yyyy.MM.dd");
        }
    }
}
