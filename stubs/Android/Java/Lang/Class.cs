// Plain Android stand-in (stubs/): java.lang.Class, naming a .NET type.
namespace Java.Lang
{
    public sealed partial class Class : Object
    {
        Class(System.Type type) { Type = type; }

        public System.Type Type { get; }

        /// <summary>
        /// The .NET type's full name here, where Android gives the Java class name.
        /// </summary>
        public string Name => Type.FullName;

        public string SimpleName => Type.Name;

        public static Class FromType(System.Type type) => new Class(type);

        public bool IsInstance(Object obj) => obj != null && Type.IsInstanceOfType(obj);
    }
}
