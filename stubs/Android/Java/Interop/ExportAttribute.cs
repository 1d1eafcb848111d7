// Plain Android stand-in (stubs/): marks a method that Java (here, a web page's script) may call by name.
using System;

namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = false)]
    public sealed partial class ExportAttribute : Attribute
    {
        public ExportAttribute() { }

        public ExportAttribute(string name) { Name = name; }

        public string Name { get; }
    }
}
