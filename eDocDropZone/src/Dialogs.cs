/*
 * Three fixed-size Windows Forms dialogs whose layout and text come from each form's resources
 * through ComponentResourceManager. UserInput hands back whatever text was typed. StatusForm fills
 * its list once in the constructor from a dictionary mapping each file path to its plugin status.
 * Name re-checks the typed name on every text change, enabling OK only for a name that is not
 * blank and not already taken, and checks it again when OK is clicked before closing with
 * DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace eDocDropZone
{
    /// <summary>
    /// Asks for the text that replaces %USER_INPUT% in a file name. Read UserInputString only after
    /// a DialogResult.OK.
    /// </summary>
    public class UserInput : Form
    {
        private Label lblInput;
        private TextBox txtInput;
        private Button btnOK;
        private Button btnCancel;
        private IContainer components = null;

        public UserInput()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the text exactly as typed, spaces included, unlike Name.NewName, which trims it.
        /// </summary>
        public string UserInputString
        {
            get { return txtInput.Text; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UserInput));
            this.lblInput = new Label();
            this.txtInput = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            resources.ApplyResources(this.lblInput, "lblInput");
            this.lblInput.Name = "lblInput";
            resources.ApplyResources(this.txtInput, "txtInput");
            this.txtInput.Name = "txtInput";
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtInput);
            this.Controls.Add(this.lblInput);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserInput";
            this.ShowIcon = false;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Lists each processed file with the result of its chain's plugins.
    /// </summary>
    public class StatusForm : Form
    {
        private ListView lvFiles;
        private ColumnHeader colFile;
        private ColumnHeader colStatus;
        private Button btnClose;
        private IContainer components = null;

        public StatusForm(Dictionary<string, ExitPluginStatus> processedFiles)
        {
            InitializeComponent();

            // This is a second resource manager, separate from the one InitializeComponent uses,
            // and it is used only to look up localized status text.
            ComponentResourceManager resources = new ComponentResourceManager(typeof(StatusForm));
            foreach (KeyValuePair<string, ExitPluginStatus> file in processedFiles)
            {
                ListViewItem item = new ListViewItem(Path.GetFileName(file.Key));
                // A status whose enum name is X is looked up under the key "status.X"; if the
                // resources have no such string, GetString returns null and the enum's own name is
                // shown instead.
                item.SubItems.Add(resources.GetString("status." + file.Value) ?? file.Value.ToString());
                // Only the file name appears in the list, so the full path goes into the tooltip,
                // which appears because ShowItemToolTips is set.
                item.ToolTipText = file.Key;
                lvFiles.Items.Add(item);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(StatusForm));
            this.lvFiles = new ListView();
            this.colFile = new ColumnHeader();
            this.colStatus = new ColumnHeader();
            this.btnClose = new Button();
            this.SuspendLayout();
            resources.ApplyResources(this.lvFiles, "lvFiles");
            this.lvFiles.Columns.AddRange(new ColumnHeader[] { this.colFile, this.colStatus });
            this.lvFiles.FullRowSelect = true;
            this.lvFiles.Name = "lvFiles";
            this.lvFiles.ShowItemToolTips = true;
            this.lvFiles.View = View.Details;
            resources.ApplyResources(this.colFile, "colFile");
            resources.ApplyResources(this.colStatus, "colStatus");
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.AcceptButton = this.btnClose;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lvFiles);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StatusForm";
            this.ShowIcon = false;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Asks for a new template name. OK refuses an empty name and one of the existing names
    /// (ignoring case); NewName holds the trimmed name after a DialogResult.OK.
    /// </summary>
    public class Name : Form
    {
        private Label lblName;
        private TextBox txtName;
        private Button btnOK;
        private Button btnCancel;
        private readonly string[] existingNames;
        private IContainer components = null;

        public Name(string[] existingNames, string title, string label)
        {
            InitializeComponent();
            // A null list is treated as empty, so the Array.Exists call in IsValidName never
            // receives null.
            this.existingNames = existingNames ?? new string[0];
            this.Text = title;
            this.lblName.Text = label;
            // Called once by hand to set OK's starting state: the handler is hooked only inside
            // InitializeComponent, and at this point the box is still empty, so OK starts
            // disabled.
            txtName_TextChanged(this, EventArgs.Empty);
        }

        public string NewName
        {
            // Trimmed on read, so "  Report " is both validated and returned as "Report"; the
            // setter stores the value untouched, and the TextChanged handler re-checks it.
            get { return txtName.Text.Trim(); }
            set { txtName.Text = value; }
        }

        private bool IsValidName()
        {
            string name = NewName;
            // With existing names {"Invoice"}, both "invoice" and "   " are refused, while " Inv2
            // " is accepted.
            return name.Length > 0 && !Array.Exists(existingNames, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
        }

        private void txtName_TextChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = IsValidName();
        }

        /// <summary>
        /// Unlike Cancel, btnOK has no DialogResult of its own, so the form closes only when this
        /// check passes and sets it.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (IsValidName())
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Name));
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            resources.ApplyResources(this.txtName, "txtName");
            this.txtName.Name = "txtName";
            this.txtName.TextChanged += new EventHandler(this.txtName_TextChanged);
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Name";
            this.ShowIcon = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
