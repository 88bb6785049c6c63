/*
 * A script is looked up by its ProbeScriptAttribute name and gets Db set before Run is called, so
 * Run can query the ERP database and return a result.
 */
using System;
using System.Data.Linq;

namespace Brironix.ERPAnalyser.Core
{
    public abstract class ProbeScript<T>
    {
        public DataContext Db { get; set; }

        public abstract T Run();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ProbeScriptAttribute : Attribute
    {
        public ProbeScriptAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
    }
}
