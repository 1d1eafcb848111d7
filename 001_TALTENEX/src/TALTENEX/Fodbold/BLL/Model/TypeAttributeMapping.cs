/*
 * Generic pair linking a value of one type with an associated attribute value.
 */
using System;

namespace TALTENEX.Fodbold.BLL.Model
{
    public class TypeAttributeMapping<TType, TAttribute>
    {
        public TType Type { get; set; }

        public TAttribute Attribute { get; set; }
    }
}
