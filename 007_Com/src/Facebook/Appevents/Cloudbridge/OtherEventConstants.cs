/*
 * Wraps the Java enum OtherEventConstants for .NET. It exposes five constant getters, a RawValue
 * string per constant, and name-based lookup through ValueOf and Values. Every member reaches Java
 * through the shared static _members table, and instances are only ever wrappers around Java
 * references returned by those calls.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents.Cloudbridge;

[global::Android.Runtime.Register ("com/facebook/appevents/cloudbridge/OtherEventConstants", DoNotGenerateAcw = true)]
public sealed partial class OtherEventConstants : global::Java.Lang.Enum {

	/// <summary>
	/// Java field ACTION_SOURCE is read on every access, and the wrapper takes ownership of the
	/// local reference that comes back.
	/// </summary>
	[Register ("ACTION_SOURCE")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.OtherEventConstants ActionSource {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.OtherEventConstants> (_members.StaticFields.GetObjectValue ("ACTION_SOURCE.Lcom/facebook/appevents/cloudbridge/OtherEventConstants;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("APP")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.OtherEventConstants App {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.OtherEventConstants> (_members.StaticFields.GetObjectValue ("APP.Lcom/facebook/appevents/cloudbridge/OtherEventConstants;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("EVENT")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.OtherEventConstants Event {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.OtherEventConstants> (_members.StaticFields.GetObjectValue ("EVENT.Lcom/facebook/appevents/cloudbridge/OtherEventConstants;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("INSTALL_EVENT_TIME")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.OtherEventConstants InstallEventTime {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.OtherEventConstants> (_members.StaticFields.GetObjectValue ("INSTALL_EVENT_TIME.Lcom/facebook/appevents/cloudbridge/OtherEventConstants;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	/// <summary>
	/// The C# name keeps the Java spelling MOBILE_APP_INSTALL, unlike the other getters here, but
	/// the lookup still uses the Java field name.
	/// </summary>
	[Register ("MOBILE_APP_INSTALL")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.OtherEventConstants MOBILE_APP_INSTALL {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.OtherEventConstants> (_members.StaticFields.GetObjectValue ("MOBILE_APP_INSTALL.Lcom/facebook/appevents/cloudbridge/OtherEventConstants;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	internal static nint class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	/// <summary>
	/// One table for the whole class, keyed by its JNI class name. All field and method lookups
	/// below resolve through it.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/appevents/cloudbridge/OtherEventConstants", typeof (OtherEventConstants));

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override nint ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}
	
	/// <summary>
	/// Reached only when a Java reference to one of these constants must be wrapped, such as inside
	/// GetObject. It is internal so that C# code cannot make values the Java enum does not contain.
	/// </summary>
	internal OtherEventConstants (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
	{
	}

	public unsafe string RawValue {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='OtherEventConstants']/method[@name='getRawValue' and count(parameter)=0]"
		[Register ("getRawValue", "()Ljava/lang/String;", "")]
		get {
			// Non-virtual call to the Java getRawValue. The returned Java string is copied into a
			// .NET string, and its local reference is released.
			return JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getRawValue.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}
	
	[Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/appevents/cloudbridge/OtherEventConstants;", "")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.OtherEventConstants ValueOf (string value)
	{
		IntPtr native_value = JNIEnv.NewString (value);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_value);
			// Name lookup is exact and case-sensitive: ValueOf("APP") gives the same constant as
			// App, while ValueOf("App") makes the Java call throw.
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.OtherEventConstants> (_members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/facebook/appevents/cloudbridge/OtherEventConstants;", __args).Handle, JniHandleOwnership.TransferLocalRef)!;
		} finally {
			// Deletes the argument's local reference on success and on failure alike.
			JNIEnv.DeleteLocalRef (native_value);
		}
	}
	
	[Register ("values", "()[Lcom/facebook/appevents/cloudbridge/OtherEventConstants;", "")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.OtherEventConstants[] Values ()
	{
		// Returns a new managed array, copied from the Java values() result, with the constants in
		// Java declaration order.
		return (global::Com.Facebook.Appevents.Cloudbridge.OtherEventConstants[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/facebook/appevents/cloudbridge/OtherEventConstants;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Facebook.Appevents.Cloudbridge.OtherEventConstants));
	}
}
