// Plain Android stand-in (stubs/): the member table of a Java binding type. There is no Java here:
// a constructor call creates no Java object, a method or field call reaches no Java and returns
// the plain default (null reference, 0, false), a field write is dropped.
using System;

namespace Java.Interop
{
    public partial class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            // JniType here only keeps the name, whereas Java.Interop looks the Java class up by it
            // and fails when no such class is loaded; this stub never checks.
            JniPeerType = new JniType(jniPeerTypeName);
            InstanceMethods = new JniInstanceMethods();
            StaticMethods = new JniStaticMethods();
            InstanceFields = new JniInstanceFields();
            StaticFields = new JniStaticFields();
        }

        public string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType { get; }
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticMethods StaticMethods { get; }
        public JniInstanceFields InstanceFields { get; }
        public JniStaticFields StaticFields { get; }

        public sealed unsafe partial class JniInstanceMethods
        {
            public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) => default;
            public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) { }

            /// <summary>
            /// The encoded member name and signature and the argument pointer are never read,
            /// whereas Java.Interop looks each member up in the Java class and fails on an unknown
            /// one, so a wrong signature goes unnoticed here.
            /// </summary>
            public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
            public bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
            public int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
            public float InvokeVirtualSingleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
            public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;

            public void InvokeNonvirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
            public bool InvokeNonvirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
            public int InvokeNonvirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
            public long InvokeNonvirtualInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
            public JniObjectReference InvokeNonvirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;

            public void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
            public bool InvokeAbstractBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
            public int InvokeAbstractInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
            public JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
        }

        public sealed unsafe partial class JniStaticMethods
        {
            public void InvokeVoidMethod(string encodedMember, JniArgumentValue* parameters) { }
            public bool InvokeBooleanMethod(string encodedMember, JniArgumentValue* parameters) => default;
            public int InvokeInt32Method(string encodedMember, JniArgumentValue* parameters) => default;
            public long InvokeInt64Method(string encodedMember, JniArgumentValue* parameters) => default;
            public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) => default;
        }

        public sealed partial class JniInstanceFields
        {
            public bool GetBooleanValue(string encodedMember, IJavaPeerable self) => default;
            public int GetInt32Value(string encodedMember, IJavaPeerable self) => default;
            public float GetSingleValue(string encodedMember, IJavaPeerable self) => default;
            public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self) => default;
            public void SetValue<T>(string encodedMember, IJavaPeerable self, T value) { }
        }

        public sealed partial class JniStaticFields
        {
            public bool GetBooleanValue(string encodedMember) => default;
            public JniObjectReference GetObjectValue(string encodedMember) => default;
            public void SetValue<T>(string encodedMember, T value) { }
        }
    }
}
