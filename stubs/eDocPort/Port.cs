// Stand-in for the virtual printer's port, a COM server on Windows that Mono cannot reach.
// Its printers are those of the machine's printers file (StandIns.PrintersFile) whose driver is
// the virtual printer's; a printer's settings live where the programs read them, in HKCU under
// Software\MAY Computer\eDocPrintPro\<printer>\<section> (MyUtils.regPathEDoc). A template (.esfx)
// is XML: the root's attribute Printer names the printer, each child element is a section and
// its attributes are that section's values. Only the members the programs call are here.
using System;
using System.IO;
using System.Xml;
using Microsoft.Win32;
using StandIns;

namespace Interop.eDocPort
{
    public enum actionTypes
    {
        typeActionProcess = 0,
        typeActionViewer = 1
    }

    public class Port
    {
        // The driver that MyUtils.ReadEDocPrintersInfo asks WMI for.
        private const string DriverName = "eDocPrintPro";
        internal const string RegPath = @"Software\MAY Computer\eDocPrintPro";

        private static InstalledPrinter[] Printers()
        {
            return PrintersFile.Read().FindAll(p => string.Equals(p.DriverName, DriverName, StringComparison.OrdinalIgnoreCase)).ToArray();
        }

        private static InstalledPrinter Find(string printer)
        {
            return Array.Find(Printers(), p => string.Equals(p.Name, printer, StringComparison.OrdinalIgnoreCase));
        }

        internal static string SectionPath(InstalledPrinter printer, string section)
        {
            return RegPath + "\\" + printer.Name + "\\" + section;
        }

        public short GetPrintersCount()
        {
            return (short)Printers().Length;
        }

        /// <summary>1-based.</summary>
        public string GetPrinterNameFromIndex(short index)
        {
            return Printers()[index - 1].Name;
        }

        /// <summary>The printer's install folder; empty for an unknown printer.</summary>
        public string GetInstallFolder(string printer)
        {
            InstalledPrinter p = Find(printer);
            return p == null ? "" : p.InstallFolder;
        }

        public LayoutPage GetLayoutPage(string printer)
        {
            InstalledPrinter p = Find(printer);
            return p == null ? null : new LayoutPage(p);
        }

        public ActionPage GetActionPage(string printer)
        {
            InstalledPrinter p = Find(printer);
            return p == null ? null : new ActionPage(p);
        }

        public ChainsManager GetChainsManager(string printer)
        {
            InstalledPrinter p = Find(printer);
            return p == null ? null : new ChainsManager(p);
        }

        public string ReadXmlFromFile(string path)
        {
            return File.ReadAllText(path);
        }

        public string GetPrinterNameFromXmlString(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement.GetAttribute("Printer");
        }

        /// <summary>Writes every section's values to the printer the template names.</summary>
        public void ApplyXmlString(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            string printer = doc.DocumentElement.GetAttribute("Printer");
            InstalledPrinter p = Find(printer);
            if (p == null) throw new ArgumentException("Unknown printer: " + printer);
            foreach (XmlNode section in doc.DocumentElement.ChildNodes)
            {
                if (section.NodeType != XmlNodeType.Element) continue;
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SectionPath(p, section.Name)))
                {
                    foreach (XmlAttribute value in section.Attributes)
                        key.SetValue(value.Name, value.Value);
                }
            }
        }
    }

    /// <summary>Section Standard: the current template and the templates' folder.</summary>
    public class LayoutPage
    {
        private readonly InstalledPrinter printer;

        internal LayoutPage(InstalledPrinter printer)
        {
            this.printer = printer;
        }

        public string esf { get; set; }

        /// <summary>Ends with a separator; by default the install folder's Esf folder.</summary>
        public string esfFolder { get; set; }

        public void ReadSettings()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Port.SectionPath(printer, "Standard")))
            {
                esf = key == null ? "" : Convert.ToString(key.GetValue("Esf", ""));
                esfFolder = key == null ? "" : Convert.ToString(key.GetValue("EsfFolder", ""));
            }
            if (esfFolder.Length == 0)
                esfFolder = Path.Combine(printer.InstallFolder, "Esf") + Path.DirectorySeparatorChar;
        }

        public void WriteSettings()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Port.SectionPath(printer, "Standard")))
            {
                key.SetValue("Esf", esf ?? "");
                key.SetValue("EsfFolder", esfFolder ?? "");
            }
        }

        /// <summary>Applies the template file at path to the printer, whatever printer it names.</summary>
        public void ApplyEsf(string printerName, string path)
        {
            var doc = new XmlDocument();
            doc.Load(path);
            doc.DocumentElement.SetAttribute("Printer", printerName);
            new Port().ApplyXmlString(doc.OuterXml);
        }
    }

    /// <summary>Section Action: what is done with the printed file.</summary>
    public class ActionPage
    {
        private readonly InstalledPrinter printer;

        internal ActionPage(InstalledPrinter printer)
        {
            this.printer = printer;
        }

        public bool actionEnabled { get; set; }

        public actionTypes actionType { get; set; }

        public string processPath { get; set; }

        public string commandLine { get; set; }

        public void ReadSettings()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Port.SectionPath(printer, "Action")))
            {
                actionEnabled = key != null && Convert.ToInt32(key.GetValue("Enabled", 0)) != 0;
                actionType = key == null ? actionTypes.typeActionProcess : (actionTypes)Convert.ToInt32(key.GetValue("Type", 0));
                processPath = key == null ? "" : Convert.ToString(key.GetValue("Process", ""));
                commandLine = key == null ? "" : Convert.ToString(key.GetValue("CmdLine", ""));
            }
        }

        public void WriteSettings()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Port.SectionPath(printer, "Action")))
            {
                key.SetValue("Enabled", actionEnabled ? 1 : 0);
                key.SetValue("Type", (int)actionType);
                key.SetValue("Process", processPath ?? "");
                key.SetValue("CmdLine", commandLine ?? "");
            }
        }
    }

    /// <summary>
    /// Section Plugins: the chains ChainN ("name\tdescription\tplugin\t..."), ChainCount of them,
    /// and the ID of the current one in "Current chain".
    /// </summary>
    public class ChainsManager
    {
        private readonly InstalledPrinter printer;

        internal ChainsManager(InstalledPrinter printer)
        {
            this.printer = printer;
        }

        /// <summary>The current chain's name.</summary>
        public string currentChain { get; set; }

        public void ReadSettings()
        {
            currentChain = "";
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Port.SectionPath(printer, "Plugins")))
            {
                if (key == null) return;
                string id = Convert.ToString(key.GetValue("Current chain", ""));
                for (int n = 1; n <= ChainCount(key); n++)
                {
                    if (string.Equals("Chain" + n, id, StringComparison.OrdinalIgnoreCase))
                    {
                        currentChain = ChainName(key, n);
                        break;
                    }
                }
            }
        }

        /// <summary>Stores the ID of the chain named currentChain; with no such chain nothing changes.</summary>
        public void WriteSettings()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Port.SectionPath(printer, "Plugins"), true))
            {
                if (key == null) return;
                for (int n = 1; n <= ChainCount(key); n++)
                {
                    if (ChainName(key, n) == currentChain)
                    {
                        key.SetValue("Current chain", "Chain" + n);
                        break;
                    }
                }
            }
        }

        private static int ChainCount(RegistryKey key)
        {
            return Convert.ToInt32(key.GetValue("ChainCount", 0));
        }

        private static string ChainName(RegistryKey key, int n)
        {
            return Convert.ToString(key.GetValue("Chain" + n, "")).Split('\t')[0];
        }
    }
}
