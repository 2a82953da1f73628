// Stand-in for the Facebook SDK sample's LogView (Facebook.Unity.Example): keeps the logged lines
// (Lines) and prints each one.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity.Example
{
    public class LogView : ConsoleBase
    {
        private static readonly List<string> lines = new List<string>();

        public static IList<string> Lines { get { return lines.AsReadOnly(); } }

        public static void AddLog(string log)
        {
            lines.Add(log);
            Debug.Log("LogView: " + log);
        }
    }
}
