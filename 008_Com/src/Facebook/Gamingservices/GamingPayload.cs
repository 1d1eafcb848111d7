/*
 * Exposes static members of a Java class. Three string properties each call a parameterless Java
 * static getter, and two methods pass a payload string or an Intent into Java static methods.
 * Managed code never creates an instance: the only constructor wraps an existing Java reference,
 * and all calls go through the shared _members table.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Gamingservices {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='GamingPayload']"
	[global::Android.Runtime.Register ("com/facebook/gamingservices/GamingPayload", DoNotGenerateAcw=true)]
	public class GamingPayload : global::Java.Lang.Object {
		/// <summary>
		/// Holds the JNI class for the static calls below and caches each method ID on first use.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/gamingservices/GamingPayload", typeof (GamingPayload));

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
		/// Only for wrapping a Java object that already exists, since no public constructor is
		/// declared.
		/// </summary>
		protected GamingPayload (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public static unsafe string? GameRequestID {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='GamingPayload']/method[@name='getGameRequestID' and count(parameter)=0]"
			[Register ("getGameRequestID", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getGameRequestID.()Ljava/lang/String;";
				// A static call with no arguments, so null is passed in place of an argument
				// array.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// TransferLocalRef makes GetString copy the returned local reference into a
				// managed string and then release it. A Java null comes back as null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public static unsafe string? Payload {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='GamingPayload']/method[@name='getPayload' and count(parameter)=0]"
			[Register ("getPayload", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getPayload.()Ljava/lang/String;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Follows the same pattern as GameRequestID. Every read makes a new Java call, because the
		/// value is not cached on the managed side.
		/// </summary>
		public static unsafe string? TournamentId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='GamingPayload']/method[@name='getTournamentId' and count(parameter)=0]"
			[Register ("getTournamentId", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getTournamentId.()Ljava/lang/String;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='GamingPayload']/method[@name='loadPayloadFromCloudGame' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("loadPayloadFromCloudGame", "(Ljava/lang/String;)V", "")]
		public static unsafe void LoadPayloadFromCloudGame (string? payloadString)
		{
			const string __id = "loadPayloadFromCloudGame.(Ljava/lang/String;)V";
			// A null payloadString becomes a Java null. The local string reference is deleted in
			// the finally block even if the Java method throws.
			IntPtr native_payloadString = JNIEnv.NewString (payloadString);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_payloadString);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_payloadString);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='GamingPayload']/method[@name='loadPayloadFromIntent' and count(parameter)=1 and parameter[1][@type='android.content.Intent']]"
		[Register ("loadPayloadFromIntent", "(Landroid/content/Intent;)V", "")]
		public static unsafe void LoadPayloadFromIntent (global::Android.Content.Intent? intent)
		{
			const string __id = "loadPayloadFromIntent.(Landroid/content/Intent;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The Intent is passed by its raw handle, so the finally block keeps its wrapper
				// alive until the call returns. A null Intent is sent as a Java null.
				__args [0] = new JniArgumentValue ((intent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				GC.KeepAlive (intent);
			}
		}
	}
}
