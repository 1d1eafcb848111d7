/*
 * Binds the Java class com/facebook/appevents/integrity/ProtectedModeManager for .NET through JNI.
 * Enable, Disable, the IsEnabled read and ProcessParametersForProtectedMode forward straight to
 * Java static methods. DefaultStandardParameterNames and ProtectedModeIsApplied are instance
 * members, so callers need an instance, and because the constructor is internal, the shown code
 * only supplies one through INSTANCE. Arguments cross by JNI handle, returned objects are taken
 * over with TransferLocalRef, and Bundle arguments are kept alive in finally blocks until Java
 * returns.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents.Integrity;

[global::Android.Runtime.Register ("com/facebook/appevents/integrity/ProtectedModeManager", DoNotGenerateAcw=true)]
public sealed class ProtectedModeManager : global::Java.Lang.Object {

	// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='ProtectedModeManager']/field[@name='INSTANCE']"
	[Register ("INSTANCE")]
	public static unsafe global::Com.Facebook.Appevents.Integrity.ProtectedModeManager INSTANCE {
		get {
			// Each read performs a JNI static field read, so a caller making several instance
			// calls can keep the result in a local.
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Integrity.ProtectedModeManager> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/facebook/appevents/integrity/ProtectedModeManager;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Raw JNI handle of the Java class, taken from _members.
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
	/// One table serves both the static calls and the two instance calls below; the class name must
	/// match the Java class exactly.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/appevents/integrity/ProtectedModeManager", typeof (ProtectedModeManager));

	/// <summary>
	/// Internal only, so instances come from wrapping existing Java references, such as the one
	/// INSTANCE returns.
	/// </summary>
	internal ProtectedModeManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='ProtectedModeManager']/method[@name='getDefaultStandardParameterNames' and count(parameter)=0]"
	public unsafe global::Java.Util.HashSet? DefaultStandardParameterNames {
		[Register ("getDefaultStandardParameterNames", "()Ljava/util/HashSet;", "")]
		get {
			const string __id = "getDefaultStandardParameterNames.()Ljava/util/HashSet;";
			// Calls the method nonvirtually on this instance, so this class's Java implementation
			// runs; GetObject wraps the returned HashSet, and a null result comes back as null.
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Java.Util.HashSet> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='ProtectedModeManager']/method[@name='isEnabled' and count(parameter)=0]"
	public static unsafe bool IsEnabled {
		[Register ("isEnabled", "()Z", "")]
		get {
			// Nothing is cached on the managed side; each read of IsEnabled makes a new JNI call.
			var __rm = _members.StaticMethods.InvokeBooleanMethod ("isEnabled.()Z", null);
			return __rm;
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='ProtectedModeManager']/method[@name='disable' and count(parameter)=0]"
	[Register ("disable", "()V", "")]
	public static unsafe void Disable ()
	{
		// No arguments, so the argument pointer is null.
		_members.StaticMethods.InvokeVoidMethod ("disable.()V", null);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='ProtectedModeManager']/method[@name='enable' and count(parameter)=0]"
	[Register ("enable", "()V", "")]
	public static unsafe void Enable ()
	{
		_members.StaticMethods.InvokeVoidMethod ("enable.()V", null);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='ProtectedModeManager']/method[@name='processParametersForProtectedMode' and count(parameter)=1 and parameter[1][@type='android.os.Bundle']]"
	[Register ("processParametersForProtectedMode", "(Landroid/os/Bundle;)V", "")]
	public static unsafe void ProcessParametersForProtectedMode (global::Android.OS.Bundle? parameters)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null Bundle is sent as IntPtr.Zero.
			__args [0] = new JniArgumentValue (parameters == null ? IntPtr.Zero : ((global::Java.Lang.Object) parameters).Handle);
			_members.StaticMethods.InvokeVoidMethod ("processParametersForProtectedMode.(Landroid/os/Bundle;)V", __args);
		} finally {
			global::System.GC.KeepAlive (parameters);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.integrity']/class[@name='ProtectedModeManager']/method[@name='protectedModeIsApplied' and count(parameter)=1 and parameter[1][@type='android.os.Bundle']]"
	[Register ("protectedModeIsApplied", "(Landroid/os/Bundle;)Z", "")]
	public unsafe bool ProtectedModeIsApplied (global::Android.OS.Bundle? parameters)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (parameters == null ? IntPtr.Zero : ((global::Java.Lang.Object) parameters).Handle);
			const string __id = "protectedModeIsApplied.(Landroid/os/Bundle;)Z";
			// Unlike the static wrappers, this call needs this as its target as well as the Bundle
			// argument, which is why it goes through InstanceMethods.
			var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, __args);
			return __rm;
		} finally {
			global::System.GC.KeepAlive (parameters);
		}
	}

}
