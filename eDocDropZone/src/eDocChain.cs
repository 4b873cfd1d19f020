/*
 * Models one named processing chain of a printer: its plugin list, a monitored input folder,
 * archive and processing folders, and options for what happens to processed files. Settings are
 * kept per chain under the current user's registry. LoadPlugins reads the printer-wide plugin
 * list, keeps the entry whose name matches this chain, and calls LoadRegChain for the folder and
 * option values; SaveRegChain writes those values back. Archive and processing folders are held as
 * an empty string whenever they equal the default path, which is built from the Documents folder,
 * the printer name and the chain name, so the default follows a rename. Clone and GetRenamedCopy
 * produce copies, and GetRenamedCopy gives its copy a name no other chain of the printer uses.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Management;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using NETCommon.DataAccessLayer;

namespace eDocDropZone
{
    public class eDocChain : ICloneable
    {
        /// <summary>
        /// Backing field for Name, read directly by GetDefaultFolder, GetCopyName, LoadPlugins and
        /// Clone.
        /// </summary>
        private string name = "";
        /// <summary>
        /// Empty means the default archive folder. The getter substitutes GetDefaultFolder(false),
        /// and the registry stores this raw field, so the empty marker survives a save and reload.
        /// </summary>
        private string archiveFolder = "";
        /// <summary>
        /// Counter shown at the end of the no-plugins prompt in HasChainPlugins; it starts at 1 and
        /// grows by one each time that prompt appears for this instance.
        /// </summary>
        private int numShow = 1;
        /// <summary>
        /// Empty means the default processing folder, handled the same way as archiveFolder.
        /// </summary>
        private string processingFolder = "";

        /// <summary>
        /// A new chain has no identity or plugins yet, a fresh printer object, keeps processed
        /// files, does not monitor a folder and shows a confirmation after processing.
        /// </summary>
        public eDocChain()
        {
            this.ID = "";
            this.name = "";
            this.Printer = new eDocPrinter();
            this.Description = "";
            this.Plugins = new List<eDocPlugin>();
            this.DelProc = false;
            this.MonitoredPath = "";
            this.MonitorFolder = false;
            this.ActionFile = ProccessedFileAction.keep;
            this.AskFolder = false;
            this.EnableConfirmationAfterProcessing = true;
        }

        #region Rename one chain to a copy of itself
        /// <summary>
        /// Builds the copy-name resource plus the base name and checks it case-insensitively
        /// against every chain of the printer. On each collision it numbers the resource's spaces
        /// and scans again, so the first retry carries (2), the next (3), until a full pass finds
        /// no match.
        /// </summary>
        private string GetCopyName(string baseName)
        {
            string result = Properties.Resources.ChainNameCopy + " " + baseName;
            int i = 1;
            while (i > 0)
            {
                bool found = false;
                // The break below restarts this scan from the first chain with the new candidate,
                // so every candidate is checked against all chains.
                foreach (eDocChain chain in Printer.Chains)
                {
                    if (chain.Name.ToLower() == result.ToLower())
                    {
                        found = true;
                        i++;
                        string prefix = Properties.Resources.ChainNameCopy.TrimEnd(' ');
                        // Every space left in the trimmed resource becomes "(i) ", and the base
                        // name is appended again after a single space.
                        prefix = prefix.Replace(" ", "(" + i.ToString() + ") ") + " " + baseName;
                        result = prefix;
                        break;
                    }
                }
                // No chain matched the current candidate, so it is final and the loop ends.
                if (!found) i = -1;
            }

            return result;
        }

        public eDocChain GetRenamedCopy()
        {
            eDocChain chain = (eDocChain)this.Clone();
            // The ID comes from the current chain count, so a printer holding three chains gives
            // the copy "Chain4".
            chain.ID = "Chain" + (Printer.Chains.Count + 1).ToString();
            // The copy is named from this chain's name, not from any earlier copy's name.
            chain.Name = GetCopyName(this.name);
            return chain;
        }
        #endregion

        public string ID { get; set; }
        public bool DelProc { get; set; }
        public eDocPrinter Printer { get; set; }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Description { get; set; }

        public List<eDocPlugin> Plugins { get; set; }

        /// <summary>
        /// Any exception from Add is swallowed; the caller gets the list count either way.
        /// </summary>
        public int AddPlugin(eDocPlugin plugin)
        {
            try
            {
                Plugins.Add(plugin);
            }
            catch
            { }

            return Plugins.Count;
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Removes from the front until the list is empty, leaving the same list instance in place.
        /// </summary>
        public void RemovePlugins()
        {
            while (Plugins.Count > 0)
            {
                Plugins.RemoveAt(0);
            }
        }

        public string MonitoredPath { get; set; }
        public bool MonitorFolder { get; set; }

        public string ArchiveFolder
        {
            // Falls back to the computed default while the stored folder is empty.
            get { return CheckFolder(archiveFolder, false); }
            set
            {
                string defaultFolder = GetDefaultFolder(false);
                // Storing a value equal to the default, ignoring case, clears the field so the
                // path keeps following later printer or chain renames; value must not be null.
                if (value.ToLower() != defaultFolder.ToLower())
                {
                    archiveFolder = value;
                }
                else
                {
                    archiveFolder = "";
                }
            }
        }

        /// <summary>
        /// For printer "P1" and chain "Scan" with processing false this gives
        /// Documents\eDocDropZone\P1\Scan\Archive.
        /// </summary>
        public string GetDefaultFolder(bool processing)
        {
            string result = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + "eDocDropZone";
            // Printer and its Name must be non-null here; an empty printer name drops that level
            // from the path.
            if (Printer.Name.Length > 0)
            {
                result = result + "\\" + Printer.Name;
            }

            result = result + "\\" + name;
            if (processing)
            {
                result += "\\Processing";
            }
            else
            {
                result += "\\Archive";
            }

            return result;
        }

        private string CheckFolder(string folder, bool processing)
        {
            if (folder.Length == 0)
            {
                folder = GetDefaultFolder(processing);
            }

            return folder;
        }

        /// <summary>
        /// If the configured folder cannot be created, the custom path is cleared so the property
        /// falls back to the default, and creation is tried once more.
        /// </summary>
        public void CreateFolder(bool processing)
        {
            try
            {
                Directory.CreateDirectory(processing ? ProcessingFolder : ArchiveFolder);
            }
            catch
            {
                if (processing)
                {
                    processingFolder = "";
                }
                else
                {
                    archiveFolder = "";
                }

                // A failure on the default path is not caught and reaches the caller.
                Directory.CreateDirectory(processing ? ProcessingFolder : ArchiveFolder);
            }
        }

        /// <summary>
        /// Returns true when this chain already has plugins. With none, it asks the user when the
        /// printer offers plugins; otherwise it shows a notice and returns true. A null printer
        /// gives false.
        /// </summary>
        public bool HasChainPlugins()
        {
            if (Printer == null) return false;

            bool noPlugins = false;
            if (Plugins.Count == 0)
            {
                noPlugins = true;
            }
            else
            {
                return true;
            }

            if (noPlugins)
            {
                if (Printer.AvailablePlugins.Count > 0)
                {
                    // numShow is read before it is incremented, so the first prompt ends with 1.
                    if (MessageBox.Show(new ForeWnd(), Properties.Resources.ChainPluginsErr + "\n" + Properties.Resources.ChainPluginsErrPlus + " --> " + (numShow++).ToString(), Properties.Resources.pluginTitle, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // After the configuration dialog the result depends on the printer's
                        // current chain, which is checked for at least one plugin; answering No
                        // returns false.
                        MyUtils.ShowConfig(true, false, false, false);
                        if (Printer.CurrentChain.Plugins != null)
                        {
                            if (Printer.CurrentChain.Plugins.Count > 0) return true;
                        }

                        return false;
                    }
                }
                else
                {
                    MessageBox.Show(new ForeWnd(), Properties.Resources.ChainPluginsErr, Properties.Resources.pluginTitle);
                    return true;
                }
            }

            return false;
        }

        public string ProcessingFolder
        {
            get { return CheckFolder(processingFolder, true); }
            set
            {
                string defaultFolder = GetDefaultFolder(true);
                if (value.ToLower() != defaultFolder.ToLower())
                {
                    processingFolder = value;
                }
                else
                {
                    processingFolder = "";
                }
            }
        }

        public ProccessedFileAction ActionFile { get; set; }
        public bool AskFolder { get; set; }

        public bool EnableConfirmationAfterProcessing { get; set; }

        /// <summary>
        /// Rebuilds Plugins from the printer's plugin key, which CreateSubKey creates if it is
        /// missing. A value that cannot be read or cast leaves its default, so a missing or
        /// malformed ChainCount means no entries are read.
        /// </summary>
        public void LoadPlugins()
        {
            Plugins.Clear();
            int countChains = 0;
            string chainEntryName = "";
            string chainName = "";
            string regKey = MyUtils.regPathEDoc + @"\" + Printer.Name + @"\" + "Plugins";
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regKey))
            {
                try
                {
                    countChains = (int)key.GetValue("ChainCount", 0);
                }
                catch
                { }

                try
                {
                    chainName = (string)key.GetValue("Current chain", 0);
                }
                catch
                { }

                // Entries are named Chain1 to ChainN; an empty entry or one with fewer than two
                // tab-separated fields is skipped.
                for (int i = 1; i <= countChains; i++)
                {
                    chainEntryName = "";
                    string chainValue = "";
                    string chainID = "";

                    chainID = "Chain" + i.ToString();
                    try
                    {
                        chainValue = (string)key.GetValue(chainID, "");
                    }
                    catch { }

                    if (chainValue.Length == 0) continue;

                    // A value such as "Scan\tScanning\tPdf\tMail" gives entry name Scan, second
                    // field Scanning, and plugin names Pdf and Mail.
                    string[] tokens = chainValue.Split('\t');
                    if (tokens.Length <= 1) continue;
                    if (tokens.Length > 1)
                    {
                        chainEntryName = tokens[0];
                        chainName = tokens[1];
                    }

                    if (chainEntryName == "") continue;
                    // Only the entry whose first field matches this chain's name, ignoring case,
                    // is used.
                    if (chainEntryName.ToLower() != name.ToLower()) continue;
                    for (int k = 2; k < tokens.Length; k++)
                    {
                        string plugin = tokens[k];
                        if (plugin.Length == 0) continue;
                        eDocPlugin newPlugin = new eDocPlugin();
                        newPlugin.Printer = this.Name;
                        newPlugin.eDocPrn = Printer;
                        newPlugin.Chain = chainEntryName;
                        newPlugin.Name = plugin;
                        // A plugin is kept only when LoadFromIni reports success for this printer.
                        if (newPlugin.LoadFromIni(Printer))
                        {
                            Plugins.Add(newPlugin);
                        }
                    }

                    // Folder and option settings are reloaded for each matching entry, so several
                    // matching entries add all their plugins.
                    LoadRegChain();
                }

                key.Close();
            }
        }

        /// <summary>
        /// Needs a printer with a non-blank name and a chain with a non-blank name; a null printer
        /// name is normalised to empty and then rejects the load.
        /// </summary>
        public void LoadRegChain()
        {
            #region check ok

            if (Printer == null) return;
            if (Printer.Name == null) Printer.Name = "";
            if (Printer.Name.Trim().Length == 0) return;
            if (this.Name == null) return;
            if (this.Name.Trim().Length == 0) return;

            #endregion check ok

            // Per-chain key under the application root, using the printer's ToString text and the
            // chain name.
            string regKey = MyUtils.regPath + @"\" + Printer.ToString() + @"\" + this.Name;
            // Any exception ends the load silently, and values assigned before it stay in place.
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regKey))
                {
                    MonitoredPath = MyUtils.GetStringValue(key, "monitored-folder-path", "");
                    MonitorFolder = MyUtils.GetBoolValue(key, "monitor-folder", false);
                    // Raw fields are assigned, bypassing the setters, so an empty stored value
                    // keeps meaning the default folder.
                    archiveFolder = MyUtils.GetStringValue(key, "archive-path", "");
                    processingFolder = MyUtils.GetStringValue(key, "intermediate-path", "");
                    // Without a stored value the action defaults to keep, as a new chain starts.
                    int value = MyUtils.GetIntValue(key, "action-proccessed-file", (int)ProccessedFileAction.keep);
                    try
                    {
                        ActionFile = (ProccessedFileAction)value;
                    }
                    catch { ActionFile = ProccessedFileAction.keep; }
                    try
                    {
                        // The monitored folder is created on load; an empty or invalid path throws
                        // and is ignored.
                        System.IO.Directory.CreateDirectory(MonitoredPath);
                    }
                    catch { }

                    // A missing ask-folder value means false, and a missing show-confirmation
                    // value means true.
                    value = MyUtils.GetIntValue(key, "ask-folder", 0);
                    AskFolder = (value == 0 ? false : true);

                    value = MyUtils.GetIntValue(key, "show-confirmation", 1);
                    EnableConfirmationAfterProcessing = (value == 0 ? false : true);

                    key.Close();
                }
            }
            catch { }
        }

        /// <summary>
        /// Writes this chain's options to the same key LoadRegChain reads, using the same guards;
        /// errors are swallowed, so a failed save leaves no trace.
        /// </summary>
        public void SaveRegChain()
        {
            #region check ok

            if (Printer == null) return;
            if (Printer.Name == null) Printer.Name = "";
            if (Printer.Name.Trim().Length == 0) return;
            if (this.Name == null) return;
            if (this.Name.Trim().Length == 0) return;

            #endregion check ok

            string regKey = MyUtils.regPath + @"\" + Printer.ToString() + @"\" + this.Name;
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regKey))
                {
                    if (key != null)
                    {
                        try
                        {
                            System.IO.Directory.CreateDirectory(MonitoredPath);
                        }
                        catch { }

                        key.SetValue("monitored-folder-path", MonitoredPath);
                        // Booleans are stored as 1 or 0, which LoadRegChain reads back as nonzero
                        // means true.
                        key.SetValue("monitor-folder", (MonitorFolder ? 1 : 0));
                        key.SetValue("action-proccessed-file", (int)ActionFile);
                        key.SetValue("ask-folder", AskFolder ? 1 : 0);
                        key.SetValue("show-confirmation", EnableConfirmationAfterProcessing ? 1 : 0);

                        // The raw fields are written, so folders still at their default are saved
                        // as empty strings.
                        key.SetValue("archive-path", archiveFolder);
                        key.SetValue("intermediate-path", processingFolder);
                    }

                    key.Close();
                }
            }
            catch { }
        }

        /// <summary>
        /// Updates only the monitor-folder flag under the chain's key, leaving its other values
        /// untouched.
        /// </summary>
        public void SaveRegMonitorFolder()
        {
            #region check ok

            if (Printer == null) return;
            if (Printer.Name == null) Printer.Name = "";
            if (Printer.Name.Trim().Length == 0) return;
            if (this.Name == null) return;
            if (this.Name.Trim().Length == 0) return;

            #endregion check ok

            string regKey = MyUtils.regPath + @"\" + Printer.ToString() + @"\" + this.Name;
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regKey))
                {
                    if (key != null)
                    {
                        key.SetValue("monitor-folder", (MonitorFolder ? 1 : 0));
                    }

                    key.Close();
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns the intermediate-folder value stored under the application root, not under this
        /// chain, or empty if that value is missing. The chain's processing folder is returned only
        /// if the registry access throws.
        /// </summary>
        public string GetRegPathIntermediate()
        {
            if (ProcessingFolder == "") ProcessingFolder = "";

            string path = ProcessingFolder;

            try
            {
                using (RegistryKey subKey = Registry.CurrentUser.CreateSubKey(MyUtils.regPath))
                {
                    path = MyUtils.GetStringValue(subKey, "intermediate-folder", "");
                    subKey.Close();
                }
            }
            catch { }

            return path;
        }

        /// <summary>
        /// Returns the archive-folder value from the application root the same way. The value held
        /// before the read is returned only if the registry access throws.
        /// </summary>
        public string GetRegPathArchive()
        {
            if (ProcessingFolder == "") ProcessingFolder = "";

            string path = ProcessingFolder;

            try
            {
                using (RegistryKey subKey = Registry.CurrentUser.CreateSubKey(MyUtils.regPath))
                {
                    path = MyUtils.GetStringValue(subKey, "archive-folder", "");
                    subKey.Close();
                }
            }
            catch { }

            return path;
        }

        #region ICloneable Members

        /// <summary>
        /// Copies settings into a new chain. Raw folder fields are copied, so folders still at
        /// their default follow the copy's own name once it is renamed.
        /// </summary>
        public object Clone()
        {
            eDocChain result = new eDocChain();
            result.ActionFile = this.ActionFile;
            result.ArchiveFolder = this.archiveFolder;
            result.AskFolder = this.AskFolder;
            result.DelProc = DelProc;
            result.Description = this.Description;
            result.EnableConfirmationAfterProcessing = this.EnableConfirmationAfterProcessing;
            result.ID = this.ID;
            result.MonitoredPath = MonitoredPath;
            result.MonitorFolder = MonitorFolder;
            result.Name = this.name;
            // The new list holds the same plugin objects, so changing a plugin affects both chains
            // while adding or removing plugins does not.
            result.Plugins = new List<eDocPlugin>(this.Plugins);
            // Both chains share one printer object.
            result.Printer = this.Printer;
            result.ProcessingFolder = this.processingFolder;
            return result;
        }

        #endregion
    }
}
