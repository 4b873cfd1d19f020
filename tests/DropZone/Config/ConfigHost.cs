using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using eDocDropZone;

namespace Tests.DropZone
{
    /// <summary>
    /// Drives the configuration dialog (FConfig) as the user does: opened from the drop zone's
    /// menu item Configuration, its controls set and its buttons clicked while it is open.
    /// </summary>
    public static class ConfigHost
    {
        /// <summary>
        /// A step for DropZoneHost.Run that opens the dialog; drive runs on it while it is open,
        /// and the dialogs that drive opens are answered by nested (recorded in host.Seen).
        /// The dialog is cancelled afterwards unless drive closed it; the step ends once it is closed.
        /// </summary>
        public static Func<bool> Configure(DropZoneHost host, Action<FConfig> drive, Func<Form, DialogResult> nested = null)
        {
            nested = nested ?? (f => DialogResult.OK);
            bool opened = false, driven = false;
            host.Answer = f =>
            {
                var config = f as FConfig;
                if (config == null) return nested(f);
                // The host's timer is busy while drive runs: a second one answers nested dialogs.
                var answered = new HashSet<Form> { config };
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form d in Application.OpenForms.Cast<Form>().Where(d => d.Modal && d.Visible && answered.Add(d)).ToList())
                    {
                        host.Seen.Add(DropZoneHost.Describe(d));
                        d.DialogResult = nested(d);
                    }
                };
                timer.Start();
                try { drive(config); }
                finally { timer.Dispose(); driven = true; }
                return config.DialogResult == DialogResult.None ? DialogResult.Cancel : config.DialogResult;
            };
            return () =>
            {
                if (!opened)
                {
                    // Mono's file dialogs open in the last folder used, which an earlier test may have deleted.
                    typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetMethod("SetValue")
                        .Invoke(null, new object[] { "FileDialog", "LastFolder", host.Root });
                    // Clicked after this step: the dialog's loop must leave the host's timer free.
                    ToolStripItem item = DropZoneHost.MenuItem(DropZoneHost.OpenMenu(), "mnuConfig");
                    MyUtils.dropZoneForm.BeginInvoke((Action)item.PerformClick);
                    opened = true;
                }
                return driven && !MyUtils.configDisplayed;
            };
        }

        /// <summary>A control of the dialog by its name.</summary>
        public static T Get<T>(this Form form, string name)
        {
            return Proc.Field<T>(form, name);
        }

        /// <summary>Clicks a button, on its tab page as the user must.</summary>
        public static void Press(this Form form, string button)
        {
            Button b = form.Get<Button>(button);
            ShowTabs(b);
            if (!b.Enabled) throw new InvalidOperationException(button + " is disabled");
            b.PerformClick();
        }

        /// <summary>Selects the tab pages that hold the control; true when one was not selected.</summary>
        private static bool ShowTabs(Control control)
        {
            bool switched = false;
            for (Control c = control.Parent; c != null; c = c.Parent)
                if (c is TabPage && ((TabControl)c.Parent).SelectedTab != c)
                {
                    ((TabControl)c.Parent).SelectedTab = (TabPage)c;
                    switched = true;
                }
            return switched;
        }

        /// <summary>Clicks a row of a grid.</summary>
        public static void ClickRow(this Form form, string grid, string name)
        {
            DataGridView g = form.Get<DataGridView>(grid);
            int row = g.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == name).Index;
            g.CurrentCell = g.Rows[row].Cells[0];
            g.Rows[row].Selected = true;
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(g, new object[] { new DataGridViewCellEventArgs(0, row) });
        }

        /// <summary>Clicks a row of a grid with the mouse: the button's messages sent to the grid's window.</summary>
        public static void MouseClickRow(this Form form, string grid, string name)
        {
            DataGridView g = form.Get<DataGridView>(grid);
            if (ShowTabs(g)) Proc.Pump(0.3);
            System.Drawing.Rectangle cell = g.GetCellDisplayRectangle(0, g.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == name).Index, false);
            var at = (IntPtr)(((cell.Top + cell.Height / 2) << 16) | (cell.Left + cell.Width / 2));
            foreach (int message in new[] { 0x201, 0x202 })
                typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(g, new object[] { Message.Create(g.Handle, message, (IntPtr)(message == 0x201 ? 1 : 0), at) });
        }

        public static string[] Rows(this Form form, string grid)
        {
            return form.Get<DataGridView>(grid).Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
        }

        public static string[] Items(this Form form, string combo)
        {
            return form.Get<ComboBox>(combo).Items.Cast<object>().Select(i => i.ToString()).ToArray();
        }

        /// <summary>Answers a file dialog: the path typed in its file name box, then accepted.</summary>
        public static DialogResult PickFile(Form dialog, string path)
        {
            ComboBox name = All(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown);
            // Typed and accepted from a timer of its own until the dialog closes: Mono's dialog
            // clears the name when it has listed its folder, and its questions need the timer free.
            var accept = new Timer { Interval = 300 };
            accept.Tick += (s, e) =>
            {
                if (!dialog.Visible)
                {
                    accept.Dispose();
                    return;
                }
                name.Text = path;
                ((Button)dialog.AcceptButton).PerformClick();
            };
            accept.Start();
            return DialogResult.None;
        }

        private static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>Picks a variable from the menu that the button opens.</summary>
        public static void Variable(this Form form, string button, string menu, string variable)
        {
            form.Press(button);
            ContextMenuStrip strip = form.Get<ContextMenuStrip>(menu);
            ToolStripItem item = strip.Items.Cast<ToolStripItem>().First(i => i.Text == variable);
            typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(strip, new object[] { new ToolStripItemClickedEventArgs(item) });
            strip.Close();
        }
    }
}
