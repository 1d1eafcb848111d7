/*
 * Binds the Java class com/facebook/appevents/integrity/SensitiveParamsManager, forwarding Enable,
 * Disable and ProcessFilterSensitiveParams to its static methods through JNI.
 * ProcessFilterSensitiveParams sends a Bundle by handle and the event name as a new Java string,
 * then in a finally block deletes the string's local reference and keeps the Bundle alive until
 * Java has returned. Nothing comes back from any call, so any result of the filtering can only
 * show in the passed Bundle, which Java receives by handle rather than as a copy.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents.Integrity;

[global::Android.Runtime.Register ("com/facebook/appevents/integrity/SensitiveParamsManager", DoNotGenerateAcw=true)]
public sealed class SensitiveParamsManager : global::Java.Lang.Object {

	// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='SensitiveParamsManager']/field[@name='INSTANCE']"
	[Register ("INSTANCE")]
	public static unsafe global::Com.Facebook.Appevents.Integrity.SensitiveParamsManager INSTANCE {
		get {
			// Each access reads the Java static field again and hands the returned local reference
			// to the new wrapper.
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Integrity.SensitiveParamsManager> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/facebook/appevents/integrity/SensitiveParamsManager;").Handle, JniHandleOwnership.TransferLocalRef);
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
	/// Lookup table keyed by the JNI class name; each "name.signature" string below must match the
	/// Java declaration exactly.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/appevents/integrity/SensitiveParamsManager", typeof (SensitiveParamsManager));

	/// <summary>
	/// Internal, so managed code can only wrap existing Java references, not create instances.
	/// </summary>
	internal SensitiveParamsManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='SensitiveParamsManager']/method[@name='disable' and count(parameter)=0]"
	[Register ("disable", "()V", "")]
	public static unsafe void Disable ()
	{
		// No arguments, so the argument pointer is null.
		_members.StaticMethods.InvokeVoidMethod ("disable.()V", null);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='SensitiveParamsManager']/method[@name='enable' and count(parameter)=0]"
	[Register ("enable", "()V", "")]
	public static unsafe void Enable ()
	{
		_members.StaticMethods.InvokeVoidMethod ("enable.()V", null);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='SensitiveParamsManager']/method[@name='processFilterSensitiveParams' and count(parameter)=2 and parameter[1][@type='android.os.Bundle'] and parameter[2][@type='java.lang.String']]"
	[Register ("processFilterSensitiveParams", "(Landroid/os/Bundle;Ljava/lang/String;)V", "")]
	public static unsafe void ProcessFilterSensitiveParams (global::Android.OS.Bundle? parameters, string? eventName)
	{
		// The event name becomes a Java local reference before the try, so the finally block can
		// always delete it.
		var native_eventName = global::Android.Runtime.JNIEnv.NewString (eventName);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// Bundle first, then String, matching the order in the signature; a null Bundle is
			// sent as IntPtr.Zero.
			__args [0] = new JniArgumentValue (parameters == null ? IntPtr.Zero : ((global::Java.Lang.Object) parameters).Handle);
			__args [1] = new JniArgumentValue (native_eventName);
			_members.StaticMethods.InvokeVoidMethod ("processFilterSensitiveParams.(Landroid/os/Bundle;Ljava/lang/String;)V", __args);
		} finally {
			// Deleting the string reference keeps repeated calls from filling the local reference
			// table, and KeepAlive holds the Bundle peer until the Java call is done.
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_eventName);
			global::System.GC.KeepAlive (parameters);
		}
	}

}
