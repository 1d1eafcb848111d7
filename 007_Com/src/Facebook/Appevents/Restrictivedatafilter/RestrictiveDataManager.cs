/*
 * Binds a Java class with three static operations: Enable takes no arguments, ProcessEvent sends
 * an event name and returns a string, and ProcessParameters sends a string-to-string map together
 * with an event name. The managed class holds no state beyond the _members lookup table, so
 * whatever Enable changes is kept on the Java side. Each argument conversion is paired with a
 * DeleteLocalRef in a finally block, which keeps JNI local references from piling up across
 * repeated calls.
 */
using System;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.ComponentModel;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents.Restrictivedatafilter
{
    /// <summary>
    /// Using this type triggers warning XAOBS001. The Register attribute ties it to the named Java
    /// class without generating a new Java type.
    /// </summary>
    [global::System.Obsolete(@"While this type is 'public', Google considers it internal API and reserves the right to modify or delete it in the future. Use at your own risk.", DiagnosticId="XAOBS001")]
    [global::Android.Runtime.Register ("com/facebook/appevents/restrictivedatafilter/RestrictiveDataManager", DoNotGenerateAcw=true)]
    public sealed class RestrictiveDataManager : global::Java.Lang.Object {
        [global::Android.Runtime.Register ("INSTANCE")]
        public static global::Com.Facebook.Appevents.Restrictivedatafilter.RestrictiveDataManager INSTANCE {
            [global::Android.Runtime.Register ("INSTANCE", "Lcom/facebook/appevents/restrictivedatafilter/RestrictiveDataManager;", "GetINSTANCEHandler")]
            get {
                // Reads the Java INSTANCE field anew on every access. GetObject takes over the
                // local reference through TransferLocalRef.
                return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Restrictivedatafilter.RestrictiveDataManager>(_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/facebook/appevents/restrictivedatafilter/RestrictiveDataManager;").Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        /// <summary>
        /// Shared table through which every Java member of this class is looked up by a
        /// "name.signature" key.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members =
            new global::Android.Runtime.XAPeerMembers ("com/facebook/appevents/restrictivedatafilter/RestrictiveDataManager", typeof (global::Com.Facebook.Appevents.Restrictivedatafilter.RestrictiveDataManager));

        /// <summary>
        /// Java class handle taken from _members. It hides the base class member of the same name.
        /// </summary>
        internal static new nint class_ref { get; } = _members.JniPeerType.PeerReference.Handle;

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            // Lets the base class make its JNI calls against this Java class.
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override nint ThresholdClass {
            // The base class compares this, and ThresholdType, with an instance's actual type.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java object. transfer decides who owns the passed reference.
        /// </summary>
        internal RestrictiveDataManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.restrictivedatafilter']/class[@name='RestrictiveDataManager']/method[@name='enable' and count(parameter)=0]"
        [global::Android.Runtime.Register ("enable", "()V", "")]
        public static unsafe void Enable ()
        {
            // "()V" means no parameters and a void return, so no argument array is needed.
            const string __id = "enable.()V";
            _members.StaticMethods.InvokeVoidMethod (__id, null);
        }
        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.restrictivedatafilter']/class[@name='RestrictiveDataManager']/method[@name='processEvent' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("processEvent", "(Ljava/lang/String;)Ljava/lang/String;", "")]
        public static unsafe string? ProcessEvent (string? eventName)
        {
            // The event name is converted before try, so the finally always has a real reference
            // to delete.
            IntPtr native_eventName = JNIEnv.NewString (eventName);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_eventName);
                // The Java method returns a String, which comes back as an object reference.
                var __rm = _members.StaticMethods.InvokeObjectMethod ("processEvent.(Ljava/lang/String;)Ljava/lang/String;", __args);
                // GetString builds the managed string and, because of TransferLocalRef, takes over
                // the returned local reference. The return type is nullable.
                return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Only the argument's reference is deleted here; the result's reference was
                // already handed to GetString.
                JNIEnv.DeleteLocalRef (native_eventName);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.restrictivedatafilter']/class[@name='RestrictiveDataManager']/method[@name='processParameters' and count(parameter)=2 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;'] and parameter[2][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("processParameters", "(Ljava/util/Map;Ljava/lang/String;)V", "")]
        public static unsafe void ProcessParameters (global::System.Collections.Generic.IDictionary<string, string>? parameters, string? eventName)
        {
            // ToLocalJniHandle gives a local Java Map reference for the dictionary. Like the
            // string, it is deleted in the finally below.
            IntPtr native_parameters = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (parameters);
            IntPtr native_eventName = JNIEnv.NewString (eventName);
            try {
                // Slot 0 holds the map and slot 1 the name, matching the
                // "(Ljava/util/Map;Ljava/lang/String;)V" signature.
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (native_parameters);
                __args [1] = new JniArgumentValue (native_eventName);
                _members.StaticMethods.InvokeVoidMethod ("processParameters.(Ljava/util/Map;Ljava/lang/String;)V", __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_parameters);
                JNIEnv.DeleteLocalRef (native_eventName);
                // Keeps the managed dictionary reachable until the Java call and both deletions
                // are done.
                global::System.GC.KeepAlive (parameters);
            }
        }

    }
}
