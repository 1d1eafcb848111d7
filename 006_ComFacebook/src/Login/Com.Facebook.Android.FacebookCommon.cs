/*
 * Exposes two Java classes from the com.facebook.login package to C# through JNI: a login
 * configuration built from permissions plus an optional nonce and code verifier, and a login
 * fragment that managed code can host or subclass. Each wrapper has a static JniPeerMembers table
 * keyed by its JNI class name, and each property or method finds a Java member in that table by a
 * "name.signature" string and invokes it on the Java object behind Handle. Constructors make a new
 * Java object only when Handle is still zero, and they bind it to the managed peer between the
 * start and finish create calls. For the fragment's overridable members, a cached delegate and an
 * n_ callback route Java's calls to managed overrides, and the managed base members call back into
 * Java.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Login {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.login']/class[@name='LoginConfiguration']"
	[global::Android.Runtime.Register ("com/facebook/login/LoginConfiguration", DoNotGenerateAcw=true)]
	public sealed class LoginConfiguration : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.login']/class[@name='LoginConfiguration']/field[@name='OPENID']"
		[global::Android.Runtime.Register ("OPENID")]
		public const string Openid = (string) "openid";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.login']/class[@name='LoginConfiguration']/field[@name='Companion']"
		[global::Android.Runtime.Register ("Companion")]
		public static global::Com.Facebook.Login.LoginConfiguration.Companion CompanionField {
			get {
				// The id is the Java field name, a dot, then its JNI type signature, which is the
				// key format the StaticFields table looks up.
				const string __id = "Companion.Lcom/facebook/login/LoginConfiguration$Companion;";
				// Reads the Java static field and returns a JNI reference that is handed to
				// GetObject on the next line.
				var __v = _members.StaticFields.GetObjectValue (__id);
				// TransferLocalRef hands the returned local reference to GetObject, which then
				// owns it, so it must not be deleted here as well.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Login.LoginConfiguration.Companion> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Member table for the Java class named here, shared by every member of this wrapper; the
		/// typeof ties lookups back to this managed type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/login/LoginConfiguration", typeof (LoginConfiguration));

		/// <summary>
		/// Raw JNI class handle from the member table; "new" hides the inherited member of the same
		/// name so this class reports its own Java class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				// The handle belongs to the cached peer type, so callers use it without deleting
				// it.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessageAttribute ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Feature switch has a default value")]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returning this class's table makes inherited Java.Lang.Object code resolve members
			// against the LoginConfiguration Java class and not its base class.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessageAttribute ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Feature switch has a default value")]
		protected override IntPtr ThresholdClass {
			// Java class at which this binding stops; the runtime compares it against the runtime
			// class of the instance when it chooses a dispatch path.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessageAttribute ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Feature switch has a default value")]
		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessageAttribute ("Trimming", "IL2067:UnrecognizedReflectionPattern", Justification = "Trimmer can't handle dynamic types from JNI")]
		protected override global::System.Type ThresholdType {
			// Managed counterpart of ThresholdClass: the type that the member table was created
			// for, LoginConfiguration.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this peer takes over
		/// javaReference or only borrows it.
		/// </summary>
		internal LoginConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.login']/class[@name='LoginConfiguration']/constructor[@name='LoginConfiguration' and count(parameter)=1 and parameter[1][@type='java.util.Collection&lt;java.lang.String&gt;']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/util/Collection;)V", "")]
		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessageAttribute ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Feature switch has a default value")]
		public unsafe LoginConfiguration (global::System.Collections.Generic.ICollection<string> /* Java.Util.ICollection<Java.Lang.String> */ permissions) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java object is already attached to this peer, so creating
			// another one here would leave two Java objects for one peer.
			if (Handle != IntPtr.Zero)
				return;

			// Copies the managed collection into a new Java collection and returns a local
			// reference that the finally block must delete.
			global::System.IntPtr native_permissions = global::Android.Runtime.JavaCollection<string>.ToLocalJniHandle (permissions);
			try {
				// The argument block lives in this stack frame, which holds because both create
				// calls below finish before the constructor returns.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_permissions);
				// Step one of creation for the signature (Collection)V; the JNI signature has to
				// match the Java constructor exactly or the lookup fails.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Collection;)V", GetType (), __args);
				// SetHandle has to run between the start and finish calls so the managed peer is
				// bound to the Java object before construction completes; reordering would leave
				// FinishCreateInstance without a target.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Step two runs the Java constructor with the same arguments, which is why __args
				// is passed to both calls.
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Collection;)V", this, __args);
			} finally {
				// Runs on success and on failure alike, so the temporary Java collection is
				// released even if the Java constructor throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_permissions);
				// Keeps the managed collection reachable until the Java call above has finished
				// with the copy made from it.
				global::System.GC.KeepAlive (permissions);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.login']/class[@name='LoginConfiguration']/constructor[@name='LoginConfiguration' and count(parameter)=2 and parameter[1][@type='java.util.Collection&lt;java.lang.String&gt;'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/util/Collection;Ljava/lang/String;)V", "")]
		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessageAttribute ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Feature switch has a default value")]
		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessageAttribute ("Trimming", "IL2067:UnrecognizedReflectionPattern", Justification = "Trimmer can't handle dynamic types from JNI")]
		public unsafe LoginConfiguration (global::System.Collections.Generic.ICollection<string> /* Java.Util.ICollection<Java.Lang.String> */ permissions, string? nonce) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same guard as the one-argument constructor: an existing Java object must not be
			// replaced.
			if (Handle != IntPtr.Zero)
				return;

			global::System.IntPtr native_permissions = global::Android.Runtime.JavaCollection<string>.ToLocalJniHandle (permissions);
			// A null nonce gives a zero handle, so Java receives a null String and no local
			// reference needs freeing.
			global::System.IntPtr native_nonce = global::Android.Runtime.JNIEnv.NewString (nonce);
			try {
				// Argument order must follow the signature: index 0 is the Collection and index 1
				// the String nonce.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_permissions);
				__args [1] = new JniArgumentValue (native_nonce);
				// Looks up the two-argument Java constructor by its full signature; the call
				// proceeds the same way as in the one-argument constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Collection;Ljava/lang/String;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Collection;Ljava/lang/String;)V", this, __args);
			} finally {
				// Each local reference made above is deleted here whether or not construction
				// succeeded.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_permissions);
				// Frees the nonce string's local reference; nonce itself is an immutable managed
				// string, so only permissions needs KeepAlive.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_nonce);
				global::System.GC.KeepAlive (permissions);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.login']/class[@name='LoginConfiguration']/constructor[@name='LoginConfiguration' and count(parameter)=3 and parameter[1][@type='java.util.Collection&lt;java.lang.String&gt;'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/util/Collection;Ljava/lang/String;Ljava/lang/String;)V", "")]
		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessageAttribute ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Feature switch has a default value")]
		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessageAttribute ("Trimming", "IL2067:UnrecognizedReflectionPattern", Justification = "Trimmer can't handle dynamic types from JNI")]
		public unsafe LoginConfiguration (global::System.Collections.Generic.ICollection<string> /* Java.Util.ICollection<Java.Lang.String> */ permissions, string? nonce, string? codeVerifier) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Guard against creating a second Java object when the peer already has one.
			if (Handle != IntPtr.Zero)
				return;

			global::System.IntPtr native_permissions = global::Android.Runtime.JavaCollection<string>.ToLocalJniHandle (permissions);
			global::System.IntPtr native_nonce = global::Android.Runtime.JNIEnv.NewString (nonce);
			// Same null rule as for the nonce: a null codeVerifier becomes a null Java String.
			global::System.IntPtr native_codeVerifier = global::Android.Runtime.JNIEnv.NewString (codeVerifier);
			try {
				// Three slots, in signature order; for example permissions {"openid"}, nonce "n1"
				// and verifier "v1" land at indices 0, 1 and 2.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_permissions);
				__args [1] = new JniArgumentValue (native_nonce);
				__args [2] = new JniArgumentValue (native_codeVerifier);
				// This third overload is picked by the three-part signature string, which must
				// stay identical in both create calls.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Collection;Ljava/lang/String;Ljava/lang/String;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Collection;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				// The three local references are freed together after creation, in whatever order,
				// since none depends on another.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_permissions);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_nonce);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_codeVerifier);
				// Keeps the managed permissions collection alive until the Java side has been
				// given its copy.
				global::System.GC.KeepAlive (permissions);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.login']/class[@name='LoginConfiguration']/method[@name='getCodeVerifier' and count(parameter)=0]"
		public unsafe string? CodeVerifier {
			[global::Android.Runtime.Register ("getCodeVerifier", "()Ljava/lang/String;", "")]
			get {
				// Key for the Java getter; the ()Ljava/lang/String; part is the signature of a
				// method with no arguments that returns a String.
				const string __id = "getCodeVerifier.()Ljava/lang/String;";
				// Nonvirtual call: it always runs the getter declared on this Java class, with no
				// arguments passed.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Turns the returned Java String into a managed string, taking over and releasing
				// the local reference.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.login']/class[@name='LoginConfiguration']/method[@name='getNonce' and count(parameter)=0]"
		public unsafe string? Nonce {
			[global::Android.Runtime.Register ("getNonce", "()Ljava/lang/String;", "")]
			get {
				// Same pattern as CodeVerifier, but for the Java getter that returns the nonce.
				const string __id = "getNonce.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Java returns null when no nonce was stored, which comes back here as a null
				// managed string.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.login']/class[@name='LoginConfiguration']/method[@name='getPermissions' and count(parameter)=0]"
		public unsafe global::System.Collections.Generic.ICollection<string> /* Java.Util.ICollection<Java.Lang.String> */ Permissions {
			[global::Android.Runtime.Register ("getPermissions", "()Ljava/util/Set;", "")]
			get {
				// The Java getter is declared to return a Set, though this property exposes it as
				// an ICollection of strings.
				const string __id = "getPermissions.()Ljava/util/Set;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Wraps the returned Java Set in a managed set view that takes over the local
				// reference; the null-forgiving operator only quiets the nullable check.
				return global::Android.Runtime.JavaSet<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.login']/class[@name='LoginConfiguration']/class[@name='LoginConfiguration$Companion']"
		[global::Android.Runtime.Register ("com/facebook/login/LoginConfiguration$Companion", DoNotGenerateAcw=true)]
		public sealed class Companion : global::Java.Lang.Object {

			/// <summary>
			/// The nested Java class has its own member table, independent of the outer class's
			/// table.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/login/LoginConfiguration$Companion", typeof (Companion));

			/// <summary>
			/// JNI class handle for the nested Java class, hiding the inherited member of the same
			/// name.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessageAttribute ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Feature switch has a default value")]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Points inherited code at this nested class's members so that lookups do not go
				// to the outer class.
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessageAttribute ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Feature switch has a default value")]
			protected override IntPtr ThresholdClass {
				// Java class at which this nested binding stops.
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessageAttribute ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Feature switch has a default value")]
			[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessageAttribute ("Trimming", "IL2067:UnrecognizedReflectionPattern", Justification = "Trimmer can't handle dynamic types from JNI")]
			protected override global::System.Type ThresholdType {
				// Managed type registered for the nested class's member table.
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java instance of the nested class; CompanionField reaches the
			/// outer class's Java object through this path.
			/// </summary>
			internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[global::Android.Runtime.Register (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
			[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessageAttribute ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Feature switch has a default value")]
			public unsafe Companion (global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skip creation when a Java object is already attached.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null marker is sent as a null Java reference; otherwise the marker's own
					// handle is passed, borrowed and not copied.
					__args [0] = new JniArgumentValue ((_constructor_marker == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", GetType (), __args);
					// Binds the new Java object to this peer before the Java constructor finishes,
					// as in the outer class.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
				} finally {
					// The finally keeps the marker's managed wrapper alive until the Java
					// constructor has used its handle; there is no local reference to delete.
					global::System.GC.KeepAlive (_constructor_marker);
				}
			}
		}
	}
}

namespace Com.Facebook.Login {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.login']/class[@name='LoginFragment']"
	[global::Android.Runtime.Register ("com/facebook/login/LoginFragment", DoNotGenerateAcw=true)]
	public class LoginFragment : global::AndroidX.Fragment.App.Fragment {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.login']/class[@name='LoginFragment']/field[@name='EXTRA_REQUEST']"
		[global::Android.Runtime.Register ("EXTRA_REQUEST")]
		public const string EXTRA_REQUEST = (string) "request";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.login']/class[@name='LoginFragment']/field[@name='REQUEST_KEY']"
		[global::Android.Runtime.Register ("REQUEST_KEY")]
		public const string REQUEST_KEY = (string) "com.facebook.LoginFragment:Request";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.login']/class[@name='LoginFragment']/field[@name='RESULT_KEY']"
		[global::Android.Runtime.Register ("RESULT_KEY")]
		public const string RESULT_KEY = (string) "com.facebook.LoginFragment:Result";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.login']/class[@name='LoginFragment']/field[@name='Companion']"
		[global::Android.Runtime.Register ("Companion")]
		public static global::Com.Facebook.Login.LoginFragment.Companion CompanionField {
			// Reads the fragment class's static Companion field from Java on every access, rather
			// than from a cache.
			get {
				const string __id = "Companion.Lcom/facebook/login/LoginFragment$Companion;";
				// Looks up the field by name and type signature in this class's own member table.
				var __v = _members.StaticFields.GetObjectValue (__id);
				// GetObject takes over the local reference and returns the managed wrapper for the
				// Java instance.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Login.LoginFragment.Companion> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Member table for the fragment class; every property, method and callback below goes
		/// through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/login/LoginFragment", typeof (LoginFragment));

		/// <summary>
		/// JNI class handle of the fragment class, hiding the handle that the base fragment type
		/// exposes.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessageAttribute ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Feature switch has a default value")]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Inherited fragment code resolves Java members through this table, so calls reach the
			// LoginFragment Java class.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessageAttribute ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Feature switch has a default value")]
		protected override IntPtr ThresholdClass {
			// Java class at which this binding stops; unlike LoginConfiguration this class is not
			// sealed, so instances can belong to managed subclasses.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessageAttribute ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Feature switch has a default value")]
		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessageAttribute ("Trimming", "IL2067:UnrecognizedReflectionPattern", Justification = "Trimmer can't handle dynamic types from JNI")]
		protected override global::System.Type ThresholdType {
			// Managed type matched to ThresholdClass; a subclass instance has a different
			// GetType(), which is how it is told apart from the plain wrapper.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Protected so that subclasses can also wrap an existing Java reference.
		/// </summary>
		protected LoginFragment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.login']/class[@name='LoginFragment']/constructor[@name='LoginFragment' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessageAttribute ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Feature switch has a default value")]
		public unsafe LoginFragment () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle here means a Java object is already attached, for example when the
			// runtime creates the managed peer for it.
			if (Handle != IntPtr.Zero)
				return;

			// No arguments are passed since the signature ()V takes none; GetType() gives a
			// subclass's actual type, not just LoginFragment.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// Binding the handle before the finish call lets overridden callbacks find this peer
			// while the Java constructor is running.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.login']/class[@name='LoginFragment']/method[@name='getLauncher' and count(parameter)=0]"
		public unsafe global::AndroidX.Activity.Result.ActivityResultLauncher Launcher {
			[global::Android.Runtime.Register ("getLauncher", "()Landroidx/activity/result/ActivityResultLauncher;", "")]
			get {
				// Key for the Java getter that returns an ActivityResultLauncher.
				const string __id = "getLauncher.()Landroidx/activity/result/ActivityResultLauncher;";
				// Nonvirtual, so Java's own implementation runs even on a subclass instance.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Wraps the returned launcher; GetObject owns the local reference from here on.
				return global::Java.Lang.Object.GetObject<global::AndroidX.Activity.Result.ActivityResultLauncher> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache shared by all instances; it is filled the first time
		/// GetGetLayoutResIdHandler runs.
		/// </summary>
		static Delegate? cb_getLayoutResId;
#pragma warning disable 0169
		/// <summary>
		/// Named as the third argument of the Register attribute on LayoutResId, which is how the
		/// runtime finds the native entry point when a subclass overrides it.
		/// </summary>
		static Delegate GetGetLayoutResIdHandler ()
		{
			// Builds the wrapped delegate only once and returns the same one on each later call.
			if (cb_getLayoutResId == null)
				cb_getLayoutResId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetLayoutResId);
			return cb_getLayoutResId;
		}

		/// <summary>
		/// Entry point for Java calls to getLayoutResId on a managed subclass instance; it receives
		/// the JNI environment and the Java this.
		/// </summary>
		static int n_GetLayoutResId (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because Java still owns native__this; the lookup only finds the
			// managed peer bound to it.
			global::Com.Facebook.Login.LoginFragment __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Login.LoginFragment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Property access dispatches virtually, so a managed override supplies the int that
			// Java gets back.
			return __this.LayoutResId;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.login']/class[@name='LoginFragment']/method[@name='getLayoutResId' and count(parameter)=0]"
		protected virtual unsafe int LayoutResId {
			[global::Android.Runtime.Register ("getLayoutResId", "()I", "GetGetLayoutResIdHandler")]
			[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessageAttribute ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Feature switch has a default value")]
			get {
				// Key for the Java getter with signature ()I: no arguments, returns a Java int.
				const string __id = "getLayoutResId.()I";
				// Virtual call, paired with n_GetLayoutResId: Java reaches a managed override
				// through that callback, and an override that calls base lands in this getter.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.login']/class[@name='LoginFragment']/method[@name='getLoginClient' and count(parameter)=0]"
		public unsafe global::Com.Facebook.Login.LoginClient LoginClient {
			[global::Android.Runtime.Register ("getLoginClient", "()Lcom/facebook/login/LoginClient;", "")]
			get {
				// Key for the Java getter that returns the fragment's LoginClient.
				const string __id = "getLoginClient.()Lcom/facebook/login/LoginClient;";
				// Nonvirtual, as the property is not overridable from C#.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Wraps the Java LoginClient; GetObject takes ownership of the local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Login.LoginClient> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for the createLoginClient callback, filled lazily by
		/// GetCreateLoginClientHandler.
		/// </summary>
		static Delegate? cb_createLoginClient;
#pragma warning disable 0169
		/// <summary>
		/// Handler named in CreateLoginClient's Register attribute; the runtime uses it to bind the
		/// Java method to n_CreateLoginClient.
		/// </summary>
		static Delegate GetCreateLoginClientHandler ()
		{
			if (cb_createLoginClient == null)
				cb_createLoginClient = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CreateLoginClient);
			return cb_createLoginClient;
		}

		/// <summary>
		/// Java calls this when createLoginClient runs on a managed subclass instance; the returned
		/// IntPtr is the Java LoginClient.
		/// </summary>
		static IntPtr n_CreateLoginClient (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Facebook.Login.LoginFragment __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Login.LoginFragment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Calls the managed method, which may be an override, then turns its result into a
			// local JNI reference that becomes the Java return value.
			return JNIEnv.ToLocalJniHandle (__this.CreateLoginClient ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.login']/class[@name='LoginFragment']/method[@name='createLoginClient' and count(parameter)=0]"
		[global::Android.Runtime.Register ("createLoginClient", "()Lcom/facebook/login/LoginClient;", "GetCreateLoginClientHandler")]
		protected virtual unsafe global::Com.Facebook.Login.LoginClient CreateLoginClient ()
		{
			// Key for the Java method createLoginClient with signature
			// ()Lcom/facebook/login/LoginClient;.
			const string __id = "createLoginClient.()Lcom/facebook/login/LoginClient;";
			// Virtual call, so the managed base implementation reaches the Java method; overrides
			// that call base end up here.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Wraps the client the Java method made, with ownership of the local reference passing
			// to GetObject.
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Login.LoginClient> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the onSpinnerHidden callback.
		/// </summary>
		static Delegate? cb_onSpinnerHidden;
#pragma warning disable 0169
		/// <summary>
		/// Handler named in OnSpinnerHidden's Register attribute; it creates the delegate the first
		/// time only.
		/// </summary>
		static Delegate GetOnSpinnerHiddenHandler ()
		{
			if (cb_onSpinnerHidden == null)
				cb_onSpinnerHidden = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnSpinnerHidden);
			return cb_onSpinnerHidden;
		}

		/// <summary>
		/// Java entry point for onSpinnerHidden; it returns void, matching the _JniMarshal_PP_V
		/// delegate shape.
		/// </summary>
		static void n_OnSpinnerHidden (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed peer for the borrowed Java reference without taking ownership of
			// it.
			global::Com.Facebook.Login.LoginFragment __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Login.LoginFragment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Virtual dispatch runs a subclass override if there is one.
			__this.OnSpinnerHidden ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.login']/class[@name='LoginFragment']/method[@name='onSpinnerHidden' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onSpinnerHidden", "()V", "GetOnSpinnerHiddenHandler")]
		protected virtual unsafe void OnSpinnerHidden ()
		{
			// Key for the Java method with signature ()V: no arguments and no result.
			const string __id = "onSpinnerHidden.()V";
			// Runs the Java implementation; no result needs converting.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Delegate cache for the onSpinnerShown callback.
		/// </summary>
		static Delegate? cb_onSpinnerShown;
#pragma warning disable 0169
		/// <summary>
		/// Handler named in OnSpinnerShown's Register attribute; the delegate is created once and
		/// then reused.
		/// </summary>
		static Delegate GetOnSpinnerShownHandler ()
		{
			if (cb_onSpinnerShown == null)
				cb_onSpinnerShown = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnSpinnerShown);
			return cb_onSpinnerShown;
		}

		/// <summary>
		/// Java entry point for onSpinnerShown on a managed subclass instance.
		/// </summary>
		static void n_OnSpinnerShown (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer: the Java reference is borrowed for the length of this call.
			global::Com.Facebook.Login.LoginFragment __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Login.LoginFragment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Passes control to the managed method, which may be an override.
			__this.OnSpinnerShown ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.login']/class[@name='LoginFragment']/method[@name='onSpinnerShown' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onSpinnerShown", "()V", "GetOnSpinnerShownHandler")]
		protected virtual unsafe void OnSpinnerShown ()
		{
			// Key for the Java onSpinnerShown method with no arguments and no result.
			const string __id = "onSpinnerShown.()V";
			// Virtual call into Java; it is the mirror of OnSpinnerHidden.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.login']/class[@name='LoginFragment']/class[@name='LoginFragment$Companion']"
		[global::Android.Runtime.Register ("com/facebook/login/LoginFragment$Companion", DoNotGenerateAcw=true)]
		public sealed class Companion : global::Java.Lang.Object {

			/// <summary>
			/// Member table for the fragment's nested Companion class, separate from the one that
			/// LoginConfiguration's Companion uses.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/login/LoginFragment$Companion", typeof (Companion));

			/// <summary>
			/// JNI class handle for this nested class, hiding the inherited member.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessageAttribute ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Feature switch has a default value")]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Sends inherited lookups to the nested class's Java members.
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessageAttribute ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Feature switch has a default value")]
			protected override IntPtr ThresholdClass {
				// Java class at which this nested binding stops.
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessageAttribute ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Feature switch has a default value")]
			[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessageAttribute ("Trimming", "IL2067:UnrecognizedReflectionPattern", Justification = "Trimmer can't handle dynamic types from JNI")]
			protected override global::System.Type ThresholdType {
				// Managed type registered for this nested class.
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java instance; CompanionField on the fragment reaches the Java
			/// object through this path.
			/// </summary>
			internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[global::Android.Runtime.Register (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
			[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessageAttribute ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Feature switch has a default value")]
			public unsafe Companion (global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Creation is skipped when a Java object is already bound.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null marker gives a null Java argument; otherwise its existing handle is
					// borrowed.
					__args [0] = new JniArgumentValue ((_constructor_marker == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", GetType (), __args);
					// Binds the handle before the finish step runs the Java constructor, as in the
					// other constructors.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
				} finally {
					// Keeps the marker alive until the Java constructor has used its handle.
					global::System.GC.KeepAlive (_constructor_marker);
				}
			}
		}
	}
}
#pragma warning restore 1591
