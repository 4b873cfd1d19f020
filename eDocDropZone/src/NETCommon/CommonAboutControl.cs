/*
 * An about panel built in code: the constructor places the logo, product label, two links and the
 * activation button at fixed pixel positions inside 350 by 124. Init fills the text, SetLogo and
 * HideActivateButton adjust the panel, and clicking either link opens its text through the shell.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace NETCommon.UI.Controls
{
    /// <summary>
    /// The about box's body: the logo, the product's name and version, its web site and support
    /// mail as links, and an activation button that the caller shows or hides.
    /// </summary>
    public class CommonAboutControl : UserControl
    {
        private readonly PictureBox picLogo = new PictureBox();
        private readonly Label lblProduct = new Label();
        private readonly LinkLabel lnkUrl = new LinkLabel();
        private readonly LinkLabel lnkMail = new LinkLabel();
        private readonly Button btnActivate = new Button();

        public CommonAboutControl()
        {
            picLogo.SetBounds(8, 8, 64, 64);
            picLogo.SizeMode = PictureBoxSizeMode.Zoom;
            lblProduct.SetBounds(84, 8, 260, 36);
            lnkUrl.SetBounds(84, 48, 260, 18);
            lnkMail.SetBounds(84, 68, 260, 18);
            btnActivate.SetBounds(84, 92, 100, 24);
            btnActivate.Text = "Activate";
            lnkUrl.LinkClicked += (s, e) => Open(lnkUrl.Text);
            // The mail link is prefixed with "mailto:" so the shell opens a mail program; the web
            // link is passed as it stands.
            lnkMail.LinkClicked += (s, e) => Open("mailto:" + lnkMail.Text);
            Controls.AddRange(new Control[] { picLogo, lblProduct, lnkUrl, lnkMail, btnActivate });
            Size = new Size(350, 124);
        }

        public void Init(string product, string url, string mail)
        {
            // The version comes from Application.ProductVersion and goes on a second line under
            // the product name.
            lblProduct.Text = product + "\r\nVersion " + Application.ProductVersion;
            lnkUrl.Text = url;
            lnkMail.Text = mail;
        }

        public void SetLogo(Image logo)
        {
            picLogo.Image = logo;
        }

        public void HideActivateButton(bool hide)
        {
            btnActivate.Visible = !hide;
        }

        /// <summary>
        /// Any exception from Process.Start, such as having no program for the link, is caught, so
        /// the click simply does nothing.
        /// </summary>
        private static void Open(string target)
        {
            try
            {
                Process.Start(target);
            }
            catch
            {
            }
        }
    }
}
