/*
 * Wraps a Java Android `AsyncTask` built from a URI string, a destination file and a callback. The
 * constructor sends all three to Java. `DoInBackground` passes string arguments to Java's
 * `doInBackground` and returns its Boolean result. `OnPostExecute` forwards a success flag to
 * Java's `onPostExecute`. `ICallback` is the managed form of the Java callback interface.
 * `ICallbackInvoker` wraps Java objects that implement it: managed calls to `OnComplete` reach
 * Java by method ID, and Java calls into managed implementations arrive through
 * `n_OnComplete_Ljava_io_File_`.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents.Internal;

[Register("com/facebook/appevents/internal/FileDownloadTask", DoNotGenerateAcw = true)]
public sealed class FileDownloadTask : global::Android.OS.AsyncTask
{
    protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
    {
        // This is the untyped `AsyncTask` override. It turns each parameter into a string with
        // `ToString` and forwards to the typed `String[]` overload below, whose Boolean result is
        // returned as the object.
        return DoInBackground(@params.Select(x => x.ToString()).ToArray());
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

    internal FileDownloadTask(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    [Register(".ctor", "(Ljava/lang/String;Ljava/io/File;Lcom/facebook/appevents/internal/FileDownloadTask$Callback;)V", "")]
    public unsafe FileDownloadTask(string uriStr, Java.IO.File destFile, FileDownloadTask.ICallback onSuccess)
        : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
    {
        const string signature = "(Ljava/lang/String;Ljava/io/File;Lcom/facebook/appevents/internal/FileDownloadTask$Callback;)V";

        // If a Java object is already attached, construction stops, so no second task object is
        // created.
        if (Handle != IntPtr.Zero)
            return;

        // Only the URI needs a new JNI local reference. The file and callback pass their existing
        // handles.
        IntPtr nativeUri = JNIEnv.NewString(uriStr);
        try
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[3];
            args[0] = new JniArgumentValue(nativeUri);
            args[1] = new JniArgumentValue(destFile == null ? IntPtr.Zero : destFile.Handle);
            // The callback is cast to `Java.Lang.Object` to reach its handle; a null callback is
            // sent as a null reference.
            args[2] = new JniArgumentValue(onSuccess == null ? IntPtr.Zero : ((Java.Lang.Object)onSuccess).Handle);
            var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
            SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance(signature, this, args);
        }
        finally
        {
            JNIEnv.DeleteLocalRef(nativeUri);
            GC.KeepAlive(destFile);
            // The file and callback wrappers stay alive until the Java constructor has returned.
            GC.KeepAlive(onSuccess);
        }
    }

    [Register("doInBackground", "([Ljava/lang/String;)Ljava/lang/Boolean;", "")]
    public unsafe Java.Lang.Boolean DoInBackground(params string[] args)
    {
        // The managed strings are copied into a new Java `String` array for the call.
        IntPtr nativeArgs = JNIEnv.NewArray(args);
        try
        {
            JniArgumentValue* callArgs = stackalloc JniArgumentValue[1];
            callArgs[0] = new JniArgumentValue(nativeArgs);
            var result = _members.InstanceMethods.InvokeAbstractObjectMethod("doInBackground.([Ljava/lang/String;)Ljava/lang/Boolean;", this, callArgs);
            return Java.Lang.Object.GetObject<Java.Lang.Boolean>(result.Handle, JniHandleOwnership.TransferLocalRef);
        }
        finally
        {
            // When `args` is non-null, the Java array is copied back into `args`, so any element
            // Java replaced shows in the caller's array. The local array is then deleted.
            if (args != null)
            {
                JNIEnv.CopyArray(nativeArgs, args);
                JNIEnv.DeleteLocalRef(nativeArgs);
            }
            GC.KeepAlive(args);
        }
    }

    [Register("onPostExecute", "(Z)V", "")]
    private unsafe void OnPostExecute(bool isSuccess)
    {
        JniArgumentValue* args = stackalloc JniArgumentValue[1];
        args[0] = new JniArgumentValue(isSuccess);
        // Bound to Java's `onPostExecute(boolean)`; the bool is sent as a JNI boolean.
        _members.InstanceMethods.InvokeAbstractVoidMethod("onPostExecute.(Z)V", this, args);
    }

    private static readonly JniPeerMembers _members = new XAPeerMembers("com/facebook/appevents/internal/FileDownloadTask", typeof(FileDownloadTask));

    /// <summary>
    /// Registered under the Java callback interface's path, so a Java object implementing it can be
    /// wrapped as `ICallback`.
    /// </summary>
    [Register("com/facebook/appevents/internal/FileDownloadTask$Callback", DoNotGenerateAcw = true)]
    internal class ICallbackInvoker : Java.Lang.Object, FileDownloadTask.ICallback, IJavaObject, IDisposable, IJavaPeerable
    {
        /// <summary>
        /// A global reference to the wrapped object's own runtime class. It is created in the
        /// constructor and freed in `Dispose`.
        /// </summary>
        private IntPtr class_ref;
        /// <summary>
        /// A static field, so one delegate is created on first request and shared by every invoker.
        /// </summary>
        private static Delegate cb_onComplete_Ljava_io_File_;
        /// <summary>
        /// The Java method ID, looked up on the first `OnComplete` call and reused afterwards.
        /// </summary>
        private IntPtr id_onComplete_Ljava_io_File_;

        private static IntPtr java_class_ref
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
            get { return class_ref; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        public static FileDownloadTask.ICallback GetObject(IntPtr handle, JniHandleOwnership transfer)
        {
            return Java.Lang.Object.GetObject<FileDownloadTask.ICallback>(handle, transfer);
        }

        private static IntPtr Validate(IntPtr handle)
        {
            // Runs before the base constructor, so a handle of the wrong Java type throws
            // `InvalidCastException` before any wrapper takes it.
            if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
                throw new InvalidCastException("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance(handle) + "' to type 'com.facebook.appevents.internal.FileDownloadTask.Callback'.");
            return handle;
        }

        protected override void Dispose(bool disposing)
        {
            // The reference is zeroed after deletion, so a repeated `Dispose` does not delete it
            // twice.
            if (class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef(class_ref);
            class_ref = IntPtr.Zero;
            base.Dispose(disposing);
        }

        public ICallbackInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
        {
            // The class arrives as a local reference. It is promoted to a global one that outlives
            // this call, and then the local is dropped.
            IntPtr localClassRef = JNIEnv.GetObjectClass(Handle);
            class_ref = JNIEnv.NewGlobalRef(localClassRef);
            JNIEnv.DeleteLocalRef(localClassRef);
        }

        private static Delegate GetOnComplete_Ljava_io_File_Handler()
        {
            // The delegate is made lazily on first request and reused afterwards.
            if (cb_onComplete_Ljava_io_File_ == null)
                cb_onComplete_Ljava_io_File_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_OnComplete_Ljava_io_File_));
            return cb_onComplete_Ljava_io_File_;
        }

        private static void n_OnComplete_Ljava_io_File_(IntPtr jnienv, IntPtr native__this, IntPtr native_file)
        {
            // Java calls in here. Both handles are borrowed (`DoNotTransfer`), the receiver is
            // resolved to its managed `ICallback`, and the file is passed to that object's
            // `OnComplete`.
            var callback = Java.Lang.Object.GetObject<FileDownloadTask.ICallback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var file = Java.Lang.Object.GetObject<Java.IO.File>(native_file, JniHandleOwnership.DoNotTransfer);
            callback.OnComplete(file);
        }

        public unsafe void OnComplete(Java.IO.File @file)
        {
            if (id_onComplete_Ljava_io_File_ == IntPtr.Zero)
                id_onComplete_Ljava_io_File_ = JNIEnv.GetMethodID(class_ref, "onComplete", "(Ljava/io/File;)V");
            JValue* args = stackalloc JValue[1];
            // A null file is sent to Java as a null reference.
            args[0] = new JValue(@file == null ? IntPtr.Zero : @file.Handle);
            JNIEnv.CallVoidMethod(Handle, id_onComplete_Ljava_io_File_, args);
        }

        private static readonly JniPeerMembers _members = new XAPeerMembers("com/facebook/appevents/internal/FileDownloadTask$Callback", typeof(FileDownloadTask.ICallbackInvoker));
    }

    /// <summary>
    /// The third Register argument names `ICallbackInvoker` as the type used to wrap Java
    /// implementations of this interface.
    /// </summary>
    [Register("com/facebook/appevents/internal/FileDownloadTask$Callback", "", "Com.Facebook.Appevents.Internal.FileDownloadTask/ICallbackInvoker")]
    public interface ICallback : IJavaObject, IDisposable, IJavaPeerable
    {
        /// <summary>
        /// The connector names `GetOnComplete_Ljava_io_File_Handler` on the invoker, which supplies
        /// the native callback Java uses for this method.
        /// </summary>
        [Register("onComplete", "(Ljava/io/File;)V", "GetOnComplete_Ljava_io_File_Handler:Com.Facebook.Appevents.Internal.FileDownloadTask/ICallbackInvoker, Com.Facebook.Android.FacebookCore")]
        void OnComplete(Java.IO.File @file);
    }
}
