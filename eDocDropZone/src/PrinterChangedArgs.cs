/*
 * Event data holding the printer name, taken from the text of a clicked printer menu item.
 */
using System;

namespace eDocDropZone
{
    public class PrinterChangedArgs : EventArgs
    {
        public string PrinterName { get; set; }
    }
}
