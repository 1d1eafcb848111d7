/*
 * Lets C# code call a Java object that implements com/facebook/bolts/AppLinkResolver through the
 * IAppLinkResolver interface, and lets Java call back into a managed implementation. The
 * constructor checks the handle's Java type and then keeps a global reference to the object's
 * runtime class. The outgoing call resolves its method ID against that class once and caches it.
 * For the reverse direction, the static handler getter builds a callback delegate once. Java
 * invokes that callback, which turns raw handles into managed objects and runs the managed
 * GetAppLinkFromUrlInBackground.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Bolts
{
	[global::Android.Runtime.RegisterAttribute("com/facebook/bolts/AppLinkResolver", DoNotGenerateAcw=true)]
	internal class IAppLinkResolverInvoker : global::Java.Lang.Object, IAppLinkResolver {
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

		public static new IAppLinkResolver? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IAppLinkResolver> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base-constructor argument, before the handle is stored, so an object of
		/// the wrong Java type raises InvalidCastException instead of becoming a wrapper.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.facebook.bolts.AppLinkResolver"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Releases the global class reference taken in the constructor; zeroing it afterwards
			// makes a repeated Dispose skip the delete.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IAppLinkResolverInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which is only valid within the current JNI
			// frame, so it is promoted to a global reference and the local one is freed.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_getAppLinkFromUrlInBackground_Landroid_net_Uri_;
#pragma warning disable 0169
		static Delegate GetGetAppLinkFromUrlInBackground_Landroid_net_Uri_Handler ()
		{
			// The delegate is built on the first request and the same instance is returned
			// afterwards.
			if (cb_getAppLinkFromUrlInBackground_Landroid_net_Uri_ == null)
				cb_getAppLinkFromUrlInBackground_Landroid_net_Uri_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetAppLinkFromUrlInBackground_Landroid_net_Uri_);
			return cb_getAppLinkFromUrlInBackground_Landroid_net_Uri_;
		}

		static IntPtr n_GetAppLinkFromUrlInBackground_Landroid_net_Uri_ (IntPtr jnienv, IntPtr native__this, IntPtr native_url)
		{
			// DoNotTransfer: both handles still belong to the Java caller, so the wrappers must
			// not release them.
			IAppLinkResolver __this = global::Java.Lang.Object.GetObject<IAppLinkResolver> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Net.Uri? url = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_url, JniHandleOwnership.DoNotTransfer);
			// The returned Task is converted into a fresh local reference that goes back to Java
			// as the method's result.
			return JNIEnv.ToLocalJniHandle (__this.GetAppLinkFromUrlInBackground (url));
		}
#pragma warning restore 0169

		IntPtr id_getAppLinkFromUrlInBackground_Landroid_net_Uri_;
		public unsafe global::Com.Facebook.Bolts.Task GetAppLinkFromUrlInBackground (global::Android.Net.Uri? url)
		{
			// A zero field means the method ID has not been looked up for this instance yet; it is
			// resolved against class_ref, the object's runtime class, and reused on later calls.
			if (id_getAppLinkFromUrlInBackground_Landroid_net_Uri_ == IntPtr.Zero)
				id_getAppLinkFromUrlInBackground_Landroid_net_Uri_ = JNIEnv.GetMethodID (class_ref, "getAppLinkFromUrlInBackground", "(Landroid/net/Uri;)Lcom/facebook/bolts/Task;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (url);
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Bolts.Task> (JNIEnv.CallObjectMethod  (Handle, id_getAppLinkFromUrlInBackground_Landroid_net_Uri_, __args), JniHandleOwnership.TransferLocalRef)!;
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/bolts/AppLinkResolver", typeof (IAppLinkResolverInvoker));
	}
}
