/*
 * Base class for probes that each add findings to a shared ReportAnalysis. Callers use Run,
 * subclasses implement RunInternal, and warnings go to standard error prefixed with the probe's
 * name.
 */
using Brironix.ERPAnalyser.Schema;
using System;

namespace Brironix.ERPAnalyser.Core
{
    public abstract class ProbeBase
    {
        public abstract string ProbeName { get; }

        public void Run(ReportAnalysis reportAnalysis)
        {
            RunInternal(reportAnalysis);
        }

        protected abstract void RunInternal(ReportAnalysis reportAnalysis);

        protected void LogWarning(string message, Exception ex = null)
        {
            Console.Error.WriteLine($"{ProbeName}: {message}");
        }
    }
}
