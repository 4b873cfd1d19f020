using System;
using System.IO;
using System.Reflection;

namespace NETCommon.Shell
{
    public static class Folders
    {
        /// <summary>The folder of the program that was started (its .exe), ending without a separator.</summary>
        public static string GetEntryAssemblyFolder()
        {
            Assembly entry = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            return Path.GetDirectoryName(entry.Location);
        }
    }
}
