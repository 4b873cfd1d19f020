/*
 * Subclasses ContextMenuStrip without adding behaviour; its constructor only forwards to the base.
 */
using System.Windows.Forms;

namespace eDocDropZone
{
    class DropZoneContextMenuStrip : ContextMenuStrip
    {
        public DropZoneContextMenuStrip()
            : base()
        {
        }
    }
}
