/*
 * Holds the run's configuration in a static Current instance. Each new Settings rereads App.config
 * through its property initializers, and that includes creating a fresh ErpEnvironment.
 */
using System.Configuration;

namespace Brironix.ERPAnalyser.Core
{
    /// <summary>
    /// Starts from the program's App.config; every value can be set again in code.
    /// </summary>
    public class Settings
    {
        public static Settings Current { get; set; } = new Settings();

        public string BackupDataDirectory { get; set; } = ConfigurationManager.AppSettings["BackupDataDirectory"];
        public ErpEnvironment CurrentEnvironment { get; set; } = new ErpEnvironment();
    }

    public class ErpEnvironment
    {
        /// <summary>
        /// bool.Parse throws if IsE10 is missing or not "True"/"False". Initializers run before an
        /// object initializer's assignments, so App.config needs every key even when code overrides
        /// it.
        /// </summary>
        public bool IsE10 { get; set; } = bool.Parse(ConfigurationManager.AppSettings["IsE10"]);
        public string ServerDirectory { get; set; } = ConfigurationManager.AppSettings["ServerDirectory"];
        public string ProPath { get; set; } = ConfigurationManager.AppSettings["ProPath"];
        public string ProviderName { get; set; } = ConfigurationManager.ConnectionStrings["Erp"].ProviderName;
        public string ConnectionString { get; set; } = ConfigurationManager.ConnectionStrings["Erp"].ConnectionString;
    }
}
