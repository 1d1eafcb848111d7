/*
 * Exposes the sealed Java class com.facebook.FacebookOperationCanceledException and its nested
 * Companion class as managed types derived from FacebookException. It offers four constructors,
 * taking none, a message, a message and a cause, or a cause alone, plus the static Companion
 * field. Each constructor chains to the handle-taking base constructor with a zero handle, so
 * FacebookException builds nothing. It then creates the Java object through this class's own
 * _members table: start creation, attach the handle, then finish construction. Local string
 * references are deleted and object arguments are kept alive in finally blocks.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook;

// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='FacebookOperationCanceledException']"
[global::Android.Runtime.Register("com/facebook/FacebookOperationCanceledException", DoNotGenerateAcw=true)]
public sealed partial class FacebookOperationCanceledException : global::Com.Facebook.FacebookException {
	// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='FacebookOperationCanceledException']/field[@name='Companion']"
	[global::Android.Runtime.Register ("Companion")]
	public static global::Com.Facebook.FacebookOperationCanceledException.Companion CompanionField {
		// The field is read again through JNI on each access. The local reference returned is
		// handed to GetObject, which takes ownership; the result is assumed non-null.
		get {
			const string __id = "Companion.Lcom/facebook/FacebookOperationCanceledException$Companion;";
		var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.FacebookOperationCanceledException.Companion> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='FacebookOperationCanceledException']/field[@name='serialVersionUID']"
	[global::Android.Runtime.Register ("serialVersionUID")]
	public const long SerialVersionUID = (long) 1;

	/// <summary>
	/// JNI class handle of this subclass. It hides the base class's class_ref, so this type's
	/// lookups do not land on FacebookException.
	/// </summary>
	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	/// <summary>
	/// This class's own table, so members inherited from FacebookException, such as toString, are
	/// resolved against this Java class.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2075:UnrecognizedReflectionPattern", Justification = "https://github.com/xamarin/java.interop/issues/1062")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		get { return _members; }
	}

	/// <summary>
	/// Reports the Java class this wrapper stands for. The runtime uses it with ThresholdType to
	/// separate this bound type from managed subclasses.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2075:UnrecognizedReflectionPattern", Justification = "https://github.com/xamarin/java.interop/issues/1062")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	/// <summary>
	/// The managed type from the same table, kept consistent with ThresholdClass.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2067:UnrecognizedReflectionPattern", Justification = "https://github.com/xamarin/java.interop/issues/1062")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Wraps an existing Java object without constructing one. It is internal because the sealed
	/// class needs no subclass chaining.
	/// </summary>
	internal FacebookOperationCanceledException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	/// <summary>
	/// Without its own table, construction would look up FacebookException's constructors and
	/// create an object of the base Java class.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/FacebookOperationCanceledException", typeof (FacebookOperationCanceledException));

	// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookOperationCanceledException']/constructor[@name='FacebookOperationCanceledException' and count(parameter)=0]"
	[Register (".ctor", "()V", "")]
	public unsafe FacebookOperationCanceledException () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// If a handle is already attached, the Java object exists and creation is skipped.
		if (Handle != IntPtr.Zero)
			return;

		// Passing GetType() asks for a Java object of the class registered for the runtime type.
		// With no arguments, null is passed as the argument pointer.
		var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
		// The handle is attached between the start and finish calls, so the peer is bound before
		// the Java constructor completes. TransferLocalRef gives the wrapper ownership of the
		// local reference.
		SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
		_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
	}

	// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookOperationCanceledException']/constructor[@name='FacebookOperationCanceledException' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register (".ctor", "(Ljava/lang/String;)V", "")]
	public unsafe FacebookOperationCanceledException (string? message) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		if (Handle != IntPtr.Zero)
			return;

		// The Java string is a local reference owned here. The finally block frees it even if
		// creation throws.
		IntPtr native_message = global::Android.Runtime.JNIEnv.NewString (message);
		try {
			// One stack slot holds the string handle. Both creation calls get the same pointer and
			// signature so they match the same Java constructor.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_message);
			var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
		} finally {
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_message);
		}
	}

	// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookOperationCanceledException']/constructor[@name='FacebookOperationCanceledException' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Throwable']]"
	[Register (".ctor", "(Ljava/lang/String;Ljava/lang/Throwable;)V", "")]
	public unsafe FacebookOperationCanceledException (string? message, global::Java.Lang.Throwable? throwable) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		if (Handle != IntPtr.Zero)
			return;

		IntPtr native_message = global::Android.Runtime.JNIEnv.NewString (message);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_message);
			// The cause is passed by its JNI handle as is, and the finally block keeps its wrapper
			// alive until the calls return.
			__args [1] = new JniArgumentValue (throwable);
			var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/Throwable;)V", GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/Throwable;)V", this, __args);
		} finally {
			// The message string is freed first, and then throwable is kept reachable up to this
			// point so its handle stayed valid during construction.
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_message);
			global::System.GC.KeepAlive (throwable);
		}
	}

	// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookOperationCanceledException']/constructor[@name='FacebookOperationCanceledException' and count(parameter)=1 and parameter[1][@type='java.lang.Throwable']]"
	[Register (".ctor", "(Ljava/lang/Throwable;)V", "")]
	public unsafe FacebookOperationCanceledException (global::Java.Lang.Throwable? throwable) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		if (Handle != IntPtr.Zero)
			return;

		// No native strings are created here, so the finally block only keeps the cause alive for
		// the duration of the JNI calls.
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

	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='FacebookOperationCanceledException']/class[@name='Companion']"
	[global::Android.Runtime.Register ("com/facebook/FacebookOperationCanceledException$Companion", DoNotGenerateAcw=true)]
	public sealed partial class Companion : global::Java.Lang.Object {

		/// <summary>
		/// JNI class handle for the nested Companion class, resolved through its own _members
		/// table.
		/// </summary>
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
		/// Wraps an existing Java Companion object. Outside code reaches the instance through
		/// CompanionField.
		/// </summary>
		internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Binds the nested Java name, with its $ separator, to this managed type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/FacebookOperationCanceledException$Companion", typeof (Companion));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookOperationCanceledException']/constructor[@name='Companion' and count(parameter)=1 and parameter[1][@type='kotlin.jvm.internal.DefaultConstructorMarker']]"
		[Register (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
		public unsafe Companion (global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already attached, return before creating another Java object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (_constructor_marker);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
			} finally {
				// Keeps the marker wrapper reachable until both creation calls have used its
				// handle.
				global::System.GC.KeepAlive (_constructor_marker);
			}
		}

	}

}
