// Stand-in support, shared by the port stand-in (stubs/eDocPort) and the WMI stand-in
// (stubs/Management): reads the machine's printers file, which stands in for the printers
// installed on Windows. One printer a line: name, driver name, the driver's install folder,
// tab-separated; blank lines and lines starting with '#' are skipped. A relative install folder
// is taken from the file's folder. The file's path is the environment variable PRINTERS_FILE,
// by default printers.txt beside the stand-in assemblies.
using System;
using System.Collections.Generic;
using System.IO;

namespace StandIns
{
    internal class InstalledPrinter
    {
        public string Name, DriverName, InstallFolder;
    }

    internal static class PrintersFile
    {
        public const string Variable = "PRINTERS_FILE";

        public static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(Variable);
                if (!string.IsNullOrEmpty(path)) return path;
                return Path.Combine(Path.GetDirectoryName(typeof(PrintersFile).Assembly.Location), "printers.txt");
            }
        }

        public static List<InstalledPrinter> Read()
        {
            var printers = new List<InstalledPrinter>();
            string path = FilePath;
            if (!File.Exists(path)) return printers;
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
                string[] fields = line.Split('\t');
                printers.Add(new InstalledPrinter
                {
                    Name = fields[0].Trim(),
                    DriverName = fields.Length > 1 ? fields[1].Trim() : "",
                    InstallFolder = fields.Length > 2 && fields[2].Trim().Length > 0
                        ? Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)), fields[2].Trim()) : ""
                });
            }
            return printers;
        }
    }
}
