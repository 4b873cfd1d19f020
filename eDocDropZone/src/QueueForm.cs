/*
 * Keeps a queue of PDF files as copies in a folder under the user's Documents folder and shows
 * them in a grid, one row per file, with the file name without extension as the row text. Every
 * later step rebuilds the disk path as queue folder, row text and ".pdf". Files come in through
 * the open-file dialog or by drag and drop, both through AddPaths. They leave by delete,
 * remove-all or ClearQueue, and they are renamed in place through an edit that only F2 or the
 * Rename menu can start. Toolbar buttons hold the logic, the context-menu items mirror and forward
 * to them, and EnableButtons recomputes their state after each change; processing merges the files
 * in grid order and, unless the merge fails, clears the queue.
 */
using eDocDropZone.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace eDocDropZone
{
    public partial class QueueForm : Form, IMessageFilter
    {
        #region [ members ]
        /// <summary>
        /// Static, so every instance and the QueueForm property share it. The constructor lists
        /// this folder, so it must exist before a QueueForm is built, or Directory.GetFiles throws.
        /// </summary>
        private static string queueFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\eDocDropZone\Queue";
        /// <summary>
        /// True while StartEdit begins an edit: only F2 and the Rename menu edit a name, as the
        /// grid's EditMode says; an edit that a click begins is cancelled.
        /// </summary>
        private bool startingEdit;
        #endregion [ members ]

        #region [ properties ]
        public static string QueueFolder
        {
            get { return queueFolder; }
        }
        #endregion [ properties ]

        #region [ constructor ]
        /// <summary>
        /// Besides wiring the menus to the buttons, loads a row for each file already in the queue
        /// folder, so files left there earlier show up as queued.
        /// </summary>
        public QueueForm()
        {
            InitializeComponent();
            gridFiles.Columns[0].Width = gridFiles.Width -2;
            EnableButtons();
            // Each EnabledChanged handler copies a toolbar button's state to its context-menu
            // twin, so setting the button alone is enough to keep both in step.
            btnInsert.EnabledChanged += delegate (Object sender, EventArgs e)
            {
                mnuInsert.Enabled = btnInsert.Enabled;
            };
            btnDelete.EnabledChanged += delegate (Object sender, EventArgs e)
            {
                mnuRemove.Enabled = btnDelete.Enabled;
            };
            btnMoveDown.EnabledChanged += delegate (Object sender, EventArgs e)
            {
                mnuMoveDown.Enabled = btnMoveDown.Enabled;
            };
            btnMoveUp.EnabledChanged += delegate (Object sender, EventArgs e)
            {
                mnuMoveUp.Enabled = btnMoveUp.Enabled;
            };
            btnView.EnabledChanged += delegate (Object sender, EventArgs e)
            {
                mnuView.Enabled = btnView.Enabled;
            };
            btnProcess.EnabledChanged += delegate (Object sender, EventArgs e)
            {
                mnuProcessQueue.Enabled = btnProcess.Enabled;
            };
            // Menu clicks go through PerformClick, which does nothing while the button is
            // disabled, so the menu and the toolbar share one handler and one set of rules.
            mnuInsert.Click += delegate (Object sender, EventArgs e)
            {
                btnInsert.PerformClick();
            };
            mnuRemove.Click += delegate (Object sender, EventArgs e)
            {
                btnDelete.PerformClick();
            };
            mnuMoveUp.Click += delegate (Object sender, EventArgs e)
            {
                btnMoveUp.PerformClick();
            };
            mnuMoveDown.Click += delegate (Object sender, EventArgs e)
            {
                btnMoveDown.PerformClick();
            };
            mnuView.Click += delegate (Object sender, EventArgs e)
            {
                btnView.PerformClick();
            };
            mnuProcessQueue.Click += delegate (Object sender, EventArgs e)
            {
                btnProcess.PerformClick();
            };

            // Directory.GetFiles gives no guaranteed order, so the loaded rows need not keep the
            // order the queue had before. Every file is listed by its name without extension.
            var filePaths = Directory.GetFiles(queueFolder);
            foreach (var filePath in filePaths)
            {
                gridFiles.Rows.Add(new Object[] { Path.GetFileNameWithoutExtension(filePath) });
            }
        }
        #endregion [ constructor ]

        #region [ events ]
        #region [ form ]
        private void QueueForm_Load(object sender, EventArgs e)
        {
            // Runs again here because the constructor's first call came before the rows were
            // loaded.
            EnableButtons();
            TopMost = false;
        }

        private void QueueForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close keeps the form and its rows alive: the form is only hidden and
            // the drop zone is shown again. The Close call in ProcessQueueFiles also ends here.
            MyUtils.SetDropZoneVisible(true);
            this.Hide();
            e.Cancel = true;
        }
        #endregion [ form ]
        #region [ buttons ]
        private void btnInsert_Click(object sender, EventArgs e)
        {
            var files = new List<string>();
            OpenFileDialog dlg = new OpenFileDialog();
            // With links not dereferenced, a picked shortcut comes back as its own path, whose
            // extension is not .pdf, so AddPaths skips it.
            dlg.DereferenceLinks = false;
            dlg.Multiselect = true;
            dlg.Title = eDocDropZone.Properties.Resources.pluginTitle;
            dlg.Filter = "pdf files|*.pdf";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                foreach (String file in dlg.FileNames)
                {
                    files.Add(file);
                }
            }
            dlg.Dispose();

            // A cancelled dialog leaves the list empty, and then nothing changes.
            if (files.Count == 0)
            {
                return;
            }

            // true with -1 makes AddPaths make the last grid row current. That row is the last
            // file added whenever at least one copy succeeded.
            AddPaths(files.ToArray(), true, -1);
            EnableButtons();
        }

        /// <summary>
        /// Rules: delete needs any selection, and view needs exactly one selected row. Move needs
        /// one selected row that is not already at that end, and process needs at least one row;
        /// the status label shows the row count.
        /// </summary>
        protected void EnableButtons()
        {
            var selectedCount = gridFiles.GetSelectedCount();
            labelNrFiles.Text = gridFiles.Rows.Count.ToString();
            btnDelete.Enabled = selectedCount > 0;
            btnView.Enabled = selectedCount == 1;
            // Example: with three rows and row 2 selected, move up is on (2 > 0) and move down is
            // off (2 < 3 - 1 is false). With no selection the index is -1, and both stay off.
            var selRowIndex = gridFiles.SelectedRows.Count > 0 ? gridFiles.SelectedRows[0].Index : -1;
            btnMoveUp.Enabled = (selectedCount == 1) && (selRowIndex > 0);
            btnMoveDown.Enabled = (selectedCount == 1) && (selRowIndex >= 0) && (selRowIndex < gridFiles.Rows.Count - 1);
            btnProcess.Enabled = gridFiles.Rows.Count > 0;
            mnuRemoveAll.Enabled = gridFiles.Rows.Count > 0;
            mnuRename.Enabled = selectedCount == 1;
            mnuRemove.Enabled = selectedCount > 0;
            mnuRemoveAll.Enabled = selectedCount > 0;
            mnuRename.Enabled = selectedCount == 1;
            mnuMoveUp.Enabled = (selectedCount == 1) && (selRowIndex > 0);
            mnuMoveDown.Enabled = (selectedCount == 1) && (selRowIndex >= 0) && (selRowIndex < gridFiles.Rows.Count - 1);
            mnuView.Enabled = selectedCount == 1;
            mnuProcessQueue.Enabled = gridFiles.Rows.Count > 0;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // The selected rows are deleted together, both from disk and from the grid, after a
            // single yes/no question.
            if (!(gridFiles.SelectedRows.Count > 0))
                return;

            var answer = MessageBox.Show(Resources.AskRemoveFileQueue, Resources.pluginTitle, MessageBoxButtons.YesNo);
            if (answer != DialogResult.Yes)
            {
                return;
            }


            // The rows are copied into a list first because removing them from the grid changes
            // SelectedRows while it is being walked.
            var selectedRows = new List<DataGridViewRow>();
            foreach (DataGridViewRow row in gridFiles.SelectedRows)
            {
                selectedRows.Add(row);
            }
            foreach (var row in selectedRows)
            {
                // File.Delete does not throw for a missing file, so a row whose file is already
                // gone is still removed. On the first failure the message is shown and the loop
                // stops: rows handled before it are gone, while that row and later ones stay.
                try
                {
                    File.Delete(queueFolder + "\\" + row.Cells[0].Value.ToString() + ".pdf");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return;
                }
                gridFiles.Rows.Remove(row);
            }
            gridFiles.ClearSelection();
            EnableButtons();
        }

        private void gridFiles_SelectionChanged(object sender, EventArgs e)
        {
            // Also fires when the move and add code set CurrentCell, so the buttons follow every
            // selection the code makes.
            EnableButtons();
        }

        /// <summary>
        /// The move only reorders grid rows and leaves the files alone. The grid order is the order
        /// in which btnProcess_Click hands files to the merge.
        /// </summary>
        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            if (gridFiles.SelectedRows.Count != 1)
                return;

            foreach (DataGridViewRow row in gridFiles.SelectedRows)
            {
                int r = row.Index;
                int replacementIndex = row.Index;
                // Example: rows A, B, C with B at index 1 give r = 2. Removing index 1 leaves A,
                // C, inserting a blank row at 2 gives A, C, blank, and copying B in gives A, C, B.
                if (r + 1 < gridFiles.Rows.Count)
                {
                    r++;
                    gridFiles.Rows.RemoveAt(replacementIndex);
                    gridFiles.Rows.Insert(r, 1);
                    // The removed row object still holds its value, which is copied into the blank
                    // row inserted at the new index.
                    gridFiles.Rows[r].Cells[0].Value = row.Cells[0].Value;
                    // Making the moved row current selects it, given full-row selection, so
                    // repeated clicks keep moving the same file.
                    gridFiles.CurrentCell = gridFiles.Rows[r].Cells[0];
                }
            }
            EnableButtons();
        }

        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            if (gridFiles.SelectedRows.Count != 1)
                return;

            foreach (DataGridViewRow row in gridFiles.SelectedRows)
            {
                int r = row.Index;
                int replacementIndex = row.Index;
                // Example: with B at index 1, r becomes 0. Removing B leaves A, C, inserting at 0
                // gives blank, A, C, and copying B in gives B, A, C.
                if (r - 1 >= 0)
                {
                    r--;
                    gridFiles.Rows.RemoveAt(replacementIndex);
                    gridFiles.Rows.Insert(r, 1);
                    gridFiles.Rows[r].Cells[0].Value = row.Cells[0].Value;
                    gridFiles.CurrentCell = gridFiles.Rows[r].Cells[0];
                }
            }
            EnableButtons();
        }

        private void btnView_Click(object sender, EventArgs e)
        {
            ViewSelectedFile();
        }

        /// <summary>
        /// The merge output goes on to the processing chain only when Merge returns a path that is
        /// not empty. When a merge of queued files fails, the queue keeps its files; otherwise the
        /// queue is cleared and the form hidden.
        /// </summary>
        private void ProcessQueueFiles(
            MergeFiles mergeFiles)
        {
            string outputFilePath = mergeFiles.Merge();
            if (outputFilePath.Length > 0)
            {
                MyUtils.ShowOptions();
                List<string> outputFilePaths = new List<string>();
                outputFilePaths.Add(outputFilePath);
                // The merged file goes on as a one-element array.
                MyUtils.ProcessFiles(outputFilePaths.ToArray(), false, Handle, true, true);
            }
            else if (mergeFiles.paths.Count > 0)
            {
                // The merge failed: the queue keeps its files.
                return;
            }
            // ClearQueue deletes each queued file, and any file it cannot delete keeps its row;
            // Close then only hides the form.
            ClearQueue();
            Close();
        }

        /// <summary>
        /// The checks run in order, and the first that fails returns before anything is merged.
        /// </summary>
        private void btnProcess_Click(object sender, EventArgs e)
        {
            //must have default printer
            if (MyUtils.currentPrinter == null)
            {
                MessageBox.Show(new ForeWnd(), Resources.InvalidPrinters, Resources.pluginTitle);
                return;
            }

            //must have available plugins
            if (!MyUtils.HasAvailablePlugins(true))
            {
                return;
            }

            //must have chains
            if (!MyUtils.HasChains(true))
            {
                return;
            }

            //must have chain plugins
            if (!MyUtils.HasChainPlugins(true))
            {
                return;
            }

            MergeFiles mergeFiles = new MergeFiles();
            // Paths are added in grid order, so the move buttons decide the order in which files
            // reach the merge.
            for (int fileIndex = 0; fileIndex < gridFiles.Rows.Count; fileIndex++)
            {
                mergeFiles.AddFile(QueueFolder + "\\" + gridFiles.Rows[fileIndex].Cells[0].Value.ToString() + ".pdf");
            }
            ProcessQueueFiles(mergeFiles);

            // Runs whether or not the merge succeeded.
            MyUtils.SetDropZoneVisible(true);
        }

        /// <summary>
        /// Unlike the delete button, this method asks nothing and goes on past failures. It removes
        /// only the rows whose file was deleted, and the failed ones stay queued.
        /// </summary>
        public void ClearQueue()
        {
            var items = new List<DataGridViewRow>();
            foreach (DataGridViewRow row in gridFiles.Rows)
            {
                var deleted = false;
                try
                {
                    File.Delete(queueFolder + "\\" + row.Cells[0].Value.ToString() + ".pdf");
                    deleted = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

                if (deleted)
                    items.Add(row);
            }

            foreach (var item in items)
            {
                gridFiles.Rows.Remove(item);
            }
            EnableButtons();
        }

        /// <summary>
        /// Asks once and then removes every row, not only the selected ones, but a selected row
        /// must exist before it starts. It stops at the first file that fails to delete, as
        /// btnDelete_Click does.
        /// </summary>
        private void mnuRemoveAll_Click(object sender, EventArgs e)
        {
            if (!(gridFiles.SelectedRows.Count > 0))
                return;

            var answer = MessageBox.Show(Resources.AskRemoveFileQueue, Resources.pluginTitle, MessageBoxButtons.YesNo);
            if (answer != DialogResult.Yes)
            {
                return;
            }

            var selectedRows = new List<DataGridViewRow>();
            foreach (DataGridViewRow row in gridFiles.Rows)
            {
                selectedRows.Add(row);
            }
            foreach (var row in selectedRows)
            {
                try
                {
                    File.Delete(queueFolder + "\\" + row.Cells[0].Value.ToString() + ".pdf");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return;
                }
                gridFiles.Rows.Remove(row);
            }
            EnableButtons();
        }

        #endregion [ buttons ]

        #region [ gridFiles ]

        /// <summary>
        /// A form-wide key filter: Delete (unless a name is being edited) and Insert act like the
        /// toolbar buttons. F2 starts a rename only when exactly one row is selected; otherwise the
        /// key goes on to the control as usual.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            const Int32 WM_KEYDOWN = 0x0100;
            const Int32 WM_KEYUP = 0x0101;

            // Returning true swallows the key, so the focused control never sees it; false lets it
            // through.
            if (m.Msg == WM_KEYDOWN)
            {
                // While a name is being edited, Delete is left to the text box, so it erases
                // characters instead of files.
                if ((int)m.WParam == (int)Keys.Delete && !gridFiles.IsCurrentCellInEditMode)
                {
                    btnDelete.PerformClick();
                    return true;
                }
                if ((int)m.WParam == (int)Keys.Insert)
                {
                    btnInsert.PerformClick();
                    return true;
                }
                if ((int)m.WParam == (int)Keys.F2)
                {
                    if (StartEdit())
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The flag is set only around BeginEdit, because CellBeginEdit is raised inside that call.
        /// Once the flag is cleared, any other attempt to edit is cancelled. The return value tells
        /// PreFilterMessage whether F2 was used.
        /// </summary>
        private bool StartEdit()
        {
            if (gridFiles.GetSelectedCount() == 1)
            {
                startingEdit = true;
                gridFiles.BeginEdit(true);
                startingEdit = false;
                return true;
            }
            else
                return false;
        }

        private void mnuRename_Click(object sender, EventArgs e)
        {
            // The result is ignored: with no single selected row, nothing happens.
            StartEdit();
        }

        private void gridFiles_DragDrop(object sender, DragEventArgs e)
        {
            // FileDrop data is an array of path strings. It goes to AddPaths unfiltered, and
            // AddPaths skips any path that is not a PDF.
            if (e.Data.GetDataPresent(DataFormats.FileDrop) == true)
            {
                var files = e.Data.GetData(DataFormats.FileDrop);
                if (files != null)
                {
                    var paths = new List<string>();
                    foreach (var item in (System.Collections.IEnumerable)files)
                    {
                        paths.Add(item.ToString());
                    }
                    // select is false, so a drop leaves the current row where it was.
                    AddPaths(paths.ToArray(), false, 0);
                    EnableButtons();
                }
            }
        }

        /// <summary>
        /// Copies each PDF path into the queue folder and adds a row for each copy that succeeded.
        /// indexToSelect is used only when select is true, and -1 there means the last row.
        /// </summary>
        public void AddPaths(
            string[] paths,
            bool select,
            int indexToSelect)
        {
            foreach (var path in paths)
            {
                // The comparison is made in lower case, so ".PDF" also passes and every other
                // extension is skipped.
                if (Path.GetExtension(path).ToLower() != ".pdf")
                {
                    continue;
                }

                // Example: if report.pdf is already queued, report(1).pdf is tried, then
                // report(2).pdf, and so on; the first free name is used. The row shows that name,
                // such as "report(1)".
                string filePath = QueueFolder + "\\" + Path.GetFileName(path);
                if (File.Exists(filePath))
                {
                    for (int n = 1; ; n++)
                    {
                        string filePath2 = QueueFolder + "\\" + Path.GetFileNameWithoutExtension(path) + "(" + n.ToString() + ")" + Path.GetExtension(path);
                        if (File.Exists(filePath2))
                        {
                            continue;
                        }
                        else
                        {
                            filePath = filePath2;
                            break;
                        }
                    }
                }
                // A failed copy shows its message and skips only that path, with no row added.
                try
                {
                    File.Copy(path, filePath);
                }
                catch (Exception x)
                {
                    MessageBox.Show(x.Message);
                    continue;
                }
                gridFiles.Rows.Add(new Object[] { Path.GetFileNameWithoutExtension(filePath) });
            }

            if (select && (gridFiles.Rows.Count > 0))
            {
                if (indexToSelect == -1)
                {
                    indexToSelect = gridFiles.Rows.Count - 1;
                }

                // An index past the last row selects nothing.
                if (indexToSelect < gridFiles.Rows.Count)
                {
                    var row = gridFiles.Rows[indexToSelect];
                    gridFiles.CurrentCell = row.Cells[0];
                }
            }
        }

        /// <summary>
        /// The Copy effect is shown once at least one dropped path ends in .pdf. Otherwise the
        /// effect is left as it came.
        /// </summary>
        private void gridFiles_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop) == true)
            {
                var files = e.Data.GetData(DataFormats.FileDrop);
                if (files != null)
                {
                    foreach (var item in (System.Collections.IEnumerable)files)
                    {
                        if (Path.GetExtension(item.ToString()).ToLower() == ".pdf")
                        {
                            e.Effect = DragDropEffects.Copy;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Repeats the DragEnter test while the pointer moves over the grid.
        /// </summary>
        private void gridFiles_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop) == true)
            {
                var files = e.Data.GetData(DataFormats.FileDrop);
                if (files != null)
                {
                    foreach (var item in (System.Collections.IEnumerable)files)
                    {
                        if (Path.GetExtension(item.ToString()).ToLower() == ".pdf")
                        {
                            e.Effect = DragDropEffects.Copy;
                            break;
                        }
                    }
                }
            }
        }

        private void gridFiles_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Row index -1 is the column header, which has no file.
            if (e.RowIndex < 0)
                return;
            ViewSelectedFile();
        }

        /// <summary>
        /// Opens the first selected file with Process.Start, which passes the path to the program
        /// the system links to PDF files.
        /// </summary>
        private void ViewSelectedFile()
        {
            if (gridFiles.SelectedRows.Count > 0)
            {
                Process.Start(queueFolder + "\\" + gridFiles.SelectedRows[0].Cells[0].Value.ToString() + ".pdf");
            }
        }


        #endregion [ gridFiles ]

        #region [ utilities ]
        /// <summary>
        /// The title is the printer text followed by the queue resource text.
        /// </summary>
        public void SetTitle(string printer)
        {
            this.Text = printer + " " + eDocDropZone.Properties.Resources.fileQueue;
        }
        #endregion [ utilities ]

        #region [ cell edit ]
        /// <summary>
        /// Renames the file on disk after an edit. gridFiles.Tag holds the old name, saved by
        /// gridFiles_CellBeginEdit.
        /// </summary>
        private void gridFiles_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            string old = gridFiles.Tag.ToString();
            string current = gridFiles.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();

            // Names that differ only in case count as unchanged, so no file is renamed.
            if (current.ToLower() != old.ToLower())
            {
                // Example: renaming to "invoice" when invoice.pdf exists tries invoice(1).pdf,
                // then invoice(2).pdf, and so on. The cell is updated to the free name.
                if (File.Exists(queueFolder + "\\" + current + ".pdf"))
                {
                    for (int n = 1; ; n++)
                    {
                        string filePath2 = queueFolder + "\\" + current + "(" + n.ToString() + ").pdf";
                        if (File.Exists(filePath2))
                        {
                            continue;
                        }
                        else
                        {
                            current = current + "(" + n.ToString() + ")";
                            gridFiles.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = current;
                            break;
                        }
                    }
                }
                // If the move fails, the cell goes back to the old name, so the row still points
                // at the file on disk.
                try
                {
                    File.Move(queueFolder + "\\" + old + ".pdf", queueFolder + "\\" + current + ".pdf");
                }
                catch (Exception x)
                {
                    MessageBox.Show(x.Message);
                    gridFiles.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = old;
                }
            }
        }

        /// <summary>
        /// Cancels an edit that StartEdit did not begin; otherwise saves the name of the edited
        /// row for CellEndEdit and points the current cell at the selected row.
        /// </summary>
        private void gridFiles_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (!startingEdit)
            {
                e.Cancel = true;
                return;
            }
            // The old name is saved in the grid's Tag, where gridFiles_CellEndEdit reads it back
            // to know which file to rename.
            gridFiles.Tag = gridFiles.Rows[e.RowIndex].Cells[0].Value;
            if (gridFiles.GetSelectedCount() != 1)
            {
                return;
            }
            gridFiles.CurrentCell = gridFiles.SelectedRows[0].Cells[0];
        }

        private void gridFiles_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Hooks the key filter to the editing text box each time it is shown.
            e.Control.KeyPress += new KeyPressEventHandler(Control_KeyPress);
        }

        void Control_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Swallowing these typed characters, among them the path separators and '.', keeps the
            // name a single base name to which ".pdf" can be appended.
            string illegals = "\\/:?*<>|.;,";
            if (illegals.IndexOf(e.KeyChar) >= 0)
            {
                e.Handled = true;
            }

        }
        #endregion [ cell edit ]

        private void QueueForm_VisibleChanged(object sender, EventArgs e)
        {
            // Whenever the form is shown or hidden, it is kept from staying above other windows.
            this.TopMost = false;
        }

        #endregion [ events ]
    }
}
