using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using eDocDropZone;
using Microsoft.Win32;

namespace Tests.DropZone
{
    /// <summary>
    /// Setup shared by the processing tests: the printer "PDF Printer" whose chains run plugins
    /// that all log "&lt;name&gt; &lt;arguments&gt;" to one file, its settings, small PDFs.
    /// </summary>
    internal static class Proc
    {
        public const string Printer = "PDF Printer";

        public static string Log(DropZoneHost h) { return Path.Combine(h.Root, "runs.log"); }
        public static string Dir(DropZoneHost h, string name) { return Directory.CreateDirectory(Path.Combine(h.Root, name)).FullName; }

        public static string[] Runs(DropZoneHost h)
        {
            return File.Exists(Log(h)) ? File.ReadAllLines(Log(h)) : new string[0];
        }

        /// <summary>A program (shell script) that sleeps, logs its name and arguments, and exits with the code.</summary>
        public static string Script(DropZoneHost h, string file, string name, int exit = 0, int sleep = 0)
        {
            string program = Path.Combine(h.Root, file);
            File.WriteAllText(program, "#!/bin/sh\n" + (sleep > 0 ? "sleep " + sleep + "\n" : "")
                + "echo \"" + name + " $@\" >> '" + Log(h) + "'\nexit " + exit + "\n");
            Process.Start("chmod", "+x \"" + program + "\"").WaitForExit();
            return program;
        }

        /// <summary>Plugins/&lt;name&gt;.ini of the printer, an exe plugin running Script.</summary>
        public static void Plugin(DropZoneHost h, string name, int exit = 0, string extensions = "pdf", int timeout = 600, int sleep = 0)
        {
            File.WriteAllText(Path.Combine(Dir(h, Printer + "/Plugins"), name + ".ini"), "Type=exe\nPath=" + Script(h, name + ".sh", name, exit, sleep)
                + "\nExtensions=" + extensions + "\nTimeout=" + timeout + "\n");
        }

        /// <summary>
        /// The printer, current, with the chain "Stamping" of the given plugins (each made here with
        /// exit code 0 unless made before), processing in Root/proc, archiving in Root/archive,
        /// keeping the processed copy.
        /// </summary>
        public static void Setup(DropZoneHost h, params string[] plugins)
        {
            h.AddPrinter(Printer);
            foreach (string p in plugins)
                if (!File.Exists(Path.Combine(h.Root, Printer, "Plugins", p + ".ini"))) Plugin(h, p);
            h.AddChain(Printer, "Stamping", plugins);
            using (RegistryKey key = DropZoneHost.SettingsKey()) key.SetValue("current-printer", Printer);
            Chain("Stamping", "intermediate-path", Dir(h, "proc"), "archive-path", Dir(h, "archive"), "action-proccessed-file", 2);
        }

        /// <summary>Sets values (name, value, ...) of a key.</summary>
        public static void Set(RegistryKey key, params object[] values)
        {
            using (key)
                for (int i = 0; i < values.Length; i += 2) key.SetValue((string)values[i], values[i + 1]);
        }

        /// <summary>The program's own values of a chain (eDocChain.LoadRegChain).</summary>
        public static void Chain(string chain, params object[] values)
        {
            Set(Registry.CurrentUser.CreateSubKey(MyUtils.regPath + "\\" + Printer + "\\" + chain), values);
        }

        /// <summary>The printer's output action: enabled, the program's type (actionTypeEx) and the port's.</summary>
        public static void Action(actionTypeEx type, string process = "", string cmdLine = "")
        {
            Set(DropZoneHost.PrinterKey(Printer, "Action"), "Enabled", 1, "ActionType", (int)type,
                "Type", type == actionTypeEx.actionProcess ? 0 : 1, "Process", process, "CmdLine", cmdLine);
        }

        /// <summary>A one-page PDF with that title.</summary>
        public static string Pdf(DropZoneHost h, string name, string title = "T")
        {
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 200 200] >>", "<< /Title (" + title + ") >>"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 5\n0000000000 65535 f \n");
            foreach (int o in offsets) pdf.Append(o.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size 5 /Root 1 0 R /Info 4 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            string path = Path.Combine(h.Root, name + ".pdf");
            File.WriteAllText(path, pdf.ToString(), Encoding.ASCII);
            return path;
        }

        /// <summary>A private field of one of the program's objects.</summary>
        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(o);
        }

        /// <summary>Makes a grid's row the only selected one, and the current one.</summary>
        public static void SelectRow(DataGridView grid, int row)
        {
            grid.ClearSelection();
            grid.CurrentCell = grid.Rows[row].Cells[0];
            grid.Rows[row].Selected = true;
        }

        public static void Click(Form f, string button)
        {
            Field<Button>(f, button).PerformClick();
        }

        /// <summary>
        /// Clicks an item of the drop zone's menu, or of one of its submenus, once the menu has
        /// been opened (which fills it) and closed again; later, from the message loop, when later.
        /// </summary>
        public static void Menu(string item, string sub = null, bool later = false)
        {
            ContextMenuStrip menu = DropZoneHost.OpenMenu();
            ToolStripMenuItem i = DropZoneHost.MenuItem(menu, item);
            menu.Close();
            ToolStripItem click = sub == null ? i : i.DropDownItems.Cast<ToolStripItem>().Single(s => s.Text == sub);
            if (later) MyUtils.dropZoneForm.BeginInvoke((Action)click.PerformClick);
            else click.PerformClick();
        }

        public static bool Monitoring()
        {
            return Field<System.Windows.Forms.Timer>(MyUtils.mainForm, "monitorizeFolderTimer").Enabled;
        }

        /// <summary>Keeps the program running for a while (inside a dialog).</summary>
        public static void Pump(double seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>A step that waits for the status dialog.</summary>
        public static Func<bool> Status(DropZoneHost h)
        {
            return () => h.Seen.Exists(s => s.StartsWith("StatusForm"));
        }
    }
}
