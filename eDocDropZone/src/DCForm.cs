/*
 * Form subclass that enables standard double-click handling when constructed.
 */
using System.Windows.Forms;

namespace eDocDropZone
{
    public class DCForm : Form
    {
        public DCForm() {
            this.SetStyle(
                ControlStyles.StandardDoubleClick,
                true);
        }
    }
}
