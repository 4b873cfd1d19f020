/*
 * Wraps one file path and exposes the path, its name without extension and its extension without
 * the dot; ToString also gives the bare name.
 */
using System;
using System.IO;

namespace eDocDropZone
{
    public class ESFXFile
    {
        private string filePath = "";
        public ESFXFile(string fPath)
        {
            this.filePath = fPath;
        }

        public string FileName
        {
            get
            {
                return Path.GetFileNameWithoutExtension(this.filePath);
            }            
        }

        public string Extension
        {
            get
            {
               string ext = Path.GetExtension(this.filePath);
               // GetExtension keeps the dot, so "a.esfx" gives ".esfx" and the trim leaves "esfx";
               // a path with no extension gives an empty string.
               ext = ext.Trim(new char[] { '.' });
               return ext;
            }
        }

        public string FilePath
        {
            get
            {
                return this.filePath;
            }
        }

        public override string ToString()
        {
            return Path.GetFileNameWithoutExtension(this.filePath);
        }
    }
}
