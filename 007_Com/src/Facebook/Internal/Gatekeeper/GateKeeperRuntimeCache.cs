/*
 * Wraps the Java class com/facebook/internal/gatekeeper/GateKeeperRuntimeCache, letting C# read,
 * list, set and reset GateKeeper entries on the Java side. Every call names an app id as its first
 * argument. Each method turns C# strings and lists into JNI local references and packs them in
 * signature order into a stackalloc argument array. It then calls the Java method nonvirtually
 * through _members and deletes every local reference it created in a finally block. GateKeeper
 * values travel as peers whose existing handles are passed straight through.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Internal.Gatekeeper;

// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.internal.gatekeeper']/class[@name='GateKeeperRuntimeCache']"
[global::Android.Runtime.Register ("com/facebook/internal/gatekeeper/GateKeeperRuntimeCache", DoNotGenerateAcw=true)]
public sealed partial class GateKeeperRuntimeCache : global::Java.Lang.Object {
	/// <summary>
	/// Class handle for the Java cache type, resolved through _members.
	/// </summary>
	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1508:Avoid dead conditional code", Justification = "Unreachable when overridden in derived types (which should each have their own field instance).")]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get {
			return _members;
		}
	}

	/// <summary>
	/// Threshold class and type let the base class recognise calls made on this exact binding
	/// rather than on a subclass.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1508:Avoid dead conditional code", Justification = "Unreachable when overridden in derived types (which should each have their own field instance).")]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1508:Avoid dead conditional code", Justification = "Unreachable when overridden in derived types (which should each have their own field instance).")]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get {
			return _members.ManagedPeerType;
		}
	}

	/// <summary>
	/// Wraps a Java cache instance that already exists, taking or leaving the reference as transfer
	/// says.
	/// </summary>
	internal GateKeeperRuntimeCache (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/internal/gatekeeper/GateKeeperRuntimeCache", typeof (GateKeeperRuntimeCache));

	// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.internal.gatekeeper']/class[@name='GateKeeperRuntimeCache']/constructor[@name='GateKeeperRuntimeCache' and count(parameter)=0]"
	[Register (".ctor", "()V", "")]
	public unsafe GateKeeperRuntimeCache ()
		: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// An attached handle means the Java side already built this object; returning here avoids
		// a second allocation.
		if (Handle != IntPtr.Zero)
			return;

		// Allocates the Java object, stores its handle on this peer, then runs the no-argument
		// Java constructor; the handle must be set between those two steps.
		var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
		SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
		_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal.gatekeeper']/class[@name='GateKeeperRuntimeCache']/method[@name='dumpGateKeepers' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("dumpGateKeepers", "(Ljava/lang/String;)Ljava/util/List;", "")]
	public unsafe global::System.Collections.Generic.IList<global::Com.Facebook.Internal.Gatekeeper.GateKeeper>? DumpGateKeepers (string? appId)
	{
		const string __id = "dumpGateKeepers.(Ljava/lang/String;)Ljava/util/List;";
		IntPtr native_appId = global::Android.Runtime.JNIEnv.NewString (appId);
		try {
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_appId);
			// The Java method returns a java.util.List; FromJniHandle exposes it as an
			// IList<GateKeeper> and takes over the local reference, so nothing else has to free
			// it.
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
			return global::Android.Runtime.JavaList<global::Com.Facebook.Internal.Gatekeeper.GateKeeper>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_appId);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal.gatekeeper']/class[@name='GateKeeperRuntimeCache']/method[@name='getGateKeeper' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
	[Register ("getGateKeeper", "(Ljava/lang/String;Ljava/lang/String;)Lcom/facebook/internal/gatekeeper/GateKeeper;", "")]
	public unsafe global::Com.Facebook.Internal.Gatekeeper.GateKeeper? GetGateKeeper (string? appId, string? name)
	{
		const string __id = "getGateKeeper.(Ljava/lang/String;Ljava/lang/String;)Lcom/facebook/internal/gatekeeper/GateKeeper;";
		// Each string gets its own local reference, and the finally block deletes both after the
		// lookup returns or throws.
		IntPtr native_appId = global::Android.Runtime.JNIEnv.NewString (appId);
		IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
		try {
			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_appId);
			__args [1] = new JniArgumentValue (native_name);
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
			// GetObject turns the returned reference into a GateKeeper peer and takes ownership of
			// it; a null Java result gives a null peer.
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.Gatekeeper.GateKeeper> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_appId);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal.gatekeeper']/class[@name='GateKeeperRuntimeCache']/method[@name='getGateKeeperValue' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean']]"
	[Register ("getGateKeeperValue", "(Ljava/lang/String;Ljava/lang/String;Z)Z", "")]
	public unsafe bool GetGateKeeperValue (string? appId, string? name, bool defaultValue)
	{
		const string __id = "getGateKeeperValue.(Ljava/lang/String;Ljava/lang/String;Z)Z";
		IntPtr native_appId = global::Android.Runtime.JNIEnv.NewString (appId);
		IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
		try {
			var __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (native_appId);
			__args [1] = new JniArgumentValue (native_name);
			// defaultValue goes as the third, boolean argument, and the Java method's boolean
			// result is returned as is, with no reference to free.
			__args [2] = new JniArgumentValue (defaultValue);
			return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, __args);
		} finally {
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_appId);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal.gatekeeper']/class[@name='GateKeeperRuntimeCache']/method[@name='resetCache' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("resetCache", "(Ljava/lang/String;)V", "")]
	public unsafe void ResetCache (string? appId)
	{
		const string __id = "resetCache.(Ljava/lang/String;)V";
		IntPtr native_appId = global::Android.Runtime.JNIEnv.NewString (appId);
		try {
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_appId);
			// Void call: only the app id is sent, and its local reference is freed afterwards.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		} finally {
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_appId);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal.gatekeeper']/class[@name='GateKeeperRuntimeCache']/method[@name='setGateKeeper' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.facebook.internal.gatekeeper.GateKeeper']]"
	[Register ("setGateKeeper", "(Ljava/lang/String;Lcom/facebook/internal/gatekeeper/GateKeeper;)V", "")]
	public unsafe void SetGateKeeper (string? appId, global::Com.Facebook.Internal.Gatekeeper.GateKeeper? gateKeeper)
	{
		const string __id = "setGateKeeper.(Ljava/lang/String;Lcom/facebook/internal/gatekeeper/GateKeeper;)V";
		IntPtr native_appId = global::Android.Runtime.JNIEnv.NewString (appId);
		try {
			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_appId);
			// A null gateKeeper is sent as a null Java reference; otherwise the peer's own handle
			// is passed without creating a new reference, so only the app id needs deleting.
			__args [1] = new JniArgumentValue ((gateKeeper == null) ? IntPtr.Zero : ((global::Java.Lang.Object) gateKeeper).Handle);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		} finally {
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_appId);
			// Keeps the managed wrapper reachable until the Java call returns, so the garbage
			// collector cannot finalize it and drop its Java reference while the handle is still
			// in use.
			GC.KeepAlive (gateKeeper);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal.gatekeeper']/class[@name='GateKeeperRuntimeCache']/method[@name='setGateKeeperValue' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean']]"
	[Register ("setGateKeeperValue", "(Ljava/lang/String;Ljava/lang/String;Z)V", "")]
	public unsafe void SetGateKeeperValue (string? appId, string? name, bool value)
	{
		const string __id = "setGateKeeperValue.(Ljava/lang/String;Ljava/lang/String;Z)V";
		// Unlike SetGateKeeper, this takes the name and boolean separately rather than as a
		// GateKeeper object; both strings are freed after the call.
		IntPtr native_appId = global::Android.Runtime.JNIEnv.NewString (appId);
		IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
		try {
			var __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (native_appId);
			__args [1] = new JniArgumentValue (native_name);
			__args [2] = new JniArgumentValue (value);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		} finally {
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_appId);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal.gatekeeper']/class[@name='GateKeeperRuntimeCache']/method[@name='setGateKeepers' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.List&lt;com.facebook.internal.gatekeeper.GateKeeper&gt;']]"
	[Register ("setGateKeepers", "(Ljava/lang/String;Ljava/util/List;)V", "")]
	public unsafe void SetGateKeepers (string? appId, global::System.Collections.Generic.IList<global::Com.Facebook.Internal.Gatekeeper.GateKeeper>? gateKeeperList)
	{
		const string __id = "setGateKeepers.(Ljava/lang/String;Ljava/util/List;)V";
		IntPtr native_appId = global::Android.Runtime.JNIEnv.NewString (appId);
		// ToLocalJniHandle builds a Java list from the managed one and returns a local reference,
		// which the finally block deletes along with the app id.
		IntPtr native_gateKeeperList = global::Android.Runtime.JavaList<global::Com.Facebook.Internal.Gatekeeper.GateKeeper>.ToLocalJniHandle (gateKeeperList);
		try {
			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_appId);
			__args [1] = new JniArgumentValue (native_gateKeeperList);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		} finally {
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_appId);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_gateKeeperList);
			// Keeps the managed list reachable until the Java call has returned.
			GC.KeepAlive (gateKeeperList);
		}
	}

}
