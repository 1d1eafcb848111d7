/*
 * Wraps a Java rule object that holds a name, a list of key rules and a value rule, together with
 * its Kotlin companion object. The static members of `MetadataRule` call the Java class's static
 * methods directly. The same-named members of `Companion` call the same methods by name and
 * signature on a companion instance, which can be read through `CompanionField`. `UpdateRules`
 * passes a string to Java, and `Rules` and `EnabledRuleNames` read sets back from Java; how the
 * string becomes rules is decided on the Java side. Every getter makes a fresh Java call and wraps
 * the result, so no managed field caches rules.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents.Aam;

[Obsolete("While this type is 'public', Google considers it internal API and reserves the right to modify or delete it in the future. Use at your own risk.", DiagnosticId = "XAOBS001")]
[Register("com/facebook/appevents/aam/MetadataRule", DoNotGenerateAcw = true)]
public sealed class MetadataRule : Java.Lang.Object
{
    [Register("Companion")]
    public static MetadataRule.Companion CompanionField
    {
        get
        {
            // `CompanionField` is read anew from the Java static field on each access; two reads
            // give two wrappers, not a stored instance.
            var field = _members.StaticFields.GetObjectValue("Companion.Lcom/facebook/appevents/aam/MetadataRule$Companion;");
            return Java.Lang.Object.GetObject<MetadataRule.Companion>(field.Handle, JniHandleOwnership.TransferLocalRef);
        }
    }

    internal static IntPtr class_ref
    {
        get { return _members.JniPeerType.PeerReference.Handle; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override JniPeerMembers JniPeerMembers
    {
        get { return _members; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override IntPtr ThresholdClass
    {
        get { return _members.JniPeerType.PeerReference.Handle; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override Type ThresholdType
    {
        get { return _members.ManagedPeerType; }
    }

    /// <summary>
    /// Wraps an existing Java rule object; no Java constructor runs.
    /// </summary>
    internal MetadataRule(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    [Register(".ctor", "(Ljava/lang/String;Ljava/util/List;Ljava/lang/String;Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
    public unsafe MetadataRule(string name, IList keyRules, string valRule, Kotlin.Jvm.Internal.DefaultConstructorMarker _constructor_marker)
        : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
    {
        // The signature includes Kotlin's `DefaultConstructorMarker`, which selects the synthetic
        // constructor Kotlin emits for defaulted parameters.
        const string signature = "(Ljava/lang/String;Ljava/util/List;Ljava/lang/String;Lkotlin/jvm/internal/DefaultConstructorMarker;)V";

        // If this peer already has a Java object attached, construction stops here instead of
        // creating a second Java object.
        if (Handle != IntPtr.Zero)
            return;

        // The two strings and the list become new JNI local references. The finally block deletes
        // them after the call, whether or not creation succeeds.
        IntPtr nativeName = JNIEnv.NewString(name);
        IntPtr nativeKeyRules = JavaList.ToLocalJniHandle(keyRules);
        IntPtr nativeValRule = JNIEnv.NewString(valRule);
        try
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[4];
            args[0] = new JniArgumentValue(nativeName);
            args[1] = new JniArgumentValue(nativeKeyRules);
            args[2] = new JniArgumentValue(nativeValRule);
            // A null marker is sent as a null reference; the marker only picks the constructor
            // overload.
            args[3] = new JniArgumentValue(_constructor_marker == null ? IntPtr.Zero : _constructor_marker.Handle);
            // `StartCreateInstance` makes the Java object, `SetHandle` binds this wrapper to it
            // and takes its local reference, and `FinishCreateInstance` completes construction
            // with the same signature and arguments.
            var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
            SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance(signature, this, args);
        }
        finally
        {
            // These run even if construction throws, so the JNI locals made above are released on
            // every path.
            JNIEnv.DeleteLocalRef(nativeName);
            JNIEnv.DeleteLocalRef(nativeKeyRules);
            JNIEnv.DeleteLocalRef(nativeValRule);
            // The list and marker wrappers are kept alive until here, so their handles stay valid
            // for the whole Java call.
            GC.KeepAlive(keyRules);
            GC.KeepAlive(_constructor_marker);
        }
    }

    /// <summary>
    /// This is a static property, so it reads from the Java class, not from a particular rule.
    /// </summary>
    public static unsafe ICollection<string> EnabledRuleNames
    {
        [Register("getEnabledRuleNames", "()Ljava/util/Set;", "")]
        get
        {
            var result = _members.StaticMethods.InvokeObjectMethod("getEnabledRuleNames.()Ljava/util/Set;", null);
            // `JavaSet` wraps the Java set and takes over its local reference; elements are read
            // as strings.
            return JavaSet<string>.FromJniHandle(result.Handle, JniHandleOwnership.TransferLocalRef);
        }
    }

    public unsafe IList<string> KeyRules
    {
        [Register("getKeyRules", "()Ljava/util/List;", "")]
        get
        {
            // A non-virtual call invokes this class's own `getKeyRules` on this object.
            var result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("getKeyRules.()Ljava/util/List;", this, null);
            return JavaList<string>.FromJniHandle(result.Handle, JniHandleOwnership.TransferLocalRef);
        }
    }

    public unsafe string Name
    {
        [Register("getName", "()Ljava/lang/String;", "")]
        get
        {
            var result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("getName.()Ljava/lang/String;", this, null);
            // `GetString` copies the Java string into a managed string and frees the local
            // reference.
            return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
        }
    }

    public static unsafe ICollection<MetadataRule> Rules
    {
        [Register("getRules", "()Ljava/util/Set;", "")]
        get
        {
            var result = _members.StaticMethods.InvokeObjectMethod("getRules.()Ljava/util/Set;", null);
            // Each element comes back as a `MetadataRule` wrapper over the Java object in the set.
            return JavaSet<MetadataRule>.FromJniHandle(result.Handle, JniHandleOwnership.TransferLocalRef);
        }
    }

    public unsafe string ValRule
    {
        [Register("getValRule", "()Ljava/lang/String;", "")]
        get
        {
            var result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("getValRule.()Ljava/lang/String;", this, null);
            return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
        }
    }

    [Register("updateRules", "(Ljava/lang/String;)V", "")]
    public static unsafe void UpdateRules(string rulesFromServer)
    {
        // The server string is copied into a JNI local reference for the single call and deleted
        // in finally, even if Java throws.
        IntPtr nativeRules = JNIEnv.NewString(rulesFromServer);
        try
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(nativeRules);
            _members.StaticMethods.InvokeVoidMethod("updateRules.(Ljava/lang/String;)V", args);
        }
        finally
        {
            JNIEnv.DeleteLocalRef(nativeRules);
        }
    }

    /// <summary>
    /// The shared member table for `MetadataRule`. It is separate from the `Companion` table below,
    /// which binds the `$Companion` class.
    /// </summary>
    private static readonly JniPeerMembers _members = new XAPeerMembers("com/facebook/appevents/aam/MetadataRule", typeof(MetadataRule));

    /// <summary>
    /// The Kotlin companion class. Its instance methods have the same names and signatures as the
    /// outer class's statics.
    /// </summary>
    [Register("com/facebook/appevents/aam/MetadataRule$Companion", DoNotGenerateAcw = true)]
    public sealed class Companion : Java.Lang.Object
    {
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java companion object without running a Java constructor.
        /// </summary>
        internal Companion(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
        public unsafe Companion(Kotlin.Jvm.Internal.DefaultConstructorMarker _constructor_marker)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string signature = "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V";

            // As in the outer constructor, an already-attached Java object is kept, and no new one
            // is made.
            if (Handle != IntPtr.Zero)
                return;

            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                // The marker is the only argument, so a null marker yields a call with one null
                // reference.
                args[0] = new JniArgumentValue(_constructor_marker == null ? IntPtr.Zero : _constructor_marker.Handle);
                var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(signature, this, args);
            }
            finally
            {
                // The marker's handle must stay valid until construction finishes.
                GC.KeepAlive(_constructor_marker);
            }
        }

        public unsafe ICollection<string> EnabledRuleNames
        {
            [Register("getEnabledRuleNames", "()Ljava/util/Set;", "")]
            get
            {
                // Unlike the outer static getter, this calls `getEnabledRuleNames` on this
                // companion instance.
                var result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("getEnabledRuleNames.()Ljava/util/Set;", this, null);
                return JavaSet<string>.FromJniHandle(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public unsafe ICollection<MetadataRule> Rules
        {
            [Register("getRules", "()Ljava/util/Set;", "")]
            get
            {
                var result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("getRules.()Ljava/util/Set;", this, null);
                // The set's elements wrap as outer `MetadataRule` objects, the same element type
                // as the outer `Rules`.
                return JavaSet<MetadataRule>.FromJniHandle(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        [Register("updateRules", "(Ljava/lang/String;)V", "")]
        public unsafe void UpdateRules(string rulesFromServer)
        {
            IntPtr nativeRules = JNIEnv.NewString(rulesFromServer);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(nativeRules);
                // This is called non-virtually on this companion. The string's local reference is
                // freed in finally.
                _members.InstanceMethods.InvokeNonvirtualVoidMethod("updateRules.(Ljava/lang/String;)V", this, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeRules);
            }
        }

        /// <summary>
        /// The class path ends in `$Companion`, the JVM name of the nested Kotlin class.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers("com/facebook/appevents/aam/MetadataRule$Companion", typeof(MetadataRule.Companion));
    }
}
