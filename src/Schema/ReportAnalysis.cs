/*
 * Report object graph that probes fill and Program serializes with XmlSerializer, so element names
 * follow property names. The collection starts non-null so probes can add entries directly.
 */
using System.Collections.Generic;

namespace Brironix.ERPAnalyser.Schema
{
    public class ReportAnalysis
    {
        public CustomAnalysis Custom { get; set; } = new CustomAnalysis();
    }

    public class CustomAnalysis
    {
        public List<ElectronicBankInterface> ElectronicBankInterfaces { get; set; } = new List<ElectronicBankInterface>();
    }

    public class ElectronicBankInterface
    {
        public string Company { get; set; }
        public string InterfaceName { get; set; }
        public string InterfaceType { get; set; }
        /// <summary>
        /// Stays null when the interface's program file was not found, as the tests expect for
        /// Payroll.
        /// </summary>
        public FileAsset Program { get; set; }
        public int LinesOfCode { get; set; }
    }

    public class FileAsset
    {
        public string Path { get; set; }
        public CloudFolderCategoryType Category { get; set; }
        public string Description { get; set; }

        public static FileAsset CreateFileAsset(string path, CloudFolderCategoryType category, string description)
        {
            return new FileAsset() { Path = path, Category = category, Description = description };
        }
    }

    public enum CloudFolderCategoryType
    {
        BankInterface
    }
}
