/*
 * Exposes the Java exception class com.facebook.FacebookException and its nested Companion class
 * as managed types, and forwards their constructors, toString and the static Companion field
 * through JNI. The static _members table ties the JNI class name to the managed type, and field,
 * method and constructor lookups in the class go through it. Each public constructor first chains
 * to the handle-taking base constructor with a zero handle. It then creates the Java object in
 * three steps: start creation, attach the handle, and finish construction with the same arguments.
 * Native strings and arrays built for a call are released in finally blocks, and object arguments
 * are kept alive until the JNI calls return.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook;

// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='FacebookException']"
[global::Android.Runtime.Register("com/facebook/FacebookException", DoNotGenerateAcw=true)]
public partial class FacebookException : global::Java.Lang.RuntimeException {
	// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='FacebookException']/field[@name='Companion']"
	[global::Android.Runtime.Register ("Companion")]
	public static global::Com.Facebook.FacebookException.Companion CompanionField {
		// Each read fetches the static field through JNI again. GetObject takes ownership of the
		// returned local reference and yields the managed wrapper. The null-forgiving operator
		// assumes the Java field is set.
		get {
			const string __id = "Companion.Lcom/facebook/FacebookException$Companion;";
		var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.FacebookException.Companion> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='FacebookException']/field[@name='serialVersionUID']"
	[global::Android.Runtime.Register ("serialVersionUID")]
	public const long SerialVersionUID = (long) 1;

	/// <summary>
	/// JNI class handle for com/facebook/FacebookException, resolved through _members. The new
	/// modifier hides the base class's handle, so code in this type refers to its own Java class.
	/// </summary>
	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	/// <summary>
	/// Returning this class's own table makes the runtime resolve members on the FacebookException
	/// Java class rather than on RuntimeException.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2075:UnrecognizedReflectionPattern", Justification = "https://github.com/xamarin/java.interop/issues/1062")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		get { return _members; }
	}

	/// <summary>
	/// Reports the Java class this wrapper stands for. Together with ThresholdType, the runtime
	/// uses it as the boundary between this bound type and any managed subclass of it.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2075:UnrecognizedReflectionPattern", Justification = "https://github.com/xamarin/java.interop/issues/1062")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	/// <summary>
	/// The managed counterpart of ThresholdClass, taken from the same _members table so the two
	/// always describe the same type.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2067:UnrecognizedReflectionPattern", Justification = "https://github.com/xamarin/java.interop/issues/1062")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Wraps an existing Java object without constructing a new one, and transfer decides whether
	/// the wrapper takes over the given reference. The public constructors here and in subclasses
	/// chain to this form with a zero handle, so the base class never creates a Java object on
	/// their behalf.
	/// </summary>
	protected FacebookException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	/// <summary>
	/// Binds the JNI name com/facebook/FacebookException to this type. Each subclass keeps its own
	/// table, so its lookups hit its own Java class rather than this one.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/FacebookException", typeof (FacebookException));

	// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookException']/constructor[@name='FacebookException' and count(parameter)=0]"
	[Register (".ctor", "()V", "")]
	public unsafe FacebookException () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// If a handle is already attached, creation is skipped so that a second Java object is not
		// made for the same managed instance.
		if (Handle != IntPtr.Zero)
			return;

		// GetType() is passed instead of the declared type, so an instance of a managed subclass
		// is created as its own registered Java class.
		var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
		// The handle is attached before FinishCreateInstance, so the managed object is bound to
		// its Java peer while the Java constructor runs. TransferLocalRef hands the local
		// reference to the wrapper.
		SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
		_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
	}

	// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookException']/constructor[@name='FacebookException' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register (".ctor", "(Ljava/lang/String;)V", "")]
	public unsafe FacebookException (string? message) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		if (Handle != IntPtr.Zero)
			return;

		// The Java string is a local reference owned by this constructor. The finally block
		// deletes it whether creation succeeds or throws.
		IntPtr native_message = global::Android.Runtime.JNIEnv.NewString (message);
		try {
			// The stack-allocated argument array only has to outlive the two creation calls. Both
			// calls receive the same arguments and signature, so they match the same Java
			// constructor.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_message);
			var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
		} finally {
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_message);
		}
	}

	// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookException']/constructor[@name='FacebookException' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object[]']]"
	[Register (".ctor", "(Ljava/lang/String;[Ljava/lang/Object;)V", "")]
	public unsafe FacebookException (string? format, params global::Java.Lang.Object?[]? args) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		if (Handle != IntPtr.Zero)
			return;

		IntPtr native_format = global::Android.Runtime.JNIEnv.NewString (format);
		// The managed array of Java.Lang.Object wrappers is marshalled into a Java Object array
		// that is passed as the varargs parameter.
		IntPtr native_args = global::Android.Runtime.JNIEnv.NewArray (args);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_format);
			__args [1] = new JniArgumentValue (native_args);
			var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;[Ljava/lang/Object;)V", GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;[Ljava/lang/Object;)V", this, __args);
		} finally {
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_format);
			// When args is not null, the Java array's contents are copied back into the managed
			// array, so element changes made on the Java side are visible to the caller, and then
			// the local reference is freed.
			if (args != null) {
				global::Android.Runtime.JNIEnv.CopyArray (native_args, args);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_args);
			}
			// Keeps the managed array reachable until after the JNI calls have used it.
			global::System.GC.KeepAlive (args);
		}
	}

	// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookException']/constructor[@name='FacebookException' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Throwable']]"
	[Register (".ctor", "(Ljava/lang/String;Ljava/lang/Throwable;)V", "")]
	public unsafe FacebookException (string? message, global::Java.Lang.Throwable? throwable) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		if (Handle != IntPtr.Zero)
			return;

		IntPtr native_message = global::Android.Runtime.JNIEnv.NewString (message);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_message);
			// throwable is passed by its existing JNI handle without conversion. The KeepAlive in
			// the finally block holds the wrapper until the calls finish, so that handle stays
			// valid.
			__args [1] = new JniArgumentValue (throwable);
			var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/Throwable;)V", GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/Throwable;)V", this, __args);
		} finally {
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_message);
			global::System.GC.KeepAlive (throwable);
		}
	}

	// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookException']/constructor[@name='FacebookException' and count(parameter)=1 and parameter[1][@type='java.lang.Throwable']]"
	[Register (".ctor", "(Ljava/lang/Throwable;)V", "")]
	public unsafe FacebookException (global::Java.Lang.Throwable? throwable) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		if (Handle != IntPtr.Zero)
			return;

		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (throwable);
			var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/Throwable;)V", GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/Throwable;)V", this, __args);
		} finally {
			global::System.GC.KeepAlive (throwable);
		}
	}

	/// <summary>
	/// The attribute names GetToStringHandler, which supplies the native callback used when Java
	/// calls toString on an object backed by a managed subclass.
	/// </summary>
	[global::Android.Runtime.Register ("toString", "()Ljava/lang/String;", "GetToStringHandler")]
	public override unsafe string? ToString ()
	{
		const string __id = "toString.()Ljava/lang/String;";

		// Virtual dispatch lets a Java-side override of toString run. GetString converts the
		// returned local reference to a managed string and takes ownership of it.
		var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
		return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
	}

	/// <summary>
	/// Cached delegate for n_ToString, so repeated handler requests reuse one instance.
	/// </summary>
	static Delegate? cb_toString;

	static Delegate GetToStringHandler ()
	{
		// The delegate is built only on the first request. JNINativeWrapper wraps n_ToString so
		// that it can be entered from Java.
		cb_toString ??= JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ToString);
		return cb_toString;
	}

	static IntPtr n_ToString (IntPtr jnienv, IntPtr native__this)
	{
		// DoNotTransfer is used because the this reference belongs to the Java caller and must not
		// be released by the wrapper. The managed ToString result goes back to Java as a new
		// string.
		return JNIEnv.NewString (Java.Lang.Object.GetObject<FacebookException> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.ToString ());
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='FacebookException']/class[@name='Companion']"
	[global::Android.Runtime.Register ("com/facebook/FacebookException$Companion", DoNotGenerateAcw=true)]
	public sealed partial class Companion : global::Java.Lang.Object {

		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2075:UnrecognizedReflectionPattern", Justification = "https://github.com/xamarin/java.interop/issues/1062")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2075:UnrecognizedReflectionPattern", Justification = "https://github.com/xamarin/java.interop/issues/1062")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2067:UnrecognizedReflectionPattern", Justification = "https://github.com/xamarin/java.interop/issues/1062")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java Companion object. It is internal, so outside code obtains the
		/// instance through CompanionField.
		/// </summary>
		internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Binds the nested Java class name, with its $ separator, to this managed type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/FacebookException$Companion", typeof (Companion));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookException']/constructor[@name='Companion' and count(parameter)=1 and parameter[1][@type='kotlin.jvm.internal.DefaultConstructorMarker']]"
		[Register (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
		public unsafe Companion (global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (_constructor_marker);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
			} finally {
				// Keeps the marker wrapper alive until both creation calls have used its handle.
				global::System.GC.KeepAlive (_constructor_marker);
			}
		}

	}

}
