/*
 * Gives C# a peer type for the Java class
 * com/facebook/internal/gatekeeper/GateKeeperRuntimeCacheKt. Its members expose no Java methods or
 * public constructor. They only connect the managed type to the Java class through the static
 * _members table and let the runtime wrap an existing instance. class_ref, JniPeerMembers and the
 * threshold properties all read that one table.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Internal.Gatekeeper;

// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.internal.gatekeeper']/class[@name='GateKeeperRuntimeCacheKt']"
[global::Android.Runtime.Register ("com/facebook/internal/gatekeeper/GateKeeperRuntimeCacheKt", DoNotGenerateAcw=true)]
public sealed partial class GateKeeperRuntimeCacheKt : global::Java.Lang.Object {
	/// <summary>
	/// JNI class handle, looked up through _members.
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
	/// Threshold class and type identify this exact binding to the base class, which uses them to
	/// tell calls on this type from calls on a subclass.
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
	/// The one constructor wraps an existing Java reference, and transfer decides whether this peer
	/// takes ownership of it.
	/// </summary>
	internal GateKeeperRuntimeCacheKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/internal/gatekeeper/GateKeeperRuntimeCacheKt", typeof (GateKeeperRuntimeCacheKt));
}
