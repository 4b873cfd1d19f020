/*
 * Holds the user's drop-zone preferences and persists them under a per-user registry key. LoadReg
 * fills the public fields from that key and uses defaults for values that are missing. SaveReg
 * writes the fields back. Both methods swallow every exception, so a failure leaves the fields as
 * they were. GetLanguageID turns the language choice into an upper-case two-letter code, reading
 * the shared MyUtils.configParams instance rather than this object.
 */
using System;
using Microsoft.Win32;

namespace eDocDropZone
{
    public class ConfigParams
    {
        private string regPath = @"SOFTWARE\GalviVel\eDocDropZone";
        public string currentPrinterReg = "";
        public bool showDropZone = true;
        public bool enableFileQueue = false;
        public bool askOptions = false;
        public int language = -1;

        public ConfigParams()
            
        {
        }

        public void LoadReg()
        {
            try
            {
                // CreateSubKey opens the key or creates it, so on a first run every field gets its
                // default.
                using (RegistryKey mainKey = Registry.CurrentUser.CreateSubKey(regPath))
                {
                    currentPrinterReg = MyUtils.GetStringValue(mainKey, "current-printer", "");
                    showDropZone = MyUtils.GetBoolValue(mainKey, "show-drop-zone", true);
                    enableFileQueue = MyUtils.GetBoolValue(mainKey, "enable-file-queue", false);
                    askOptions = MyUtils.GetBoolValue(mainKey, "ask-options", false);
                    language = MyUtils.GetIntValue(mainKey, "lang", -1);
                    // Only 0 to 2 survive this check. A stored -1, an absent value or, for
                    // example, 5 all become 0, the operating-system language.
                    if (language <= -1 || language > 2) language = 0;
                    mainKey.Close();
                }
            }
            catch { }
        }

        public void SaveReg()
        {
            try
            {
                using (RegistryKey mainKey = Registry.CurrentUser.CreateSubKey(regPath))
                {
                    if (mainKey != null)
                    {
                        mainKey.SetValue("current-printer", currentPrinterReg);
                        // Booleans are stored as DWORD 1 or 0, and LoadReg reads them back through
                        // GetBoolValue.
                        mainKey.SetValue("show-drop-zone", (showDropZone ? 1 : 0));
                        mainKey.SetValue("enable-file-queue", (enableFileQueue ? 1 : 0));
                        mainKey.SetValue("ask-options", (askOptions ? 1 : 0));
                        mainKey.SetValue("lang", language);
                    }
                    mainKey.Close();
                }
            }
            catch { }
        }

        /// <summary>
        /// Choice 0 takes the UI language of the thread, and 1 and 2 force EN and DE. Any other
        /// value indexes MyUtils.languages and takes the first two letters of that culture's name.
        /// </summary>
        public string GetLanguageID()
        {
            string lngId = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToUpper();
            //En,De,Sp,Fr,It + Nl, Ro
            if (MyUtils.configParams.language == 0) // Use operating systems language
            {
                lngId = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToUpper();
            }
            else if (MyUtils.configParams.language == 1) // En
            {
                lngId = "EN";
            }
            else if (MyUtils.configParams.language == 2) // De
            {
                lngId = "DE";
            }
            else
            {
                if (MyUtils.configParams.language < MyUtils.languages.Count)
                {
                    lngId = MyUtils.languages[MyUtils.configParams.language].Culture.Name.Substring(0, 2).ToUpper();
                }
            }

            // Only the seven listed codes pass through unchanged. Any other code falls back to the
            // UI language of the thread. For example, a languages entry with culture "pt-BR" gives
            // "PT", which is then replaced by the system code.
            switch (lngId)
            {
                case "EN":
                    break;
                case "DE":
                    break;
                case "FR":
                    break;
                case "IT":
                    break;
                case "ES":
                    break;
                case "NL":
                    break;
                case "RO":
                    break;
                default:
                    lngId = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToUpper();
                    break;
            }

            return lngId;
        }
    }
}
