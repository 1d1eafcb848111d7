// Replacement (stubs/) for ReactiveUI.Fody.Helpers: marks an auto-property whose setter the weaver in
// stubs/ReactiveUI.Fody/Weaver rewrites to this.RaiseAndSetIfChanged(ref field, value, name).
using System;

namespace ReactiveUI.Fody.Helpers
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ReactiveAttribute : Attribute
    {
    }
}
