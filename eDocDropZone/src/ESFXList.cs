/*
 * Keeps the list of .esfx files for one printer and the name of the one marked current. Setting
 * Printer to a named printer asks the eDocPort Port object for the printer's layout-page settings,
 * takes the folder of the esf path found there and rescans it. ReloadEsfxFiles rescans, picks the
 * current file and stores its name under the printer's Standard registry key. CurrentEsfx reads
 * that value back on every get, so Printer must be set before it or either registry method is
 * used.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Interop.eDocPort;
using Microsoft.Win32;
using System.IO;

namespace eDocDropZone
{
   public class ESFXList : ICloneable
   {
      private List<ESFXFile> esfxFiles = new List<ESFXFile>();
      public List<ESFXFile> ESFXFiles
      {
         get
         {
            if (esfxFiles == null)
               esfxFiles = new List<ESFXFile>();
            return esfxFiles;
         }
      }

      private string esfFolder = "";
      public string EsfFolder
      {
         get
         {
            return esfFolder;
         }
      }

      private eDocPrinter printer = null;
      public eDocPrinter Printer
      {
         get
         {
            return printer;
         }
         set
         {
            printer = value;
            GetEsfFolder(value);
         }
      }

      /// <summary>
      /// Returns without rescanning when no printer or an empty name is set, or when no layout page
      /// is returned. An exception from the port is swallowed, and the scan then runs on whatever
      /// folder was already stored.
      /// </summary>
      private void GetEsfFolder(eDocPrinter printerInfo)
      {
         if (this.printer == null)
            return;

         printer = printerInfo;
         if (printer.Name == "")
            return;

         Port xPort = null;
         try
         {
            xPort = new Port();
         }
         catch
         {
         }

         try
         {
            xPort = new Port();
            if (xPort == null)
            {                   
               return;
            }
            LayoutPage lp = xPort.GetLayoutPage(printer.Name);
            if (lp == null)
            {                   
               return;
            }
            lp.ReadSettings();

            // Drops the last part of the stored path, e.g. "C:\Forms\x.esf" gives "C:\Forms".
            this.esfFolder = Path.GetDirectoryName(lp.esfFolder);
         }
         catch
         { }
         this.GetESFXFiles();
      }

      /// <summary>
      /// The copy gets a new list holding the same ESFXFile objects and shares the printer
      /// reference.
      /// </summary>
      public object Clone()
      {
         ESFXList xCopy = new ESFXList();
         xCopy.esfxFiles = new List<ESFXFile>(this.esfxFiles);
         xCopy.printer = this.printer;
         xCopy.esfFolder = this.esfFolder;
         xCopy.currentEsfx = this.currentEsfx;
         return xCopy;
      }

      public string CurrentEsfx
      {
         get
         {
            this.ReadRegCurrentEsfx();
            return this.currentEsfx;
         }
         set
         {
            this.currentEsfx = value;
         }
      }      

      /// <summary>
      /// A missing key makes OpenSubKey return null and the read throw, which is caught, so
      /// currentEsfx keeps its value; a missing value gives "".
      /// </summary>
      public void ReadRegCurrentEsfx()
      {
         string regPath = MyUtils.regPathEDoc + "\\" + printer.Name + "\\Standard";
         try
         {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(regPath))
            {
               this.currentEsfx = (string)key.GetValue("Esf", "");
               key.Close();
            }
         }
         catch
         {
         }
      }
      public void WriteRegCurrentEsfx()
      {
         string regPath = MyUtils.regPathEDoc + "\\" + printer.Name + "\\Standard";
         try
         {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regPath))
            {
               key.SetValue("Esf", this.currentEsfx);
               key.Close();
            }
         }
         catch
         {
         }
      }

      private string currentEsfx = "";

      public ESFXList()
      {

      }

      /// <summary>
      /// Rescans the folder, then picks the file whose name without extension matches the argument
      /// case-insensitively, so "Invoice.esfx" and "invoice" both select invoice.esfx; an empty
      /// argument picks the first file. With no match or no files the current name stays "", and
      /// the result is always written to the registry.
      /// </summary>
      public void ReloadEsfxFiles(string newCurrentEsfx)
      {
         ESFXFile newCurrentFile = new ESFXFile(newCurrentEsfx);
         this.currentEsfx = "";
         GetESFXFiles();
         foreach (ESFXFile esf in esfxFiles)
         {
            if (String.IsNullOrEmpty(newCurrentEsfx))
            {
               this.currentEsfx = esfxFiles[0].FileName;
            }
            else
            {
               if (esf.FileName.ToLower() == newCurrentFile.FileName.ToLower())
               {
                  this.currentEsfx = esf.FileName;
               }
            }
         }
         this.WriteRegCurrentEsfx();
      }
      private void GetESFXFiles()
      {
         this.esfxFiles.Clear();
         // An empty or invalid folder makes CreateDirectory throw, which is swallowed, and the
         // list stays empty.
         if (!Directory.Exists(esfFolder))
         {
            try
            {
               Directory.CreateDirectory(esfFolder);
            }
            catch
            {
            }
         }

         if (Directory.Exists(esfFolder))
         {
            string[] esfxEntries = null;
            try
            {
               esfxEntries = Directory.GetFiles(esfFolder, @"*.esfx");
            }
            catch
            { }
            if (esfxEntries != null)
            {
               if (esfxEntries.Length > 0)
               {
                  foreach (string s in esfxEntries)
                  {
                     if (File.Exists(s))
                        this.esfxFiles.Add(new ESFXFile(s));
                  }
               }
            }
         }
      }
   }
}
