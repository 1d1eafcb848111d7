/*
 * Exposes a Java singleton to managed code. Every member goes through one shared JNI member table,
 * `_members`, which is bound to the Java class at the registered path. `INSTANCE` reads the Java
 * static field on each access and wraps it, so no managed copy is kept. `Enable` and
 * `OnActivityResumed` call straight into Java static methods and add no logic of their own.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents.Aam;

[Obsolete("While this type is 'public', Google considers it internal API and reserves the right to modify or delete it in the future. Use at your own risk.", DiagnosticId = "XAOBS001")]
[Register("com/facebook/appevents/aam/MetadataIndexer", DoNotGenerateAcw = true)]
public sealed class MetadataIndexer : Java.Lang.Object
{
    [Register("INSTANCE")]
    public static MetadataIndexer INSTANCE
    {
        get
        {
            // The field is found by a "name.signature" key, so renaming either the Java field or
            // its type breaks this lookup.
            var field = _members.StaticFields.GetObjectValue("INSTANCE.Lcom/facebook/appevents/aam/MetadataIndexer;");
            // `TransferLocalRef` hands the local reference to the wrapper, so this getter does not
            // delete it itself.
            return Java.Lang.Object.GetObject<MetadataIndexer>(field.Handle, JniHandleOwnership.TransferLocalRef);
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
    /// Used when wrapping an existing Java object; `transfer` says whether this wrapper takes over
    /// that reference.
    /// </summary>
    internal MetadataIndexer(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    [Register("enable", "()V", "")]
    public static unsafe void Enable()
    {
        // The method takes no arguments, so a null argument pointer is passed.
        _members.StaticMethods.InvokeVoidMethod("enable.()V", null);
    }

    [Register("onActivityResumed", "(Landroid/app/Activity;)V", "")]
    public static unsafe void OnActivityResumed(global::Android.App.Activity activity)
    {
        try
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            // A null activity is sent to Java as a null reference rather than throwing here.
            args[0] = new JniArgumentValue(activity == null ? IntPtr.Zero : activity.Handle);
            _members.StaticMethods.InvokeVoidMethod("onActivityResumed.(Landroid/app/Activity;)V", args);
        }
        finally
        {
            // Keeps the activity wrapper from being collected, and its handle released, while Java
            // may still be using it during the call.
            GC.KeepAlive(activity);
        }
    }

    /// <summary>
    /// Built once per type and shared by every member above. The class path must match the Register
    /// name on the class.
    /// </summary>
    private static readonly JniPeerMembers _members = new XAPeerMembers("com/facebook/appevents/aam/MetadataIndexer", typeof(MetadataIndexer));
}
