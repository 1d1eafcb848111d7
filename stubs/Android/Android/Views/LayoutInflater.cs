// Plain Android stand-in (stubs/): a layout inflater. It reads the app's layout (the XML of its
// Resources/layout, embedded with the designer constants) and builds the views it names: each
// element is a view class (an Android widget by its simple name, or a class by its full name),
// android:id gives the view its id, android:text its text, and the children are added in order.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content.Res;

namespace Android.Views
{
    public partial class LayoutInflater : Java.Lang.Object
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        LayoutInflater(Android.Content.Context context) { Context = context; }

        public Android.Content.Context Context { get; }

        public static LayoutInflater From(Android.Content.Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var name = ResourceTable.GetName("layout", resource);
            XElement layout;
            using (var stream = name == null ? null : ResourceTable.Open("layout/" + name + ".xml"))
            {
                if (stream == null)
                    throw new Resources.NotFoundException("Resource ID #0x" + resource.ToString("x") + " is no layout");
                layout = XDocument.Load(stream, LoadOptions.SetLineInfo).Root;
            }
            var context = Context ?? root?.Context;
            if (layout.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                    throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                AddChildren(root, layout, context);
                return root;
            }
            var view = CreateView(layout, context);
            if (view is ViewGroup group)
                AddChildren(group, layout, context);
            if (root == null)
                return view;
            var layoutParams = LayoutParamsFor(root, layout);
            if (attachToRoot)
            {
                if (layoutParams != null)
                    root.AddView(view, layoutParams);
                else
                    root.AddView(view);
                return root;
            }
            if (layoutParams != null)
                view.LayoutParameters = layoutParams;
            return view;
        }

        void AddChildren(ViewGroup parent, XElement element, Android.Content.Context context)
        {
            foreach (var child in element.Elements())
            {
                if (child.Name.LocalName == "include")
                {
                    var layoutName = ((string)child.Attribute("layout") ?? "").Replace("@layout/", "");
                    // The include element's own android:id and layout_ attributes are not applied
                    // to the included view, whereas Android applies them.
                    Inflate(ResourceTable.GetId("layout", layoutName), parent, true);
                    continue;
                }
                var view = CreateView(child, context);
                if (view is ViewGroup group)
                    AddChildren(group, child, context);
                var layoutParams = LayoutParamsFor(parent, child);
                if (layoutParams != null)
                    parent.AddView(view, layoutParams);
                else
                    parent.AddView(view);
            }
        }

        View CreateView(XElement element, Android.Content.Context context)
        {
            var name = element.Name.LocalName;
            var type = ViewType(name)
                ?? throw new InflateException("Binary XML file line #" + ((System.Xml.IXmlLineInfo)element).LineNumber + ": Error inflating class " + name);
            var ctor = type.GetConstructor(new[] { typeof(Android.Content.Context), typeof(Android.Util.IAttributeSet) });
            // The attribute set is null, so a view's constructor sees none of its XML attributes;
            // only id, text and orientation are set below, where Android passes them all.
            var view = (View)(ctor != null
                ? ctor.Invoke(new object[] { context, null })
                : Activator.CreateInstance(type, context));
            var id = (string)element.Attribute(android + "id");
            if (id != null)
                view.Id = ResourceTable.GetId("id", id.Substring(id.IndexOf('/') + 1));
            var text = (string)element.Attribute(android + "text");
            if (text != null && view is Android.Widget.TextView textView)
                textView.Text = text.StartsWith("@string/") ? ResourceTable.GetString(text.Substring(8)) : text;
            var orientation = (string)element.Attribute(android + "orientation");
            if (orientation != null && view is Android.Widget.LinearLayout linear)
                linear.Orientation = orientation == "vertical" ? Android.Widget.Orientation.Vertical : Android.Widget.Orientation.Horizontal;
            return view;
        }

        /// <summary>The parent's own kind of layout params (as its generateLayoutParams gives), with the element's size.</summary>
        ViewGroup.LayoutParams LayoutParamsFor(ViewGroup parent, XElement element)
        {
            var width = (string)element.Attribute(android + "layout_width");
            var height = (string)element.Attribute(android + "layout_height");
            // Without both sizes no params are made here; Android's inflater throws, saying a
            // layout_width or layout_height must be supplied.
            if (width == null || height == null)
                return null;
            int w = Size(width), h = Size(height);
            // Only width and height are read; margins, weight, gravity and the other layout_
            // attributes that Android's generateLayoutParams takes are left out.
            for (var type = parent.GetType(); type != null; type = type.BaseType)
            {
                var ctor = type.GetNestedType("LayoutParams")?.GetConstructor(new[] { typeof(int), typeof(int) });
                if (ctor != null)
                    return (ViewGroup.LayoutParams)ctor.Invoke(new object[] { w, h });
            }
            return null;
        }

        int Size(string value)
        {
            switch (value)
            {
                case "match_parent":
                case "fill_parent":
                    return ViewGroup.LayoutParams.MatchParent;
                case "wrap_content":
                    return ViewGroup.LayoutParams.WrapContent;
            }
            var density = (Context?.Resources ?? Resources.System).DisplayMetrics.Density;
            if (value.EndsWith("dp") || value.EndsWith("dip"))
                return (int)(float.Parse(value.TrimEnd('d', 'i', 'p'), System.Globalization.CultureInfo.InvariantCulture) * density + 0.5f);
            // Only dp, dip and px are read; sp, pt, in, mm or a @dimen reference makes float.Parse
            // throw FormatException, where Android converts them.
            return (int)float.Parse(value.Replace("px", ""), System.Globalization.CultureInfo.InvariantCulture);
        }

        static readonly Dictionary<string, Type> viewTypes = new Dictionary<string, Type>();

        static readonly string[] widgetNamespaces = { "Android.Widget", "Android.Views", "Android.Webkit" };

        /// <summary>
        /// A layout element's view class: a full name as C# or Java writes it (androidx.x.widget.Y is
        /// AndroidX.X.Widget.Y; com.google.x is Google.X), else an Android widget by its simple name.
        /// </summary>
        static Type ViewType(string name)
        {
            lock (viewTypes)
            {
                if (viewTypes.TryGetValue(name, out var known))
                    return known;
                var views = AppDomain.CurrentDomain.GetAssemblies().SelectMany(LoadableTypes)
                    .Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition).ToList();
                var javaName = name.StartsWith("com.") ? name.Substring(4) : name;
                var type = views.FirstOrDefault(t => t.FullName == name)
                    ?? views.FirstOrDefault(t => string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase))
                    ?? views.FirstOrDefault(t => string.Equals(t.FullName, javaName, StringComparison.OrdinalIgnoreCase));
                if (type == null)
                {
                    var simple = name.Substring(name.LastIndexOf('.') + 1);
                    var named = views.Where(t => t.Name == simple).ToList();
                    type = widgetNamespaces.Select(ns => named.FirstOrDefault(t => t.Namespace == ns)).FirstOrDefault(t => t != null)
                        ?? named.FirstOrDefault();
                }
                if (type != null)
                    viewTypes[name] = type;
                return type;
            }
        }

        static IEnumerable<Type> LoadableTypes(System.Reflection.Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (System.Reflection.ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }

    /// <summary>A layout that cannot be inflated.</summary>
    public partial class InflateException : Java.Lang.RuntimeException
    {
        public InflateException(string message) : base(message) { }
    }
}
