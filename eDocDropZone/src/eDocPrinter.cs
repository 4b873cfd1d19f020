/*
 * Holds one eDoc printer's plugin chains, available plugins, file extensions, save-as and action
 * settings and ESFX file list, and moves the chain data between memory and the current user's
 * registry under the printer's Plugins key. ReadInfo gets the install folder from the eDocPort
 * Port object, then reads plugins, chains, extensions and settings and reloads the ESFX list.
 * WriteValues renumbers chain IDs where needed and saves chains, flags, settings and the current
 * ESFX name. Chains are stored as ChainCount plus one ChainN value each, holding tab-separated
 * name, description and plugin names, with a parallel 0/1 string for deleting processed files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace eDocDropZone
{
   public class eDocPrinter : ICloneable
   {
      #region members
      private string name = "";
      public string Name
      {
         set
         {
            name = value;
            // Each assignment re-points the ESFX list at this printer, which re-reads its esf
            // folder and rescans it; with an empty name that step returns at once, as in the
            // constructor.
            esfxList.Printer = this;
         }
         get
         {
            return this.name;
         }
      }

      public List<eDocChain> Chains { set; get; }

      public List<eDocPlugin> AvailablePlugins { set; get; }

      public eDocChain CurrentChain { set; get; }

      public bool HasDeletedChains { set; get; }

      public bool AskChain { set; get; }

      public bool EnablePlugin { set; get; }

      public string PrinterInstallFolder { get; set; }

      /// <summary>
      /// Field initializers run before the constructor body, so this list already exists when the
      /// constructor's Name assignment reaches it.
      /// </summary>
      public ESFXList esfxList = new ESFXList();

      public SaveAsSettings saveAsSettings = new SaveAsSettings();

      public ActionSettings actionSetts = new ActionSettings();
      #endregion

      public eDocPrinter()
      {
         this.Name = "";
         this.Chains = new List<eDocChain>();
         this.AvailablePlugins = new List<eDocPlugin>();
         PluginExtensions = new List<string>();
         CurrentChain = null;
         HasDeletedChains = false;
         this.PrinterInstallFolder = "";
         this.esfxList.Printer = this;
      }

      /// <summary>
      /// Returns without reading anything when the name is empty or the Port object can't be
      /// created. The install folder must be fetched first, since ReadAvailablePlugins returns at
      /// once without it; that method appends to AvailablePlugins rather than clearing it.
      /// </summary>
      public void ReadInfo()
      {
         if (String.IsNullOrEmpty(this.name))
            return;
         Interop.eDocPort.Port xPort = null;
         try
         {
            xPort = new Interop.eDocPort.Port();            
         }
         catch
         {
         }
         if (xPort == null)
            return;

         this.PrinterInstallFolder = xPort.GetInstallFolder(this.name);

         ReadAvailablePlugins();
         ReadChainsInfo();
         this.GetPluginExts();
         ReadChainsInfo();
         this.saveAsSettings.ReadInfoReg(this.name);
         this.actionSetts.ReadInfoSettings(this.name);

         esfxList.Printer = this;
         esfxList.ReadRegCurrentEsfx();
         // With no file matching the stored name, the first file becomes current only when the
         // stored name is empty; otherwise none is current, and that result is written back.
         esfxList.ReloadEsfxFiles(esfxList.CurrentEsfx);
      }

      private void ReadAvailablePlugins()
      {
         if (String.IsNullOrEmpty(this.Name))
            return;
         if (String.IsNullOrEmpty(this.PrinterInstallFolder))
            return;
         string strFolder = this.PrinterInstallFolder.TrimEnd('\\');
         strFolder += "\\Plugins";
         
         DirectoryInfo diFolder = new DirectoryInfo(strFolder);
         if (!diFolder.Exists)
            return;
         string pattern = "*.ini";
         // Only the top level of the Plugins folder is searched; each .ini file becomes one plugin
         // named after the file.
         FileInfo[] fileInfo = diFolder.GetFiles(pattern, SearchOption.TopDirectoryOnly);
         if (fileInfo.Length == 0)
            return;

         foreach (FileInfo fi in fileInfo)
         {
            string strFile = fi.Name;//ie:   eDocight2_v1.3.ini
            string pluginName = strFile.Remove(strFile.Length - 4);// = 'eDocight2_v1.3'
            eDocPlugin plugin = new eDocPlugin();
            plugin.Printer = this.name;
            plugin.Name = pluginName;
            plugin.LoadFromIni(fi.FullName);
            this.AvailablePlugins.Add(plugin);
         }
      }

      /// <summary>
      /// Gives true when the list has at least one plugin; the message box appears only when there
      /// is none and showMessage is set, so callers can test quietly.
      /// </summary>
      public Boolean HasAvailablePlugins(Boolean showMessage)
      {
         if (AvailablePlugins == null)
            ReadAvailablePlugins();

         Boolean noAvailablePlugins = false;
         if (AvailablePlugins == null)
         {
            noAvailablePlugins = true;
         }
         else
         {
            if (AvailablePlugins.Count == 0)
            {
               noAvailablePlugins = true;
            }
         }
         if (noAvailablePlugins & showMessage)
         {
            MessageBox.Show(new ForeWnd() , eDocDropZone.Properties.Resources.AvailablePuginsError,
                  eDocDropZone.Properties.Resources.pluginTitle);
         }
         return !noAvailablePlugins;
      }

      public override string ToString()
      {
         return this.Name;
      }

      /// <summary>
      /// Unlike ReadInfo, this leaves the install folder and ESFX list alone and clears the plugin
      /// list before rescanning, so it relies on PrinterInstallFolder already being set; if that is
      /// empty, AvailablePlugins ends up empty.
      /// </summary>
      public void Load()
      {
         ReadChainsInfo();
         GetAvailablePlugins();
         GetPluginExts();
         saveAsSettings.ReadInfoReg(name);
         actionSetts.ReadInfoSettings(name);
      }

      public List<string> PluginExtensions { get; set; }

      /// <summary>
      /// Builds one '0' or '1' per named chain in list order, e.g. three chains with only the
      /// second deleting processed files give "010"; ReadChainsInfo reads them in the same order.
      /// </summary>
      string GetDeletedProccessed()
      {
         string deleted = "";
         foreach (eDocChain c in Chains)
         {
            if (c == null)
               continue;
            if (c.Name.Length == 0)
               continue;
            if (c.DelProc)
               deleted += "1";
            else
               deleted += "0";
         }
         return deleted;
      }

      /// <summary>
      /// Empties the existing list in place, so any other holder of the same list sees it empty
      /// too; a null list is replaced by a new one.
      /// </summary>
      public void RemoveChains()
      {
         if (Chains == null)
            Chains = new List<eDocChain>();
         while (Chains.Count > 0)
         {
            Chains.RemoveAt(0);
         }
      }      

      /// <summary>
      /// Writes only the Current chain value. After deletions the IDs are renumbered from list
      /// position, so the third entry becomes Chain3 even if the second is unnamed and skipped; the
      /// renumbered IDs reach the ChainN values only when WriteValues runs.
      /// </summary>
      public void WriteCurrentChain()
      {
         string regPath = MyUtils.regPathEDoc + "\\" + this.Name + "\\Plugins";
         string curChainID = "";
         if (this.HasDeletedChains)
         {
            for (int i = 1; i <= Chains.Count; i++)
            {
               eDocChain xChain = Chains[i - 1];
               if (xChain == null)
                  continue;
               if (xChain.Name.Length == 0)
                  continue;
               xChain.ID = "Chain" + i.ToString();
               if (xChain == CurrentChain)
               {
                  curChainID = xChain.ID;
               }
            }
         }
         else
         {
            if (CurrentChain != null)
               curChainID = CurrentChain.ID;
         }
         // With chains but no current one, Chain1 is stored; an empty list stores an empty ID.
         if (curChainID == "")
         {
            if (Chains.Count > 0)
            {
               curChainID = "Chain1";
            }
         }
         
         using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regPath))
         {
            key.SetValue("Current chain", curChainID);
            key.Close();
         }
      }      

      public void WriteValues()
      {
         string regPath = MyUtils.regPathEDoc + "\\" + this.Name + "\\Plugins";

         string curChainID = "";
         if (CurrentChain != null)
         {
            curChainID = CurrentChain.ID;
         }
         // Chains read past a gap in the stored numbering keep IDs beyond the count, and a chain
         // made since (numbered count + 1) may share one: those are renumbered as after deletions.
         bool renumber = this.HasDeletedChains;
         // freeIDs starts as Chain1..ChainN for N list entries, and each named chain removes its
         // own ID. A failed removal marks an ID outside that range or a second chain with the same
         // ID; e.g. IDs Chain1, Chain4, Chain3 fail on Chain4 and are renumbered to Chain1,
         // Chain2, Chain3.
         List<string> freeIDs = new List<string>();
         for (int i = 1; i <= Chains.Count; i++)
            freeIDs.Add("Chain" + i.ToString());
         foreach (eDocChain xChain in Chains)
         {
            if (xChain != null && xChain.Name.Length > 0 && !freeIDs.Remove(xChain.ID))
               renumber = true;
         }
         if (renumber)
         {
            for (int i = 1; i <= Chains.Count; i++)
            {
               eDocChain xChain = Chains[i-1];
               if (xChain == null)
                  continue;
               if (xChain.Name.Length == 0)
                  continue;
               xChain.ID = "Chain" + i.ToString();
               if (xChain == CurrentChain)
               {
                  curChainID = xChain.ID;
               }
            }
         }
         if (curChainID == "")
         {
            if (Chains.Count > 0)
            {
               curChainID = "Chain1";
            }
         }
         // Runs after any renumbering, so each chain saves while holding its final ID.
         foreach (eDocChain chain in Chains)
         {
            chain.SaveRegChain();
         }
         using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regPath))
         {
            int xCount = 0;
            if (Chains != null)
            {
               xCount = Chains.Count;
            }
            // ChainCount is the full list length, counting unnamed entries that get no ChainN
            // value. ReadChainsInfo reads Chain1 up to this count and skips gaps, so values beyond
            // it left from a longer earlier list are ignored.
            key.SetValue("Delete processed", GetDeletedProccessed());
            key.SetValue("ChainCount", xCount);
            key.SetValue("Current chain", curChainID);

            // Booleans are stored as 0/1 integers, which ReadChainsInfo casts back to int.
            key.SetValue("Ask Chain", AskChain ? 1 : 0);
            key.SetValue("EnablePlugin", EnablePlugin ? 1 : 0);

            foreach (eDocChain chain in Chains)
            {
               if (chain == null)
                  continue;
               if (chain.Name.Length == 0)
                  continue;
               string key_Name = chain.ID;
               // Every part ends in a tab, e.g. "Mail\tSend\tzip\t", which splits to Mail, Send,
               // zip and an empty last token that the reader skips; a tab inside a name or
               // description would shift the fields.
               string key_Value = chain.Name + "\t" +
                                  chain.Description + "\t";
               if (chain.Plugins != null)
               {
                  foreach (eDocPlugin pi in chain.Plugins)
                  {
                     key_Value += pi.Name + "\t";
                  }
               }
               key.SetValue(key_Name, key_Value);
            }
            key.Close();
         }

         this.saveAsSettings.WriteValues(this.name);
         this.actionSetts.WriteValues(this.name);

         this.esfxList.WriteRegCurrentEsfx();
      }      

      /// <summary>
      /// Looks at the registry, not the in-memory list: returns the first N from 1 to ChainCount
      /// whose ChainN value is missing or empty, else ChainCount + 1. E.g. ChainCount 3 with Chain2
      /// empty gives 2. A null list is replaced and gives 1 without reading the registry.
      /// </summary>
      public int GetNewChainID()
      {
         if (Chains == null)
         {
            Chains = new List<eDocChain>();
            return 1;
         }
         else
         {
            int count = 0;
            string regKey = MyUtils.regPathEDoc + "\\" + this.Name + "\\Plugins";
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regKey))
            {
               // A missing or non-integer count is treated as 0.
               try { count = (int)key.GetValue("ChainCount", 0); }
               catch { }

               for (int i = 1; i <= count; i++)
               {
                  string temp = "";
                  string Id = "";
                  Id = "Chain" + i.ToString();
                  try { temp = (string)key.GetValue(Id, ""); }
                  catch { }

                  if (temp.Length == 0)
                  {
                     key.Close();
                     return i;
                  }
               }
               key.Close();
            }
            return count + 1;
         }
      }

      /// <summary>
      /// The list object is reused, but CurrentChain is not reset: when no stored ID matches, a
      /// CurrentChain from an earlier read stays set and the first-chain fallback below does not
      /// run.
      /// </summary>
      public void ReadChainsInfo()
      {
         if (Chains == null)
         {
            Chains = new List<eDocChain>();
         }
         else
         {
            //remove existing chains
            Chains.Clear();
         }


         int count = 0;
         int value = 0;
         string chainName = "";
         string chainDescr = "";
         string storedCurrentChain = "";

         string regKey = MyUtils.regPathEDoc + "\\" + this.Name + "\\Plugins";
        
         string deleteProcessed = "";

         using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regKey))
         {
            try { count = (int)key.GetValue("ChainCount", 0); }
            catch { }

            try
            {
               // Read under the name the writers store it with.
               value = (int)key.GetValue("Ask Chain", 0);
               this.AskChain = (value == 0) ? false : true;
            }
            catch { }

            try
            {
               // A missing EnablePlugin value means enabled, while a missing Ask Chain value means
               // off.
               value = (int)key.GetValue("EnablePlugin", 1);
               this.EnablePlugin = (value == 0) ? false : true;
            }
            catch { }

            try
            {
               deleteProcessed = (string)key.GetValue("Delete processed", "0");
            }
            catch { }

            try
            {
               // The default is an int, so a missing value makes the string cast throw and leaves
               // storedCurrentChain as "".
               storedCurrentChain = (string)key.GetValue("Current chain", 0);
            }
            catch { }


            // Missing, empty or non-string ChainN values are skipped, so numbering gaps left by
            // deletions are allowed.
            for (int i = 1; i <= count; i++)
            {
               chainName = "";
               string curChainId = "";
               string chainValue;
               curChainId = "Chain" + i.ToString();
               try
               {
                  chainValue = (string)key.GetValue(curChainId, "");
               }
               catch
               {
                  continue;
               }
               if (chainValue.Length == 0)
               {
                  continue;
               }
               //create chain
               eDocChain xChain = new eDocChain();
               // Fewer than two tokens means no tab at all; a chain written with no plugins still
               // splits into three tokens and is kept, with no plugins added.
               string[] tokens = chainValue.Split('\t');
               //if chain has no plugin => bypass
               if (tokens.Length <= 1)
                  continue;

               if (tokens.Length > 1)
               {
                  chainName = tokens[0];
                  chainDescr = tokens[1];
               }
               if (chainName == "")
                  continue;


               for (int j = 2; j < tokens.Length; j++)
               {
                  string pluginName = tokens[j];
                  if (pluginName.Length == 0)
                     continue;


                  eDocPlugin xPlugin = new eDocPlugin();
                  xPlugin.Printer = this.Name;
                  xPlugin.eDocPrn = this;
                  xPlugin.Chain = chainName;

                  
                  xPlugin.Name = pluginName;
                  // A plugin whose ini can't be loaded is left out, but the chain is still kept.
                  if (xPlugin.LoadFromIni(this))
                  {
                     xChain.Plugins.Add(xPlugin);
                  }
               }
               xChain.ID = curChainId;
               // The stored current-chain ID is matched case-insensitively.
               if (storedCurrentChain.ToLower() == curChainId.ToLower())
               {
                  this.CurrentChain = xChain;
               }
               xChain.Printer = this;
               xChain.Name = chainName;
               xChain.Description = chainDescr;
               xChain.DelProc = false;
               // The delete-processed string has one character per named chain in list order (see
               // GetDeletedProccessed), so a chain's character is at the count of chains added
               // before it; a chain without one keeps its processed files.
               if (Chains.Count < deleteProcessed.Length)
               {
                  char delProc = deleteProcessed[Chains.Count];
                  if (delProc == '1')
                  {
                     xChain.DelProc = true;
                  }
               }
               //add chain to printer chains
               Chains.Add(xChain);
               // Loaded only after the ID, printer and name are set and the chain is in the list.
               xChain.LoadRegChain();
            }
            // Falls back to the first chain read and stores its ID right away, so the registry
            // names a current chain even before anything is saved.
            if (CurrentChain == null)
            {
               if (Chains != null)
               {
                  if (Chains.Count > 0)
                  {
                     this.CurrentChain = Chains[0];                     
                     key.SetValue("Current chain",CurrentChain.ID);
                  }                  
               }
            }

            key.Close();
         }
      }

      /// <summary>
      /// Unlike ReadAvailablePlugins, this clears the list first, so repeated calls don't add
      /// duplicates. A null or blank name leaves the list untouched, while a missing install folder
      /// or Plugins folder leaves it empty.
      /// </summary>
      public void GetAvailablePlugins()
      {
         if (this.Name == null) return;
         if (this.Name.Trim() == "") return;
         if (AvailablePlugins == null)
         {
            AvailablePlugins = new List<eDocPlugin>();
         }
         else
         {
            AvailablePlugins.Clear();
         }
         if (this.PrinterInstallFolder == "")
            return;

         string strFolder = this.PrinterInstallFolder.TrimEnd('\\');
         strFolder += "\\Plugins";
         DirectoryInfo diFolder = new DirectoryInfo(strFolder);
         if (!diFolder.Exists)
            return;


         string pattern = "*.ini";
         FileInfo[] fileInfo = diFolder.GetFiles(pattern, SearchOption.TopDirectoryOnly);
         if (fileInfo.Length == 0)
            return;

         foreach (FileInfo fi in fileInfo)
         {
            string strFile = fi.Name;//ie:   eDocight2_v1.3.ini
            string pluginName = strFile.Remove(strFile.Length - 4);// = 'eDocight2_v1.3'
            eDocPlugin plugin = new eDocPlugin();
            plugin.Printer = this.Name;
            plugin.Name = pluginName;
            plugin.LoadFromIni(fi.FullName);
            this.AvailablePlugins.Add(plugin);
         }
      }

      /// <summary>
      /// Replaces the list with a fixed set of 11 extensions, lowercase and without dots.
      /// </summary>
      public void SetAllEdocExts()
      {
         while (PluginExtensions.Count > 0)
         {
            PluginExtensions.RemoveAt(0);
         }
         PluginExtensions.Add("pdf");
         PluginExtensions.Add("tif");
         PluginExtensions.Add("tiff");
         PluginExtensions.Add("jpg");
         PluginExtensions.Add("bmp");
         PluginExtensions.Add("png");
         PluginExtensions.Add("pcx");
         PluginExtensions.Add("pcl");
         PluginExtensions.Add("ps");
         PluginExtensions.Add("eps");
         PluginExtensions.Add("swf");
      }
      /// <summary>
      /// Skips an extension already present in any letter case, e.g. "PDF" when "pdf" is listed,
      /// and otherwise adds it as given.
      /// </summary>
      private void AddEdocExt(string extension)
      {
         foreach (string x in PluginExtensions)
         {
            if (x.ToLower() == extension.ToLower())
            {
               return;
            }
         }
         PluginExtensions.Add(extension);
      }

      /// <summary>
      /// Resets the extension list to pdf alone.
      /// </summary>
      private void GetPluginExts()
      {
         if (PluginExtensions == null)
         {
            PluginExtensions = new List<string>();
         }
         else
         {
            PluginExtensions.Clear();
         }

         this.PluginExtensions.Add("pdf");
      }

      /// <summary>
      /// Writes only the Ask Chain flag, as the 0/1 integer ReadChainsInfo expects.
      /// </summary>
      public void WriteAskChain()
      {
         string regPath = MyUtils.regPathEDoc + "\\" + this.Name + "\\Plugins";
         using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regPath))
         {
            key.SetValue("Ask Chain", this.AskChain?1:0);
            key.Close();
         }
      }

      #region ICloneable Members

      /// <summary>
      /// The chain and plugin lists are new lists that hold the same chain and plugin objects; only
      /// CurrentChain is cloned, and a printer without one gives a copy without one.
      /// </summary>
      public object Clone()
      {
         eDocPrinter xCopy = new eDocPrinter();
         xCopy.AskChain = this.AskChain;
         xCopy.AvailablePlugins = new List<eDocPlugin>(this.AvailablePlugins);
         xCopy.Chains = new List<eDocChain>(this.Chains);
         xCopy.CurrentChain = this.CurrentChain == null ? null : (eDocChain)this.CurrentChain.Clone();
         xCopy.esfxList = (ESFXList)this.esfxList.Clone();
         xCopy.EnablePlugin = this.EnablePlugin;
         xCopy.HasDeletedChains = this.HasDeletedChains;
         // Runs after the ESFX list is replaced, so the setter points the cloned list at the copy
         // instead of this printer and rescans its folder.
         xCopy.Name = this.name;
         xCopy.PluginExtensions = new List<string>(this.PluginExtensions);
         xCopy.PrinterInstallFolder = this.PrinterInstallFolder;
         xCopy.saveAsSettings = (SaveAsSettings)this.saveAsSettings.Clone();
         xCopy.actionSetts = (ActionSettings)this.actionSetts.Clone();
         return xCopy;
      }

      #endregion
   }
}
