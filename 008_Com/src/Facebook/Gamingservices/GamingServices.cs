/*
 * Wraps a sealed Java class. It has one public parameterless constructor that creates the Java
 * object, plus an internal constructor that wraps an existing reference. It uses the same
 * peer-member setup as the other classes shown here.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Gamingservices {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='GamingServices']"
	[global::Android.Runtime.Register ("com/facebook/gamingservices/GamingServices", DoNotGenerateAcw=true)]
	public sealed class GamingServices : global::Java.Lang.Object {
		/// <summary>
		/// Binds to the JNI class and caches its constructor ID.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/gamingservices/GamingServices", typeof (GamingServices));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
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
		/// Internal, so only code in this assembly can wrap an existing Java reference.
		/// </summary>
		internal GamingServices (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='GamingServices']/constructor[@name='GamingServices' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe GamingServices () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java object is already attached to this wrapper.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";

			// The constructor takes no arguments, so null replaces the argument array. The
			// returned local reference goes to SetHandle before FinishCreateInstance, which works
			// on this wrapper's handle.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}
	}
}
