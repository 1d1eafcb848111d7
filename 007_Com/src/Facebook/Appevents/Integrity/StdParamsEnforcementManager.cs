/*
 * Binds the Java class com/facebook/appevents/integrity/StdParamsEnforcementManager, forwarding
 * Enable, Disable and ProcessFilterParamSchemaBlocking to its static methods through JNI.
 * ProcessFilterParamSchemaBlocking passes a single Bundle by handle, returns nothing, and keeps
 * the Bundle peer alive in a finally block until Java has returned. INSTANCE and the internal
 * constructor only wrap an existing Java object, so all state lives on the Java side.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents.Integrity;

[global::Android.Runtime.Register ("com/facebook/appevents/integrity/StdParamsEnforcementManager", DoNotGenerateAcw=true)]
public sealed class StdParamsEnforcementManager : global::Java.Lang.Object {

	// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='StdParamsEnforcementManager']/field[@name='INSTANCE']"
	[Register ("INSTANCE")]
	public static unsafe global::Com.Facebook.Appevents.Integrity.StdParamsEnforcementManager INSTANCE {
		get {
			// Reads the Java static field on each access; TransferLocalRef gives the returned
			// local reference to the wrapper.
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Integrity.StdParamsEnforcementManager> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/facebook/appevents/integrity/StdParamsEnforcementManager;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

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
	/// Every call below resolves its Java method here by "name.signature", so a renamed or
	/// re-signed Java method has to be changed in both places.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/appevents/integrity/StdParamsEnforcementManager", typeof (StdParamsEnforcementManager));

	/// <summary>
	/// Internal, so instances only come from wrapping existing Java references, as INSTANCE does.
	/// </summary>
	internal StdParamsEnforcementManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='StdParamsEnforcementManager']/method[@name='disable' and count(parameter)=0]"
	[Register ("disable", "()V", "")]
	public static unsafe void Disable ()
	{
		// No arguments, so the argument pointer is null.
		_members.StaticMethods.InvokeVoidMethod ("disable.()V", null);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='StdParamsEnforcementManager']/method[@name='enable' and count(parameter)=0]"
	[Register ("enable", "()V", "")]
	public static unsafe void Enable ()
	{
		_members.StaticMethods.InvokeVoidMethod ("enable.()V", null);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='StdParamsEnforcementManager']/method[@name='processFilterParamSchemaBlocking' and count(parameter)=1 and parameter[1][@type='android.os.Bundle']]"
	[Register ("processFilterParamSchemaBlocking", "(Landroid/os/Bundle;)V", "")]
	public static unsafe void ProcessFilterParamSchemaBlocking (global::Android.OS.Bundle? parameters)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null Bundle is sent as IntPtr.Zero, which Java receives as null.
			__args [0] = new JniArgumentValue (parameters == null ? IntPtr.Zero : ((global::Java.Lang.Object) parameters).Handle);
			_members.StaticMethods.InvokeVoidMethod ("processFilterParamSchemaBlocking.(Landroid/os/Bundle;)V", __args);
		} finally {
			// The Bundle is the only argument and is not a string, so there is no local reference
			// to delete, only the peer to keep alive.
			global::System.GC.KeepAlive (parameters);
		}
	}

}
