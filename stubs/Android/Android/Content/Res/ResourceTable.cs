// Plain Android stand-in (stubs/): the app's resource table, read from the designer constants
// (_Microsoft.Android.Resource.Designer.ResourceConstant, made by aapt from the app's Resources/)
// and from the layouts and values embedded next to them in the app's assembly.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Android.Content.Res
{
    static class ResourceTable
    {
        /// <summary>aapt's resource type -> the designer's nested class.</summary>
        static readonly Dictionary<string, string> classNames = new Dictionary<string, string>
        {
            ["anim"] = "Animation", ["animator"] = "Animator", ["array"] = "Array", ["attr"] = "Attribute",
            ["bool"] = "Boolean", ["color"] = "Color", ["dimen"] = "Dimension", ["drawable"] = "Drawable",
            ["font"] = "Font", ["id"] = "Id", ["integer"] = "Integer", ["interpolator"] = "Interpolator",
            ["layout"] = "Layout", ["menu"] = "Menu", ["mipmap"] = "Mipmap", ["plurals"] = "Plurals",
            ["raw"] = "Raw", ["string"] = "String", ["style"] = "Style", ["xml"] = "Xml",
        };

        static Type designer;

        /// <summary>The app's designer constants (null until the app's assembly is loaded).</summary>
        static Type Designer
        {
            get
            {
                if (designer == null)
                    designer = AppDomain.CurrentDomain.GetAssemblies()
                        .Concat(ReferencedByEntry())
                        .Select(a => a.GetType("_Microsoft.Android.Resource.Designer.ResourceConstant"))
                        .FirstOrDefault(t => t != null);
                return designer;
            }
        }

        /// <summary>The assemblies the program references (the app's may not be loaded yet).</summary>
        static IEnumerable<Assembly> ReferencedByEntry()
        {
            foreach (var name in Assembly.GetEntryAssembly()?.GetReferencedAssemblies() ?? new AssemblyName[0])
            {
                Assembly assembly = null;
                try
                {
                    assembly = Assembly.Load(name);
                }
                catch (System.IO.IOException)
                {
                }
                if (assembly != null)
                    yield return assembly;
            }
        }

        static FieldInfo[] Fields(string type)
        {
            if (!classNames.TryGetValue(type, out var cls))
                return new FieldInfo[0];
            return Designer?.GetNestedType(cls)?.GetFields(BindingFlags.Public | BindingFlags.Static) ?? new FieldInfo[0];
        }

        /// <summary>
        /// The id of a resource by type and name; the name as aapt writes it ('.' of a style is '_')
        /// or, as the .NET Android build hands file names to aapt, in lower case. 0 when there is none.
        /// </summary>
        public static int GetId(string type, string name)
        {
            var fieldName = name.Replace('.', '_');
            var fields = Fields(type);
            var field = fields.FirstOrDefault(f => f.Name == fieldName)
                ?? fields.FirstOrDefault(f => string.Equals(f.Name, fieldName, StringComparison.OrdinalIgnoreCase));
            return field != null ? (int)field.GetValue(null) : 0;
        }

        /// <summary>The name of the resource of this type with this id (null when there is none).</summary>
        public static string GetName(string type, int id)
            => Fields(type).FirstOrDefault(f => (int)f.GetValue(null) == id)?.Name;

        /// <summary>A file embedded with the constants (layout/x.xml, values/strings.xml), or null.</summary>
        public static System.IO.Stream Open(string path)
            => Designer?.Assembly.GetManifestResourceStream(path);

        static Dictionary<string, string> strings;

        /// <summary>The app's values/strings.xml, by name.</summary>
        public static string GetString(string name)
        {
            if (strings == null)
            {
                var table = new Dictionary<string, string>();
                using (var stream = Open("values/strings.xml"))
                {
                    if (stream != null)
                        foreach (var s in System.Xml.Linq.XDocument.Load(stream).Root.Elements("string"))
                            table[(string)s.Attribute("name")] = s.Value.Replace("\\'", "'").Replace("\\n", "\n");
                }
                strings = table;
            }
            return name != null && strings.TryGetValue(name, out var text) ? text : null;
        }
    }
}
