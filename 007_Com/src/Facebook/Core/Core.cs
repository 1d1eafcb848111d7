/*
 * Binds the Java class com/facebook/core/Core to a managed peer that carries no methods of its
 * own. The members here only let the runtime find the Java class, wrap an existing instance, or
 * create a new one through the no-argument Java constructor. All of them go through the static
 * _members table, which pairs the JNI class name with this type.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Core;

// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.core']/class[@name='Core']"
[global::Android.Runtime.Register ("com/facebook/core/Core", DoNotGenerateAcw=true)]
public sealed partial class Core : global::Java.Lang.Object {
	/// <summary>
	/// Class handle looked up through _members, shared by all instances rather than held per
	/// object.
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
	/// Threshold class and type identify this exact binding to the base class, letting it tell
	/// calls on Core itself from calls on a subclass.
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
	/// Used when a Java Core instance already exists; the ownership flag decides whether the
	/// reference is taken over or left with the caller.
	/// </summary>
	internal Core (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/core/Core", typeof (Core));

	// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.core']/class[@name='Core']/constructor[@name='Core' and count(parameter)=0]"
	[Register (".ctor", "()V", "")]
	public unsafe Core ()
		: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// Skips creation when a Java object is already attached to this peer.
		if (Handle != IntPtr.Zero)
			return;

		// Creation is split in two steps: start allocates the Java object for the runtime type,
		// the handle is stored, then finish runs the ()V constructor with this peer already
		// registered.
		var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
		SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
		_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
	}
}
