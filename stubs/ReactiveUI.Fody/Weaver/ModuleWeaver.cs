// Replacement (stubs/) for the ReactiveUI.Fody weaver: every auto-property marked
// [ReactiveUI.Fody.Helpers.Reactive] gets the setter
//     this.RaiseAndSetIfChanged(ref <backing field>, value, "<Name>");
// so that it raises ReactiveObject's PropertyChanging/PropertyChanged (and WhenAnyValue sees it)
// exactly when the value changes. Other properties, and [Reactive] on a class that is no
// IReactiveObject (as ReactiveUI.Fody does), are left as they are.
using System.Collections.Generic;
using System.Linq;
using Fody;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Mono.Cecil.Rocks;

public class ModuleWeaver : BaseModuleWeaver
{
    const string ReactiveAttributeName = "ReactiveUI.Fody.Helpers.ReactiveAttribute";

    public override IEnumerable<string> GetAssembliesForScanning()
    {
        yield return "netstandard";
        yield return "mscorlib";
        yield return "ReactiveUI";
    }

    public override void Execute()
    {
        var extensions = FindTypeDefinition("ReactiveUI.IReactiveObjectExtensions");
        var raiseAndSet = ModuleDefinition.ImportReference(
            extensions.Methods.Single(m => m.Name == "RaiseAndSetIfChanged" && m.Parameters.Count == 4));

        foreach (var type in ModuleDefinition.GetTypes().Where(IsReactiveObject))
        {
            foreach (var property in type.Properties.Where(p => p.CustomAttributes.Any(a => a.AttributeType.FullName == ReactiveAttributeName)))
            {
                var field = type.Fields.FirstOrDefault(f => f.Name == $"<{property.Name}>k__BackingField");
                if (property.SetMethod == null || field == null)
                {
                    // Nothing to weave: the property raises its own notification (or has no setter).
                    WriteWarning($"[Reactive] left as is, not an auto-property with a setter: {type.FullName}.{property.Name}");
                    continue;
                }

                TypeReference owner = type;
                FieldReference fieldRef = field;
                if (type.HasGenericParameters)
                {
                    owner = type.MakeGenericInstanceType(type.GenericParameters.ToArray());
                    fieldRef = new FieldReference(field.Name, field.FieldType, owner);
                }

                var call = new GenericInstanceMethod(raiseAndSet);
                call.GenericArguments.Add(owner);
                call.GenericArguments.Add(property.PropertyType);

                var body = property.SetMethod.Body;
                body.Instructions.Clear();
                var il = body.GetILProcessor();
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldflda, fieldRef);
                il.Emit(OpCodes.Ldarg_1);
                il.Emit(OpCodes.Ldstr, property.Name);
                il.Emit(OpCodes.Call, call);
                il.Emit(OpCodes.Pop);
                il.Emit(OpCodes.Ret);
            }
        }
    }

    static bool IsReactiveObject(TypeDefinition type)
    {
        for (var t = type; t != null; t = t.BaseType?.Resolve())
        {
            if (t.Interfaces.Any(i => i.InterfaceType.FullName == "ReactiveUI.IReactiveObject"))
                return true;
        }
        return false;
    }

    public override bool ShouldCleanReference => false;
}
