/*
 * Exposes a Java app-link resolver class to managed code through JNI. The static _members table
 * holds the Java class peer, and every property, the constructor and both resolve methods use it.
 * Each public resolve method turns its argument into a JNI reference, invokes the Java method
 * virtually and wraps the returned reference as a managed Task. Each static n_ method is the path
 * for Java calling into a managed override. Java reaches it through a delegate that the matching
 * Get...Handler method builds once and caches.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Applinks {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.applinks']/class[@name='FacebookAppLinkResolver']"
	[global::Android.Runtime.Register ("com/facebook/applinks/FacebookAppLinkResolver", DoNotGenerateAcw=true)]
	public class FacebookAppLinkResolver : global::Java.Lang.Object, global::Com.Facebook.Bolts.IAppLinkResolver {
		/// <summary>
		/// Returns the same JNI class handle as ThresholdClass, read from the static peer members.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object, and transfer decides whether this peer takes over the
		/// reference.
		/// </summary>
		protected FacebookAppLinkResolver (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Method lookups go through this table by name plus JNI signature, e.g.
		/// "getAppLinkFromUrlInBackground.(Landroid/net/Uri;)Lcom/facebook/bolts/Task;".
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/applinks/FacebookAppLinkResolver", typeof (FacebookAppLinkResolver));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.applinks']/class[@name='FacebookAppLinkResolver']/constructor[@name='FacebookAppLinkResolver' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe FacebookAppLinkResolver () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java object already exists, so a second one
			// is not created.
			if (Handle != IntPtr.Zero)
				return;

			// Creation is split into start and finish steps so the new handle is bound to this
			// managed instance in between them.
			JniObjectReference result = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (result.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Cached callback delegate, null until the handler getter first runs.
		/// </summary>
		static Delegate cb_getAppLinkFromUrlInBackground_Landroid_net_Uri_;
#pragma warning disable 0169
		static Delegate GetGetAppLinkFromUrlInBackground_Landroid_net_Uri_Handler ()
		{
			// Built lazily on the first request and reused on later calls.
			if (cb_getAppLinkFromUrlInBackground_Landroid_net_Uri_ == null)
				cb_getAppLinkFromUrlInBackground_Landroid_net_Uri_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetAppLinkFromUrlInBackground_Landroid_net_Uri_);
			return cb_getAppLinkFromUrlInBackground_Landroid_net_Uri_;
		}

		static IntPtr n_GetAppLinkFromUrlInBackground_Landroid_net_Uri_ (IntPtr jnienv, IntPtr native__this, IntPtr native_uri)
		{
			// Both references are borrowed from the Java caller (DoNotTransfer), so neither is
			// released here, and a null uri reaches the managed method as null.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Applinks.FacebookAppLinkResolver> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Net.Uri? uri = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_uri, JniHandleOwnership.DoNotTransfer);
			// Hands the Task back to Java as a new local reference, and a null Task becomes a zero
			// handle.
			return JNIEnv.ToLocalJniHandle (__this.GetAppLinkFromUrlInBackground (uri));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.applinks']/class[@name='FacebookAppLinkResolver']/method[@name='getAppLinkFromUrlInBackground' and count(parameter)=1 and parameter[1][@type='android.net.Uri']]"
		[global::Android.Runtime.Register ("getAppLinkFromUrlInBackground", "(Landroid/net/Uri;)Lcom/facebook/bolts/Task;", "GetGetAppLinkFromUrlInBackground_Landroid_net_Uri_Handler")]
		public virtual unsafe global::Com.Facebook.Bolts.Task? GetAppLinkFromUrlInBackground (global::Android.Net.Uri? uri)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null uri is passed to Java as the JNI null reference.
				__args [0] = new JniArgumentValue (uri == null ? IntPtr.Zero : ((global::Java.Lang.Object) uri).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getAppLinkFromUrlInBackground.(Landroid/net/Uri;)Lcom/facebook/bolts/Task;", this, __args);
				// TransferLocalRef makes the wrapper own the returned local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps uri reachable until the Java call returns, so its handle stays valid
				// during the call.
				GC.KeepAlive (uri);
			}
		}

		/// <summary>
		/// Cached callback delegate for the list overload, filled on first use.
		/// </summary>
		static Delegate cb_getAppLinkFromUrlsInBackground_Ljava_util_List_;
#pragma warning disable 0169
		static Delegate GetGetAppLinkFromUrlsInBackground_Ljava_util_List_Handler ()
		{
			if (cb_getAppLinkFromUrlsInBackground_Ljava_util_List_ == null)
				cb_getAppLinkFromUrlsInBackground_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetAppLinkFromUrlsInBackground_Ljava_util_List_);
			return cb_getAppLinkFromUrlsInBackground_Ljava_util_List_;
		}

		static IntPtr n_GetAppLinkFromUrlsInBackground_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_uris)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Applinks.FacebookAppLinkResolver> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The Java list arrives borrowed and is exposed to the managed override as an IList.
			global::System.Collections.Generic.IList<global::Android.Net.Uri>? uris = global::Android.Runtime.JavaList<global::Android.Net.Uri>.FromJniHandle (native_uris, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetAppLinkFromUrlsInBackground (uris));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.applinks']/class[@name='FacebookAppLinkResolver']/method[@name='getAppLinkFromUrlsInBackground' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;android.net.Uri&gt;']]"
		[global::Android.Runtime.Register ("getAppLinkFromUrlsInBackground", "(Ljava/util/List;)Lcom/facebook/bolts/Task;", "GetGetAppLinkFromUrlsInBackground_Ljava_util_List_Handler")]
		public virtual unsafe global::Com.Facebook.Bolts.Task? GetAppLinkFromUrlsInBackground (global::System.Collections.Generic.IList<global::Android.Net.Uri>? uris)
		{
			// Builds a Java list local reference from the managed list, and this method owns that
			// reference.
			var native_uris = global::Android.Runtime.JavaList<global::Android.Net.Uri>.ToLocalJniHandle (uris);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_uris);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getAppLinkFromUrlsInBackground.(Ljava/util/List;)Lcom/facebook/bolts/Task;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Freed in finally so the local reference is released even if the Java call
				// throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_uris);
				GC.KeepAlive (uris);
			}
		}

	}
}
