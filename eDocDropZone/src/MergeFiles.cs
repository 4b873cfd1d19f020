using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using PdfNET;

namespace eDocDropZone
{
    public class MergeFiles
    {
        public List<string> paths = new List<string>();

        public int AddFile(string path)
        {
            // Missing files are skipped silently. The return value is always the count after the
            // call, so an unchanged count means the file was not added.
            if (!File.Exists(path))
                return paths.Count;

            paths.Add(path);

            return paths.Count;
        }

        public string Merge()
        {
            string returnPdf = "";
            string outPath = "";
            string titleName = "";

            if (paths == null)
                return "";

            if (paths.Count == 0)
                return "";

            // Any failure is shown and returns an empty string, as empty input does; callers tell
            // the two apart by the paths count.
            try
            {
                PdfMerge merge = new PdfMerge();

                for (int i = 0; i < paths.Count; i++)
                {
                    merge.Add(new PdfMergeFile(Path.GetFileNameWithoutExtension(paths[i]), paths[i]));
                    // Only the first file sets the output name and the metadata; later files add
                    // pages only.
                    if (string.IsNullOrEmpty(titleName))
                    {
                        titleName = Path.GetFileNameWithoutExtension(paths[i]);
                        IDictionary<string, string> meta = PdfNET.PdfDocument.GetMetadata(paths[i]);
                        if (meta != null)
                        {
                            // Fills metadata from the first PDF
                            try { merge.PdfExportSettings.Metadata.Title = meta["Title"]; } catch { }
                            try { merge.PdfExportSettings.Metadata.Subject = meta["Subject"]; } catch { }
                            try { merge.PdfExportSettings.Metadata.Author = meta["Author"]; } catch { }
                            try { merge.PdfExportSettings.Metadata.Keywords = meta["Keywords"]; } catch { }
                            try { merge.PdfExportSettings.Metadata.Creator = meta["Creator"]; } catch { }
                        }
                    }
                }
                
                // The output is named after the first input and placed in the temp folder. For
                // example, "a.pdf" and "b.pdf" merge to "<temp>\a.pdf", so merging the same first
                // file twice overwrites the earlier result. An input at that path is never
                // deleted or overwritten: the name then takes the first "(n)" that no input has,
                // e.g. "<temp>\a(1).pdf".
                outPath = System.IO.Path.GetTempPath() + titleName + ".pdf";
                for (int n = 1; paths.Exists(p => string.Equals(Path.GetFullPath(p), Path.GetFullPath(outPath), System.StringComparison.OrdinalIgnoreCase)); n++)
                {
                    outPath = System.IO.Path.GetTempPath() + titleName + "(" + n.ToString() + ").pdf";
                }

                // Deletes if exists (it should not, but...)
                if (File.Exists(outPath))
                {
                    try
                    {
                        File.Delete(outPath);
                    }
                    catch
                    {
                    }
                }
                merge.Process(outPath);
                returnPdf = outPath;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return returnPdf;
        }
    }
}
