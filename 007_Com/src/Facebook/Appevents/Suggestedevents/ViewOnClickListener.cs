/*
 * Wraps a Java click listener that implements Android's View.IOnClickListener, so an instance can
 * be set on a view and clicks run the Java onClick. A new instance is created in two JNI steps,
 * StartCreateInstance then FinishCreateInstance, and the handle is attached between them; after
 * that, OnClick forwards each click to that Java object. The nested Companion class wraps a Java
 * companion object, which is read through CompanionField. OtherEvent mirrors a Java string
 * constant.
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
    /// Besides the usual XAOBS001 warning and binding attributes, the class implements
    /// View.IOnClickListener, so it can be passed wherever Android expects a click listener.
    /// </summary>
    [global::System.Obsolete(@"While this type is 'public', Google considers it internal API and reserves the right to modify or delete it in the future. Use at your own risk.", DiagnosticId="XAOBS001")]
    [global::Android.Runtime.Register ("com/facebook/appevents/suggestedevents/ViewOnClickListener", DoNotGenerateAcw=true)]
    public sealed class ViewOnClickListener : global::Java.Lang.Object, global::Android.Views.View.IOnClickListener {
        [global::Android.Runtime.Register ("Companion")]
        public static global::Com.Facebook.Appevents.Suggestedevents.ViewOnClickListener.Companion? CompanionField {
            [global::Android.Runtime.Register ("Companion", "Lcom/facebook/appevents/suggestedevents/ViewOnClickListener$Companion;", "GetCompanionHandler")]
            get {
                // Reads the static Companion field on each access. Unlike the INSTANCE getters
                // elsewhere there is no "!", and the result is declared nullable.
                return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Suggestedevents.ViewOnClickListener.Companion>(_members.StaticFields.GetObjectValue ("Companion.Lcom/facebook/appevents/suggestedevents/ViewOnClickListener$Companion;").Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Lookup table for the outer Java class. The nested Companion class keeps a separate table
        /// of its own.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members =
            new global::Android.Runtime.XAPeerMembers ("com/facebook/appevents/suggestedevents/ViewOnClickListener", typeof (global::Com.Facebook.Appevents.Suggestedevents.ViewOnClickListener));

        /// <summary>
        /// Java class handle from _members, hiding the base member of the same name.
        /// </summary>
        internal static new nint class_ref { get; } = _members.JniPeerType.PeerReference.Handle;

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            // Hands the base class this table for its own JNI calls.
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override nint ThresholdClass {
            // Used by the base class, together with ThresholdType, when it relates an instance to
            // this binding.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java listener object; transfer sets who owns the passed reference.
        /// </summary>
        internal ViewOnClickListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Maps to the Java constructor taking two Views, a String and a Kotlin
        /// DefaultConstructorMarker, as written in the descriptor. The base call starts the wrapper
        /// with no Java object attached.
        /// </summary>
        [global::Android.Runtime.Register (".ctor", "(Landroid/view/View;Landroid/view/View;Ljava/lang/String;Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
        public unsafe ViewOnClickListener (global::Android.Views.View? hostView, global::Android.Views.View? rootView, string? activityName, global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A nonzero Handle here means this wrapper is already bound to a Java object, and
            // returning avoids creating a second one.
            if (Handle != IntPtr.Zero)
                return;

            // The activity name is the only argument that needs a new Java reference; the other
            // three are existing handles.
            IntPtr native_activityName = JNIEnv.NewString (activityName);
            try {
                // Four slots, filled in the order of the constructor descriptor: host view, root
                // view, activity name, marker.
                JniArgumentValue* __args = stackalloc JniArgumentValue [4];
                // A null view is passed as a null Java reference; the same rule applies to the
                // root view and the marker.
                __args [0] = new JniArgumentValue (hostView == null ? IntPtr.Zero : ((global::Java.Lang.Object) hostView).Handle);
                __args [1] = new JniArgumentValue (rootView == null ? IntPtr.Zero : ((global::Java.Lang.Object) rootView).Handle);
                __args [2] = new JniArgumentValue (native_activityName);
                __args [3] = new JniArgumentValue (_constructor_marker == null ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
                // StartCreateInstance begins creating the Java object for the runtime type from
                // GetType() and returns its reference.
                var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/view/View;Landroid/view/View;Ljava/lang/String;Lkotlin/jvm/internal/DefaultConstructorMarker;)V", GetType (), __args);
                // Attaches the new reference to this wrapper and takes ownership of it before
                // FinishCreateInstance runs, so the wrapper is bound when creation completes.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                // Finishes creation with the same descriptor and the same four arguments.
                _members.InstanceMethods.FinishCreateInstance ("(Landroid/view/View;Landroid/view/View;Ljava/lang/String;Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
            } finally {
                // Runs even if creation throws: the three wrapper arguments stay reachable until
                // JNI is done with their handles, and the activity-name string is deleted.
                global::System.GC.KeepAlive (hostView);
                global::System.GC.KeepAlive (rootView);
                global::System.GC.KeepAlive (_constructor_marker);
                JNIEnv.DeleteLocalRef (native_activityName);
            }
        }

        /// <summary>
        /// The value of the Java OTHER_EVENT field. As a C# const it is compiled into calling code,
        /// so callers keep the old value until they are rebuilt.
        /// </summary>
        [global::Android.Runtime.Register ("OTHER_EVENT")]
        public const string OtherEvent = (string) "other";

        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.suggestedevents']/class[@name='ViewOnClickListener']/method[@name='onClick' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
        [global::Android.Runtime.Register ("onClick", "(Landroid/view/View;)V", "")]
        public unsafe void OnClick (global::Android.Views.View? view)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // As in the constructor, a null view becomes a null Java reference.
                __args [0] = new JniArgumentValue (view == null ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
                // InvokeAbstractVoidMethod makes a virtual call on this Java object, so the Java
                // class's own onClick body runs.
                _members.InstanceMethods.InvokeAbstractVoidMethod ("onClick.(Landroid/view/View;)V", this, __args);
            } finally {
                // Keeps the view wrapper reachable until onClick returns or throws.
                global::System.GC.KeepAlive (view);
            }
        }

        /// <summary>
        /// Binds the nested Java class ViewOnClickListener$Companion. It gets no Obsolete attribute
        /// of its own, and here it exposes only its two constructors.
        /// </summary>
        [global::Android.Runtime.Register ("com/facebook/appevents/suggestedevents/ViewOnClickListener$Companion", DoNotGenerateAcw=true)]
        public sealed class Companion : global::Java.Lang.Object {

            /// <summary>
            /// The Companion's own lookup table, separate from the outer class's table.
            /// </summary>
            static readonly global::Java.Interop.JniPeerMembers _members =
                new global::Android.Runtime.XAPeerMembers ("com/facebook/appevents/suggestedevents/ViewOnClickListener$Companion", typeof (global::Com.Facebook.Appevents.Suggestedevents.ViewOnClickListener.Companion));

            /// <summary>
            /// Java class handle for the Companion type.
            /// </summary>
            internal static new nint class_ref { get; } = _members.JniPeerType.PeerReference.Handle;

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                // Hands the base class the Companion table.
                get { return _members; }
            }

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override nint ThresholdClass {
                // Used with ThresholdType by the base class for Companion instances.
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps an existing Java Companion object under the given ownership.
            /// </summary>
            internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

            [global::Android.Runtime.Register (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
            public unsafe Companion (global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // Skips creation if this wrapper is already bound to a Java object.
                if (Handle != IntPtr.Zero)
                    return;

                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // A null marker is sent as a null Java reference.
                    __args [0] = new JniArgumentValue (_constructor_marker == null ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
                    // Same two-step creation as the outer constructor: start with the runtime
                    // type, attach the handle, then finish.
                    var __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", GetType (), __args);
                    SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
                } finally {
                    // Keeps the marker wrapper alive until creation ends, even on failure.
                    global::System.GC.KeepAlive (_constructor_marker);
                }
            }

        }
    }
}
