/*
 * Exposes the sealed Java class com.facebook.FacebookGraphResponseException as a managed subclass
 * of FacebookException, with one constructor and a read-only GraphResponse property. The
 * constructor wraps its message as a Java string and passes the response object by handle. It then
 * starts creation, attaches the handle and finishes construction through this class's own _members
 * table. The property reads the response back from the Java object by calling getGraphResponse.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook;

// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='FacebookGraphResponseException']"
[global::Android.Runtime.Register("com/facebook/FacebookGraphResponseException", DoNotGenerateAcw=true)]
public sealed partial class FacebookGraphResponseException : global::Com.Facebook.FacebookException {
	/// <summary>
	/// JNI class handle for this class. It hides FacebookException.class_ref, so lookups here
	/// target the subclass.
	/// </summary>
	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2075:UnrecognizedReflectionPattern", Justification = "https://github.com/xamarin/java.interop/issues/1062")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		get { return _members; }
	}

	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2075:UnrecognizedReflectionPattern", Justification = "https://github.com/xamarin/java.interop/issues/1062")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2067:UnrecognizedReflectionPattern", Justification = "https://github.com/xamarin/java.interop/issues/1062")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Internal because the class is sealed: only the runtime wraps existing Java objects of this
	/// type.
	/// </summary>
	internal FacebookGraphResponseException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookGraphResponseException']/method[@name='getGraphResponse' and count(parameter)=0]"
	public unsafe global::Com.Facebook.GraphResponse? GraphResponse {
		[global::Android.Runtime.Register ("getGraphResponse", "()Lcom/facebook/GraphResponse;", "")]
		get {
			const string __id = "getGraphResponse.()Lcom/facebook/GraphResponse;";
			// The call is non-virtual because the class is sealed, so no managed override can
			// exist. The result may be null, and GetObject takes ownership of the returned local
			// reference.
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.GraphResponse> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// A separate table from FacebookException's, so constructor lookups find this class's
	/// constructors.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/FacebookGraphResponseException", typeof (FacebookGraphResponseException));

	// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookGraphResponseException']/constructor[@name='FacebookGraphResponseException' and count(parameter)=2 and parameter[1][@type='com.facebook.GraphResponse'] and parameter[2][@type='java.lang.String']]"
	[Register (".ctor", "(Lcom/facebook/GraphResponse;Ljava/lang/String;)V", "")]
	public unsafe FacebookGraphResponseException (global::Com.Facebook.GraphResponse? graphResponse, string errorMessage) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// If a handle is already attached, return so that no second Java object is created.
		if (Handle != IntPtr.Zero)
			return;

		// errorMessage is declared non-nullable, unlike the message parameters of the base class
		// constructors. The local string reference is freed in the finally block.
		IntPtr native_errorMessage = global::Android.Runtime.JNIEnv.NewString (errorMessage);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// graphResponse is passed by its JNI handle and kept alive by the finally block until
			// the Java constructor has run.
			__args [0] = new JniArgumentValue (graphResponse);
			__args [1] = new JniArgumentValue (native_errorMessage);
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/facebook/GraphResponse;Ljava/lang/String;)V", GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Lcom/facebook/GraphResponse;Ljava/lang/String;)V", this, __args);
		} finally {
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_errorMessage);
			global::System.GC.KeepAlive (graphResponse);
		}
	}

}
