using System;
using System.IO;
using System.Linq;

namespace Brironix.ERPAnalyser.ProgressFileInfo
{
    public class ProgressFile
    {
        public ProgressFile(string path, string proPath)
        {
            FullName = Path.GetFullPath(path);
            // Counts as the E10 branch of the bank interface probe does: only completely empty
            // lines are skipped.
            LinesOfCode = File.ReadAllLines(FullName).Count(line => !String.IsNullOrEmpty(line));
        }

        public string FullName { get; private set; }
        public int LinesOfCode { get; private set; }

        /// <summary>
        /// Takes the program from the first comma-separated ProPath entry whose folder holds it.
        /// </summary>
        public static bool GetFirstProgressFileFromProPath(string proPath, string program, out string path)
        {
            path = proPath.Split(',').Select(folder => Path.Combine(folder, program)).FirstOrDefault(File.Exists);
            return path != null;
        }
    }
}
