using System;
using System.IO;
using System.Windows.Forms;

namespace NETCommon
{
    /// <summary>
    /// Accepts files dragged onto a form and raises Drop with those whose extension is in the list
    /// (given without the dot, compared ignoring case).
    /// </summary>
    public class DragDropHandler
    {
        private readonly string[] extensions;

        public event EventHandler<DragDropHandlerEventArgs> Drop;

        public DragDropHandler(Form form, string[] extensions)
        {
            this.extensions = extensions;
            form.AllowDrop = true;
            form.DragEnter += new DragEventHandler(form_DragEnter);
            form.DragDrop += new DragEventHandler(form_DragDrop);
        }

        private string[] GetFiles(IDataObject data)
        {
            string[] files = data.GetData(DataFormats.FileDrop) as string[];
            if (files == null) return new string[0];
            return Array.FindAll(files, f => Array.Exists(extensions,
                ext => string.Equals("." + ext.TrimStart('.'), Path.GetExtension(f), StringComparison.OrdinalIgnoreCase)));
        }

        void form_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = GetFiles(e.Data).Length > 0 ? DragDropEffects.Copy : DragDropEffects.None;
        }

        void form_DragDrop(object sender, DragEventArgs e)
        {
            EventHandler<DragDropHandlerEventArgs> drop = Drop;
            if (drop != null) drop(this, new DragDropHandlerEventArgs(GetFiles(e.Data)));
        }
    }

    public class DragDropHandlerEventArgs : EventArgs
    {
        public DragDropHandlerEventArgs(string[] files)
        {
            Files = files;
        }

        /// <summary>The dropped files whose extension is in the handler's list.</summary>
        public string[] Files { get; private set; }
    }
}
