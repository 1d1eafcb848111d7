/*
 * Exposes a Java exception type to managed code as a .NET class, so it can be constructed or
 * caught while the real object lives in the Java VM. Each public constructor checks whether a Java
 * handle is already bound. If not, it asks the shared peer-member table to create the Java
 * instance with the matching JNI signature, binds the returned reference with SetHandle, and then
 * finishes construction. The static _members table, keyed by the Java class name, backs class_ref,
 * JniPeerMembers and both Threshold overrides, so they all resolve the same Java class. The nested
 * Companion follows the same pattern, and CompanionField reads its instance from a static Java
 * field.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook {
	/// <summary>
	/// <para>Exception thrown when an Api is invoked from the Facebook SDK that hasn't been successfully initialized through FacebookSdk#sdkInitialize(Context, int) </para>
	/// </summary>
	/// <java-name>
	/// com/facebook/FacebookSdkNotInitializedException
	/// </java-name>
	[global::Android.Runtime.Register ("com/facebook/FacebookSdkNotInitializedException", DoNotGenerateAcw=true)]
	public sealed partial class FacebookSdkNotInitializedException : global::Com.Facebook.FacebookException {
		/// <java-name>
		/// serialVersionUID
		/// </java-name>
		[global::Android.Runtime.Register ("serialVersionUID")]
		public const long SerialVersionUID = 1L;

		/// <summary>
		/// Each get reads the static Java field named Companion, using its JNI type descriptor,
		/// through the shared _members table. It then wraps the returned local reference, and
		/// TransferLocalRef hands ownership of that reference to the wrapper rather than to the
		/// caller.
		/// </summary>
		[global::Android.Runtime.Register ("Companion")]
		public static global::Com.Facebook.FacebookSdkNotInitializedException.Companion? CompanionField {

			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.FacebookSdkNotInitializedException.Companion> (_members.StaticFields.GetObjectValue ("Companion.Lcom/facebook/FacebookSdkNotInitializedException$Companion;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Raw JNI class handle taken from this type's own _members. The new modifier hides the
		/// base class's class_ref, so code in this class gets this Java class rather than the
		/// parent's.
		/// </summary>
		internal static new global::System.IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns this class's member table, so member lookups made through the base type resolve
		/// against this Java class and not against the parent exception's.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2046:RequiresUnreferencedCodeAttribute and RequiresDynamicCodeAttribute must be specified for all overrides", Justification = "<Pending>")]
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
			get {
				return _members;
			}
		}

		/// <summary>
		/// Reports this class's Java handle, read from the same _members table as class_ref, so
		/// both always agree.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2046:RequiresUnreferencedCodeAttribute and RequiresDynamicCodeAttribute must be specified for all overrides", Justification = "<Pending>")]
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.IntPtr ThresholdClass {
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Reports the managed type registered in _members, which is this sealed class itself.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2046:RequiresUnreferencedCodeAttribute and RequiresDynamicCodeAttribute must be specified for all overrides", Justification = "<Pending>")]
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Built once per type. It pairs the Java class path with this managed type and is read by
		/// every constructor and override above. Changing the path string would break every lookup
		/// at once.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members =  new global::Android.Runtime.XAPeerMembers ("com/facebook/FacebookSdkNotInitializedException", typeof (global::Com.Facebook.FacebookSdkNotInitializedException));

		/// <summary>
		/// Wraps a Java object that already exists. The reference and its ownership mode go to the
		/// base unchanged, and no new Java instance is created.
		/// </summary>
		internal FacebookSdkNotInitializedException (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdkNotInitializedException']/constructor[@name='FacebookSdkNotInitializedException' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe FacebookSdkNotInitializedException () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call passes IntPtr.Zero, so a non-zero handle here means a Java object is
			// already bound to this wrapper; returning early avoids creating a second one.
			if (((global::Java.Lang.Throwable) this).Handle != IntPtr.Zero)
				return;

			// Creation takes three steps in a fixed order. Start creates the Java object and
			// returns a local reference. SetHandle binds it to this wrapper and takes ownership of
			// the reference. Only then can FinishCreateInstance receive this with a live handle.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdkNotInitializedException']/constructor[@name='FacebookSdkNotInitializedException' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe FacebookSdkNotInitializedException (string? message) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (((global::Java.Lang.Throwable) this).Handle != IntPtr.Zero)
				return;

			// Converts the managed string into a Java string local reference. This constructor
			// owns that reference and deletes it in the finally block, whether creation succeeds
			// or throws.
			IntPtr native_message = JNIEnv.NewString (message);
			try {
				// One argument slot on the stack, matching the single parameter in the signature
				// "(Ljava/lang/String;)V". It lasts only for this call, and the same pointer goes
				// to both Start and Finish.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_message);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				// Keeps the managed string reachable until the JNI calls above have returned.
				global::System.GC.KeepAlive (message);
				// Frees the Java string once the constructor has consumed it. Without this,
				// repeated constructions on one thread would keep adding to the JNI local
				// reference table.
				JNIEnv.DeleteLocalRef (native_message);
			}
		}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdkNotInitializedException']/constructor[@name='FacebookSdkNotInitializedException' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Throwable']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Ljava/lang/Throwable;)V", "")]
		public unsafe FacebookSdkNotInitializedException (string? message, global::Java.Lang.Throwable? throwable) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (((global::Java.Lang.Throwable) this).Handle != IntPtr.Zero)
				return;

			IntPtr native_message = JNIEnv.NewString (message);
			try {
				// Two slots, in the order of the Java signature: the message first, then the
				// cause. Swapping them would not match
				// "(Ljava/lang/String;Ljava/lang/Throwable;)V".
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_message);
				// The cause is passed as its existing Java handle. No new reference is made, so
				// the finally block deletes nothing for it.
				__args [1] = new JniArgumentValue (throwable);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/Throwable;)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/Throwable;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (message);
				// Keeps the cause's managed wrapper alive until the calls finish, so its Java
				// handle cannot be released mid-call by collection of the wrapper.
				global::System.GC.KeepAlive (throwable);
				JNIEnv.DeleteLocalRef (native_message);
			}
		}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdkNotInitializedException']/constructor[@name='FacebookSdkNotInitializedException' and count(parameter)=1 and parameter[1][@type='java.lang.Throwable']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/Throwable;)V", "")]
		public unsafe FacebookSdkNotInitializedException (global::Java.Lang.Throwable? throwable) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (((global::Java.Lang.Throwable) this).Handle != IntPtr.Zero)
				return;

			// With no string to convert, there is no local reference to delete; the finally block
			// only keeps the cause reachable.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (throwable);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/Throwable;)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/Throwable;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (throwable);
			}
		}
		[global::Android.Runtime.Register ("com/facebook/FacebookSdkNotInitializedException$Companion", DoNotGenerateAcw=true)]
		public sealed partial class Companion : global::Java.Lang.Object {

			/// <summary>
			/// The nested class has its own member table under the "$Companion" class path, so this
			/// handle differs from the outer exception's class_ref.
			/// </summary>
			internal new static global::System.IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2046:RequiresUnreferencedCodeAttribute and RequiresDynamicCodeAttribute must be specified for all overrides", Justification = "<Pending>")]
			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
				get {
					return _members;
				}
			}

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2046:RequiresUnreferencedCodeAttribute and RequiresDynamicCodeAttribute must be specified for all overrides", Justification = "<Pending>")]
			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override global::System.IntPtr ThresholdClass {
				[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2046:RequiresUnreferencedCodeAttribute and RequiresDynamicCodeAttribute must be specified for all overrides", Justification = "<Pending>")]
			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Separate from the outer class's _members. Each nested binding needs its own Java
			/// class path and managed type pairing.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members =  new global::Android.Runtime.XAPeerMembers ("com/facebook/FacebookSdkNotInitializedException$Companion", typeof (global::Com.Facebook.FacebookSdkNotInitializedException.Companion));

			/// <summary>
			/// Wraps an existing Java companion object, such as the one CompanionField reads,
			/// without creating a new one.
			/// </summary>
			internal Companion (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdkNotInitializedException.Companion']/constructor[@name='FacebookSdkNotInitializedException.Companion' and count(parameter)=1 and parameter[1][@type='kotlin.jvm.internal.DefaultConstructorMarker']]"
			[global::Android.Runtime.Register (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
			public unsafe Companion (global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Same guard as the exception constructors: a bound handle means creation is
				// skipped.
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null marker is passed explicitly as IntPtr.Zero, a null Java reference;
					// otherwise the marker's existing handle is used. The same three-step Start,
					// SetHandle, Finish order follows.
					__args [0] = new JniArgumentValue (_constructor_marker == null ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
				} finally {
					// Keeps the marker wrapper reachable until its handle has been used by both
					// creation calls.
					global::System.GC.KeepAlive (_constructor_marker);
				}
			}

		}
	}
}
