/*
 * Runs the program's Main in-process with argument lists and checks what it leaves in the current
 * user's registry under each printer's section keys. Install writes a tab-separated printers file
 * into a fresh temporary folder and points PRINTERS_FILE at it, so the port sees only the printers
 * the test installs. Template, Set and Chains seed the settings, Run invokes Main, and Get reads
 * the results back.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

namespace Tests.Apply
{
    /// <summary>
    /// Runs ApplyEsfxAndChain from its Main, against the port and WMI stand-ins: a printers file of
    /// its own (PRINTERS_FILE) and the test run's registry. Each test uses printers of its own.
    /// </summary>
    public class ApplyTests
    {
        const string RegPath = @"Software\MAY Computer\eDocPrintPro\";
        const string Driver = "eDocPrintPro";
        /// <summary>
        /// xUnit makes one instance per test case, so each case gets its own folder and printers
        /// file.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "apply-" + Guid.NewGuid().ToString("N"));

        /// <summary>Installs the printers (name, driver pairs) with an esf folder each, and clears their settings.</summary>
        void Install(params string[] nameDriver)
        {
            Directory.CreateDirectory(root);
            string lines = "";
            for (int i = 0; i < nameDriver.Length; i += 2)
            {
                string name = nameDriver[i];
                Directory.CreateDirectory(Path.Combine(root, name, "Esf"));
                // One line per printer holding its name, its driver and the folder in which its
                // Esf folder was just made, separated by tabs.
                lines += name + "\t" + nameDriver[i + 1] + "\t" + Path.Combine(root, name) + "\n";
                // Passing false makes a missing key no error. Clearing the key means a null from
                // Get shows that this run wrote nothing.
                Registry.CurrentUser.DeleteSubKeyTree(RegPath + name, false);
            }
            File.WriteAllText(Path.Combine(root, "printers.txt"), lines);
            // The variable is process-wide, so the most recent Install decides which printers
            // every later port call sees.
            Environment.SetEnvironmentVariable("PRINTERS_FILE", Path.Combine(root, "printers.txt"));
        }

        void Template(string printer, string name)
        {
            // The template names a printer that is not installed. Resolution and Process can only
            // reach the target if the program applies the file to the printer it was asked for
            // rather than the one the file names.
            File.WriteAllText(Path.Combine(root, printer, "Esf", name + ".esfx"),
                "<eDocPrintPro Printer=\"Elsewhere\"><Standard Resolution=\"600\"/>" +
                "<Action Enabled=\"1\" Type=\"0\" Process=\"/bin/true\" CmdLine=\"%f\"/></eDocPrintPro>");
        }

        static void Set(string printer, string section, string name, object value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegPath + printer + "\\" + section))
                key.SetValue(name, value);
        }

        static object Get(string printer, string section, string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegPath + printer + "\\" + section))
                return key == null ? null : key.GetValue(name);
        }

        /// <summary>Chains "Daily" (Chain1, current) and "Ocr" (Chain2).</summary>
        static void Chains(string printer)
        {
            Set(printer, "Plugins", "ChainCount", 2);
            Set(printer, "Plugins", "Chain1", "Daily\tEvery day\tMerge\t");
            Set(printer, "Plugins", "Chain2", "Ocr\tText\tOcr\t");
            Set(printer, "Plugins", "Current chain", "Chain1");
        }

        static void Run(params string[] args)
        {
            // Main is non-public, so it is found with NonPublic binding. The string array is
            // wrapped in an object[] because Invoke takes the list of Main's arguments.
            Assembly.Load("ApplyEsfxAndChain").GetType("ApplyEsfxAndChain.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic)
                .Invoke(null, new object[] { args });
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Esfx_AppliesAnExistingTemplateAndAlwaysMakesItTheDefault(bool exists)
        {
            Install("Apply A1", Driver);
            if (exists) Template("Apply A1", "Office");

            // Without the template file the name is still stored as the current template, but none
            // of its section values appear.
            Run("PRINTER=Apply A1", "ESFX=Office");

            Assert.Equal("Office", Get("Apply A1", "Standard", "Esf"));
            Assert.Equal(exists ? "600" : null, Get("Apply A1", "Standard", "Resolution"));
            Assert.Equal(exists ? "/bin/true" : null, Get("Apply A1", "Action", "Process"));
        }

        [Fact]
        public void Chain_BecomesTheCurrentChain()
        {
            Install("Apply A2", Driver);
            Chains("Apply A2");

            // The chain is looked up by its name, Ocr, and stored by its ID, Chain2.
            Run("PRINTER=Apply A2", "CHAIN=Ocr");

            Assert.Equal("Chain2", Get("Apply A2", "Plugins", "Current chain"));
        }

        [Fact]
        public void Driver_AppliesBothToEveryPrinterOfThatDriverInAnyCase()
        {
            Install("Apply A3 one", Driver, "Apply A3 two", Driver, "Apply A3 other", "Laser Writer");
            foreach (string p in new[] { "Apply A3 one", "Apply A3 two" })
            {
                Template(p, "Office");
                Chains(p);
            }

            // The upper-cased driver must still match. The PRINTER argument names a printer of
            // another driver, which must stay untouched.
            Run("DRIVER=" + Driver.ToUpper(), "PRINTER=Apply A3 other", "ESFX=Office", "CHAIN=Ocr");

            foreach (string p in new[] { "Apply A3 one", "Apply A3 two" })
            {
                Assert.Equal("Office", Get(p, "Standard", "Esf"));
                Assert.Equal("600", Get(p, "Standard", "Resolution"));
                Assert.Equal("Chain2", Get(p, "Plugins", "Current chain"));
            }
            Assert.Null(Get("Apply A3 other", "Standard", "Esf"));
        }

        [Fact]
        public void Driver_WinsOverPrinterEvenWhenNoPrinterHasIt()
        {
            Install("Apply A3 printer", Driver);

            // DRIVER decides which printers are changed: here it matches none, so the installed
            // printer named by PRINTER gets nothing.
            Run("DRIVER=No Such Driver", "PRINTER=Apply A3 printer", "ESFX=Office");

            Assert.Null(Get("Apply A3 printer", "Standard", "Esf"));
        }

        [Theory]
        [InlineData("Office", "printer=Apply A4", "esfx=Office")]
        [InlineData("My Layout", "PRINTER=Apply A4", "ESFX=\"My Layout\"")]
        [InlineData("Second", "PRINTER=Apply A4", "ESFX=First", "ESFX=Second")]
        [InlineData("Office", "PRINTER=Apply A4", "COPIES=2", "Office", "ESFX=Office")]
        [InlineData("old", "PRINTER=Apply A4", "ESFX=Office", "ESFX=")]
        [InlineData("old", "PRINTER=Apply A4", "PRINTER=", "ESFX=Office")]
        [InlineData("old", "PRINTER=Apply A4 unknown", "ESFX=Office")]
        [InlineData("old")]
        public void Arguments_FollowTheRules(string expectedEsf, params string[] args)
        {
            // Each case starts from Esf "old". Keys match in any case, quotes around a value are
            // dropped, and the last repeat of a key wins. Unknown or bare arguments are ignored.
            // An emptied key, an unknown printer or no arguments at all leave "old" in place.
            Install("Apply A4", Driver);
            Set("Apply A4", "Standard", "Esf", "old");

            Run(args);

            Assert.Equal(expectedEsf, Get("Apply A4", "Standard", "Esf"));
            // The unknown printer must not gain a key either.
            Assert.Null(Get("Apply A4 unknown", "Standard", "Esf"));
        }
    }
}
