/*
 * Runs a named probe script against the configured ERP connection, and creates the folder a file
 * will be written to.
 */
using System;
using System.Data.Common;
using System.Data.Linq;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Brironix.ERPAnalyser.Core
{
    public static class Utils
    {
        public static T RunProbeScript<T>(string name)
        {
            // Single throws unless exactly one type in this assembly has a ProbeScriptAttribute
            // with this name. That type needs a public parameterless constructor and must derive
            // from ProbeScript<T>.
            var scriptType = typeof(Utils).Assembly.GetTypes().Single(type => type.GetCustomAttribute<ProbeScriptAttribute>()?.Name == name);
            var script = (ProbeScript<T>)Activator.CreateInstance(scriptType);
            var environment = Settings.Current.CurrentEnvironment;
            using (var connection = DbProviderFactories.GetFactory(environment.ProviderName).CreateConnection())
            {
                connection.ConnectionString = environment.ConnectionString;
                // The context and the connection are both disposed on return, so Run's result must
                // not depend on Db afterwards.
                using (script.Db = new DataContext(connection))
                {
                    return script.Run();
                }
            }
        }

        public static void CreateDirectoryFromFileName(string fileName)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
        }
    }
}
