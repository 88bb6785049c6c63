/*
 * Collects the bank and reporting interfaces returned by the "BankInterfaces" probe script and
 * adds one ElectronicBankInterface per record to the report's custom section. For each record the
 * numeric type becomes a label, and the program source is found either under the server directory
 * (E10 environments) or by a ProPath search. A found source is copied into the backup data folder,
 * attached as a file asset and measured in lines of code. Lookup and copy failures only log
 * warnings, so every record still yields an entry.
 */
using Brironix.ERPAnalyser.Core;
using Brironix.ERPAnalyser.ProgressFileInfo;
using Brironix.ERPAnalyser.Schema;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace Brironix.ERPAnalyser.Probe
{
    public class BankInterfaceProbe : ProbeBase
    {
        public override string ProbeName
        {
            get
            {
                return "Bank Interfaces";
            }
        }
        protected override void RunInternal(ReportAnalysis reportAnalysis)
        {
            var result = Utils.RunProbeScript<BankInterfaceData>("BankInterfaces");

            // A null result or a missing list adds nothing and logs nothing.
            if (result?.EFTHeads != null)
            {
                // The entries are added in the order the script returned them.
                reportAnalysis.Custom.ElectronicBankInterfaces.AddRange(result.EFTHeads.Select(r => CreateNewElectronicBankInterface(r.Company, r.Name, r.EFTType, r.Program)));
            }
        }

        private ElectronicBankInterface CreateNewElectronicBankInterface(string company, 
            string interfaceName, int eFTType, string program)
        {
            var bankInterface = new ElectronicBankInterface();

            bankInterface.Company = company;
            bankInterface.InterfaceName = interfaceName;
            // Unknown numbers give an empty label; for example, 4 gives "Bank Interface AR" and 7
            // gives "".
            bankInterface.InterfaceType = GetEFTTypeName(eFTType);

            // Both values stay null unless a source file is found, and a null name selects the
            // "could not find" warning below.
            var progFileFullName = (string)null;
            var progFileLineOfCode = (int?)null;
            try
            {
                if (Settings.Current.CurrentEnvironment.IsE10)
                {
                    // Path.Combine returns program unchanged when it is a rooted path, so such a
                    // path bypasses the server directory.
                    var filePath = Path.Combine(Settings.Current.CurrentEnvironment.ServerDirectory, program);
                    if (File.Exists(filePath))
                    {
                        progFileFullName = filePath;
                        // Whitespace-only lines still count, so the lines "a", "" and "  " give 2.
                        // If reading throws here, the name is already set, so the copy still runs
                        // and the line count falls back to 0.
                        progFileLineOfCode = File.ReadAllLines(progFileFullName).Where(line => !String.IsNullOrEmpty(line)).Count();
                    }
                }
                else
                {
                    // Other environments resolve the program through the ProPath search order.
                    if (ProgressFile.GetFirstProgressFileFromProPath(Settings.Current.CurrentEnvironment.ProPath, program, out var progFilePath))
                    {
                        var progFile = new ProgressFile(progFilePath, Settings.Current.CurrentEnvironment.ProPath);
                        progFileFullName = progFile.FullName;
                        progFileLineOfCode = progFile.LinesOfCode;
                    }
                }
            }
            catch (Exception ex)
            {
                LogWarning($"{bankInterface.InterfaceName} process warning: {ex.Message}.", ex);
            }

            if (progFileFullName != null)
            {
                try
                {
                    // The copy keeps the program's relative path under BankInterfaceSource and
                    // overwrites any earlier copy.
                    var sourceCodePath = Path.Combine(Settings.Current.BackupDataDirectory, "BankInterfaceSource", program);
                    Utils.CreateDirectoryFromFileName(sourceCodePath);
                    File.Copy(progFileFullName, sourceCodePath, true);
                    bankInterface.Program = FileAsset.CreateFileAsset(sourceCodePath, CloudFolderCategoryType.BankInterface, "");
                    // Zero covers the case where the name was found but counting failed.
                    bankInterface.LinesOfCode = progFileLineOfCode ?? 0;
                }
                catch (Exception ex)
                {
                    // A failed copy is logged too, so the entry is still listed, without its program.
                    LogWarning($"{bankInterface.InterfaceName} process warning: {ex.Message}.", ex);
                }
            }
            else
            {
                LogWarning($"{bankInterface.InterfaceName} could not find file \"{program}\".");
            }

            return bankInterface;
        }
        /// <summary>
        /// Maps the script's numeric type to the label stored on the interface. Values 0 to 5 have
        /// labels and any other number gives an empty string.
        /// </summary>
        private string GetEFTTypeName(int typeNum)
        {
            switch (typeNum)
            {
                        case 0:
                        return "Bank Interface AP";
                    case 1:
                        return "Tax Reporting";
                    case 2:
                        return "Intrastat Reporting";
                    case 3:
                        return "EU SalesList Reporting";
                    case 4:
                        return "Bank Interface AR";
                    case 5:
                        return "Bank Interface Payroll";
                default:
                    return string.Empty;
            }
           
        }
    }
    /// <summary>
    /// Mirrors one record of the script's result. Its element names must match the names used when
    /// the data is serialized.
    /// </summary>
    [XmlRoot(ElementName = "t-EFTHead")]
    public class EFTHead
    {
        [XmlElement(ElementName = "Company")]
        public string Company { get; set; }
        [XmlElement(ElementName = "Name")]
        public string Name { get; set; }
        [XmlElement(ElementName = "EFTType")]
        public int EFTType { get; set; }
        [XmlElement(ElementName = "Program")]
        public string Program { get; set; }
        [XmlElement(ElementName = "Description")]
        public string Description { get; set; }
    }

    [XmlRoot(ElementName = "BankInterfaceData")]
    public class BankInterfaceData
    {
        [XmlElement(ElementName = "t-EFTHead")]
        public List<EFTHead> EFTHeads { get; set; }
        /// <summary>
        /// This attribute sits in the reserved xmlns namespace, so it holds a namespace declaration
        /// rather than data.
        /// </summary>
        [XmlAttribute(AttributeName = "xsi", Namespace = "http://www.w3.org/2000/xmlns/")]
        public string Xsi { get; set; }
    }


}
