/*
 * Binds the Java class com/facebook/appevents/integrity/RedactedEventsManager, forwarding Enable,
 * Disable and ProcessEventsRedaction to its static methods through JNI. ProcessEventsRedaction is
 * the only wrapper that carries data: it turns the event name into a Java string, calls the Java
 * method, and turns the returned Java string back into a .NET string, deleting the argument's
 * local reference in a finally block. INSTANCE and the internal constructor only wrap an existing
 * Java object, and the managed class keeps no state.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents.Integrity;

[global::Android.Runtime.Register ("com/facebook/appevents/integrity/RedactedEventsManager", DoNotGenerateAcw=true)]
public sealed class RedactedEventsManager : global::Java.Lang.Object {

	// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='RedactedEventsManager']/field[@name='INSTANCE']"
	[Register ("INSTANCE")]
	public static unsafe global::Com.Facebook.Appevents.Integrity.RedactedEventsManager INSTANCE {
		get {
			// Each access reads the Java static field again and takes over the returned local
			// reference.
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Integrity.RedactedEventsManager> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/facebook/appevents/integrity/RedactedEventsManager;").Handle, JniHandleOwnership.TransferLocalRef);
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
	/// Every call below looks up its Java method here by "name.signature"; a string that does not
	/// match the Java declaration fails only when that call is made.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/appevents/integrity/RedactedEventsManager", typeof (RedactedEventsManager));

	internal RedactedEventsManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='RedactedEventsManager']/method[@name='disable' and count(parameter)=0]"
	[Register ("disable", "()V", "")]
	public static unsafe void Disable ()
	{
		// No arguments, so the argument pointer is null.
		_members.StaticMethods.InvokeVoidMethod ("disable.()V", null);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='RedactedEventsManager']/method[@name='enable' and count(parameter)=0]"
	[Register ("enable", "()V", "")]
	public static unsafe void Enable ()
	{
		_members.StaticMethods.InvokeVoidMethod ("enable.()V", null);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='RedactedEventsManager']/method[@name='processEventsRedaction' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("processEventsRedaction", "(Ljava/lang/String;)Ljava/lang/String;", "")]
	public static unsafe string? ProcessEventsRedaction (string? eventName)
	{
		// Created before the try so the finally block can delete it even when the call throws.
		var native_eventName = global::Android.Runtime.JNIEnv.NewString (eventName);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_eventName);
			// The signature (Ljava/lang/String;)Ljava/lang/String; means one String in and one
			// String out.
			var __rm = _members.StaticMethods.InvokeObjectMethod ("processEventsRedaction.(Ljava/lang/String;)Ljava/lang/String;", __args);
			// The local reference of the result is taken over and released by GetString, and a
			// null result becomes null.
			return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			// No GC.KeepAlive is needed because the only argument was converted to a new Java
			// string rather than passed as a managed peer.
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_eventName);
		}
	}

}
