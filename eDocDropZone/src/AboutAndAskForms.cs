/*
 * Three small modal dialogs. AboutFrm fills a shared about control with the product title, web
 * address and support mail. While it is open it hides the drop zone through MyUtils and sets the
 * shared MyUtils.infoDisplayed flag; Leave and FormClosing undo both. AskAction and AskChainForm
 * are question dialogs. The caller creates one, may preset ActionFile or the printer field, shows
 * it, and reads ActionFile or selChain once the dialog closes with OK. Neither dialog writes
 * settings itself, so their results exist only in those fields.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;

namespace eDocDropZone
{
    public class AboutFrm : Form
    {
        private NETCommon.UI.Controls.CommonAboutControl commonAboutControl1;
        private Button btnClose;
        private IContainer components = null;

        public AboutFrm()
        {
            InitializeComponent();

            // Init, SetLogo and HideActivateButton(false) all act on the control that
            // InitializeComponent creates, so they must run after it.
            commonAboutControl1.Init("eDoc Drop Zone", "http://www.vendor.example", "support@vendor.example");
            commonAboutControl1.SetLogo(Properties.Resources.edoc3_28_PNG);
            commonAboutControl1.HideActivateButton(false);
        }

        /// <summary>
        /// The button's DialogResult is OK, so the form closes by itself after this handler.
        /// FormClosing then restores the drop zone again, so on this path the call runs twice.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            MyUtils.SetDropZoneVisible(true);
        }

        /// <summary>
        /// Hides the drop zone for as long as the dialog is shown. infoDisplayed stays true until
        /// Leave or FormClosing resets it.
        /// </summary>
        private void AboutFrm_Load(object sender, EventArgs e)
        {
            MyUtils.SetDropZoneVisible(false);
            MyUtils.infoDisplayed = true;
        }

        private void AboutFrm_Leave(object sender, EventArgs e)
        {
            MyUtils.SetDropZoneVisible(true);
            MyUtils.infoDisplayed = false;
        }

        /// <summary>
        /// Runs on every way of closing, whether by the button, Esc through CancelButton or the
        /// title-bar close box, so the drop zone always comes back and the flag is always cleared.
        /// </summary>
        private void AboutFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            MyUtils.SetDropZoneVisible(true);
            MyUtils.infoDisplayed = false;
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AboutFrm));
            this.commonAboutControl1 = new NETCommon.UI.Controls.CommonAboutControl();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // commonAboutControl1
            // 
            resources.ApplyResources(this.commonAboutControl1, "commonAboutControl1");
            this.commonAboutControl1.Name = "commonAboutControl1";
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // AboutFrm
            // 
            this.AcceptButton = this.btnClose;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.commonAboutControl1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutFrm";
            this.FormClosing += new FormClosingEventHandler(this.AboutFrm_FormClosing);
            this.Load += new EventHandler(this.AboutFrm_Load);
            this.Leave += new EventHandler(this.AboutFrm_Leave);
            this.ResumeLayout(false);
        }
    }
    /// <summary>
    /// Asks whether an existing destination file is replaced or kept by auto-numbering. The answer
    /// is read back through ActionFile.
    /// </summary>
    public class AskAction : Form
    {
        private GroupBox groupBoxAskAction;
        private RadioButton rdbAutonumber;
        private RadioButton rdbReplaceExisting;
        private Button btnOK;
        private Button btnCancel;
        /// <summary>
        /// Starts as replace-existing. If neither radio button is checked when OK is pressed, it
        /// keeps whatever value the caller set through ActionFile.
        /// </summary>
        private saveAsIfDestinatioExistsTypeEx actionFile = saveAsIfDestinatioExistsTypeEx.replaceExistingFile;
        private IContainer components = null;

        public AskAction()
        {
            InitializeComponent();
        }

        public saveAsIfDestinatioExistsTypeEx ActionFile
        {
            get { return actionFile; }
            set { actionFile = value; }
        }

        /// <summary>
        /// Turns the checked radio button into the enum value. Setting DialogResult is what closes
        /// the form, because btnOK has no DialogResult of its own in the designer.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (rdbReplaceExisting.Checked)
            {
                actionFile = saveAsIfDestinatioExistsTypeEx.replaceExistingFile;
            }
            else if (rdbAutonumber.Checked)
            {
                actionFile = saveAsIfDestinatioExistsTypeEx.autoNumber;
            }
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// ControlBox is off, so this button and OK are the only ways to close the form.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AskAction));
            this.groupBoxAskAction = new GroupBox();
            this.rdbAutonumber = new RadioButton();
            this.rdbReplaceExisting = new RadioButton();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.groupBoxAskAction.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxAskAction
            // 
            resources.ApplyResources(this.groupBoxAskAction, "groupBoxAskAction");
            this.groupBoxAskAction.Controls.Add(this.rdbAutonumber);
            this.groupBoxAskAction.Controls.Add(this.rdbReplaceExisting);
            this.groupBoxAskAction.Name = "groupBoxAskAction";
            this.groupBoxAskAction.TabStop = false;
            // 
            // rdbAutonumber
            // 
            resources.ApplyResources(this.rdbAutonumber, "rdbAutonumber");
            this.rdbAutonumber.Name = "rdbAutonumber";
            this.rdbAutonumber.TabStop = true;
            this.rdbAutonumber.UseVisualStyleBackColor = true;
            // 
            // rdbReplaceExisting
            // 
            resources.ApplyResources(this.rdbReplaceExisting, "rdbReplaceExisting");
            this.rdbReplaceExisting.Name = "rdbReplaceExisting";
            this.rdbReplaceExisting.TabStop = true;
            this.rdbReplaceExisting.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // AskAction
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBoxAskAction);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AskAction";
            this.ShowIcon = false;
            this.groupBoxAskAction.ResumeLayout(false);
            this.groupBoxAskAction.PerformLayout();
            this.ResumeLayout(false);
        }
    }
    public class AskChainForm : Form
    {
        private Label label1;
        private ComboBox cbChains;
        private Button btOk;
        private Button btCancel;
        /// <summary>
        /// The caller must set this before the form loads. If it stays null, the combo box stays
        /// empty and OK leaves selChain null.
        /// </summary>
        public eDocPrinter printer = null;
        /// <summary>
        /// Output field. It holds the chosen chain after OK and is left untouched on Cancel.
        /// </summary>
        public eDocChain selChain = null;
        private IContainer components = null;

        public AskChainForm()
        {
            InitializeComponent();
        }

        private void AskChainForm_Load(object sender, EventArgs e)
        {
            if (printer != null)
            {
                int currentIndex = -1;
                if (printer.Chains != null)
                {
                    int idx = -1;
                    foreach (eDocChain c in printer.Chains)
                    {
                        // Chains with an empty name are skipped, so combo indexes need not match
                        // positions in printer.Chains. That is why idx records the combo index
                        // that Add returns.
                        if (c.Name.Length > 0)
                        {
                            idx = cbChains.Items.Add(c);
                            if (printer.CurrentChain != null)
                            {
                                // IDs are compared case-insensitively by lowering both sides, so
                                // "Chain1" matches "CHAIN1".
                                if (c.ID.ToLower() == printer.CurrentChain.ID.ToLower())
                                {
                                    currentIndex = idx;
                                }
                            }
                        }
                    }

                    // Example: when the current chain sits at combo index 2, that index is
                    // selected. With no match, currentIndex stays -1 and the first item is
                    // selected.
                    if (cbChains.Items.Count > 0)
                    {
                        if (currentIndex > 0)
                        {
                            cbChains.SelectedIndex = currentIndex;
                        }
                        else
                        {
                            cbChains.SelectedIndex = 0;
                        }
                    }
                }
            }

            this.TopMost = false;
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // With no selection, selChain keeps its previous value, which is null on a fresh form,
            // yet the result is still OK. Callers must therefore check selChain for null.
            if (cbChains.SelectedIndex >= 0)
            {
                selChain = (eDocChain)cbChains.SelectedItem;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AskChainForm));
            this.label1 = new Label();
            this.cbChains = new ComboBox();
            this.btOk = new Button();
            this.btCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbChains
            // 
            resources.ApplyResources(this.cbChains, "cbChains");
            this.cbChains.FormattingEnabled = true;
            this.cbChains.Name = "cbChains";
            // 
            // btOk
            // 
            resources.ApplyResources(this.btOk, "btOk");
            this.btOk.Name = "btOk";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Name = "btCancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new EventHandler(this.btCancel_Click);
            // 
            // AskChainForm
            // 
            this.AcceptButton = this.btOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ControlBox = false;
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.cbChains);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AskChainForm";
            this.Load += new EventHandler(this.AskChainForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
