// Plain Android stand-in (stubs/): a Java list (java.util.ArrayList) of objects, kept in order.
using System.Collections;
using System.Collections.Generic;

namespace Android.Runtime
{
    public partial class JavaList : Java.Lang.Object
    {
        readonly List<object> items = new List<object>();

        public JavaList() { }

        public JavaList(IEnumerable items)
        {
            foreach (var item in items)
                this.items.Add(item);
        }

        public int Count => items.Count;

        public object this[int index]
        {
            get => items[index];
            set => items[index] = value;
        }

        public int Add(object item)
        {
            items.Add(item);
            return items.Count - 1;
        }
    }
}
