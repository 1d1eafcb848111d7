/*
 * Lets C# code call a Java object that implements com/facebook/bolts/Continuation through
 * IContinuation, and lets Java call back into a managed IContinuation. A wrapper is built only
 * after the handle passes a Java type check. It holds a global reference to the object's runtime
 * class, freed on Dispose, and uses it to look up and cache the then method ID on first call. The
 * static handler getter lazily creates the delegate that Java invokes to reach the managed Then.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Bolts
{
	[global::Android.Runtime.RegisterAttribute("com/facebook/bolts/Continuation", DoNotGenerateAcw=true)]
	internal class IContinuationInvoker : global::Java.Lang.Object, IContinuation {
		nint class_ref;

		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public static new IContinuation? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IContinuation> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// A handle whose object is not a Continuation is rejected with InvalidCastException
			// naming its actual Java class.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.facebook.bolts.Continuation"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The class reference is deleted once and then zeroed, so disposing twice does not
			// free it again.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IContinuationInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The class comes back as a local reference and is kept as a global one so it stays
			// valid across later calls on other JNI frames.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_then_Lcom_facebook_bolts_Task_;
#pragma warning disable 0169
		static Delegate GetThen_Lcom_facebook_bolts_Task_Handler ()
		{
			// Created on first use and cached in the static field for all later requests.
			if (cb_then_Lcom_facebook_bolts_Task_ == null)
				cb_then_Lcom_facebook_bolts_Task_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Then_Lcom_facebook_bolts_Task_);
			return cb_then_Lcom_facebook_bolts_Task_;
		}

		static IntPtr n_Then_Lcom_facebook_bolts_Task_ (IntPtr jnienv, IntPtr native__this, IntPtr native_task)
		{
			// The incoming handles are borrowed from Java, hence DoNotTransfer; task may wrap to
			// null when Java passes a null reference.
			IContinuation __this = global::Java.Lang.Object.GetObject<IContinuation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Facebook.Bolts.Task? task = global::Java.Lang.Object.GetObject<global::Com.Facebook.Bolts.Task> (native_task, JniHandleOwnership.DoNotTransfer);
			// Whatever Then returns is handed back to Java as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.Then (task));
		}
#pragma warning restore 0169

		IntPtr id_then_Lcom_facebook_bolts_Task_;
		public unsafe global::Java.Lang.Object? Then (global::Com.Facebook.Bolts.Task task)
		{
			// The method ID is looked up on the first call and kept in this per-instance field.
			if (id_then_Lcom_facebook_bolts_Task_ == IntPtr.Zero)
				id_then_Lcom_facebook_bolts_Task_ = JNIEnv.GetMethodID (class_ref, "then", "(Lcom/facebook/bolts/Task;)Ljava/lang/Object;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (task);
			// The Java result may be null; when it is not, the new wrapper owns the returned local
			// reference.
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod (Handle, id_then_Lcom_facebook_bolts_Task_, __args), JniHandleOwnership.TransferLocalRef);
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/bolts/Continuation", typeof (IContinuationInvoker));
	}
}
