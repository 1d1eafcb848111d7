/*
 * Exposes the Java com/facebook/bolts/CancellationTokenSource class to C# by holding a handle to a
 * Java instance and forwarding each member to it through JNI. The static _members table names the
 * Java class and resolves method signatures. Each property and method passes this instance's
 * handle, plus any packed arguments, to that table. Java results come back as handles that are
 * wrapped in managed objects. A managed instance either wraps an existing handle or creates its
 * own Java object in the public constructor.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Facebook.Bolts
{
	[global::Android.Runtime.RegisterAttribute("com/facebook/bolts/CancellationTokenSource", DoNotGenerateAcw=true)]
	public sealed class CancellationTokenSource : global::Java.Lang.Object, global::Java.IO.ICloseable {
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

		/// <summary>
		/// Wraps an existing Java object; transfer says whether this wrapper takes over the
		/// reference or leaves it with the caller.
		/// </summary>
		internal CancellationTokenSource (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public unsafe CancellationTokenSource ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means a Java object is already attached to this peer, so no second
			// one is created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			// The wrapper takes ownership of the new local reference, and FinishCreateInstance
			// then runs the Java ()V constructor on that object.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		public unsafe bool IsCancellationRequested {
			[global::Android.Runtime.Register ("isCancellationRequested", "()Z", "")]
			get {
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("isCancellationRequested.()Z", this, null);
			}
		}

		public unsafe global::Com.Facebook.Bolts.CancellationToken Token {
			[global::Android.Runtime.Register ("getToken", "()Lcom/facebook/bolts/CancellationToken;", "")]
			get {
				// The local reference returned by getToken is handed to the CancellationToken
				// wrapper, which becomes responsible for releasing it.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Bolts.CancellationToken> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getToken.()Lcom/facebook/bolts/CancellationToken;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.Register ("cancel", "()V", "")]
		public unsafe void Cancel ()
		{
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("cancel.()V", this, null);
		}

		[global::Android.Runtime.Register ("cancelAfter", "(J)V", "")]
		public unsafe void CancelAfter (long delay)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The delay is passed unchanged as a Java long, matching the (J)V signature.
			__args [0] = new JniArgumentValue (delay);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("cancelAfter.(J)V", this, __args);
		}

		[global::Android.Runtime.Register ("close", "()V", "")]
		public unsafe void Close ()
		{
			// close belongs to the Closeable interface, so it is dispatched as an abstract
			// interface call rather than a nonvirtual one.
			_members.InstanceMethods.InvokeAbstractVoidMethod ("close.()V", this, null);
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/bolts/CancellationTokenSource", typeof (CancellationTokenSource));
	}
}
