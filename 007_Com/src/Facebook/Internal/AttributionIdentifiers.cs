/*
 * Wraps a Java class that supplies attribution data. Its static
 * `GetAttributionIdentifiers(Context)` returns an instance, and each property getter on that
 * instance calls the matching Java getter on every read. The Kotlin companion object is reached
 * through `CompanionField` and offers the same lookup and tracking check as instance methods. The
 * static `CachedIdentifiers` field can be read and overwritten from .NET. Every call resolves
 * through the shared `_members` table. Each call converts its returned reference and lets go of
 * it, and any `Context` argument is kept reachable until the Java call returns.
 */
using System;
using Android.Content;
using Android.Runtime;
using Java.Interop;
using Kotlin.Jvm.Internal;

namespace Com.Facebook.Internal;

// Namespace import for type 'com.facebook.internal.AttributionIdentifiers$Companion' renamed to 'Com.Facebook.Internal.AttributionIdentifiers.Companion' due to nested type usage
/// <summary>
/// <para>Utility class to retrieve differed attribution identifiers for the application. This can be used to understand user behavior around specific ad campaigns that the user may be exposed to. Always call from a background thread as this call may block.</para>
/// </summary>
/// <remarks>
/// <para>Utility class to retrieve differed attribution identifiers for the application. This can be used to understand user behavior around specific ad campaigns that the user may be exposed to. Always call from a background thread as this call may block.</para>
/// </remarks>
[global::Android.Runtime.Register("com/facebook/internal/AttributionIdentifiers", DoNotGenerateAcw = true)]
public sealed partial class AttributionIdentifiers : global::Java.Lang.Object {

	/// <summary>
	/// Member table for the outer Java class, keyed on its exact JNI name. It caches the class
	/// handle and each field or method ID after the first lookup. A name mismatch shows up only
	/// when the first member is used.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/internal/AttributionIdentifiers", typeof (AttributionIdentifiers));
	/// <summary>
	/// Hides the base member of the same name. It returns the raw JNI class handle owned by
	/// `_members`, which callers must not delete.
	/// </summary>
	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	/// <summary>
	/// Makes the base class use this class's member table for lookups it performs on this wrapper's
	/// behalf.
	/// </summary>
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	/// <summary>
	/// Both the Java class and the managed type come from `_members`, so they stay consistent with
	/// `class_ref`.
	/// </summary>
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	/// <summary>
	/// Because the class is sealed, the managed type reported here is `AttributionIdentifiers`
	/// itself.
	/// </summary>
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Wraps an existing Java reference. `GetObject` uses it when a Java call returns an object of
	/// this class. `transfer` says whether the wrapper takes over that reference.
	/// </summary>
	internal AttributionIdentifiers (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='AttributionIdentifiers']/field[@name='ATTRIBUTION_ID_CONTENT_PROVIDER']"
	[Register ("ATTRIBUTION_ID_CONTENT_PROVIDER")]
	public const string AttributionIdContentProvider = (string) "com.facebook.katana.provider.AttributionIdProvider";

	// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='AttributionIdentifiers']/field[@name='cachedIdentifiers']"
	[Register ("cachedIdentifiers")]
	public static global::Com.Facebook.Internal.AttributionIdentifiers? CachedIdentifiers {
		// Reads the Java static field on every access with no managed cache. Java code that
		// reassigns the field is seen on the next read.
		get {
			// Field name, a dot, then the object type descriptor. It must match the Java field
			// exactly.
			const string __id = "cachedIdentifiers.Lcom/facebook/internal/AttributionIdentifiers;";
			// Yields a local reference to whatever object the static field currently holds.
			var __v = _members.StaticFields.GetObjectValue (__id);
			// The wrapper takes over the local reference and releases it, so repeated reads do not
			// accumulate local references.
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.AttributionIdentifiers> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
		// Overwrites the Java static field for every Java caller that reads it, replacing whatever
		// the Java side had stored.
		set {
			const string __id = "cachedIdentifiers.Lcom/facebook/internal/AttributionIdentifiers;";
			// Creates a temporary local reference for `value` so the object can be passed across
			// JNI.
			IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
			try {
				// Java stores its own copy of the reference in the static field. That is why the
				// temporary local reference is not needed once this call returns.
				_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
			} finally {
				// Runs even if `SetValue` throws. Local references are limited per JNI frame, so
				// leaking one per assignment could exhaust the table in a long-running loop.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='AttributionIdentifiers']/field[@name='Companion']"
	[Register ("Companion")]
	public static global::Com.Facebook.Internal.AttributionIdentifiers.Companion CompanionField {
		// Returns the Kotlin companion object stored in the outer class's static `Companion`
		// field. The nested `Companion` wrapper's instance methods run against this object.
		get {
			// Type descriptor of the nested class, using `$` for the nesting as JNI names require.
			const string __id = "Companion.Lcom/facebook/internal/AttributionIdentifiers$Companion;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			// The `!` only suppresses the nullable warning; no null check is performed at run
			// time.
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.AttributionIdentifiers.Companion> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='AttributionIdentifiers']/constructor[@name='AttributionIdentifiers' and count(parameter)=0]"
	[Register (".ctor", "()V", "")]
	public unsafe AttributionIdentifiers () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// A non-zero handle means a Java object already backs this wrapper. Returning early avoids
		// creating a second Java object that nothing would own.
		if (Handle != IntPtr.Zero)
			return;

		// Signature of the Java no-argument constructor returning void.
		const string __id = "()V";
		// Starts creating the Java object and returns a reference to it. No arguments are passed
		// (`null`), and since the class is sealed the runtime type passed is always
		// `AttributionIdentifiers`.
		var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
		// Binds the new Java object to this wrapper, which takes over the local reference. This
		// has to come before `FinishCreateInstance`, which works on the handle set here.
		SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
		// Completes construction of the Java object now attached to this wrapper.
		_members.InstanceMethods.FinishCreateInstance (__id, this, null);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='AttributionIdentifiers']/method[@name='getAndroidAdvertiserId' and count(parameter)=0]"
	[Register ("getAndroidAdvertiserId", "()Ljava/lang/String;", "")]
	public unsafe string? AndroidAdvertiserId {
		// Each read calls the Java getter again, so results are not cached. The call is
		// nonvirtual, which cannot skip any managed override because the class is sealed.
		[Register ("getAndroidAdvertiserId", "()Ljava/lang/String;", "")] get {
			// Method name, a dot, then the JNI signature: no parameters, returns
			// `java.lang.String`.
			const string __id = "getAndroidAdvertiserId.()Ljava/lang/String;";
			// Receives a local reference to the Java string, or a zero handle if Java returned
			// null.
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			// Copies the Java string into a .NET string and releases the local reference because
			// of `TransferLocalRef`.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='AttributionIdentifiers']/method[@name='getAndroidInstallerPackage' and count(parameter)=0]"
	[Register ("getAndroidInstallerPackage", "()Ljava/lang/String;", "")]
	public unsafe string? AndroidInstallerPackage {
		// Follows the same pattern as `AndroidAdvertiserId`: one Java call per read, with the
		// result copied into a .NET string.
		[Register ("getAndroidInstallerPackage", "()Ljava/lang/String;", "")] get {
			// Must match the Java getter's name and its no-argument, String-returning signature.
			const string __id = "getAndroidInstallerPackage.()Ljava/lang/String;";
			// Nonvirtual instance call with this wrapper's Java object as the receiver.
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			// Conversion and release of the local reference happen together here, so there is
			// nothing to free afterwards.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='AttributionIdentifiers']/method[@name='getAttributionId' and count(parameter)=0]"
	[Register ("getAttributionId", "()Ljava/lang/String;", "")]
	public unsafe string? AttributionId {
		// Same pattern again: the Java getter runs on every read, and nothing is cached in .NET.
		[Register ("getAttributionId", "()Ljava/lang/String;", "")] get {
			// A typo in the name or signature makes the lookup fail the first time the property is
			// read.
			const string __id = "getAttributionId.()Ljava/lang/String;";
			// The returned local reference is valid only on this thread until it is released
			// below.
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			// Converts to a .NET string and lets go of the Java reference.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='AttributionIdentifiers']/method[@name='getAttributionIdentifiers' and count(parameter)=1 and parameter[1]['android.content.Context']]"
	[Register ("getAttributionIdentifiers", "(Landroid/content/Context;)Lcom/facebook/internal/AttributionIdentifiers;", "")]
	public static unsafe global::Com.Facebook.Internal.AttributionIdentifiers? GetAttributionIdentifiers (global::Android.Content.Context? context)
	{
		// `try`/`finally` guarantees that `context` stays reachable until the end of the Java
		// call, even if the call throws.
		try {
			// One stack slot per Java parameter. It needs no heap allocation and disappears when
			// the method returns; the slot count must equal the parameter count in the signature.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null `context` becomes a zero handle, which Java receives as null. Otherwise the
			// handle of the `Context` wrapper is passed.
			__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			// Static method taking a `Context` and returning an `AttributionIdentifiers` object.
			const string __id = "getAttributionIdentifiers.(Landroid/content/Context;)Lcom/facebook/internal/AttributionIdentifiers;";
			// Goes through `StaticMethods` because this overload is static on the outer Java
			// class. The companion offers the same lookup as an instance method.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// Wraps the returned local reference and releases it through `TransferLocalRef`.
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.AttributionIdentifiers> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			// Keeps the `Context` wrapper from being collected, and its handle released, while
			// Java is still using that handle from the argument slot.
			GC.KeepAlive (context);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='AttributionIdentifiers']/method[@name='isTrackingLimited' and count(parameter)=0]"
	[Register ("isTrackingLimited", "()Z", "")]
	public unsafe bool IsTrackingLimited {
		// Calls the Java boolean getter on every read. The signature `()Z` means no parameters and
		// a `boolean` result.
		[Register ("isTrackingLimited", "()Z", "")] get {
			// `Z` is the JNI code for `boolean`. Changing it to another type code would make the
			// method lookup fail.
			const string __id = "isTrackingLimited.()Z";
			// Returns a plain value, so there is no reference to convert or release.
			var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
			return __rm;
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='AttributionIdentifiers']/method[@name='isTrackingLimited' and count(parameter)=1 and parameter[1]['android.content.Context']]"
	[Obsolete ("While this member is 'public', Google considers it internal API and reserves the right to modify or delete it in the future. Use at your own risk.", DiagnosticId="XAOBS001")]
	[Register ("isTrackingLimited", "(Landroid/content/Context;)Z", "")]
	public static unsafe bool InvokeIsTrackingLimited (global::Android.Content.Context? context)
	{
		// Static form of the tracking check that takes a `Context`. The companion's
		// `IsTrackingLimited(Context)` reaches the same Java name and signature through the
		// companion's instance method table.
		try {
			// Single argument slot for the one `Context` parameter.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null `context` is passed to Java as null through a zero handle.
			__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			// Same method name as the instance getter, told apart by the `Context` parameter in
			// the signature.
			const string __id = "isTrackingLimited.(Landroid/content/Context;)Z";
			// Static boolean call on the outer Java class; the result comes back directly.
			var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			return __rm;
		} finally {
			// Holds `context` alive until the Java call has returned.
			GC.KeepAlive (context);
		}
	}

	[global::Android.Runtime.RegisterAttribute ("com/facebook/internal/AttributionIdentifiers$Companion", DoNotGenerateAcw=true)]
	public sealed partial class Companion : global::Java.Lang.Object {

		/// <summary>
		/// The companion gets its own member table, keyed on the nested Java class name with `$`.
		/// Its method IDs are therefore resolved against the companion class, not the outer one.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/internal/AttributionIdentifiers$Companion", typeof (AttributionIdentifiers.Companion));
		/// <summary>
		/// Hides the base member and exposes the companion's JNI class handle, which `_members`
		/// owns.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Makes the base class resolve against the companion's member table.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class handle for the companion, taken from its own `_members`.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type of the companion wrapper, which is sealed.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when an existing Java companion object is wrapped, for example by `CompanionField`.
		/// `transfer` says whether the reference is taken over.
		/// </summary>
		internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='AttributionIdentifiers.Companion']/constructor[@name='AttributionIdentifiers.Companion' and count(parameter)=1 and parameter[1]['kotlin.jvm.internal.DefaultConstructorMarker']]"
		[Register (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
		public unsafe Companion (global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java object already backs this wrapper, no second one is created.
			if (Handle != IntPtr.Zero)
				return;

			// `try`/`finally` keeps the marker argument alive until construction has finished.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null marker is passed to the Java constructor as a zero handle.
				__args [0] = new JniArgumentValue ((_constructor_marker == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
				// JNI signature of the Kotlin constructor that takes a `DefaultConstructorMarker`
				// and returns void.
				const string __id = "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V";
				// The same `__args` array goes to both the start and finish steps, so both see the
				// same marker argument.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				// Takes over the new Java object's reference before construction is completed
				// below.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Finishes constructing the Java companion object attached to this wrapper.
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Keeps the marker's wrapper reachable for the whole time its handle sits in
				// `__args`.
				GC.KeepAlive (_constructor_marker);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='AttributionIdentifiers.Companion']/method[@name='getAttributionIdentifiers' and count(parameter)=1 and parameter[1]['android.content.Context']]"
		[Register ("getAttributionIdentifiers", "(Landroid/content/Context;)Lcom/facebook/internal/AttributionIdentifiers;", "")]
		public unsafe global::Com.Facebook.Internal.AttributionIdentifiers? GetAttributionIdentifiers (global::Android.Content.Context? context)
		{
			// `try`/`finally` keeps `context` reachable through the Java call even on an
			// exception.
			try {
				// One stack slot for the single `Context` parameter.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null `context` reaches Java as null.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Same name and signature as the outer static method; only the receiver differs.
				const string __id = "getAttributionIdentifiers.(Landroid/content/Context;)Lcom/facebook/internal/AttributionIdentifiers;";
				// Instance call on the companion object itself through its own member table,
				// rather than a static call on the outer class.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				// Wraps the result and releases the local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.AttributionIdentifiers> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Holds `context` alive until the call completes.
				GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='AttributionIdentifiers.Companion']/method[@name='isTrackingLimited' and count(parameter)=1 and parameter[1]['android.content.Context']]"
		[Obsolete ("While this member is 'public', Google considers it internal API and reserves the right to modify or delete it in the future. Use at your own risk.", DiagnosticId="XAOBS001")]
		[Register ("isTrackingLimited", "(Landroid/content/Context;)Z", "")]
		public unsafe bool IsTrackingLimited (global::Android.Content.Context? context)
		{
			// Same argument handling as `GetAttributionIdentifiers`, with a `boolean` result.
			try {
				// Stack slot for the `Context` argument.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null `context` is passed to Java as a zero handle.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// `Z` result, one `Context` parameter.
				const string __id = "isTrackingLimited.(Landroid/content/Context;)Z";
				// Nonvirtual boolean call with this companion object as the receiver.
				var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, __args);
				// Returns the primitive result as is; no reference needs releasing.
				return __rm;
			} finally {
				// Keeps the `Context` wrapper reachable until the Java call returns.
				GC.KeepAlive (context);
			}
		}
	}
}
