/*
 * Holds the program's shared state and helpers for sending dropped or queued files through plugin
 * chains of a virtual printer driver. The static fields keep the open forms, the printer list, the
 * current printer and the settings, and most methods read or change them. ProcessFiles is the main
 * path: it checks the current printer's chain and plugins, may queue the files or ask for options,
 * and copies each file into the chain's processing folder. It then runs the chain's exe plugins on
 * the copy through ProcessFile and ProcessFilePE, applies the printer's save, view or run action
 * through the port object, and finally deletes, keeps or moves the copy. The remaining helpers
 * expand %VARIABLE% placeholders, list printers through the port object and WMI, and store window
 * positions, autostart and typed values in the current user's registry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Printing;
using System.Globalization;
using Microsoft.Win32;
using NETCommon.Shell;
using NETCommon.DataAccessLayer;
using eDocDropZone.Properties;

using Interop.eDocPort;

namespace eDocDropZone
{
    /// <summary>
    /// Every member is static, so the fields act as one process-wide state seen by every form that
    /// calls in.
    /// </summary>
    public static class MyUtils
    {
        /// <summary>
        /// ShowDropZone sets this field and the form's Disposed handler sets it back to null, so
        /// null means no drop zone window exists right now.
        /// </summary>
        public static DropZoneForm dropZoneForm = null;
        /// <summary>
        /// Nothing in this class assigns this field, yet ProcessFiles and ShowFileQueue use it
        /// directly, so it must be set before a file can be queued.
        /// </summary>
        public static QueueForm queueForm = null;
        /// <summary>
        /// ReadEDocPrintersInfo refills this list. GetEDocPrintersOptions loops over it, so
        /// ReadEDocPrintersInfo has to run first or that loop meets a null list.
        /// </summary>
        public static List<eDocPrinter> eDocPrinters = null;
        /// <summary>
        /// Created with the class, so it is not null unless it is replaced. The printer name, the
        /// language and the drop zone, queue and option flags are all read from here.
        /// </summary>
        public static ConfigParams configParams = new ConfigParams();
        public static MainForm mainForm = null;
        public static String[] dropFiles = null;
        public static bool configDisplayed = false;
        public static bool infoDisplayed = false;

        /// <summary>
        /// ReadEDocPrintersInfo sets this to the listed printer whose name matches
        /// configParams.currentPrinterReg, ignoring case; many methods here dereference it
        /// directly.
        /// </summary>
        public static eDocPrinter currentPrinter = null;

        /// <summary>
        /// GetLanguages appends to this list and never clears it, so each call adds the full set of
        /// entries again.
        /// </summary>
        public static List<Language> languages = new List<Language>();

        public static List<eDocPlugin> availablePlugins = new List<eDocPlugin>();


        /// <summary>
        /// ProcessFiles replaces this dictionary at the start of every call and stores one plugin
        /// status per processed copy, keyed by the copy's path; StatusForm then receives it.
        /// </summary>
        static Dictionary<String, ExitPluginStatus> processedFiles = new Dictionary<String, ExitPluginStatus>();

        /// <summary>
        /// Registry root under the current user for the driver's per-printer settings;
        /// FilenameFromVariables and GetRegCurrentChain append "\&lt;printer&gt;\Plugins" to it.
        /// </summary>
        public static String regPathEDoc = @"Software\MAY Computer\eDocPrintPro";
        /// <summary>
        /// Registry root for this program's own settings; the window coordinate methods use its
        /// "Coords" subkey.
        /// </summary>
        public static String regPath = @"Software\MAY Computer\eDocDropZone";
        /// <summary>
        /// Returns false as soon as any entry in names has the same base name as name, ignoring
        /// case and extension, and true otherwise, also when names is null. Example: "Report.PDF"
        /// against "C:\out\report.txt" gives false, because both reduce to "report".
        /// </summary>
        public static bool CheckName(String name, String[] names)
        {
            if (names != null)
            {
                // Only the base name is compared, so files with the same name but a different
                // extension count as a clash.
                String nameTmp = name.ToLower();
                foreach (String s in names)
                {
                    if (Path.GetFileNameWithoutExtension(s.ToLower()) == Path.GetFileNameWithoutExtension(nameTmp))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

      

        

        /// <summary>
        /// Turns forward slashes into backslashes, then replaces every character that is not
        /// allowed in a file name. Example with isFolder true: "C:\out\a?b" becomes "C:\out\a_b".
        /// Example with isFolder false: "12:30" becomes "12_30". An empty string is returned
        /// unchanged.
        /// </summary>
        public static string ReplaceInvalidChars(string systemFileName, bool isFolder, string replacement = "_")
        {
            if (systemFileName != "")
            {
                systemFileName = systemFileName.Replace('/', '\\');

                // The system list is extended with the wildcard and path characters. A character
                // already in the list is just replaced a second time, and that second pass finds
                // nothing.
                char[] invalidChars = (new string(Path.GetInvalidFileNameChars()) + "\\:*?\"<>|").ToCharArray();
                foreach (char invalidChar in invalidChars)
                {
                    // Folder paths keep their separators and drive colon; in file-name mode every
                    // listed character is replaced, backslash and colon included.
                    if (!isFolder || (isFolder && invalidChar != '\\' && invalidChar != ':'))
                    {
                        systemFileName = systemFileName.Replace(invalidChar.ToString(), replacement);
                    }
                }
            }
            return systemFileName;
        }

        /// <summary>
        /// Expands the placeholders in a destination folder template and cleans the result as a
        /// folder path. The folder placeholders are replaced with real paths first, so their
        /// backslashes and drive colon survive the final folder-mode pass.
        /// </summary>
        public static string FolderPathFromVariables(String definedPath, String docname)
        {
            String tmp = definedPath;
            // Date and time text follow the current culture's short formats, so their separators
            // vary by locale.
            String sDate = DateTime.Now.ToShortDateString();
            String sTime = DateTime.Now.ToShortTimeString();
            String sCompName = System.Environment.MachineName;
            String sUserName = System.Environment.UserName;

            // %USER_DOCUMENTS% maps to the Personal special folder, which is the user's Documents
            // folder.
            tmp = tmp.Replace("%USER_PROFILE%", Environment.GetFolderPath(Environment.SpecialFolder.UserProfile));
            tmp = tmp.Replace("%USER_DOCUMENTS%", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            tmp = tmp.Replace("%TEMP%", Path.GetTempPath());
            
            // The date is cleaned in folder mode, so a short date written with slashes becomes one
            // nested folder per part. The time is cleaned in file mode, so its colons become
            // underscores.
            tmp = tmp.Replace("%DATE%", ReplaceInvalidChars(sDate, true));
            tmp = tmp.Replace("%TIME%", ReplaceInvalidChars(sTime, false));
            tmp = tmp.Replace("%WSNAME%", ReplaceInvalidChars(sCompName, true));
            tmp = tmp.Replace("%NTUSER%", ReplaceInvalidChars(sUserName, true));
            tmp = tmp.Replace("%PRINTER%", ReplaceInvalidChars(currentPrinter.Name, true));
            // %DOCNAME% goes in as given; the final pass below still cleans it, in folder mode.
            tmp = tmp.Replace("%DOCNAME%", docname);


            // Cleaning the whole path at the end also catches invalid characters typed into the
            // template itself.
            return ReplaceInvalidChars(tmp, true);
        }

        /// <summary>
        /// Expands the placeholders in a file name template. Every value and the final result are
        /// cleaned in file-name mode, so a slash, backslash or colon anywhere becomes "_". Example:
        /// a time of "12:30" in "%DOCNAME%_%TIME%" with docname "a" gives "a_12_30".
        /// </summary>
        public static string FilenameFromVariables(String definedPath, String docname)
        {
            String tmp = definedPath;
            String sDate = DateTime.Now.ToShortDateString();
            String sTime = DateTime.Now.ToShortTimeString();
            String sCompName = System.Environment.MachineName;
            String sUserName = System.Environment.UserName;

            int counter = 0;
            // The counter is read from the driver's Plugins key of the printer named in
            // configParams.currentPrinterReg. If that key is missing or the value is not a number,
            // the exception is swallowed and the counter stays 0.
            String key = regPathEDoc + "\\" + configParams.currentPrinterReg + "\\Plugins";
            try
            {
                using (RegistryKey k = Registry.CurrentUser.OpenSubKey(key))
                {
                    // GetValue falls back to "0" when the value is absent. A non-numeric value
                    // makes int.Parse throw, which is caught above.
                    counter = int.Parse(k.GetValue("Counter", "0").ToString());
                    k.Close();
                }
            }
            catch
            {
            }


            tmp = tmp.Replace("%DATE%", ReplaceInvalidChars(sDate, false));
            tmp = tmp.Replace("%TIME%", ReplaceInvalidChars(sTime, false));
            tmp = tmp.Replace("%WSNAME%", ReplaceInvalidChars(sCompName, false));
            tmp = tmp.Replace("%NTUSER%", ReplaceInvalidChars(sUserName, false));
            tmp = tmp.Replace("%PRINTER%", ReplaceInvalidChars(currentPrinter.Name, false));
            tmp = tmp.Replace("%DOCNAME%", docname);
            tmp = tmp.Replace("%COUNTER%", ReplaceInvalidChars(counter.ToString(), false));

            // The input dialog only opens when the template holds %USER_INPUT%. If it is
            // cancelled, the placeholder text stays in the name, because '%' is not an invalid
            // file name character.
            if (definedPath.Contains("%USER_INPUT%"))
            {
                using (UserInput frm = new UserInput())
                {
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        tmp = tmp.Replace("%USER_INPUT%", ReplaceInvalidChars(frm.UserInputString, false));
                    }
                    
                }
            }


            // This last pass also cleans %DOCNAME% and any literal text of the template.
            return ReplaceInvalidChars(tmp, false);
        }


        /// <summary>
        /// Does nothing when no drop zone window exists or when the settings say it should not be
        /// shown. Hiding it around dialogs and showing it again afterwards therefore never brings
        /// up a drop zone the user turned off.
        /// </summary>
        public static void SetDropZoneVisible(bool bVisible)
        {
            if (dropZoneForm == null) return;
            if (!configParams.showDropZone) return;

            dropZoneForm.Visible = bVisible;
        }

        /// <summary>
        /// Appends a default entry built from a null culture, then en-US, then one entry per
        /// culture folder found beside the executable. A folder named en-US adds a second en-US
        /// entry.
        /// </summary>
        public static void GetLanguages()
        {
            if (languages == null) languages = new List<Language>();
            Language lang = new Language(null);
            languages.Add(lang);
            Language enlang = new Language(new CultureInfo("en-US"));
            languages.Add(enlang);

            CultureInfo[] instaledCultures = GetInstalledCultures();
            foreach (CultureInfo cInfoTmp in instaledCultures)
            {
                Language l = new Language(cInfoTmp);
                languages.Add(l);
            }
        }

        /// <summary>
        /// Collects cultures from the subfolders of the entry assembly's folder. Each folder's last
        /// path segment is parsed as a culture name, and names that CultureInfo rejects are
        /// skipped.
        /// </summary>
        static CultureInfo[] GetInstalledCultures()
        {
            List<CultureInfo> cultures = new List<CultureInfo>();

            string[] folders = Directory.GetDirectories(Folders.GetEntryAssemblyFolder());
            foreach (string f in folders)
            {
                // The dash test looks at the whole path, so when the program folder's own path
                // contains '-', every subfolder passes it and only the CultureInfo parse below
                // filters them.
                if (f.IndexOf('-') < 0)
                {
                    continue;
                }
                int lastSeparator = f.LastIndexOf('\\');
                // Skips paths with no backslash or with one only at the very start, since there is
                // no last segment to parse.
                if (lastSeparator<=0)
                {
                    continue;
                }


                String s = f.Substring(lastSeparator + 1);

                try
                {
                    CultureInfo cInfoTmp = new CultureInfo(s);
                    cultures.Add(cInfoTmp);

                }
                catch
                {
                    continue;
                }

            }


            return cultures.ToArray();
        }


        /// <summary>
        /// Starts one exe plugin on one file and maps how it ends to an ExitPluginStatus. If the
        /// process cannot start, the result stays unknown. The arguments are /PARENTHWND, /LANG,
        /// /NAME, /CHAIN, /PRINTER, /FOLDER and /FILES. Example: "C:\proc\a.pdf" gives
        /// /FOLDER="C:\proc" /FILES="a.pdf".
        /// </summary>
        static ExitPluginStatus ProcessFilePE(String file, eDocChain chain, eDocPlugin plugin, IntPtr parentHwnd)
        {
            // A missing file stops the chain, but a plugin that reports it cannot handle the file
            // counts as succes, so the next plugin still runs.
            if (!File.Exists(file)) return ExitPluginStatus.breakProcessing;
            if (!plugin.CanRun(file)) return ExitPluginStatus.succes;


            String printer = chain.Printer.Name;
            ExitPluginStatus exitPluginStatus = ExitPluginStatus.unknown;


            String filePath = Path.GetDirectoryName(file);
            // GetDirectoryName keeps the backslash for a root such as "C:\". Trimming it stops the
            // command line from reading \" as an escaped quote inside /FOLDER.
            filePath = filePath.TrimEnd('\\');
            String fileName = Path.GetFileName(file);

            ProcessStartInfo p = new ProcessStartInfo();
            p.FileName = plugin.PluginPath;
            // Without the shell, FileName must be the plugin's executable path itself.
            p.UseShellExecute = false;
            String args = "";
            // The argument string starts with a space; the process start splits it the usual
            // Windows way, with quoted values kept together.
            args = args + " /PARENTHWND=" + parentHwnd.ToString();
            args = args + " /LANG=" + configParams.GetLanguageID();
            args = args + " /NAME=\"" + plugin.Name + "\"";
            args = args + " /CHAIN=\"" + chain.ID + "\"";
            args = args + " /PRINTER=\"" + printer + "\"";
            args = args + " /FOLDER=\"" + filePath + "\"";
            args = args + " /FILES=\"" + fileName + "\"";

            p.Arguments = args;



            using (Process process = new Process())
            {
                process.StartInfo = p;
                if (process.Start())
                {
                    int waitMS;
                    // Only plugins with a UI get the idle wait: at most 50 tries of 10 ms each,
                    // plus the time spent in DoEvents. WaitForInputIdle throws for a process
                    // without a message loop, and that error is shown in a message box.
                    if (plugin.HasUI)
                    {
                        // Wait for plugin form to open wait it 0,5 seconds
                        try
                        {
                            int tryIdle = 50;
                            while (!process.WaitForInputIdle(10))
                            {
                                Application.DoEvents();
                                tryIdle--;
                                if (tryIdle == 0)
                                {
                                    break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
							MessageBox.Show(ex.Message);
                        }
                        
                    }

                    // PluginTimeout is in seconds; the wait loop below counts this number down in
                    // 10 ms steps.
                    waitMS = plugin.PluginTimeout * 1000;

                    try
                    {
                        // If the plugin already ended during the idle wait, waitMS keeps its full
                        // value and the exit code is read.
                        if (!process.HasExited)
                        {
                            // Each pass waits up to 10 ms and subtracts those 10 ms from waitMS,
                            // so a PluginTimeout of 30 allows up to 3000 passes; DoEvents keeps the
                            // window responsive while the plugin runs.
                            while (!process.WaitForExit(10))
                            {
                                Application.DoEvents();
                                waitMS -= 10;
                                if (waitMS <= 0)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Any failure while waiting is treated like a timeout.
                        waitMS = 0;
                    }

                    // waitMS reaches zero or less only when the timeout ran out (a timeout of 0
                    // gives none) or waiting threw; the plugin is then killed and reported as timed
                    // out, and its exit code is never read.
                    if (waitMS <= 0)
                    {
                        // Kill can fail when the process ended in the meantime. That is ignored,
                        // and the status stays timeout.
                        try
                        {
                            exitPluginStatus = ExitPluginStatus.timeout;
                            process.Kill();
                        }
                        catch
                        {}

                    }
                    else
                    {
                        try
                        {
                            // Exit code 0 maps to succes, 1 to someError, 2 and 3 to
                            // breakProcessing and any other code to unknown. If the code cannot be
                            // read, the status stays unknown.
                            switch (process.ExitCode)
                            {
                                case 0:
                                    exitPluginStatus = ExitPluginStatus.succes;
                                    break;
                                case 1:
                                    exitPluginStatus = ExitPluginStatus.someError;
                                    break;

                                case 2:
                                case 3:
                                    exitPluginStatus = ExitPluginStatus.breakProcessing;
                                    break;
                                default:
                                    exitPluginStatus = ExitPluginStatus.unknown;
                                    break;
                            }
                        }
                        catch
                        {
                        }

                    }
                }

            }

            return exitPluginStatus;


        }

        /// <summary>
        /// Runs the chain's exe plugins in order on one file and returns the status of the last one
        /// run, stopping at the first result that is not succes. If the chain has no exe plugin,
        /// the result is unknown.
        /// </summary>
        public static ExitPluginStatus ProcessFile(String file, eDocChain chain, bool fromMonitorizedFolder, IntPtr parentHwnd)
        {
            if (chain == null) return ExitPluginStatus.unknown;
            if (!File.Exists(file)) return ExitPluginStatus.breakProcessing;
            ExitPluginStatus exitPluginStatus = ExitPluginStatus.unknown;
            foreach (eDocPlugin plugin in chain.Plugins)
            {
                // Plugins of other types are passed over and do not change the status.
                if (plugin.PluginType == pluginType.exe)
                {
                    try
                    {
                        exitPluginStatus = ProcessFilePE(file, chain, plugin, parentHwnd);

                    }
                    catch
                    {
                    }
                    // If ProcessFilePE throws, the status keeps its value from before the call. On
                    // the first plugin that is unknown, which stops the loop; after a plugin that
                    // succeeded it is succes, so the loop goes on.
                    if (exitPluginStatus != ExitPluginStatus.succes) break;

                }
            }
            return exitPluginStatus;
        }

       
        /// <summary>
        /// Builds an archive name that does not clash with earlier archives by counting the files of
        /// the path's folder that match name*ext. Example: report.pdf with report.pdf and
        /// report2.pdf present gives report3.pdf. With no match the input path is returned unchanged.
        /// </summary>
        static String GetCounteredPath(String file)
        {
            String rootDir = Path.GetDirectoryName(file);

            String fileNameWithouthExt = Path.GetFileNameWithoutExtension(file);
            String fileExt = Path.GetExtension(file);
            String filter = fileNameWithouthExt + "*" + fileExt;

            DirectoryInfo di = new DirectoryInfo(rootDir);
            FileInfo[] fi = di.GetFiles(filter, SearchOption.TopDirectoryOnly);
            if (fi.Length == 0) return file;
            // The number is the match count plus one, so any file whose name merely starts with
            // the base name and has the same extension also raises it.
            String newFile = rootDir + "\\" + fileNameWithouthExt + (fi.Length + 1).ToString() + fileExt;
            return newFile;
        }

        /// <summary>
        /// Moves a processed copy into the chain's archive folder, keeping its name unless that
        /// name is taken. A failed move is ignored and leaves the file where it was.
        /// </summary>
        static void MoveProcessedFile(eDocChain chain, String file)
        {
            if (chain == null) return;
            if (!File.Exists(file)) return;
            String name = Path.GetFileName(file);
            chain.CreateFolder(false);
            String newFile = chain.ArchiveFolder + "\\" + name;
            // Only a clash sends the name through GetCounteredPath; otherwise the archive copy
            // keeps the plain file name.
            if (File.Exists(newFile))
            {
                newFile = GetCounteredPath(newFile);
            }
            try
            {
                File.Move(file, newFile);
            }
            catch
            {}

        }






        /// <summary>
        /// Returns true when the printer already has a current chain. If there are no chains and
        /// showMsg is set, it offers to open the settings and then returns true only if a current
        /// chain exists afterwards. If chains exist but none is current, the choice made in
        /// AskChainForm becomes current and is stored with WriteCurrentChain; this question is
        /// asked whatever showMsg says.
        /// </summary>
        public static bool HasChains(bool showMsg)
        {
            if (currentPrinter.CurrentChain != null) return true;

            int count = 0;
            if (currentPrinter.Chains != null)
            {
                count = currentPrinter.Chains.Count;

            }

            if (count == 0)
            {
                if (showMsg)
                {
                    // Answering No here ends at the final return false.
                    if (MessageBox.Show(Resources.InvalidChain + "\n" + Resources.AddChain, Resources.pluginTitle, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        ShowConfig(true, false, true, true);
                        if (currentPrinter.CurrentChain != null) return true;
                        return false;
                    }

                }
                else
                {
                    return false;
                }
            }
            else
            {
                // A chain picked here is written back, unlike the per-run choice in ProcessFiles,
                // which is only used for that run.
                if (currentPrinter.CurrentChain == null)
                {
                    eDocChain chain = null;
                    AskChainForm f = new AskChainForm();
                    f.printer = currentPrinter;
                    f.TopMost = true;
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        chain = f.selChain;
                        f.Dispose();
                        if (chain != null)
                        {
                            currentPrinter.CurrentChain = chain;
                            currentPrinter.WriteCurrentChain();
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        f.Dispose();
                        return false;
                    }
                }
                return true;
            }
            return false;
        }




        /// <summary>
        /// Without a current printer, no message is shown and the result is false; otherwise the
        /// printer decides and may show its own message.
        /// </summary>
        public static bool HasAvailablePlugins(bool showMessage)
        {
            if (currentPrinter == null) return false;
            return currentPrinter.HasAvailablePlugins(showMessage);
        }


        /// <summary>
        /// True when the current chain has at least one plugin. With errors suppressed, an empty
        /// chain just gives false. With errors shown, the user may open the settings if plugins are
        /// available, and the chain is checked again afterwards.
        /// </summary>
        public static bool HasChainPlugins(bool showPluginsErr)
        {
            // Without a current chain this returns false before any message is shown.
            if (currentPrinter.CurrentChain == null) return false;

            if (currentPrinter.Chains != null)
            {
                if (currentPrinter.Chains.Count == 0) return false;
            }
            else
            {
                if (currentPrinter.CurrentChain == null)
                {
                    return false;
                }

                if (currentPrinter.CurrentChain.Plugins != null)
                {
                    if (currentPrinter.CurrentChain.Plugins.Count > 0) return true;
                }
            }


            bool bError = false;
            if (currentPrinter.CurrentChain.Plugins == null)
            {
                bError = true;
            }
            else
            {
                if (currentPrinter.CurrentChain.Plugins.Count == 0)
                {
                    bError = true;
                }
                else
                {
                    return true;
                }
            }


            // Clearing the flag makes an empty chain fall through to the final false without a
            // message.
            if (!showPluginsErr) bError = false;

            if (bError)
            {
                // When plugins exist to be added, Yes opens the settings; No falls through to
                // false.
                if (currentPrinter.AvailablePlugins.Count > 0)
                {
                    if (MessageBox.Show(new ForeWnd(), Resources.ChainPluginsErr + "\n" + Resources.ChainPluginsErrPlus, Resources.pluginTitle, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        ShowConfig(true, false, false, false);
                        if (currentPrinter.CurrentChain.Plugins != null)
                        {
                            if (currentPrinter.CurrentChain.Plugins.Count > 0) return true;
                        }
                        return false;
                    }
                }
                else
                {
                    MessageBox.Show(new ForeWnd(), Resources.ChainPluginsErr, Resources.pluginTitle);
                    // With no plugins available at all, the message is shown and true is returned,
                    // so the caller carries on.
                    return true;
                }
            }
            return false;

           
        }


        /// <summary>
        /// Fills %NAME%, %FOLDER%, %PATH% and %PRINTER%, each wrapped in double quotes. Example:
        /// "/o %PATH%" with "C:\p\a.pdf" gives /o "C:\p\a.pdf". If a step throws, the replacements
        /// made before it are kept and returned.
        /// </summary>
        public static string ReplaceCommandlineParams(string commandlineWithVariables, string filePath)
        {
            String tmp = commandlineWithVariables;
            try{

            // Each value is quoted here, so templates should not add their own quotes around the
            // placeholders.
            tmp = tmp.Replace("%NAME%", "\"" + Path.GetFileName(filePath) + "\"");
            tmp = tmp.Replace("%FOLDER%", "\"" + Path.GetDirectoryName(filePath) + "\"");
            tmp = tmp.Replace("%PATH%", "\"" + Path.Combine(Path.GetDirectoryName(filePath), Path.GetFileName(filePath)) + "\"");
            tmp = tmp.Replace("%PRINTER%", "\"" + currentPrinter.Name + "\""); 

            }catch{}
            return tmp;
        }

        /// <summary>
        /// Runs an executable hidden and without the shell, blocks until it ends, and returns its
        /// exit code. If the start or the wait fails, the result is 0, which cannot be told apart
        /// from a process that returned 0.
        /// </summary>
        public static int RunExternalExe(String filename, String arguments = null)
        {
            int ret = 0;
            using (Process process = new Process())
            {
                process.StartInfo.FileName = filename;
                if (!String.IsNullOrEmpty(arguments))
                {
                    process.StartInfo.Arguments = arguments;
                }
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.StartInfo.UseShellExecute = false;

                try
                {
                    process.Start();
                    // WaitForExit has no timeout, so a process that never ends holds the calling
                    // thread.
                    process.WaitForExit();
                    ret = process.ExitCode;
                }
                catch
                {
                }
            }
            return ret;
        }

        /// <summary>
        /// Shows a save dialog preset to the given path, with the filter limited to its extension.
        /// Cancelling returns the input path unchanged.
        /// </summary>
        static String GetNewNameSaveAsDialog(String filePath, bool rememberSelectedFolder)
        {
            String tmp = filePath;
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.FileName = filePath;
                // Example: for "x.pdf" the filter is "PDF " plus the localized files word, then
                // "|*.pdf".
                dlg.Filter = Path.GetExtension(filePath).Trim(new char[] { '.' }).ToUpper()
                            + " " + Resources.files + "|*"
                            + Path.GetExtension(filePath);
                dlg.RestoreDirectory = rememberSelectedFolder;
                dlg.InitialDirectory = Path.GetDirectoryName(filePath);
                // The overwrite question is off here because ProcessFiles handles an existing
                // target after the dialog closes.
                dlg.OverwritePrompt = false;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    tmp = dlg.FileName;
                }
            }

            return tmp;
        }

        /// <summary>
        /// Picks a free name in the chain's processing folder: first the file's own name, then
        /// name(0), name(1) and so on. Example: with a.pdf and a(0).pdf present, the result is
        /// a(1).pdf.
        /// </summary>
        static String GetNewFileNameProcessingFolder(eDocChain crtChain, String file)
        {
            String newFileName = crtChain.ProcessingFolder + "\\" + Path.GetFileName(file);
            if (File.Exists(newFileName))
            {
                int counter = 0;
                while (true)
                {
                    
                    // Counting starts at 0 and the loop stops at the first name that does not
                    // exist yet.
                    newFileName = (crtChain.ProcessingFolder + "\\" + Path.GetFileNameWithoutExtension(file) + "(" + counter.ToString() + ")" + Path.GetExtension(file));
                    if (File.Exists(newFileName))
                    {
                        counter++;
                        continue;
                    }
                    else
                    {
                        break;
                    }

                }

            }
            return newFileName;
        }

        /// <summary>
        /// Returns the path unchanged when its folder is missing, is empty, or holds no file with
        /// the same base name. Otherwise it appends -1, -2 and so on until no file of any extension
        /// shares the base name. Example: report.pdf with report.docx and report-1.pdf present
        /// gives the full path ending in report-2.pdf.
        /// </summary>
        static String GetNewFinalFileName(String filePath)
        {
            String tmp = filePath;
            if (Directory.Exists(Path.GetDirectoryName(filePath)))
            {
                String[] files = Directory.GetFiles(Path.GetDirectoryName(filePath), "*.*");
                if (files.Length > 0)
                {
                    // CheckName compares base names only, so a file with another extension also
                    // forces a number.
                    if (!CheckName(filePath, files))
                    {
                        int counter = 1;
                        while (true)
                        {
                            tmp = Path.Combine(Path.GetDirectoryName(filePath), Path.GetFileNameWithoutExtension(filePath) + "-" + counter.ToString() + Path.GetExtension(filePath));
                            if (CheckName(tmp, files))
                                break;
                            counter++;
                        }
                    }
                }
            }
            return tmp;
        }

        
        /// <summary>
        /// Runs one batch of files through the current chain and the printer's action. It returns
        /// false for a null or empty list, missing plugins, failed chain checks or a cancelled
        /// chain question. It returns true when the files are queued, when the run finishes, or
        /// when the options or folder dialog is cancelled. An exception that escapes the inner
        /// steps makes it return false.
        /// </summary>
        public static bool ProcessFiles(String[] files, bool fromMonitorizedFolder, IntPtr parentHwnd, bool bFromMerge, bool showPluginsErr)
        {
            // A fresh dictionary per call means StatusForm lists only this batch.
            processedFiles = new Dictionary<string, ExitPluginStatus>();
            bool bOk = false;
            if (files == null)
            {
                return false;
            }

            if (files.Length == 0)
            {
                return false;
            }

            if (!HasAvailablePlugins(showPluginsErr))
            {
                return false;
            }

            eDocChain chain = currentPrinter.CurrentChain;
            List<eDocChain> chains = currentPrinter.Chains;
            // When the chain stored for the printer differs from the one in memory, the stored one
            // is taken. It can be null, and HasChains then asks for one.
            if (!IsSameEDocCurrentChain())
            {
                chain = GetEDocCurrentChain();
                chains = currentPrinter.Chains;
                currentPrinter.CurrentChain = chain;
            }

            // Reloading the plugins before the checks below lets them see the chain's current
            // plugin list.
            if (currentPrinter != null)
            {
                if (currentPrinter.CurrentChain != null)
                {
                    currentPrinter.CurrentChain.LoadPlugins();
                }
            }
            


            if (!HasChains(showPluginsErr)) return false;
            if (!HasChainPlugins(showPluginsErr)) return false;
            // The checks may have set the current chain (chosen in their dialogs).
            chain = currentPrinter.CurrentChain;
			
			// Folder monitoring stays stopped for the run and is restarted through
			// StartStopMonitorFolder on the later exits.
			mainForm.ForceStopMonitorFolder();

            // Merged batches never get the queue question. Answering Yes hands the files to the
            // queue, processes nothing now and returns true.
            if (!bFromMerge)
            {
                if (configParams.enableFileQueue)
                {
                    DialogResult dres = MessageBox.Show(Resources.AskAddToQueue, Resources.pluginTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                    if (dres == DialogResult.Yes)
                    {
                        queueForm.AddPaths(files, false, 0);
                        if (!fromMonitorizedFolder) ShowFileQueue();
                        return true;
                    }
                }
            }

            

            try
            {


                // bProcess stays true unless the launch options or folder dialog are cancelled;
                // when it is false no file is processed but the method still reports success.
                bool bProcess = true;
                // With askOptions the launch settings dialog decides; the chain is read again
                // because that dialog can change the current chain.
                if (configParams.askOptions)
                {

                    if (ShowLaunchConfig() != DialogResult.OK)
                    {
                        bProcess = false;
                    }
                    chain = currentPrinter.CurrentChain;
                }
                else
                {
                    // A chain picked here is used for this run only and is not made current.
                    // Cancelling or picking nothing restarts monitoring and returns false.
                    if (currentPrinter.AskChain)
                    {
                        AskChainForm f = new AskChainForm();
                        f.printer = currentPrinter;
                        f.TopMost = true;
                        if (f.ShowDialog() == DialogResult.OK)
                        {
                            chain = f.selChain;
                            f.Dispose();
                            if (chain == null)
                            {
                                mainForm.StartStopMonitorFolder();
                                return false;
                            }
                        }
                        else
                        {
                            f.Dispose();
                            mainForm.StartStopMonitorFolder();
                            return false;
                        }
                    }

                    // AskFolder stores the chosen folder in the chain's ProcessingFolder, which
                    // the copy step below uses.
                    if (chain.AskFolder)
                    {
                        if (AskFolder(chain) != DialogResult.OK) bProcess = false;
                    }
                }


                // The busy state is set only when files will really be processed, but it is
                // cleared after the try in every case.
                if (bProcess)
                {
                    mainForm.SetBusy(true);
                    if (dropZoneForm != null) dropZoneForm.SetBusy(true);

                    foreach (String file in files)
                    {
                        // The folder is checked again for each file, since a plugin or action may
                        // have removed it.
                        chain.CreateFolder(true);
                        String newFileName = GetNewFileNameProcessingFolder(chain, file);

                        bool copyIsOk = false;
                        try
                        {
                            // The original file is never touched here; all later work happens on
                            // the copy, and only merged batches delete the original further down.
                            File.Copy(file, newFileName, true);
                            copyIsOk = true;
                        }
                        catch
                        {
                        }

                        // A failed copy skips the file completely: no plugins, no action, no
                        // status entry.
                        if (!copyIsOk) continue;


                        // Starting at succes means that with plugins disabled the action step
                        // below still runs.
                        ExitPluginStatus exitPluginStatus = ExitPluginStatus.succes;
                        if (currentPrinter.EnablePlugin)
                        {
                            exitPluginStatus = ProcessFile(newFileName, chain, fromMonitorizedFolder, parentHwnd);
                            // A status is recorded only if the copy still exists after the
                            // plugins, so a plugin that removed or moved the file leaves no entry.
                            if (File.Exists(newFileName))
                            {
                                processedFiles[newFileName] = exitPluginStatus;
                            }
                        }

                        Interop.eDocPort.Port epc = null;
                        Interop.eDocPort.ActionPage epp = null;
                        try
                        {
                            // The port object is created here; if creation fails
                            // the exception is swallowed below and only the save, view or run
                            // action is skipped for this file.
                            epc = new Interop.eDocPort.Port();


                            if (epc != null)
                            {
                                epp = epc.GetActionPage(currentPrinter.Name);
                            }

                            if (epp != null)
                                {
                                    epp.ReadSettings();
                                    if (epp.actionEnabled)
                                    {

                                        // The action runs when plugins are disabled, or when they
                                        // are enabled and the chain ended with succes.
                                        if ((exitPluginStatus == ExitPluginStatus.succes && currentPrinter.EnablePlugin) ||
                                            (!currentPrinter.EnablePlugin))
                                        {

                                            // The save case is chosen from the printer's stored
                                            // action settings, while the viewer and process cases
                                            // are chosen from the port's action page.
                                            if (currentPrinter.actionSetts.actionType == actionTypeEx.actionSaveFile)
                                            {

                                                // The document name comes from the original file, so
                                                // a copy renamed to a(0).pdf still gives "a" for
                                                // %DOCNAME%.
                                                String docName = Path.GetFileNameWithoutExtension(file);
                                                String destFolder = FolderPathFromVariables(currentPrinter.saveAsSettings.destinationFolder, docName);
                                                String destFileName = FilenameFromVariables(currentPrinter.saveAsSettings.filename, docName);
                                                // The extension comes from the processed copy and is
                                                // added after the expanded file name template.
                                                String destFilePath = Path.Combine(destFolder, destFileName + Path.GetExtension(newFileName));

                                                // If the folder cannot be created, the copy further
                                                // down throws. The outer catch then skips only the
                                                // action, and the cleanup step still runs.
                                                if (!Directory.Exists(destFolder))
                                                {
                                                    try
                                                    {
                                                        Directory.CreateDirectory(destFolder);
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }


                                                String destFilePathDialog = destFilePath;

                                                // Cancelling the dialog keeps the path built from
                                                // the templates.
                                                if (currentPrinter.saveAsSettings.useDialog)
                                                {
                                                    destFilePathDialog = GetNewNameSaveAsDialog(destFilePath, currentPrinter.saveAsSettings.rememberSelectedFolder);
                                                }



                                                bool skipFile = false;
                                                // The printer's setting is the default; the ask mode
                                                // together with an existing target can change this or
                                                // skip the file.
                                                saveAsIfDestinatioExistsTypeEx ifDestExists = currentPrinter.saveAsSettings.actionIfFileExists;
                                                // In ask mode the question comes up only when the
                                                // target exists. If it does not, the mode stays
                                                // askForAction and the plain copy below is made.
                                                if (currentPrinter.saveAsSettings.actionIfFileExists == saveAsIfDestinatioExistsTypeEx.askForAction)
                                                {
                                                    if (File.Exists(destFilePathDialog))
                                                    {
                                                        using (AskAction frmAction = new AskAction())
                                                        {
                                                            if (frmAction.ShowDialog() == DialogResult.OK)
                                                            {
                                                                ifDestExists = frmAction.ActionFile;
                                                                skipFile = false;
                                                            }
                                                            else
                                                            {
                                                                skipFile = true;
                                                            }
                                                        }
                                                    }
                                                }


                                                // A cancelled question skips the save for this file
                                                // only; the cleanup step still runs.
                                                if (!skipFile)
                                                {
                                                    String newFilePathDialogFileName = Path.GetFileNameWithoutExtension(destFilePathDialog);

                                                    // Every mode other than autoNumber ends in the
                                                    // overwriting copy below, so an existing target is
                                                    // replaced.
                                                    if (ifDestExists == saveAsIfDestinatioExistsTypeEx.autoNumber)
                                                    {
                                                        newFilePathDialogFileName = GetNewFinalFileName(destFilePathDialog);
                                                    }


                                                    // GetNewFinalFileName returns a full path.
                                                    // Path.Combine returns a rooted second argument as
                                                    // it is, and the EndsWith test keeps the extension
                                                    // from being added twice. Example: "D:\out\r.pdf"
                                                    // without autoNumber gives "r" plus ".pdf"; with
                                                    // autoNumber "D:\out\r-1.pdf" already ends in ".pdf"
                                                    // and is kept unchanged.
                                                    String finalFilePath = Path.Combine(Path.GetDirectoryName(destFilePathDialog),
                                                                                newFilePathDialogFileName + (newFilePathDialogFileName.EndsWith(Path.GetExtension(destFilePathDialog)) ? "" : Path.GetExtension(destFilePathDialog)));

                                                    if (File.Exists(newFileName))
                                                    {
                                                        File.Copy(newFileName, finalFilePath, true);
                                                    }
                                                    

                                                }

                                            }
                                            else
                                            {
                                                // The viewer opens the processed copy with its
                                                // associated program. The cleanup step right after
                                                // does not wait for the viewer, so a delete or move
                                                // setting acts on the copy at once.
                                                if (epp.actionType == actionTypes.typeActionViewer)
                                                {
                                                    try
                                                    {
                                                        if (File.Exists(newFileName))
                                                        {
                                                            Process.Start(newFileName);
                                                        }
                                                        else
                                                        {
                                                            MessageBox.Show(newFileName + "\r\nMISSING");
                                                        }

                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        MessageBox.Show(newFileName + "\r\n" + ex.Message);
                                                    }


                                                }
                                                else if (epp.actionType == actionTypes.typeActionProcess)
                                                {
                                                    // The process action runs only when the configured
                                                    // path exists and ends in ".exe". It runs hidden,
                                                    // and the loop waits for it to finish.
                                                    if (File.Exists(epp.processPath) && (Path.GetExtension(epp.processPath)).ToLower() == ".exe")
                                                    {
                                                        String path = epp.processPath;
                                                        String commandLine = ReplaceCommandlineParams(epp.commandLine, newFileName);
                                                        try
                                                        {
                                                            RunExternalExe(path, commandLine);
                                                        }
                                                        catch
                                                        {
                                                        }

                                                    }
                                                }

                                            }
                                        }
                                    }
                            }
                        }
                        catch
                        {
                        }

                        // This cleanup of the processing copy runs for every copied file, whether
                        // the action ran, was skipped or failed.
                        switch (chain.ActionFile)
                        {
                            case ProccessedFileAction.delete:
                                try
                                {

                                    File.Delete(newFileName);
                                }
                                catch
                                {
                                }
                                break;
                            case ProccessedFileAction.keep:
                                break;
                            case ProccessedFileAction.move:
                                try
                                {
                                    MoveProcessedFile(chain, newFileName);
                                }
                                catch
                                {
                                }
                                break;
                            default:
                                break;
                        }

                        // For merged batches the source file is deleted as well, after its copy
                        // has been handled.
                        if (bFromMerge)
                        {
                            try
                            {
                                File.Delete(file);
                            }
                            catch
                            {
                            }

                        }
                    }

                    // The summary opens only when confirmation is enabled, plugins are enabled and
                    // at least one status was recorded.
                    if (chain.EnableConfirmationAfterProcessing && processedFiles.Count > 0 && currentPrinter.EnablePlugin)
                    {
                        using (StatusForm f = new StatusForm(processedFiles))
                        {
                            f.ShowDialog();
                        }
                    }

                    
                }



                // Reached only when nothing in the try threw, including the cancelled-options case
                // that processed nothing.
                bOk = true;

            }
            catch
            {
            }

            // The busy state is cleared and monitoring restarted on every path that reaches this
            // point, including after an exception.
            mainForm.SetBusy(false);
            if (dropZoneForm != null) dropZoneForm.SetBusy(false);
			
			mainForm.StartStopMonitorFolder();
            return bOk;
        }







        /// <summary>
        /// Loads a new printer object with the same name and install folder and returns its current
        /// chain, or null when it has no chains or no current chain. The returned chain belongs to
        /// that new object, not to currentPrinter.Chains.
        /// </summary>
        public static eDocChain GetEDocCurrentChain()
        {
            eDocPrinter edocPrinter = new eDocPrinter();
            edocPrinter.Name = currentPrinter.Name;
            edocPrinter.PrinterInstallFolder = currentPrinter.PrinterInstallFolder;
            edocPrinter.Load();
            if (edocPrinter.Chains == null) return null;
            if (edocPrinter.Chains.Count == 0) return null;
            if (edocPrinter.CurrentChain == null) return null;
            return edocPrinter.CurrentChain;
        }


        /// <summary>
        /// Returns true when there is nothing in memory to compare: no printer, no chains or no
        /// current chain. Returns false when the stored settings have no current chain. Otherwise
        /// it compares the chain names.
        /// </summary>
        public static bool IsSameEDocCurrentChain()
        {
            if (currentPrinter == null) return true;
            if (currentPrinter.Chains == null) return true;
            if (currentPrinter.Chains.Count == 0) return true;
            if (currentPrinter.CurrentChain == null) return true;


            eDocPrinter edocPrinter = new eDocPrinter();
            edocPrinter.Name = currentPrinter.Name;
            edocPrinter.PrinterInstallFolder = currentPrinter.PrinterInstallFolder;
            edocPrinter.Load();
            if (edocPrinter.Chains == null) return false;
            if (edocPrinter.Chains.Count == 0) return false;
            if (edocPrinter.CurrentChain == null) return false;

            // Names are compared ignoring case, and IDs are not compared at all.
            if(edocPrinter.CurrentChain.Name.ToLower() == currentPrinter.CurrentChain.Name.ToLower())return true;



            return false;
        }



        /// <summary>
        /// Rebuilds eDocPrinters from the port object, keeping only printers whose names also
        /// appear in the WMI list for the driver. The printer whose name matches the stored current
        /// printer name becomes currentPrinter; if none matches, currentPrinter keeps its earlier
        /// value.
        /// </summary>
        public static void ReadEDocPrintersInfo(bool bShowMessage, bool getAvailablePlugins, bool getPluginExts)
        {
            
            if (eDocPrinters == null)
            {
                eDocPrinters = new List<eDocPrinter>();
            }
            else
            {
                eDocPrinters.Clear();
            }


            Interop.eDocPort.Port epc = null;

            try
            {
                 epc = new Interop.eDocPort.Port();
            }
            catch 
            {
            }
            

            // If the port object cannot be created, the list stays empty and a message appears
            // only when bShowMessage is set.
            if (epc == null)
            {
                if (bShowMessage)
                {
                    MessageBox.Show(new ForeWnd(), Resources.InvalidEDocDriver, Resources.pluginTitle);
                }
            }
            else
            {
                short sCount = epc.GetPrintersCount();
                if (sCount == 0)
                {
                    if (bShowMessage)
                    {
                        MessageBox.Show(new ForeWnd(), Resources.CannotDetect, Resources.pluginTitle);
                    }
                }
                else
                {
                    String[] epcPrinters = GetPrintersFromDriverName("eDocPrintPro");
                    // The port's indexes start at 1, so a count of 2 asks for indexes 1 and 2.
                    for (short i = 0; i < sCount; i++)
                    {
                        String printerName = epc.GetPrinterNameFromIndex((short)(i + 1));

                        bool bIsEDoc = false;
                        foreach (String c in epcPrinters)
                        {
                            if (c.ToLower() == printerName.ToLower())
                            {
                                bIsEDoc = true;
                                break;
                            }
                        }

                        if (bIsEDoc)
                        {

                            eDocPrinter edocPrinter = new eDocPrinter();
                            edocPrinter.Name = printerName;
                            edocPrinter.ReadInfo();
                            eDocPrinters.Add(edocPrinter);
                            // The stored name is replaced with the printer's exact spelling once
                            // the case-insensitive match succeeds.
                            if (printerName.ToLower() == configParams.currentPrinterReg.ToLower())
                            {
                                currentPrinter = edocPrinter;
                                configParams.currentPrinterReg = currentPrinter.Name;
                            }
                        }
                    }
                }
            }

        }


        /// <summary>
        /// Lists the names of all WMI Win32_Printer entries whose driver name matches, ignoring
        /// case. On a WMI failure the names collected so far are returned, which may be none.
        /// </summary>
        static String[] GetPrintersFromDriverName(String driverName)
        {
            List<String> retPrinters = new List<string>();
            try
            {
                using (ManagementClass printerObject = new System.Management.ManagementClass("Win32_Printer"))
                {
                    using (ManagementObjectCollection moc = printerObject.GetInstances())
                    {
                        foreach (ManagementObject printer in moc)
                        {
                            object printerName = printer.GetPropertyValue("Name");
                            object driverNameStr = printer.GetPropertyValue("DriverName");
                            // Driver names are compared ignoring case here, while IsEDocPrintPro
                            // compares them exactly.
                            if (driverNameStr.ToString().ToLower() == driverName.ToLower())
                            {
                                retPrinters.Add(printerName.ToString());
                            }
                        }

                    }
                }
            }
            catch
            {
            }

            return retPrinters.ToArray();
        }



        /// <summary>
        /// Reloads the stored options of every listed printer; eDocPrinters must already be filled.
        /// </summary>
        public static void GetEDocPrintersOptions()
        {

            foreach (eDocPrinter printer in eDocPrinters)
            {
                printer.Load();
            }
        }





        /// <summary>
        /// The lowest "ChainN" that no chain in the list has. The count plus one can be taken: after
        /// a chain before the last is deleted, or when a stored ChainN value is empty.
        /// </summary>
        public static string GetFreeChainID(System.Collections.IEnumerable chains)
        {
            int id = 1;
            // Example: with Chain1 and Chain3 taken the result is Chain2. Case is ignored, so an
            // ID "chain1" also blocks Chain1.
            while (chains.Cast<eDocChain>().Any(c => c.ID.ToLower() == ("Chain" + id.ToString()).ToLower()))
                id++;
            return "Chain" + id.ToString();
        }

        /// <summary>
        /// Reads the current chain ID from the registry, reloads the printer's chains and looks the
        /// ID up.
        /// </summary>
        public static eDocChain GetCurrentChain()
        {
            if (currentPrinter == null) return null;

            string regCurrentChainID = GetRegCurrentChain(currentPrinter);
            // An empty or missing ID returns null and leaves currentPrinter.CurrentChain as it
            // was.
            if (regCurrentChainID == "") return null;


            currentPrinter.ReadChainsInfo();
            eDocChain chain = GetChain(currentPrinter, regCurrentChainID);
            // The lookup result is stored even when it is null, which clears the current chain if
            // the ID no longer exists.
            currentPrinter.CurrentChain = chain;
            return chain;
        }



        /// <summary>
        /// Reads the "Current chain" value from the printer's Plugins key and gives "" when the
        /// value is missing or is not a string.
        /// </summary>
        static String GetRegCurrentChain(eDocPrinter printer)
        {

            String res = "";
            string key = regPathEDoc + "\\" + printer.Name + "\\Plugins";
            // CreateSubKey also creates the key when it does not exist yet.
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key))
            {
                try
                {
                    res = (string)k.GetValue("Current chain", "");
                }
                catch
                {
                }
                k.Close();
            }

            return res;
        }



        /// <summary>
        /// Returns the first chain whose ID matches, ignoring case, or null when none matches.
        /// </summary>
        public static eDocChain GetChain(eDocPrinter printer, String chainID)
        {
            foreach (eDocChain chain in printer.Chains)
            {
                if (chain.ID.ToLower() == chainID.ToLower())
                {
                    return chain;
                }
            }
            return null;
        }



        /// <summary>
        /// Asks WMI for printers whose name ends with prn. It returns true when one of them has
        /// exactly the driver name written in the code, with case mattering.
        /// </summary>
        static bool IsEDocPrintPro(string prn)
        {
            // Backslashes are doubled and single quotes escaped so the name fits inside the WQL
            // string literal.
            string safePath = prn == null ? prn : prn.Replace("\\", "\\\\").Replace("'", "\\'");
            // The leading % makes the query match any printer name that ends with the given text.
            string query = string.Format("SELECT * from Win32_Printer WHERE Name LIKE '%{0}'", safePath);
            try
            {
                var searcher = new ManagementObjectSearcher(query);
                if (searcher != null)
                {
                    var printers = searcher.Get();
                    if (printers != null)
                    {

                        foreach (ManagementObject printer in printers)
                        {
                            if (printer.Properties["DriverName"].Value.ToString() == "eDocPrintPro")
                            {
                                return true;
                            }

                            foreach (PropertyData pd in printer.Properties)
                            {
                                if (pd.Name == "DriverName")
                                {
                                    if (pd.Value.ToString() == "eDocPrintPro")
                                    {
                                        return true;
                                    }

                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }


            return false;
        }




        /// <summary>
        /// Reads the saved position for coordName from the Coords key and uses 0 for missing
        /// values. A value that is not an integer stops the read, and the values read before it are
        /// kept.
        /// </summary>
        public static void GetRegCoords(String coordName, ref int left, ref int top)
        {
            String key = regPath + "\\Coords";
            try
            {
                using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key))
                {
                    if (k != null)
                    {
                        left = (int)k.GetValue("pos-" + coordName + "-X", 0);
                        top = (int)k.GetValue("pos-" + coordName + "-Y", 0);
                        k.Close();
                    }
                }
            }
            catch
            {
            }

            // Negative values are clamped to 0, so a window saved partly past the left or top edge
            // reopens at that edge. Callers take 0,0 to mean no saved position.
            if (left < 0) left = 0;
            if (top < 0) top = 0;

        }



        /// <summary>
        /// The values are written as integers, which the int casts in the readers expect.
        /// </summary>
        public static void SaveRegCoords(String coordName, int left, int top)
        {
            String key = regPath + "\\Coords";
            try
            {
                using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key))
                {
                    if (k != null)
                    {
                        k.SetValue("pos-" + coordName + "-X", left);
                        k.SetValue("pos-" + coordName + "-Y", top);
                        k.Close();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads position and size like GetRegCoords. Width and height are not clamped; callers
        /// apply them only when both are above 0.
        /// </summary>
        public static void GetRegCoordsSize(String coordName, ref int left, ref int top, ref int width, ref int height)
        {
            String key = regPath + "\\Coords";
            try
            {
                using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key))
                {
                    if (k != null)
                    {
                        left = (int)k.GetValue("pos-" + coordName + "-X", 0);
                        top = (int)k.GetValue("pos-" + coordName + "-Y", 0);
                        width = (int)k.GetValue("size-" + coordName + "-W", 0);
                        height = (int)k.GetValue("size-" + coordName + "-H", 0);
                        k.Close();
                    }
                }
            }
            catch
            {
            }

            // Only the position is clamped here, not the size.
            if (left < 0) left = 0;
            if (top < 0) top = 0;

        }

        /// <summary>
        /// Writes position and size under the same value names that GetRegCoordsSize reads.
        /// </summary>
        public static void SaveRegCoordsSize(String coordName, int left, int top, int width, int height)
        {
            String key = regPath + "\\Coords";
            try
            {
                using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key))
                {
                    if (k != null)
                    {
                        k.SetValue("pos-" + coordName + "-X", left);
                        k.SetValue("pos-" + coordName + "-Y", top);
                        k.SetValue("size-" + coordName + "-W", width);
                        k.SetValue("size-" + coordName + "-H", height);
                        k.Close();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// True when the Run key holds a non-blank value under the name this program writes. The
        /// stored path is not compared with the current executable.
        /// </summary>
        public static bool GetAutoStart()
        {
            bool res = false;
            String key = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key))
            {
                if (k != null)
                {
                    try
                    {
                        String sRes = (string)k.GetValue("eDocDropZone", "");
                        sRes = sRes.Trim();

                        if (sRes.Length > 0)
                        {
                            res = true;
                        }



                    }
                    catch
                    {
                    }
                    k.Close();
                }
            }


            return res;
        }


        /// <summary>
        /// Turning autostart on writes the current executable path. Turning it off deletes the
        /// value, and an error when the value is already gone is ignored.
        /// </summary>
        public static void SetAutoStart(bool value)
        {
            String key = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key))
            {
                if (k != null)
                {
                    if (value)
                    {
                        k.SetValue("eDocDropZone", Application.ExecutablePath);
                    }
                    else
                    {
                        try
                        {
                            // DeleteValue throws when the value does not exist, hence the empty
                            // catch.
                            k.DeleteValue("eDocDropZone");
                        }
                        catch
                        {
                        }
                    }
                    k.Close();
                }
            }
        }


        /// <summary>
        /// Shows the queue modally while folder monitoring is stopped and the drop zone is hidden,
        /// then restores both.
        /// </summary>
        public static void ShowFileQueue()
        {
            mainForm.ForceStopMonitorFolder();
            SetDropZoneVisible(false);
            queueForm.TopMost = true;
            // The queue form is added as a message filter only while its dialog is open and is
            // removed right after it closes.
            Application.AddMessageFilter(queueForm);
            queueForm.ShowDialog();
            Application.RemoveMessageFilter(queueForm);
            SetDropZoneVisible(true);
            mainForm.StartStopMonitorFolder();
        }


        /// <summary>
        /// Creates the drop zone once and applies any saved position and size; if the form already
        /// exists, it is brought to the front instead. In both cases the drop zone setting is
        /// turned on.
        /// </summary>
        public static void ShowDropZone()
        {

            if (dropZoneForm == null)
            {
                int left = 0;
                int top = 0;
                int width = 0;
                int height = 0;
                GetRegCoordsSize("DropZone", ref left, ref top, ref width, ref height);

                dropZoneForm = new DropZoneForm(mainForm);
                dropZoneForm.TopMost = true;
                // Clearing the field on Disposed lets the next call create a fresh form after the
                // window is closed.
                dropZoneForm.Disposed += new EventHandler((s, e) =>
                    {
                        dropZoneForm = null;
                    });


                dropZoneForm.Show();
                // A saved 0,0 position means none was stored. Otherwise the saved Left and Top are
                // applied directly.
                if (left == 0 && top == 0)
                {
                    dropZoneForm.StartPosition = FormStartPosition.CenterScreen;
                }
                else
                {
                    dropZoneForm.StartPosition = FormStartPosition.Manual;
                    dropZoneForm.Left = left;
                    dropZoneForm.Top = top;
                }

                // The saved size is applied only when both values are above 0, so the designer
                // size is kept the first time.
                if (width > 0 && height > 0)
                {
                    dropZoneForm.Width = width;
                    dropZoneForm.Height = height;
                }
            }
            else
            {
                dropZoneForm.Activate();
            }


            configParams.showDropZone = true;
        }

        /// <summary>
        /// For this modeless form, closing also disposes it, and the Disposed handler then sets the
        /// field to null. The cleared flag also turns SetDropZoneVisible into a no-op.
        /// </summary>
        public static void HideDropZone()
        {
            if (dropZoneForm != null)
            {
                dropZoneForm.Close();
            }

            configParams.showDropZone = false;
        }

        /// <summary>
        /// Lets the user choose the processing folder for the chain, starting at the existing
        /// folder when it exists. Returns None when there is no printer or chain.
        /// </summary>
        public static DialogResult AskFolder(eDocChain chain)
        {
            if (currentPrinter == null) return DialogResult.None;
            if (chain == null) return DialogResult.None;
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.ShowNewFolderButton = true;
                string sel = "";
                // A blank folder or one that no longer exists makes the dialog open with no
                // selection.
                if (chain.ProcessingFolder.Trim().Length != 0)
                {
                    if (Directory.Exists(chain.ProcessingFolder))
                    {
                        sel = chain.ProcessingFolder;
                    }
                }
                dialog.SelectedPath = sel;


                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The chosen folder changes only the chain object in memory; nothing here
                    // saves it.
                    chain.ProcessingFolder = dialog.SelectedPath;
                    return DialogResult.OK;
                }
            }

            return DialogResult.Cancel;
        }

        /// <summary>
        /// Shows the launch settings dialog at the saved "Settings" position and returns its
        /// result, or Cancel if showing it throws. The drop zone's TopMost is lowered during the
        /// dialog and restored afterwards.
        /// </summary>
        public static DialogResult ShowLaunchConfig()
        {
            DialogResult res = DialogResult.Cancel;
            FLaunchConfig launchConfigForm = new FLaunchConfig(false);
            int x = 0, y = 0;
            bool bTopMost = false;
            if (dropZoneForm != null)
            {
                bTopMost = dropZoneForm.TopMost;
                dropZoneForm.TopMost = false;
            }

            // ShowConfig uses the same "Settings" coordinates, so both dialogs open where either
            // one was last closed.
            GetRegCoords("Settings", ref x, ref y);

            try
            {
                if (x == 0 && y == 0)
                {
                    launchConfigForm.StartPosition = FormStartPosition.CenterScreen;
                }
                else
                {
                    launchConfigForm.StartPosition = FormStartPosition.Manual;
                    launchConfigForm.Left = x;
                    launchConfigForm.Top = y;
                }
                res = launchConfigForm.ShowDialog();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }



            if (dropZoneForm != null)
            {
                dropZoneForm.TopMost = bTopMost;
            }

            // The position is saved even after an error, using whatever Left and Top the form has.
            SaveRegCoords("Settings", launchConfigForm.Left, launchConfigForm.Top);
            launchConfigForm.Dispose();
            return res;
        }

        /// <summary>
        /// Reloads every printer's options, then shows the settings form at the saved position
        /// while monitoring is stopped and the drop zone is hidden. The drop zone's TopMost is
        /// restored at the end.
        /// </summary>
        public static void ShowConfig(bool isConfig, bool forAskOptions, bool getAvailablePlugins, bool getPluginExts)
        {

            GetEDocPrintersOptions();

            int x = 0, y = 0;
            bool bTopMost = false;
            if (dropZoneForm != null)
            {
                bTopMost = dropZoneForm.TopMost;
                dropZoneForm.TopMost = false;
            }

            GetRegCoords("Settings", ref x, ref y);
            // The form opens only while configDisplayed is false, and the flag is set back to
            // false after it closes.
            if (!configDisplayed)
            {
                mainForm.ForceStopMonitorFolder();
                using (FConfig configForm = new FConfig(isConfig))
                {

                    SetDropZoneVisible(false);
                    if (x == 0 && y == 0)
                    {
                        configForm.StartPosition = FormStartPosition.CenterScreen;
                    }
                    else
                    {
                        configForm.StartPosition = FormStartPosition.Manual;
                        configForm.Left = x;
                        configForm.Top = y;
                    }
                    configForm.ShowDialog();
                    SetDropZoneVisible(true);
                    SaveRegCoords("Settings", configForm.Left, configForm.Top);
                    configDisplayed = false;

                    mainForm.StartStopMonitorFolder();
                }
            }
            if (dropZoneForm != null)
            {
                dropZoneForm.TopMost = bTopMost;
            }
        }

        /// <summary>
        /// Shows no dialog; it only maps the askOptions setting to OK, or to Ignore when the
        /// setting is off.
        /// </summary>
        public static DialogResult ShowOptions()
        {
            if (!configParams.askOptions) return DialogResult.Ignore;
            return DialogResult.OK;
        }

        public static void SetShowDropZone()
        {
            if (configParams.showDropZone)
            {
                ShowDropZone();
            }
            else
            {
                HideDropZone();
            }
        }


        /// <summary>
        /// Returns the stored string, or iniValue when the value is missing or not a string, or
        /// when reading fails, for example with a null key.
        /// </summary>
        public static string GetStringValue(RegistryKey k, string keyName, string iniValue)
        {

            string res = iniValue;
            try
            {
                res = (string)k.GetValue(keyName, iniValue);
            }
            catch
            {
            }

            return res;


        }

        /// <summary>
        /// Booleans are stored as integers, and any nonzero value reads as true. A value that is
        /// not an integer falls back to iniValue. Example: iniValue true with nothing stored gives
        /// 1, so the result is true.
        /// </summary>
        public static bool GetBoolValue(RegistryKey k, string keyName, bool iniValue)
        {
            int res = iniValue ? 1 : 0;
            try
            {
                res = (int)k.GetValue(keyName, res);

            }
            catch
            {
            }


            return (res == 0) ? false : true;

        }


        /// <summary>
        /// Returns the stored integer, or iniValue when the value is missing, not an integer or
        /// cannot be read.
        /// </summary>
        public static int GetIntValue(RegistryKey k, string keyName, int iniValue)
        {

            int res = iniValue;
            try
            {
                res = (int)k.GetValue(keyName, res);

            }
            catch
            {
            }


            return res;

        }

        public static void debugProg(string fn)
        {

        }
    }
}
