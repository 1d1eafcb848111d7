/*
 * Exposes the Java class com/facebook/core/BuildConfig to C# as three constants (build type
 * "release", Debug false, the library package name) plus the JNI plumbing every peer type needs.
 * Because the values are C# const, they are compiled into calling code and never read from the
 * Java class at run time. The static _members table ties the JNI class name to this managed type.
 * class_ref, the threshold properties and the constructor all go through that table, and the
 * static readonly field sets it up before any of them can run.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Core;

// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.core']/class[@name='BuildConfig']"
[global::Android.Runtime.Register ("com/facebook/core/BuildConfig", DoNotGenerateAcw=true)]
public sealed partial class BuildConfig : global::Java.Lang.Object {
	// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.core']/class[@name='BuildConfig']/field[@name='BUILD_TYPE']"
	[Register ("BUILD_TYPE")]
	public const string BuildType = (string) "release";

	// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.core']/class[@name='BuildConfig']/field[@name='DEBUG']"
	[Register ("DEBUG")]
	public const bool Debug = (bool) false;

	// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.core']/class[@name='BuildConfig']/field[@name='LIBRARY_PACKAGE_NAME']"
	[Register ("LIBRARY_PACKAGE_NAME")]
	public const string LibraryPackageName = (string) "com.facebook.core";
	/// <summary>
	/// JNI handle of the Java class itself, resolved through _members, for code that needs a class
	/// reference rather than an instance.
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
	/// Together with ThresholdType, tells the Java.Lang.Object base which Java class and managed
	/// type this binding stands for, so it can tell a call on this exact type from one on a derived
	/// type.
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
	/// Wraps a Java object that already exists; transfer says whether this peer takes over the
	/// passed reference.
	/// </summary>
	internal BuildConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/core/BuildConfig", typeof (BuildConfig));


	// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.core']/class[@name='BuildConfig']/constructor[@name='BuildConfig' and count(parameter)=0]"
	[Register (".ctor", "()V", "")]
	public unsafe BuildConfig ()
		: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// A nonzero handle means the Java object already exists and this peer is being attached to
		// it, so going on would create a second Java object.
		if (Handle != IntPtr.Zero)
			return;

		var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
		// The handle has to be set before FinishCreateInstance, which runs the Java ()V
		// constructor with this peer attached; TransferLocalRef hands the local reference from
		// StartCreateInstance over to the peer.
		SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
		_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
	}
}
