/*
 * Runs the bank interface probe into a fresh report and writes the report as XML to standard
 * output.
 */
using Brironix.ERPAnalyser.Probe;
using Brironix.ERPAnalyser.Schema;
using System;
using System.Xml.Serialization;

namespace Brironix.ERPAnalyser
{
    public class Program
    {
        public static void Main()
        {
            var reportAnalysis = new ReportAnalysis();
            new BankInterfaceProbe().Run(reportAnalysis);
            new XmlSerializer(typeof(ReportAnalysis)).Serialize(Console.Out, reportAnalysis);
        }
    }
}
