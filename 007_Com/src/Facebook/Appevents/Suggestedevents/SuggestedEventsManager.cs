/*
 * Binds a Java class with a boolean IsEnabled property and two static void methods: Enable, which
 * takes no arguments, and TrackActivity, which passes an Android Activity. Nothing is stored on
 * the managed side; each member looks up its Java method through _members and returns once Java
 * returns. TrackActivity creates no new JNI references, so its finally block only keeps the
 * activity wrapper alive.
 */
using System;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.ComponentModel;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents.Suggestedevents
{
    /// <summary>
    /// Use raises warning XAOBS001. The class binds to an existing Java class, and no Java wrapper
    /// is generated for it.
    /// </summary>
    [global::System.Obsolete(@"While this type is 'public', Google considers it internal API and reserves the right to modify or delete it in the future. Use at your own risk.", DiagnosticId="XAOBS001")]
    [global::Android.Runtime.Register ("com/facebook/appevents/suggestedevents/SuggestedEventsManager", DoNotGenerateAcw=true)]
    public sealed class SuggestedEventsManager : global::Java.Lang.Object {
        [global::Android.Runtime.Register ("INSTANCE")]
        public static global::Com.Facebook.Appevents.Suggestedevents.SuggestedEventsManager INSTANCE {
            [global::Android.Runtime.Register ("INSTANCE", "Lcom/facebook/appevents/suggestedevents/SuggestedEventsManager;", "GetINSTANCEHandler")]
            get {
                // Each access reads the static INSTANCE field over JNI, and GetObject takes over
                // the returned local reference.
                return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Suggestedevents.SuggestedEventsManager>(_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/facebook/appevents/suggestedevents/SuggestedEventsManager;").Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        /// <summary>
        /// Per-type table used to resolve every Java member below by name and JNI signature.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members =
            new global::Android.Runtime.XAPeerMembers ("com/facebook/appevents/suggestedevents/SuggestedEventsManager", typeof (global::Com.Facebook.Appevents.Suggestedevents.SuggestedEventsManager));

        /// <summary>
        /// Java class handle from _members, hiding the base member of the same name.
        /// </summary>
        internal static new nint class_ref { get; } = _members.JniPeerType.PeerReference.Handle;

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override nint ThresholdClass {
            // Given to the base class, which uses it together with ThresholdType to relate
            // instances to this binding.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java object; transfer sets ownership of the reference.
        /// </summary>
        internal SuggestedEventsManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        public static unsafe bool IsEnabled {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.suggestedevents']/class[@name='SuggestedEventsManager']/method[@name='isEnabled' and count(parameter)=0]"
            [global::Android.Runtime.Register ("isEnabled", "()Z", "")]
            get {
                // The key names a no-argument method returning a Java boolean ("Z").
                const string __id = "isEnabled.()Z";
                // No cached value is kept, so each read of IsEnabled calls into Java again.
                var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
                return __rm;
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.suggestedevents']/class[@name='SuggestedEventsManager']/method[@name='enable' and count(parameter)=0]"
        [global::Android.Runtime.Register ("enable", "()V", "")]
        public static unsafe void Enable ()
        {
            // Takes no arguments and returns nothing, so the argument pointer is null.
            const string __id = "enable.()V";
            _members.StaticMethods.InvokeVoidMethod (__id, null);
        }
        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.suggestedevents']/class[@name='SuggestedEventsManager']/method[@name='trackActivity' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
        [global::Android.Runtime.Register ("trackActivity", "(Landroid/app/Activity;)V", "")]
        public static unsafe void TrackActivity (global::Android.App.Activity? activity)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null activity is sent as a null Java reference; otherwise the activity's own
                // handle is passed as is.
                __args [0] = new JniArgumentValue (activity == null ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
                _members.StaticMethods.InvokeVoidMethod ("trackActivity.(Landroid/app/Activity;)V", __args);
            } finally {
                // Keeps the activity wrapper alive until the Java call returns, even if the call
                // throws.
                global::System.GC.KeepAlive (activity);
            }
        }

    }
}
