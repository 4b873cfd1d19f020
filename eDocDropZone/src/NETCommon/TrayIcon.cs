using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NETCommon.UI
{
    /// <summary>
    /// The program's icon in the notification area, with its tooltip text and menu. It shows once
    /// it has an icon; a click brings the associated Form, if one is set, to the front.
    /// </summary>
    public class TrayIcon : Component
    {
        private readonly NotifyIcon notifyIcon = new NotifyIcon();

        public event EventHandler DoubleClick;

        public TrayIcon()
        {
            notifyIcon.DoubleClick += (s, e) => { if (DoubleClick != null) DoubleClick(this, e); };
            notifyIcon.Click += (s, e) => { if (Form != null) { Form.Show(); Form.Activate(); } };
        }

        public Icon Icon
        {
            get { return notifyIcon.Icon; }
            set
            {
                notifyIcon.Icon = value;
                notifyIcon.Visible = value != null;
            }
        }

        public string Text
        {
            get { return notifyIcon.Text; }
            set { notifyIcon.Text = value; }
        }

        public ContextMenuStrip ContextMenuStrip
        {
            get { return notifyIcon.ContextMenuStrip; }
            set { notifyIcon.ContextMenuStrip = value; }
        }

        public Form Form { get; set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing) notifyIcon.Dispose();
            base.Dispose(disposing);
        }
    }
}
