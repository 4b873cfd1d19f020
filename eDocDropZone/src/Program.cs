using System;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace eDocDropZone
{
    /// <summary>
    /// The start: loads the settings, the interface language and the virtual printers (the first
    /// one is current when none matches the stored name), then runs the tray form with its drop
    /// zone until Exit, and saves the settings (the menu toggles change them without saving).
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            MyUtils.configParams.LoadReg();
            MyUtils.GetLanguages();
            // Index 0 is the system's language; the others are the cultures of MyUtils.languages.
            if (MyUtils.configParams.language > 0 && MyUtils.configParams.language < MyUtils.languages.Count)
            {
                Thread.CurrentThread.CurrentUICulture = MyUtils.languages[MyUtils.configParams.language].Culture;
            }

            MyUtils.ReadEDocPrintersInfo(true, true, true);
            if (MyUtils.currentPrinter == null)
            {
                if (MyUtils.eDocPrinters.Count > 0)
                {
                    MyUtils.currentPrinter = MyUtils.eDocPrinters[0];
                    MyUtils.configParams.currentPrinterReg = MyUtils.currentPrinter.Name;
                }
            }
            MyUtils.mainForm = new MainForm();
            MyUtils.SetShowDropZone();
            Application.Run(MyUtils.mainForm);
            MyUtils.configParams.SaveReg();
        }

        /// <summary>
        /// Reads the value IfFileExistsAction, the enum's integer as a string, e.g. "1" for
        /// autoNumber; askForAction when it is missing or unreadable.
        /// </summary>
        public static saveAsIfDestinatioExistsTypeEx GetIfFileExist(RegistryKey key)
        {
            try
            {
                int value = int.Parse(key.GetValue("IfFileExistsAction", "").ToString());
                if (Enum.IsDefined(typeof(saveAsIfDestinatioExistsTypeEx), value))
                {
                    return (saveAsIfDestinatioExistsTypeEx)value;
                }
            }
            catch
            {
            }
            return saveAsIfDestinatioExistsTypeEx.askForAction;
        }
    }
}
