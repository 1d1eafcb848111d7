/*
 * Exposes a Java class to C# through static JNI calls: a property reads a boolean flag, and two
 * void methods each send an application id, one with an event object and one with a second string.
 * Every member goes through the shared _members table, which finds each Java member by a
 * "name.signature" key, so a key that does not match the Java declaration fails only at run time.
 * Arguments become JNI references just before each call and are released in finally blocks, so
 * they are freed even when the Java side throws.
 */
using System;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.ComponentModel;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents.Ondeviceprocessing
{
    /// <summary>
    /// The Obsolete attribute makes each use of the type raise warning XAOBS001, which callers must
    /// suppress to build without it. DoNotGenerateAcw binds this class to the existing Java class
    /// instead of generating a new Java wrapper type.
    /// </summary>
    [global::System.Obsolete(@"While this type is 'public', Google considers it internal API and reserves the right to modify or delete it in the future. Use at your own risk.", DiagnosticId="XAOBS001")]
    [global::Android.Runtime.Register ("com/facebook/appevents/ondeviceprocessing/OnDeviceProcessingManager", DoNotGenerateAcw=true)]
    public sealed class OnDeviceProcessingManager : global::Java.Lang.Object {
        [global::Android.Runtime.Register ("INSTANCE")]
        public static global::Com.Facebook.Appevents.Ondeviceprocessing.OnDeviceProcessingManager INSTANCE {
            // Each read fetches the Java static field again over JNI. TransferLocalRef hands the
            // returned local reference to GetObject, which takes it over. The trailing "!" only
            // tells the compiler to treat the result as non-null.
            [global::Android.Runtime.Register ("INSTANCE", "Lcom/facebook/appevents/ondeviceprocessing/OnDeviceProcessingManager;", "GetINSTANCEHandler")]
            get {
                return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Ondeviceprocessing.OnDeviceProcessingManager>(_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/facebook/appevents/ondeviceprocessing/OnDeviceProcessingManager;").Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        /// <summary>
        /// Lookup table for this one Java class, created once per type. Every field, method and
        /// class handle below is resolved through it by JNI name.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members =
            new global::Android.Runtime.XAPeerMembers ("com/facebook/appevents/ondeviceprocessing/OnDeviceProcessingManager", typeof (global::Com.Facebook.Appevents.Ondeviceprocessing.OnDeviceProcessingManager));

        /// <summary>
        /// Handle of the Java class reference held by _members. The new modifier hides the member
        /// of the same name in the base class.
        /// </summary>
        internal static new nint class_ref { get; } = _members.JniPeerType.PeerReference.Handle;

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            // Hands the base Java.Lang.Object this class's table, so the base's own JNI calls
            // resolve against the right Java class.
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override nint ThresholdClass {
            // Together with ThresholdType, this gives the base class the Java class and managed
            // type this binding was made for, to compare with an instance's actual type.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps a Java object that already exists. transfer says whether this wrapper takes over
        /// the passed reference or leaves it with the caller.
        /// </summary>
        internal OnDeviceProcessingManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        public static unsafe bool IsOnDeviceProcessingEnabled {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.ondeviceprocessing']/class[@name='OnDeviceProcessingManager']/method[@name='isOnDeviceProcessingEnabled' and count(parameter)=0]"
            [global::Android.Runtime.Register ("isOnDeviceProcessingEnabled", "()Z", "")]
            get {
                // In the key, "()Z" is the JNI descriptor for a method with no parameters that
                // returns boolean. The null on the next line means there is no argument array.
                const string __id = "isOnDeviceProcessingEnabled.()Z";
                // Nothing is cached, so every read of the property makes a fresh Java call.
                var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
                return __rm;
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.ondeviceprocessing']/class[@name='OnDeviceProcessingManager']/method[@name='sendCustomEventAsync' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.facebook.appevents.AppEvent']]"
        [global::Android.Runtime.Register ("sendCustomEventAsync", "(Ljava/lang/String;Lcom/facebook/appevents/AppEvent;)V", "")]
        public static unsafe void SendCustomEventAsync (string? applicationId, global::Com.Facebook.Appevents.AppEvent? e)
        {
            // The Java string is created before try, so the finally below only ever deletes a
            // reference that exists.
            IntPtr native_applicationId = JNIEnv.NewString (applicationId);
            try {
                // Two argument slots on the stack, filled in the order of the Java signature:
                // String first, then AppEvent.
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (native_applicationId);
                // A null event is sent as a null Java reference. Otherwise the event's existing
                // handle is passed and no new reference is made.
                __args [1] = new JniArgumentValue (e == null ? IntPtr.Zero : ((global::Java.Lang.Object) e).Handle);
                _members.StaticMethods.InvokeVoidMethod ("sendCustomEventAsync.(Ljava/lang/String;Lcom/facebook/appevents/AppEvent;)V", __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_applicationId);
                // Keeps the event wrapper reachable until the Java call has returned, so a
                // collection cannot release its handle while Java is still using it.
                global::System.GC.KeepAlive (e);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.ondeviceprocessing']/class[@name='OnDeviceProcessingManager']/method[@name='sendInstallEventAsync' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("sendInstallEventAsync", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
        public static unsafe void SendInstallEventAsync (string? applicationId, string? preferencesName)
        {
            // Both parameters are turned into Java strings before try, in parameter order.
            IntPtr native_applicationId = JNIEnv.NewString (applicationId);
            IntPtr native_preferencesName = JNIEnv.NewString (preferencesName);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (native_applicationId);
                __args [1] = new JniArgumentValue (native_preferencesName);
                _members.StaticMethods.InvokeVoidMethod ("sendInstallEventAsync.(Ljava/lang/String;Ljava/lang/String;)V", __args);
            } finally {
                // Both local references are deleted whether the call returns or throws. No
                // KeepAlive is used because only newly created Java strings were passed, not
                // handles owned by managed wrappers.
                JNIEnv.DeleteLocalRef (native_applicationId);
                JNIEnv.DeleteLocalRef (native_preferencesName);
            }
        }

    }
}
