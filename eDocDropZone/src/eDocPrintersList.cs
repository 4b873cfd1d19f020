/*
 * Per-printer settings objects for eDoc printers, a plugin descriptor and a plain printer list.
 * ActionSettings reads and writes a printer's action through the eDocPort ActionPage interop
 * object and the printer's Action registry key. SaveAsSettings keeps save-as options under the
 * printer's Plugins key. eDocPlugin parses a plugin .ini file and decides which files the plugin
 * accepts. In ActionSettings an empty printer name falls back to MyUtils.currentPrinter. Errors
 * during registry or interop access are mostly swallowed, leaving fields at their previous values.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.IO;
using Interop.eDocPort;
using System.Runtime.InteropServices;

namespace eDocDropZone
{
    /// <summary>
    /// Fields start as a disabled viewer action with an empty process and command line until
    /// ReadInfoSettings or Save fills them.
    /// </summary>
    public class ActionSettings : ICloneable
    {
        public bool bEnableAction = false;
        public actionTypeEx actionType = actionTypeEx.actionViewer;
        public string sProcess = "";
        public string sCommandLine = "";

        public ActionSettings()
        {}

        /// <summary>
        /// Copies field by field. Every field is a value type or an immutable string, so the copy
        /// shares no mutable state with the original.
        /// </summary>
        public Object Clone()
        {
            ActionSettings newActionSettings = new ActionSettings();
            newActionSettings.actionType = actionType;
            newActionSettings.bEnableAction = bEnableAction;
            newActionSettings.sProcess = sProcess;
            newActionSettings.sCommandLine = sCommandLine;
            return newActionSettings;
        }

        /// <summary>
        /// Fills the fields from the printer's ActionPage after ReadSettings. The action type comes
        /// from GetActionType rather than straight from actPage.actionType. Any exception, such as
        /// the Port object failing to be created, leaves all fields as they were.
        /// </summary>
        public void ReadInfoSettings(string printerName)
        {
            try
            {
                ActionPage actPage;

                //Get interface
                Port eDocPort = new Port();
                if (eDocPort != null)
                {
                    // An empty or null printerName falls back to MyUtils.currentPrinter.Name.
                    // GetActionType repeats the same fallback, so both calls target the same
                    // printer.
                    actPage = eDocPort.GetActionPage(string.IsNullOrEmpty(printerName) ? MyUtils.currentPrinter.Name : printerName);
                    if (actPage != null)
                    {
                        actPage.ReadSettings();
                        bEnableAction = actPage.actionEnabled;
                        actionType = GetActionType(printerName, actPage.actionType);
                        sProcess = actPage.processPath;
                        sCommandLine = actPage.commandLine;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Resolves the action type from two registry places. A text ActionType under Plugins takes
        /// priority: it is translated into the enum, deleted there and written as an integer under
        /// Action. Later calls therefore find no text value and read the integer from Action
        /// instead. If nothing can be read, the current actionType field is returned.
        /// </summary>
        private actionTypeEx GetActionType(string printerName, actionTypes pageActionType)
        {
            string sActionType = null;
            actionTypeEx actionRes = actionType;
            string regPath = MyUtils.regPathEDoc + "\\" + (string.IsNullOrEmpty(printerName) ? MyUtils.currentPrinter.Name : printerName) + "\\Plugins";

            // Action type
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(regPath, true))
                {
                    if (key.GetValue("ActionType", null) != null)
                    {
                        // The cast expects a string value. A value of another kind throws, the
                        // exception is caught, the text is not deleted and sActionType stays null.
                        sActionType = (string)key.GetValue("ActionType", pageActionType.ToString());
                        key.DeleteValue("ActionType");
                    }
                    key.Close();
                }
            }
            catch
            { }
            if (!string.IsNullOrEmpty(sActionType))
            {
                // Both English and German labels are accepted; for example, "Datei speichern" maps
                // to actionSaveFile. An unknown label keeps the current actionType, which is still
                // written under Action.
                if (sActionType == "Execute process" || sActionType == "Aktion ausführen")
                {
                    actionRes = actionTypeEx.actionProcess;
                }
                else if (sActionType == "Save file" || sActionType == "Datei speichern")
                {
                    actionRes = actionTypeEx.actionSaveFile;
                }
                else if (sActionType == "Launch the default viewer" || sActionType == "Standard Viewer aufrufen")
                {
                    actionRes = actionTypeEx.actionViewer;
                }

                // Save type in eDoc
                regPath = MyUtils.regPathEDoc + "\\" + (string.IsNullOrEmpty(printerName) ? MyUtils.currentPrinter.Name : printerName) + "\\Action";
                try
                {
                    using (RegistryKey keyAct = Registry.CurrentUser.CreateSubKey(regPath))
                    {
                        // Stored as the enum's integer so that the else branch below can cast it
                        // back.
                        keyAct.SetValue("ActionType", (int)actionRes);
                        keyAct.Close();
                    }
                }
                catch { }
            }
            else
            {
                regPath = MyUtils.regPathEDoc + "\\" + (string.IsNullOrEmpty(printerName) ? MyUtils.currentPrinter.Name : printerName) + "\\Action";
                try
                {
                    using (RegistryKey keyAct = Registry.CurrentUser.OpenSubKey(regPath))
                    {
                        // When the value is absent, GetValue returns the boxed enum default, and
                        // the cast unboxes either form. If the Action key does not exist, the call
                        // fails inside the try and actionRes keeps the current field value.
                        actionRes = (actionTypeEx)keyAct.GetValue("ActionType", actionType);
                        keyAct.Close();
                    }
                }
                catch { }
            }

            return actionRes;
        }

        /// <summary>
        /// Copies the edit controls into the fields without touching the registry or interop, so
        /// WriteValues must follow to persist them. The combo box order must match the actionTypeEx
        /// ordinals, because SelectedIndex is cast directly; index 1 becomes (actionTypeEx)1.
        /// </summary>
        public void Save(System.Windows.Forms.CheckBox chkEnableAction, System.Windows.Forms.ComboBox cmbActionType, System.Windows.Forms.TextBox txtProcess, System.Windows.Forms.TextBox txtCommandline)
        {
            try
            {
                bEnableAction = chkEnableAction.Checked;
                // An empty selection is forced to the first entry, which also changes what the
                // combo box shows.
                if (cmbActionType.SelectedIndex < 0) cmbActionType.SelectedIndex = 0;
                actionType = (actionTypeEx)cmbActionType.SelectedIndex;
                sProcess = txtProcess.Text;
                sCommandLine = txtCommandline.Text;
            }
            catch { }
        }

        /// <summary>
        /// Persists in two steps: first the integer type under the printer's Action key, then the
        /// ActionPage. ReadSettings runs before the fields are assigned, so page values not set
        /// here keep their stored contents.
        /// </summary>
        public void WriteValues(string printerName)
        {
            string sPrinterName = (string.IsNullOrEmpty(printerName) ? MyUtils.currentPrinter.Name : printerName);

            // Save type in eDoc
            try
            {
                string regPath = MyUtils.regPathEDoc + "\\" + sPrinterName + "\\Action";
                try
                {
                    using (RegistryKey keyAct = Registry.CurrentUser.CreateSubKey(regPath))
                    {
                        keyAct.SetValue("ActionType", (int)actionType);
                        keyAct.Close();
                    }
                }
                catch { }
            }
            catch { }

            // Current printer settings
            try
            {
                ActionPage actPage;

                //Get interface
                Port eDocPort = new Port();
                // These early returns leave the registry write above in place.
                if (eDocPort == null) return;
                actPage = eDocPort.GetActionPage(sPrinterName);
                if (actPage == null) return;
                actPage.ReadSettings();

                actPage.actionEnabled = bEnableAction;
                // Only viewer and process map onto page types. For any other actionType the page
                // keeps the type it just read, while the Action key above holds the full enum.
                if (actionType == actionTypeEx.actionViewer)
                {
                    actPage.actionType = actionTypes.typeActionViewer;
                }
                else if (actionType == actionTypeEx.actionProcess)
                {
                    actPage.actionType = actionTypes.typeActionProcess;
                }
                actPage.processPath = sProcess;
                actPage.commandLine = sCommandLine;
                actPage.WriteSettings();
            }
            catch { }
        }
    }

    /// <summary>
    /// Defaults use the placeholders %USER_DOCUMENTS% and %DOCNAME%, which this class keeps as
    /// plain text.
    /// </summary>
    public class SaveAsSettings : ICloneable
    {
        public string destinationFolder = "%USER_DOCUMENTS%";
        public string filename = "%DOCNAME%";
        public bool useDialog = false;
        public bool rememberSelectedFolder = false;
        public int counterStart = 0;
        public saveAsIfDestinatioExistsTypeEx actionIfFileExists = saveAsIfDestinatioExistsTypeEx.askForAction;

        public SaveAsSettings()
        {}

        public Object Clone()
        {
            SaveAsSettings newSaveAsSettings = new SaveAsSettings();
            newSaveAsSettings.destinationFolder = destinationFolder;
            newSaveAsSettings.filename = filename;
            newSaveAsSettings.useDialog = useDialog;
            newSaveAsSettings.rememberSelectedFolder = rememberSelectedFolder;
            newSaveAsSettings.counterStart = counterStart;
            newSaveAsSettings.actionIfFileExists = actionIfFileExists;
            return newSaveAsSettings;
        }

        /// <summary>
        /// Reads from the printer's Plugins key; a missing key leaves every field unchanged.
        /// Booleans and the counter are stored as text, so each is parsed in its own try. A bad
        /// value, such as Counter "abc", leaves only that one field unchanged.
        /// </summary>
        public void ReadInfoReg(string printerName)
        {
            string plugInPath = MyUtils.regPathEDoc + "\\" + printerName + "\\Plugins";
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(plugInPath))
            {
                if (key != null)
                {
                    try
                    {
                        useDialog = bool.Parse(key.GetValue("UseDialog", "False").ToString());
                    }
                    catch
                    { }
                    
                    try
                    {
                        rememberSelectedFolder = bool.Parse(key.GetValue("RememberSelectedFolder", "False").ToString());
                    }
                    catch
                    { }
                    
                    destinationFolder = key.GetValue("DestinationFolder", "%USER_DOCUMENTS%").ToString();
                    filename = key.GetValue("Filename", "%DOCNAME%").ToString();

                    try
                    {
                        counterStart = int.Parse(key.GetValue("Counter", "0").ToString());
                    }
                    catch
                    { }

                    // Program.GetIfFileExist reads from the same open key, so it must run before
                    // Close.
                    actionIfFileExists = Program.GetIfFileExist(key);
                    key.Close();
                }
            }
        }

        /// <summary>
        /// Writes every value as a string. Booleans become "True" or "False", which bool.Parse in
        /// ReadInfoReg accepts, and the if-exists action becomes its numeric value as text.
        /// CreateSubKey creates the key if it is missing, and any failure is swallowed.
        /// </summary>
        public void WriteValues(string printerName)
        {
            string plugInPath = MyUtils.regPathEDoc + "\\" + printerName + "\\Plugins";
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(plugInPath))
                {
                    if (key != null)
                    {
                        key.SetValue("UseDialog", useDialog.ToString());
                        key.SetValue("RememberSelectedFolder", rememberSelectedFolder.ToString());
                        key.SetValue("DestinationFolder", destinationFolder);
                        key.SetValue("Filename", filename);
                        key.SetValue("Counter", counterStart.ToString());
                        key.SetValue("IfFileExistsAction", ((int)actionIfFileExists).ToString());
                        key.Close();
                    }
                }
            }
            catch { }
        }
    }

    public class eDocPlugin
    {
        /// <summary>
        /// Sets empty strings and a 600 timeout. An empty Extensions list means CanRun accepts
        /// every file.
        /// </summary>
        public eDocPlugin()
        {
            this.Name = "";
            Printer = "";
            Chain = "";
            PluginType = pluginType.unknown;
            Extensions = new List<string>();
            PluginPath = "";
            PluginTimeout = 600;
            eDocPrn = null;
        }

        public eDocPrinter eDocPrn
        {
            get;
            set;
        }

        public string Printer
        {
            get;
            set;
        }

        public string Chain
        {
            get;
            set;
        }
        
        public string Name
        {
            get;
            set;
        }

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// An empty list or a single "*" accepts any file. Otherwise the file's extension, without
        /// its dot, is compared case-insensitively with each entry; "Scan.PDF" gives "PDF" and
        /// matches an entry "pdf". A file without an extension gives "", which matches only an
        /// empty entry.
        /// </summary>
        public bool CanRun(string filePath)
        {
            if (Extensions.Count == 0)
                return true;
            else
            {
                if (Extensions.Count == 1)
                {
                    if (Extensions[0].IndexOf('*') == 0 && Extensions[0].Length == 1)
                    {
                        return true;
                    }
                }

                string fileExt = System.IO.Path.GetExtension(filePath).TrimStart(new char[] { '.' });
                foreach (string ext in Extensions)
                {
                    if (fileExt.ToLower() == ext.ToLower())
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Looks for &lt;install folder&gt;\Plugins\&lt;Name&gt;.ini; folder "C:\eDoc\" and Name
        /// "Mail" give "C:\eDoc\Plugins\Mail.ini". Returns false when the folder is empty or the
        /// file is missing. PluginPath is cleared before the existence check, while type and
        /// extensions are reset only after it.
        /// </summary>
        public bool LoadFromIni(eDocPrinter printer)
        {
            if (printer.PrinterInstallFolder == "") return false;

            string pluginsFolder = printer.PrinterInstallFolder.TrimEnd(new char[] { '\\' });
            pluginsFolder += "\\Plugins";
            string pluginIni = pluginsFolder + "\\" + this.Name + ".ini";

            this.PluginPath = "";

            if (!System.IO.File.Exists(pluginIni)) return false;

            this.PluginType = pluginType.unknown;
            this.Extensions = new List<string>();

            // Each line is tested against every key, and later lines overwrite earlier ones. Here
            // most keys match anywhere in the line and only Timeout must start it, whereas the
            // path-based overload requires every key at the start of its line.
            string[] lines = System.IO.File.ReadAllLines(pluginIni);
            foreach (string line in lines)
            {
                if (line.ToLower().IndexOf("Type=".ToLower()) >= 0)
                {
                    string sType = GetProperty(line, "Type=").ToLower();
                    // The checks run in the order exe, dll, com, so a value containing several of
                    // them, such as "exe,dll", becomes exe. No match resets the type to unknown.
                    if (sType.IndexOf("exe") >= 0)
                    {
                        this.PluginType = pluginType.exe;
                    }
                    else if (sType.IndexOf("dll") >= 0)
                    {
                        this.PluginType = pluginType.dll;
                    }
                    else if (sType.IndexOf("com") >= 0)
                    {
                        this.PluginType = pluginType.com;
                    }
                    else
                    {
                        this.PluginType = pluginType.unknown;
                    }
                }

                if (line.ToLower().IndexOf("Path=".ToLower()) >= 0)
                {
                    this.PluginPath = GetProperty(line, "Path=");
                }

                if (line.ToLower().IndexOf("Extensions=".ToLower()) >= 0)
                {
                    string sExtensions = GetProperty(line, "Extensions=");
                    if (sExtensions.Length > 0)
                    {
                        // The value is split on commas without trimming. An empty value gives an
                        // empty list, which CanRun treats as accepting all files.
                        this.Extensions = new List<string>(sExtensions.Split(new char[] { ',' }));
                    }
                    else
                    {
                        this.Extensions = new List<string>();
                    }
                }

                if (line.ToLower().IndexOf("Description=".ToLower()) >= 0)
                {
                    this.Description = GetProperty(line, "Description=");
                }

                if (line.ToLower().IndexOf("HasUI=".ToLower()) >= 0)
                {
                    string sHasUI = GetProperty(line, "HasUI=");
                    sHasUI = sHasUI.ToLower();
                    // Only "yes", in any case, sets HasUI. Any other value, including "true",
                    // clears it.
                    if (sHasUI == "yes")
                    {
                        this.HasUI = true;
                    }
                    else
                    {
                        this.HasUI = false;
                    }
                }

                if (line.ToLower().IndexOf("Timeout=".ToLower()) == 0)
                {
                    string sTimeout = GetProperty(line, "Timeout=");
                    // An unparsable timeout falls back to 600 rather than keeping the previous
                    // value.
                    int iTimeout = 600;
                    try
                    {
                        iTimeout = int.Parse(sTimeout);
                    }
                    catch
                    {
                    }
                    this.PluginTimeout = iTimeout;
                }

            }

            return true;
        }

        /// <summary>
        /// Same parsing for an explicit .ini path, but every key must start its line and no success
        /// flag is returned. A missing file clears only PluginPath.
        /// </summary>
        public void LoadFromIni(string iniPath)
        {
            this.PluginPath = "";
            
            if (!System.IO.File.Exists(iniPath)) return;

            this.PluginType = pluginType.unknown;
            this.Extensions = new List<string>();

            string[] lines = System.IO.File.ReadAllLines(iniPath);
            foreach (string line in lines)
            {
                if (line.ToLower().IndexOf("Type=".ToLower()) == 0)
                {
                    string sType = GetProperty(line, "Type=").ToLower();
                    if (sType.IndexOf("exe") >= 0)
                    {
                        this.PluginType = pluginType.exe;
                    }
                    else if (sType.IndexOf("dll") >= 0)
                    {
                        this.PluginType = pluginType.dll;
                    }
                    else if (sType.IndexOf("com") >= 0)
                    {
                        this.PluginType = pluginType.com;
                    }
                    else
                    {
                        this.PluginType = pluginType.unknown;
                    }
                }
                
                if (line.ToLower().IndexOf("Path=".ToLower()) == 0)
                {
                    this.PluginPath = GetProperty(line, "Path=");
                }
                
                if (line.ToLower().IndexOf("Extensions=".ToLower()) == 0)
                {
                    string sExtensions = GetProperty(line, "Extensions=");
                    if (sExtensions.Length > 0)
                    {
                        this.Extensions = new List<string>(sExtensions.Split(new char [] {','}));
                    }
                    else
                    {
                        this.Extensions = new List<string>();
                    }
                }
                
                if (line.ToLower().IndexOf("Description=".ToLower()) == 0)
                {
                    this.Description = GetProperty(line, "Description=");
                }
                
                if (line.ToLower().IndexOf("HasUI=".ToLower()) == 0)
                {
                    string sHasUI = GetProperty(line, "HasUI=");
                    sHasUI = sHasUI.ToLower();
                    if (sHasUI == "yes")
                    {
                        this.HasUI = true;
                    }
                    else
                    {
                        this.HasUI = false;
                    }
                }

                if (line.ToLower().IndexOf("Timeout=".ToLower()) == 0)
                {
                    string sTimeout = GetProperty(line, "Timeout=");
                    int iTimeout = 600;
                    try
                    {
                        iTimeout = int.Parse(sTimeout);
                    }
                    catch
                    {
                    }
                    this.PluginTimeout = iTimeout;
                }

            }
        }

        /// <summary>
        /// Returns the text after the first prop.Length characters, in its original case, and so
        /// assumes the line starts with prop; "Timeout=120" with "Timeout=" gives "120". If prop
        /// does not occur in the line, the result is "".
        /// </summary>
        private string GetProperty(string line, string prop)
        {
            string res = "";
            string lineLower = (line != null ? line.ToLower() : line);
            string propLower = (prop != null ? prop.ToLower() : prop);
            if(lineLower.IndexOf(propLower) >= 0)
            {
                res = line.Substring(propLower.Length);
            }
            return res;
        }

        /// <summary>
        /// These are filled by LoadFromIni. Description and HasUI keep their defaults, null and
        /// false, until a matching line appears.
        /// </summary>
        public pluginType PluginType { get; set; }
        public List<string> Extensions {get;set;}
        public string PluginPath {get;set;}
        public string Description { get; set; }
        public bool HasUI { get; set; }
        public int PluginTimeout { get; set; }
    }

    /// <summary>
    /// A plain holder for printers. The setter replaces the whole list reference, so code holding
    /// the old list no longer sees later changes.
    /// </summary>
    public class eDocPrintersList
    {
        private List<eDocPrinter> printers = new List<eDocPrinter>();

        public List<eDocPrinter> Printers
        {
            get { return printers; }
            set { printers = value; }
        }

        public void AddPrinter(string printerName)
        {
        }
    }
}
