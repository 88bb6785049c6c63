/*
 * Tests the bank interface probe and the XML output of Main. Each test gets its own random
 * temporary root for program files and the backup directory, and Dispose deletes that root.
 */
using Brironix.ERPAnalyser.Core;
using Brironix.ERPAnalyser.Probe;
using Brironix.ERPAnalyser.Schema;
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Brironix.ERPAnalyser.Tests
{
    // Runs against the stand-in database that stubs/erp-db.sh loads from stubs/erp.sql.
    public class BankInterfaceProbeTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public BankInterfaceProbeTests()
        {
            // A new Settings rereads App.config, so any environment value a test does not set
            // comes from there.
            Settings.Current = new Settings() { BackupDataDirectory = Path.Combine(root, "backup") };
        }

        public void Dispose()
        {
            if (Directory.Exists(root))
            {
                Directory.Delete(root, true);
            }
        }

        private void WriteSepaProgram(string folder, string text)
        {
            // The file gets the relative name "bank/sepa.p" under the given folder, which matches
            // the ServerDirectory or ProPath entries the tests set.
            var path = Path.Combine(root, folder, "bank", "sepa.p");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        private static ReportAnalysis RunProbe()
        {
            var reportAnalysis = new ReportAnalysis();
            new BankInterfaceProbe().Run(reportAnalysis);
            return reportAnalysis;
        }

        [Fact]
        public void OnE10EachActiveInterfaceIsListedOnce()
        {
            Settings.Current.CurrentEnvironment.IsE10 = true;
            Settings.Current.CurrentEnvironment.ServerDirectory = Path.Combine(root, "server");
            WriteSepaProgram("server", "a\n   \n\nb\n");
            var errors = new StringWriter();
            var stderr = Console.Error;
            Console.SetError(errors);
            var entries = RunProbe().Custom.ElectronicBankInterfaces;
            Console.SetError(stderr);

            Assert.Equal(new[] { "EPIC01 SEPA Bank Interface AP", "EPIC01 Payroll Bank Interface Payroll",
                "EPIC02 Intrastat Intrastat Reporting", "EPIC02 Custom " }, entries.Select(entry => $"{entry.Company} {entry.InterfaceName} {entry.InterfaceType}"));
            // ReadAllLines gives "a", "   ", "" and "b", and only the empty line is skipped, so
            // the whitespace-only line still counts and the total is 3.
            Assert.Equal(3, entries[0].LinesOfCode);
            // The program is expected as an unchanged copy under
            // BackupDataDirectory/BankInterfaceSource, keeping its relative path.
            Assert.Equal(Path.Combine(root, "backup", "BankInterfaceSource", "bank", "sepa.p"), entries[0].Program.Path);
            Assert.Equal("a\n   \n\nb\n", File.ReadAllText(entries[0].Program.Path));
            // Payroll's file is never written, so its Program stays null and a warning naming
            // "bank/payroll.p" is expected on standard error.
            Assert.Null(entries[1].Program);
            Assert.Contains("Bank Interfaces: Payroll could not find file \"bank/payroll.p\".", errors.ToString());
        }

        [Fact]
        public void OutsideE10TheProgramComesFromTheFirstProPathFolderHoldingIt()
        {
            Settings.Current.CurrentEnvironment.IsE10 = false;
            // The "none" folder is never created, so the lookup skips it and takes "first" before
            // "second".
            Settings.Current.CurrentEnvironment.ProPath = string.Join(",", new[] { "none", "first", "second" }.Select(folder => Path.Combine(root, folder)));
            WriteSepaProgram("first", "first\n\n");
            WriteSepaProgram("second", "second\nsecond\n");
            var sepa = RunProbe().Custom.ElectronicBankInterfaces[0];

            Assert.Equal("first\n\n", File.ReadAllText(sepa.Program.Path));
            // "first\n\n" reads as "first" and "", which gives one counted line.
            Assert.Equal(1, sepa.LinesOfCode);
        }

        [Fact]
        public void TheStartWritesTheReportAsXml()
        {
            var output = new StringWriter();
            var stdout = Console.Out;
            Console.SetOut(output);
            // Main uses the App.config environment with this test's backup directory. Only the
            // order of the InterfaceName elements is checked.
            Program.Main();
            Console.SetOut(stdout);

            Assert.Equal(new[] { "SEPA", "Payroll", "Intrastat", "Custom" },
                XDocument.Parse(output.ToString()).Descendants("InterfaceName").Select(name => name.Value));
        }
    }
}
