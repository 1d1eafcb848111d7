// Plain Android stand-in (stubs/): the attribute that the .NET Android build gives the binding
// assemblies (lets the runtime skip access checks into the named assembly); here it only marks.
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, AllowMultiple = true)]
    public partial class IgnoresAccessChecksToAttribute : Attribute
    {
        public IgnoresAccessChecksToAttribute(string assemblyName) { AssemblyName = assemblyName; }

        public string AssemblyName { get; }
    }
}
