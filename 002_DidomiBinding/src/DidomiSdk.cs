/*
 * Exposes the static methods of one Java class to C# through JNI bindings. A static constructor
 * builds a single JniPeerMembers lookup for that Java class, and every property, constructor and
 * method goes through it. Each call names its Java method as "name.signature", packs its arguments
 * into a stack-allocated JniArgumentValue array, and turns any returned local string reference
 * into a managed string. Object arguments are kept alive until the Java call returns.
 */
using System;
using System.ComponentModel;
using Android.Runtime;
using Java.Interop;

namespace DidomiBinding
{
    [Register("dk/taltenex/Fodbold/didomi/DidomiSdk", DoNotGenerateAcw = true)]
    public class DidomiSdk : Java.Lang.Object
    {
        /// <summary>
        /// Shared by the type: the static methods, the instance constructor and the runtime
        /// overrides below all resolve their Java class and methods through this one object.
        /// </summary>
        private static readonly JniPeerMembers _members;

        static DidomiSdk()
        {
            // The class path must equal the one in the Register attribute, or the class and its
            // methods cannot be looked up.
            _members = new XAPeerMembers("dk/taltenex/Fodbold/didomi/DidomiSdk", typeof(DidomiSdk));
        }

        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        // Constructor
        protected DidomiSdk(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "()V", "")]
        public unsafe DidomiSdk() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle set before this point means a Java peer already exists, so no second
            // instance is created.
            if (Handle != IntPtr.Zero)
                return;
            // The order matters: StartCreateInstance allocates the Java object, SetHandle takes
            // ownership of its local reference, and FinishCreateInstance then runs the no-argument
            // Java constructor on it.
            JniObjectReference reference = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
            SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        // Methods
        [Register("BindingVersion", "()Ljava/lang/String;", "")]
        public static unsafe string BindingVersion()
        {
            // TransferLocalRef lets GetString free the returned local reference after copying the
            // text. A null Java result comes back as null.
            return JNIEnv.GetString(
                _members.StaticMethods.InvokeObjectMethod("BindingVersion.()Ljava/lang/String;", null).Handle,
                JniHandleOwnership.TransferLocalRef);
        }

        [Register("SayHi", "()Ljava/lang/String;", "")]
        public static unsafe string SayHi()
        {
            return JNIEnv.GetString(
                _members.StaticMethods.InvokeObjectMethod("SayHi.()Ljava/lang/String;", null).Handle,
                JniHandleOwnership.TransferLocalRef);
        }

        [Register("SdkVersion", "()Ljava/lang/String;", "")]
        public static unsafe string SdkVersion()
        {
            return JNIEnv.GetString(
                _members.StaticMethods.InvokeObjectMethod("SdkVersion.()Ljava/lang/String;", null).Handle,
                JniHandleOwnership.TransferLocalRef);
        }

        [Register("initialize", "(Ljava/lang/Object;Ljava/lang/String;)Ljava/lang/String;", "")]
        public static unsafe string Initialize(Java.Lang.Object? context, string apiKey)
        {
            // Creates a local JNI reference to a Java copy of apiKey. The finally block frees it
            // even when the Java call throws.
            IntPtr native_apiKey = JNIEnv.NewString(apiKey);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                // A null context is passed to Java as a null reference rather than failing here.
                __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((Java.Lang.Object)context).Handle);
                __args[1] = new JniArgumentValue(native_apiKey);
                var __rm = _members.StaticMethods.InvokeObjectMethod(
                    "initialize.(Ljava/lang/Object;Ljava/lang/String;)Ljava/lang/String;",
                    __args);
                // The result is read inside the try block, so apiKey's reference is freed only
                // after the call has finished.
                return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_apiKey);
                // Keeps the managed wrapper of context from being collected while Java still uses
                // its handle.
                GC.KeepAlive(context);
            }
        }

        [Register("initializeUI", "(Ljava/lang/Object;)Ljava/lang/String;", "")]
        public static unsafe string InitializeUI(Java.Lang.Object? context)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((Java.Lang.Object)context).Handle);
                var __rm = _members.StaticMethods.InvokeObjectMethod(
                    "initializeUI.(Ljava/lang/Object;)Ljava/lang/String;",
                    __args);
                return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                GC.KeepAlive(context);
            }
        }

        [Register("reset", "()V", "")]
        public static unsafe void Reset()
        {
            // Takes no arguments, so no argument array is built and null is passed instead.
            _members.StaticMethods.InvokeVoidMethod("reset.()V", null);
        }

        [Register("showPreferences", "(Ljava/lang/Object;)V", "")]
        public static unsafe void ShowPreferences(Java.Lang.Object? context)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // Same null-context handling as Initialize. The call returns nothing, so there is
                // no result to convert.
                __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((Java.Lang.Object)context).Handle);
                _members.StaticMethods.InvokeVoidMethod("showPreferences.(Ljava/lang/Object;)V", __args);
            }
            finally
            {
                GC.KeepAlive(context);
            }
        }
    }
}
