/*
 * Sets a layout (an .esfx name) and/or a processing chain on one or more printers through the
 * eDocPort interop, driven by command-line arguments of the form KEY=value. Main reads DRIVER,
 * PRINTER, ESFX and CHAIN with GetParam. It then builds the target list either from a WMI lookup
 * of every printer using the given driver or from the single named printer. For each printer the
 * layout is applied before the chain, and each step creates its own Port object. Exceptions are
 * caught at every level and discarded, so the program writes no output and carries on with the
 * remaining printers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using Interop;

namespace ApplyEsfxAndChain
{
    class Program
    {
        static void Main(string[] args)
        {
            // All four values start empty rather than null, so the Length checks below treat an
            // absent argument the same as a key with nothing after it.
            string driverName = "";
            string printerName = "";
            string esfxName = "";
            string chainName = "";
            List<string> printerNames = new List<string>();

            if ((args != null) && (args.Length > 0)) {
                // Keys are tried in the order DRIVER, PRINTER, ESFX, CHAIN. Arguments matching
                // none are ignored, and a repeated key keeps its last value.
                foreach (var arg in args) {
                    string param = GetParam(arg, @"DRIVER=");
                    if (param != null) {
                        driverName = param;
                        continue;
                    }
                    param = GetParam(arg, @"PRINTER=");
                    if (param != null)
                    {
                        printerName = param;
                        continue;
                    }
                    param = GetParam(arg, @"ESFX=");
                    if (param != null)
                    {
                        esfxName = param;
                        continue;
                    }
                    param = GetParam(arg, @"CHAIN=");
                    if (param != null)
                    {
                        chainName = param;
                        continue;
                    }
                }
            }
            // A driver name takes precedence, so when both DRIVER and PRINTER are given, PRINTER
            // is ignored. With neither, the list stays empty and nothing is done.
            if ((driverName != null) && (driverName.Length > 0))
            {
                printerNames = GetPrintersFromDriverName(driverName);
            } 
            else if ((printerName != null) && (printerName.Length > 0))
            {
                printerNames.Add(printerName);
            }

            if (printerNames.Count > 0)
            {
                foreach (string printer in printerNames)
                {
                    // Either step is skipped when its argument was empty or missing.
                    if (esfxName.Length > 0)
                    {
                        try
                        {
                            ApplyEsfxToPrinter(printer, esfxName);

                        }
                        catch (Exception ex)
                        {
                        }

                    }
                    if (chainName.Length > 0)
                    {
                        try
                        {
                            ApplyChainToPrinter(printer, chainName);
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }
        }
        private static string GetParam(string arg, string param)
        {
            // Only the argument is upper-cased, and every caller passes an upper-case key, so keys
            // match case-insensitively. For example, esfx="Invoice" matches "ESFX=" and yields
            // Invoice, since Trim removes quotes from both ends.
            if ((arg.Length>=param.Length) && (arg.Substring(0, param.Length).ToUpper()==param))
            {
                // A bare key such as "CHAIN=" yields an empty string, not null, so the caller
                // still counts the argument as recognized.
                if (arg.Length == param.Length) { return ""; }
                return arg.Substring(param.Length).Trim('"');
            }
            return null;
        }

        private static void ApplyEsfxToPrinter(string printerName, string esfxName) {
            Interop.eDocPort.Port port = null;

            try
            {
                // If constructing the Port fails, port stays null and the check below skips all
                // work for this printer.
                port = new Interop.eDocPort.Port();
            }
            catch (Exception ex)
            {
            }
            try
            {
                if (port != null)
                {
                    Interop.eDocPort.LayoutPage LayoutP = port.GetLayoutPage(printerName);
                    if (LayoutP != null)
                    {
                        // Settings are loaded before esf is changed, so the change is made on top
                        // of the printer's current settings.
                        LayoutP.ReadSettings();

                        // Per prima cosa vede se l'esfx da impostare c'è nella printer e la applica
                        string p = Path.Combine(LayoutP.esfFolder, esfxName + ".esfx");

                        // For esfxName Invoice, the file looked for is Invoice.esfx inside the
                        // printer's esfFolder. It is applied only if present, but the default name
                        // is set and saved either way.
                        if (System.IO.File.Exists(p))
                        {
                            LayoutP.ApplyEsf(printerName, p);
                        }

                        // Poi lo imposta come default e fa il salvataggio
                        LayoutP.esf = esfxName;
                        LayoutP.WriteSettings();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        private static void ApplyChainToPrinter(string printerName, string chainName)
        {
            Interop.eDocPort.Port port = null;

            try
            {
                port = new Interop.eDocPort.Port();
            }
            catch (Exception ex)
            {
            }
            try
            {
                if (port != null)
                {
                    // If GetChainsManager returns null, the next call throws and the outer catch
                    // ends the method without changes.
                    Interop.eDocPort.ChainsManager Chains = port.GetChainsManager(printerName);
                    Chains.ReadSettings();
                    Chains.currentChain = chainName;
                    Chains.WriteSettings();
                }
            }
            catch (Exception ex)
            {

            }
        }

        private static List<string> GetPrintersFromDriverName(string driverName)
        {
            List<string> out_printerNames = new List<string>();

            try
            {
                // Queries every WMI Win32_Printer instance, and both using blocks dispose the
                // class and the result collection.
                using (System.Management.ManagementClass printers = new System.Management.ManagementClass("Win32_Printer"))
                using (System.Management.ManagementObjectCollection printersCollection = printers.GetInstances())
                {
                    foreach (System.Management.ManagementObject printer in printersCollection)
                    {
                        // Driver names are compared case-insensitively. Any exception while
                        // enumerating ends the scan, and the names gathered up to then are still
                        // returned.
                        if (printer.GetPropertyValue("DriverName").ToString().ToLower() == driverName.ToLower())
                        {
                            out_printerNames.Add(printer.GetPropertyValue("Name").ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {}

            return out_printerNames;
        }
    }
}
