/*
 * Holds objects in one string-keyed dictionary so they can be handed over by ID, then read, popped
 * or removed. Null or empty IDs and missing keys give null, or default in the generic subclass,
 * instead of throwing. The generic subclass casts stored values to T.
 */
using static AlreTor.BLL.RxUI.RxInteraction;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlreTor.BLL.Utilities
{
    public class ObjectStorage
    {
        public Dictionary<string, object> Store { get; protected set; } = new Dictionary<string, object>();

        public int Count => Store.Count;

        public string[] IDs => Store.Keys.ToArray();

        public void Set(string id, object obj)
        {
            // Overwrites any object already stored under the same ID.
            Store[id] = obj;
        }

        public object Get(string id)
        {
            if (id.NullOrEmpty())
                return null;

            if (Store.ContainsKey(id))
                return Store[id];

            // Only Get reports a miss; Pop returns null without a notice.
            if (Global.IsDevDebug)
                Command.ShowToast("ID blev ikke fundet i ObjectStorage");

            return null;
        }

        public object Pop(string id)
        {
            object result = null;

            if (id.NullOrEmpty())
                return result;

            if (Store.ContainsKey(id))
            {
                result = Store[id];
                Store.Remove(id);
            }

            return result;
        }

        public bool Remove(string id)
        {
            if (id.NullOrEmpty())
                return false;

            var result = false;

            if (Store.ContainsKey(id))
            {
                Store.Remove(id);
                result = true;
            }

            // Logs in dev debug whether or not anything was removed.
            if (Global.IsDevDebug)
                SSLogger.Log($"{this.GetType().Name} did remove: {id} => New count: {Store.Count}");

            return result;
        }

        public void Clear()
        {
            Store.Clear();
        }

        public void Trace()
        {
            SSLogger.Log("ObjectStorage count: " + Store.Count);
        }
    }

    public class ObjectStorage<T> : ObjectStorage
    {
        public void Set(string id, T obj)
        {
            base.Set(id, obj);
        }

        public new T Get(string id)
        {
            if (id.NullOrEmpty())
                return default(T);

            // A missing ID yields null, which makes the cast throw NullReferenceException when T
            // is a value type. A value of another type stored through the base Set makes it throw
            // InvalidCastException.
            return (T) base.Get(id);
        }

        public TItem GetFirst<TItem>()
        {
            // Takes the first value of type TItem in dictionary enumeration order; stored nulls
            // never match.
            var item = Store.FirstOrDefault(x => x.Value is TItem);

            if (item.Value == null)
                return default;

            return (TItem) item.Value;
        }

        public new T Pop(string id)
        {
            if (id.NullOrEmpty())
                return default;

            return (T)base.Pop(id);
        }
    }
}
