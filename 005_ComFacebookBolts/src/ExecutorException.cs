/*
 * Wraps the Java com/facebook/bolts/ExecutorException, a RuntimeException, so C# code can create
 * one around another Java exception or receive one from Java through a raw handle.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Facebook.Bolts
{
	[global::Android.Runtime.RegisterAttribute("com/facebook/bolts/ExecutorException", DoNotGenerateAcw=true)]
	public sealed class ExecutorException : global::Java.Lang.RuntimeException {
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal ExecutorException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.RegisterAttribute (".ctor", "(Ljava/lang/Exception;)V", "")]
		public unsafe ExecutorException (global::Java.Lang.Exception e)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The Java constructor runs only when no handle is attached yet.
			if (((global::Java.Lang.Throwable) this).Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null cause is sent as a zero JNI reference; otherwise the Java handle of the
				// wrapped exception is passed.
				__args [0] = new JniArgumentValue ((e == null) ? IntPtr.Zero : ((global::Java.Lang.Throwable) e).Handle);
				global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/Exception;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/Exception;)V", this, __args);
			} finally {
				// Keeps e reachable until the Java constructor has returned, so its handle stays
				// valid for the whole call even when the caller holds no other reference to e.
				global::System.GC.KeepAlive (e);
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/bolts/ExecutorException", typeof (ExecutorException));
	}
}
