/*
 * Wraps the Java class com/facebook/internal/gatekeeper/GateKeeper, an object built from a string
 * name and a boolean value. Each method and property converts its C# arguments to JNI values and
 * calls the matching Java method by name and signature through the static _members table. It then
 * turns the result back into a C# string, bool or GateKeeper peer. Strings sent to Java are
 * created as local references and deleted in a finally block, so they are released even when the
 * Java call throws. Calls are made nonvirtually, straight to the method this class declares.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Internal.Gatekeeper;

// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.internal.gatekeeper']/class[@name='GateKeeper']"
[global::Android.Runtime.Register ("com/facebook/internal/gatekeeper/GateKeeper", DoNotGenerateAcw=true)]
public sealed partial class GateKeeper : global::Java.Lang.Object {
	/// <summary>
	/// JNI class handle for the GateKeeper Java class, taken from _members.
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
	/// Threshold class and type name this binding for the base class so it can tell a call on
	/// GateKeeper itself from one on a subclass.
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
	/// Wraps an existing Java GateKeeper reference; transfer sets whether this peer takes ownership
	/// of it.
	/// </summary>
	internal GateKeeper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/internal/gatekeeper/GateKeeper", typeof (GateKeeper));

	// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.internal.gatekeeper']/class[@name='GateKeeper']/constructor[@name='GateKeeper' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
	[Register (".ctor", "(Ljava/lang/String;Z)V", "")]
	public unsafe GateKeeper (string? name, bool value)
		: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// If a Java object is already attached, this peer is being bound to it and no second
		// object is made.
		if (Handle != IntPtr.Zero)
			return;

		// The name becomes a Java string held as a local reference, which the finally block
		// deletes once the constructor has run or failed.
		IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
		try {
			// Slots follow the signature (Ljava/lang/String;Z)V: slot 0 holds the string and slot
			// 1 the boolean, and the order must match or the Java side reads the wrong types.
			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_name);
			__args [1] = new JniArgumentValue (value);
			var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Z)V", GetType (), __args);
			// The handle is stored before FinishCreateInstance so the Java constructor runs with
			// this peer already attached.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Z)V", this, __args);
		} finally {
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
		}
	}

	public unsafe string? Name {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal.gatekeeper']/class[@name='GateKeeper']/method[@name='getName' and count(parameter)=0]"
		[Register ("getName", "()Ljava/lang/String;", "")]
		get {
			const string __id = "getName.()Ljava/lang/String;";
			// The call returns a local reference to a Java string; GetString converts it to a C#
			// string and, with TransferLocalRef, releases that reference.
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	public unsafe bool Value {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal.gatekeeper']/class[@name='GateKeeper']/method[@name='getValue' and count(parameter)=0]"
		[Register ("getValue", "()Z", "")]
		get {
			const string __id = "getValue.()Z";
			// The boolean comes back as a primitive, so there is no reference to release.
			return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal.gatekeeper']/class[@name='GateKeeper']/method[@name='component1' and count(parameter)=0]"
	[Register ("component1", "()Ljava/lang/String;", "")]
	public unsafe string? Component1 ()
	{
		const string __id = "component1.()Ljava/lang/String;";
		// Same conversion as Name but through the Java method component1; GetString frees the
		// returned local reference.
		var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
		return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal.gatekeeper']/class[@name='GateKeeper']/method[@name='component2' and count(parameter)=0]"
	[Register ("component2", "()Z", "")]
	public unsafe bool Component2 ()
	{
		const string __id = "component2.()Z";
		return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal.gatekeeper']/class[@name='GateKeeper']/method[@name='copy' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
	[Register ("copy", "(Ljava/lang/String;Z)Lcom/facebook/internal/gatekeeper/GateKeeper;", "")]
	public unsafe global::Com.Facebook.Internal.Gatekeeper.GateKeeper? Copy (string? name, bool value)
	{
		const string __id = "copy.(Ljava/lang/String;Z)Lcom/facebook/internal/gatekeeper/GateKeeper;";
		IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
		try {
			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_name);
			__args [1] = new JniArgumentValue (value);
			// Calls copy on this Java object with the given name and value, and GetObject wraps
			// the returned reference as a GateKeeper peer, taking over the local reference.
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.Gatekeeper.GateKeeper> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
		}
	}

}
