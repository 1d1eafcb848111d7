/*
 * Binds a four-constant Java enum to managed code. Each constant property reads the matching Java
 * static field by name and signature and wraps the result on every access, so nothing is stored
 * here. `RawValue` returns a string held by each constant. `ValueOf` and `Values` forward to the
 * enum's standard static lookup methods.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents.Cloudbridge;

[Register("com/facebook/appevents/cloudbridge/SettingsAPIFields", DoNotGenerateAcw = true)]
public sealed class SettingsAPIFields : Java.Lang.Enum
{
    [Register("ACCESSKEY")]
    public static SettingsAPIFields Accesskey
    {
        get
        {
            // The key has the form "CONSTANT.Ltype;", so the constant's name and the enum's class
            // path must both match Java exactly.
            var field = _members.StaticFields.GetObjectValue("ACCESSKEY.Lcom/facebook/appevents/cloudbridge/SettingsAPIFields;");
            // `TransferLocalRef` hands the field's local reference to the wrapper.
            return Java.Lang.Object.GetObject<SettingsAPIFields>(field.Handle, JniHandleOwnership.TransferLocalRef);
        }
    }

    [Register("DATASETID")]
    public static SettingsAPIFields Datasetid
    {
        get
        {
            var field = _members.StaticFields.GetObjectValue("DATASETID.Lcom/facebook/appevents/cloudbridge/SettingsAPIFields;");
            return Java.Lang.Object.GetObject<SettingsAPIFields>(field.Handle, JniHandleOwnership.TransferLocalRef);
        }
    }

    [Register("ENABLED")]
    public static SettingsAPIFields Enabled
    {
        get
        {
            var field = _members.StaticFields.GetObjectValue("ENABLED.Lcom/facebook/appevents/cloudbridge/SettingsAPIFields;");
            return Java.Lang.Object.GetObject<SettingsAPIFields>(field.Handle, JniHandleOwnership.TransferLocalRef);
        }
    }

    [Register("URL")]
    public static SettingsAPIFields Url
    {
        get
        {
            var field = _members.StaticFields.GetObjectValue("URL.Lcom/facebook/appevents/cloudbridge/SettingsAPIFields;");
            return Java.Lang.Object.GetObject<SettingsAPIFields>(field.Handle, JniHandleOwnership.TransferLocalRef);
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
    /// Wraps an existing Java enum constant. Managed code has no public constructor, so new
    /// constants cannot be made.
    /// </summary>
    internal SettingsAPIFields(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public unsafe string RawValue
    {
        [Register("getRawValue", "()Ljava/lang/String;", "")]
        get
        {
            // A non-virtual call runs this enum's own `getRawValue` on this constant.
            var result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("getRawValue.()Ljava/lang/String;", this, null);
            return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
        }
    }

    [Register("valueOf", "(Ljava/lang/String;)Lcom/facebook/appevents/cloudbridge/SettingsAPIFields;", "")]
    public static unsafe SettingsAPIFields ValueOf(string value)
    {
        // The name is copied into a JNI local reference and deleted in finally, whether the lookup
        // succeeds or not.
        IntPtr nativeValue = JNIEnv.NewString(value);
        try
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(nativeValue);
            // Java's enum `valueOf` matches constant names exactly and case-sensitively. A string
            // naming no constant surfaces as a Java exception rather than a null result.
            var result = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lcom/facebook/appevents/cloudbridge/SettingsAPIFields;", args);
            return Java.Lang.Object.GetObject<SettingsAPIFields>(result.Handle, JniHandleOwnership.TransferLocalRef);
        }
        finally
        {
            JNIEnv.DeleteLocalRef(nativeValue);
        }
    }

    [Register("values", "()[Lcom/facebook/appevents/cloudbridge/SettingsAPIFields;", "")]
    public static unsafe SettingsAPIFields[] Values()
    {
        var result = _members.StaticMethods.InvokeObjectMethod("values.()[Lcom/facebook/appevents/cloudbridge/SettingsAPIFields;", null);
        // Java's `values()` returns the constants in declaration order. `GetArray` builds a
        // managed array of wrappers and takes over the local array reference.
        return (SettingsAPIFields[])JNIEnv.GetArray(result.Handle, JniHandleOwnership.TransferLocalRef, typeof(SettingsAPIFields));
    }

    /// <summary>
    /// The shared member table that every field and method above uses to reach the Java enum class.
    /// </summary>
    private static readonly JniPeerMembers _members = new XAPeerMembers("com/facebook/appevents/cloudbridge/SettingsAPIFields", typeof(SettingsAPIFields));
}
