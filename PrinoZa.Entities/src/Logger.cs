using System;
using System.Collections.Generic;
using System.Text;

namespace PrinoZa
{
    /// <summary>
    /// The app's in-memory log: lines are time-stamped and kept (the newest MaxLines of them) so that
    /// GetLog can attach them to a feedback or error report mail.
    /// </summary>
    public static class Logger
    {
        public const int MaxLines = 1000;

        private static readonly Queue<string> lines = new Queue<string>();

        public static void WriteLine(string line)
        {
            string entry = DateTime.Now.ToString("HH:mm:ss.fff") + " " + line;

            lock (lines)
            {
                lines.Enqueue(entry);
                if (lines.Count > MaxLines)
                {
                    lines.Dequeue();
                }
            }

            System.Diagnostics.Debug.WriteLine(entry);
        }

        public static string GetLog()
        {
            StringBuilder builder = new StringBuilder();

            lock (lines)
            {
                foreach (string line in lines)
                {
                    builder.Append(line).Append("\r\n");
                }
            }

            return builder.ToString();
        }
    }
}
