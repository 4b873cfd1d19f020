// Stand-in for the PDF library "PdfNET" (namespace PdfNET) that eDocDropZone's MergeFiles calls:
// only the members it calls, each handing the work on to PDFsharp 6.2.4.
using System.Collections.Generic;
using PdfSharp.Pdf.IO;
using SharpDocument = PdfSharp.Pdf.PdfDocument;

namespace PdfNET
{
    /// <summary>One input of a merge: a display name and the PDF file's path.</summary>
    public class PdfMergeFile
    {
        public PdfMergeFile(string name, string path)
        {
            Name = name;
            Path = path;
        }

        public string Name { get; private set; }
        public string Path { get; private set; }
    }

    /// <summary>Document information written into the merged file.</summary>
    public class PdfMetadata
    {
        public string Title { get; set; }
        public string Subject { get; set; }
        public string Author { get; set; }
        public string Keywords { get; set; }
        public string Creator { get; set; }
    }

    public class PdfExportSettings
    {
        public PdfExportSettings()
        {
            Metadata = new PdfMetadata();
        }

        public PdfMetadata Metadata { get; private set; }
    }

    /// <summary>Appends the pages of every added file, in order, into one new PDF.</summary>
    public class PdfMerge
    {
        private readonly List<PdfMergeFile> files = new List<PdfMergeFile>();

        public PdfMerge()
        {
            PdfExportSettings = new PdfExportSettings();
        }

        public PdfExportSettings PdfExportSettings { get; private set; }

        public void Add(PdfMergeFile file)
        {
            files.Add(file);
        }

        public void Process(string outPath)
        {
            using (SharpDocument output = new SharpDocument())
            {
                foreach (PdfMergeFile file in files)
                {
                    using (SharpDocument input = PdfReader.Open(file.Path, PdfDocumentOpenMode.Import))
                    {
                        foreach (PdfSharp.Pdf.PdfPage page in input.Pages)
                            output.AddPage(page);
                    }
                }
                PdfMetadata m = PdfExportSettings.Metadata;
                if (m.Title != null) output.Info.Title = m.Title;
                if (m.Subject != null) output.Info.Subject = m.Subject;
                if (m.Author != null) output.Info.Author = m.Author;
                if (m.Keywords != null) output.Info.Keywords = m.Keywords;
                if (m.Creator != null) output.Info.Creator = m.Creator;
                output.Save(outPath);
            }
        }
    }

    public static class PdfDocument
    {
        /// <summary>The document information of a PDF file under the keys Title, Subject, Author, Keywords and Creator.</summary>
        public static IDictionary<string, string> GetMetadata(string path)
        {
            using (SharpDocument doc = PdfReader.Open(path, PdfDocumentOpenMode.InformationOnly))
            {
                return new Dictionary<string, string>
                {
                    { "Title", doc.Info.Title },
                    { "Subject", doc.Info.Subject },
                    { "Author", doc.Info.Author },
                    { "Keywords", doc.Info.Keywords },
                    { "Creator", doc.Info.Creator },
                };
            }
        }
    }
}
