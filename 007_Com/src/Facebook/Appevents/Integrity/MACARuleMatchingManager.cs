/*
 * Exposes the Java class com/facebook/appevents/integrity/MACARuleMatchingManager to .NET as
 * static wrappers that each forward one call through JNI. Each wrapper takes the same path:
 * managed arguments become JNI values (Bundle, JSONObject and JSONArray peers by handle, strings
 * as a new local reference), the Java static method is found in _members by its name plus JNI
 * signature, and any result is turned back into a .NET string, list or bool. Local string
 * references are deleted and managed peers are kept alive in finally blocks, so this cleanup also
 * runs when the Java call throws. The managed class holds no state of its own.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents.Integrity;

/// <summary>
/// Register binds this type to the Java class name, and DoNotGenerateAcw=true stops an Android
/// callable wrapper from being generated, because the type binds an existing Java class rather than
/// defining a new one.
/// </summary>
[global::Android.Runtime.Register ("com/facebook/appevents/integrity/MACARuleMatchingManager", DoNotGenerateAcw=true)]
public sealed class MACARuleMatchingManager : global::Java.Lang.Object {

	// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='MACARuleMatchingManager']/field[@name='INSTANCE']"
	[Register ("INSTANCE")]
	public static unsafe global::Com.Facebook.Appevents.Integrity.MACARuleMatchingManager INSTANCE {
		get {
			// Reads the Java static INSTANCE field on every access and wraps the result;
			// TransferLocalRef hands the returned local reference to the wrapper so it is released
			// there instead of piling up in the JNI local reference table.
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Integrity.MACARuleMatchingManager> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/facebook/appevents/integrity/MACARuleMatchingManager;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Returns the JNI class handle held by _members, the same handle ThresholdClass reports.
	/// </summary>
	internal static IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	/// <summary>
	/// Gives the Java.Lang.Object base the same member table this class uses, so base-class
	/// operations resolve against this Java class.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	/// <summary>
	/// ThresholdClass and ThresholdType report this binding's Java class and managed type to the
	/// base class; they are hidden from the debugger and editor because they are plumbing, not API.
	/// </summary>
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
	/// Lookup table for every call in this class, keyed by the JNI class name; each call passes a
	/// "name.signature" string that must match the Java declaration exactly, e.g. "enable.()V" is a
	/// method named enable that takes no arguments and returns void.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/appevents/integrity/MACARuleMatchingManager", typeof (MACARuleMatchingManager));

	/// <summary>
	/// The only constructor, and it is internal: managed code cannot create a new Java instance,
	/// only wrap an existing reference, and transfer says whether the wrapper takes over that
	/// reference.
	/// </summary>
	internal MACARuleMatchingManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='MACARuleMatchingManager']/method[@name='enable' and count(parameter)=0]"
	[Register ("enable", "()V", "")]
	public static unsafe void Enable ()
	{
		// The signature ()V has no parameters, so the argument pointer is null.
		_members.StaticMethods.InvokeVoidMethod ("enable.()V", null);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='MACARuleMatchingManager']/method[@name='generateInfo' and count(parameter)=2 and parameter[1][@type='android.os.Bundle'] and parameter[2][@type='java.lang.String']]"
	[Register ("generateInfo", "(Landroid/os/Bundle;Ljava/lang/String;)V", "")]
	public static unsafe void GenerateInfo (global::Android.OS.Bundle? @params, string? e)
	{
		// The Java string is created before the try so that the finally block can delete it
		// whether or not the call succeeds.
		var native_e = global::Android.Runtime.JNIEnv.NewString (e);
		try {
			// The stackalloc count must equal the parameter count in the signature, and the slots
			// must follow its order: Bundle first, then String.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// A null Bundle is sent as IntPtr.Zero, which Java receives as null.
			__args [0] = new JniArgumentValue (@params == null ? IntPtr.Zero : ((global::Java.Lang.Object) @params).Handle);
			__args [1] = new JniArgumentValue (native_e);
			_members.StaticMethods.InvokeVoidMethod ("generateInfo.(Landroid/os/Bundle;Ljava/lang/String;)V", __args);
		} finally {
			// Deleting the local reference stops repeated calls from filling the JNI local
			// reference table; KeepAlive keeps the Bundle peer, and so its handle, reachable until
			// the Java call has returned.
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_e);
			global::System.GC.KeepAlive (@params);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='MACARuleMatchingManager']/method[@name='getKey' and count(parameter)=1 and parameter[1][@type='org.json.JSONObject']]"
	[Register ("getKey", "(Lorg/json/JSONObject;)Ljava/lang/String;", "")]
	public static unsafe string? GetKey (global::Org.Json.JSONObject? logic)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (logic == null ? IntPtr.Zero : ((global::Java.Lang.Object) logic).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod ("getKey.(Lorg/json/JSONObject;)Ljava/lang/String;", __args);
			// GetString copies the returned Java string into a .NET string and takes over the
			// local reference; a null Java result comes back as null.
			return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			// Only the JSONObject needs KeepAlive; there is no string argument, so no local
			// reference has to be deleted.
			global::System.GC.KeepAlive (logic);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='MACARuleMatchingManager']/method[@name='getMatchPropertyIDs' and count(parameter)=1 and parameter[1][@type='android.os.Bundle']]"
	[Register ("getMatchPropertyIDs", "(Landroid/os/Bundle;)Ljava/lang/String;", "")]
	public static unsafe string? GetMatchPropertyIDs (global::Android.OS.Bundle? @params)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (@params == null ? IntPtr.Zero : ((global::Java.Lang.Object) @params).Handle);
			// The signature (Landroid/os/Bundle;)Ljava/lang/String; means one Bundle in and one
			// String out, which is why InvokeObjectMethod is followed by GetString.
			var __rm = _members.StaticMethods.InvokeObjectMethod ("getMatchPropertyIDs.(Landroid/os/Bundle;)Ljava/lang/String;", __args);
			return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			global::System.GC.KeepAlive (@params);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='MACARuleMatchingManager']/method[@name='getStringArrayList' and count(parameter)=1 and parameter[1][@type='org.json.JSONArray']]"
	[Register ("getStringArrayList", "(Lorg/json/JSONArray;)Ljava/util/ArrayList;", "")]
	public static unsafe global::System.Collections.Generic.IList<string>? GetStringArrayList (global::Org.Json.JSONArray? jsonArray)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (jsonArray == null ? IntPtr.Zero : ((global::Java.Lang.Object) jsonArray).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod ("getStringArrayList.(Lorg/json/JSONArray;)Ljava/util/ArrayList;", __args);
			// Wraps the returned java.util.ArrayList as IList<string>, and the wrapper owns the
			// local reference from here on.
			return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			global::System.GC.KeepAlive (jsonArray);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='MACARuleMatchingManager']/method[@name='isMatchCCRule' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.os.Bundle']]"
	[Register ("isMatchCCRule", "(Ljava/lang/String;Landroid/os/Bundle;)Z", "")]
	public static unsafe bool IsMatchCCRule (string? ruleString, global::Android.OS.Bundle? data)
	{
		// The rule string fills the first slot and the Bundle the second, matching the (String,
		// Bundle) order of this signature, which is the reverse of GenerateInfo.
		var native_ruleString = global::Android.Runtime.JNIEnv.NewString (ruleString);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_ruleString);
			__args [1] = new JniArgumentValue (data == null ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
			// The trailing Z in the signature is a boolean return, so InvokeBooleanMethod returns
			// a plain value with no reference to release.
			var __rm = _members.StaticMethods.InvokeBooleanMethod ("isMatchCCRule.(Ljava/lang/String;Landroid/os/Bundle;)Z", __args);
			return __rm;
		} finally {
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_ruleString);
			global::System.GC.KeepAlive (data);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='MACARuleMatchingManager']/method[@name='processParameters' and count(parameter)=2 and parameter[1][@type='android.os.Bundle'] and parameter[2][@type='java.lang.String']]"
	[Register ("processParameters", "(Landroid/os/Bundle;Ljava/lang/String;)V", "")]
	public static unsafe void ProcessParameters (global::Android.OS.Bundle? @params, string? e)
	{
		// Same argument shape and cleanup as GenerateInfo, with only the Java method name
		// different, so a change to one marshaling path should be mirrored in the other.
		var native_e = global::Android.Runtime.JNIEnv.NewString (e);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (@params == null ? IntPtr.Zero : ((global::Java.Lang.Object) @params).Handle);
			__args [1] = new JniArgumentValue (native_e);
			_members.StaticMethods.InvokeVoidMethod ("processParameters.(Landroid/os/Bundle;Ljava/lang/String;)V", __args);
		} finally {
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_e);
			global::System.GC.KeepAlive (@params);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='MACARuleMatchingManager']/method[@name='removeGeneratedInfo' and count(parameter)=1 and parameter[1][@type='android.os.Bundle']]"
	[Register ("removeGeneratedInfo", "(Landroid/os/Bundle;)V", "")]
	public static unsafe void RemoveGeneratedInfo (global::Android.OS.Bundle? @params)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (@params == null ? IntPtr.Zero : ((global::Java.Lang.Object) @params).Handle);
			// The Bundle is passed by handle, not copied, so any change the Java method makes to
			// it is visible through the caller's Bundle.
			_members.StaticMethods.InvokeVoidMethod ("removeGeneratedInfo.(Landroid/os/Bundle;)V", __args);
		} finally {
			global::System.GC.KeepAlive (@params);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='MACARuleMatchingManager']/method[@name='stringComparison' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject'] and parameter[3][@type='android.os.Bundle']]"
	[Register ("stringComparison", "(Ljava/lang/String;Lorg/json/JSONObject;Landroid/os/Bundle;)Z", "")]
	public static unsafe bool StringComparison (string? variable, global::Org.Json.JSONObject? values, global::Android.OS.Bundle? data)
	{
		var native_variable = global::Android.Runtime.JNIEnv.NewString (variable);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			// Three slots in signature order: the variable string, then the JSONObject, then the
			// Bundle; only the string needs a local reference created and later deleted.
			__args [0] = new JniArgumentValue (native_variable);
			__args [1] = new JniArgumentValue (values == null ? IntPtr.Zero : ((global::Java.Lang.Object) values).Handle);
			__args [2] = new JniArgumentValue (data == null ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
			var __rm = _members.StaticMethods.InvokeBooleanMethod ("stringComparison.(Ljava/lang/String;Lorg/json/JSONObject;Landroid/os/Bundle;)Z", __args);
			return __rm;
		} finally {
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_variable);
			// Each object argument gets its own KeepAlive, so neither peer can be collected while
			// Java is still reading it.
			global::System.GC.KeepAlive (values);
			global::System.GC.KeepAlive (data);
		}
	}

}
