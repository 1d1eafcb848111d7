/*
 * Exposes the static methods and one constant of a Java class to C# through JNI, so managed code
 * can call them like ordinary static methods. Each wrapper finds its Java method by a
 * name-plus-descriptor key in the shared _members table, turns managed arguments into JNI handles,
 * invokes the static method, and converts any string result back into a managed string. Strings
 * and collections become temporary local references that a finally block deletes. Java-backed
 * arguments pass their existing handle and are held with GC.KeepAlive until the call returns. The
 * wrappers keep no state of their own beyond the shared _members table.
 */
namespace Com.Facebook.Internal {
	/// <summary>
	/// DoNotGenerateAcw = true means no Java callable wrapper is produced for this type, so the
	/// Java class is only reached from C# and never extended by it.
	/// </summary>
	[global::Android.Runtime.Register ("com/facebook/internal/Validate", DoNotGenerateAcw = true)]
	public sealed class Validate : global::Java.Lang.Object {
		/// <summary>
		/// Being a C# const, the value is compiled into callers and is not read from the Java field
		/// at run time.
		/// </summary>
		[global::Android.Runtime.Register ("CUSTOM_TAB_REDIRECT_URI_PREFIX")]
		public const string CustomTabRedirectUriPrefix = "fbconnect://cct.";

		[global::Android.Runtime.Register ("INSTANCE")]
		public static Validate INSTANCE {
			get {
				// Reads the Java static field on every access rather than caching it. The
				// descriptor after the dot says the field's type is this same class, and
				// TransferLocalRef hands the returned local reference to GetObject, which then
				// owns and releases it.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.Validate> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/facebook/internal/Validate;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Shared lookup table for the Java class; every method below resolves its JNI method ID
		/// through it by the exact __id string. Because that string must match the Java name and
		/// descriptor character for character, renaming or retyping a wrapper without changing __id
		/// breaks the lookup at run time.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/facebook/internal/Validate", typeof (Validate));

		/// <summary>
		/// Raw JNI handle of the Java class, taken from the same _members table that ThresholdClass
		/// reads.
		/// </summary>
		internal static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer says whether the new wrapper takes over,
		/// copies, or leaves the reference, so a caller that passes the wrong ownership risks a
		/// double delete or a leak.
		/// </summary>
		internal Validate (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Maps a null context to IntPtr.Zero so the Java method receives null instead of the C#
		/// side failing on a null dereference; any other context passes its existing handle without
		/// making a new reference.
		/// </summary>
		static nint ContextHandle (global::Android.Content.Context context)
		{
			return context == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle;
		}

		[global::Android.Runtime.Register ("containsNoNullOrEmpty", "(Ljava/util/Collection;Ljava/lang/String;)V", "")]
		public static unsafe void ContainsNoNullOrEmpty (global::System.Collections.Generic.ICollection<string> container, string name)
		{
			// The descriptor reads as arguments (Collection, String) and return V, meaning void;
			// this key has to agree with the Register attribute above.
			const string __id = "containsNoNullOrEmpty.(Ljava/util/Collection;Ljava/lang/String;)V";
			// Unlike the other collection wrappers, this uses the generic string converter because
			// the managed parameter is typed ICollection<string>.
			nint native_container = global::Android.Runtime.JavaCollection<string>.ToLocalJniHandle (container);
			nint native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				// Argument slots are allocated on the stack and sized to the argument count, and
				// their order must follow the descriptor: index 0 is the collection and index 1
				// the name.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_container);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_name);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Runs even when the Java call throws, so the two local references made above are
				// freed and do not fill the JNI local reference table when the wrapper is called
				// many times.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_container);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
				// Keeps the managed collection reachable until the Java call has finished with the
				// handle made from it.
				global::System.GC.KeepAlive (container);
			}
		}

		[global::Android.Runtime.Register ("containsNoNulls", "(Ljava/util/Collection;Ljava/lang/String;)V", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] { "T" })]
		public static unsafe void ContainsNoNulls (global::System.Collections.ICollection container, string name)
		{
			const string __id = "containsNoNulls.(Ljava/util/Collection;Ljava/lang/String;)V";
			nint native_container = global::Android.Runtime.JavaCollection.ToLocalJniHandle (container);
			nint native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_container);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_name);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_container);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
				global::System.GC.KeepAlive (container);
			}
		}

		[global::Android.Runtime.Register ("hasAppID", "()Ljava/lang/String;", "")]
		public static unsafe string HasAppID ()
		{
			// Takes no arguments, so null is passed for the argument array, and the
			// ()Ljava/lang/String; descriptor means the Java method returns a string.
			const string __id = "hasAppID.()Ljava/lang/String;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// TransferLocalRef lets GetString take ownership of the returned local reference,
			// convert it to a managed string and free it, so no DeleteLocalRef is needed here.
			return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		}

		[global::Android.Runtime.Register ("hasBluetoothPermission", "(Landroid/content/Context;)Z", "")]
		public static unsafe bool HasBluetoothPermission (global::Android.Content.Context context)
		{
			// The trailing Z in the descriptor means the Java method returns a boolean, which
			// InvokeBooleanMethod hands straight back to the caller.
			const string __id = "hasBluetoothPermission.(Landroid/content/Context;)Z";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// The context is not copied into a new reference; its own handle is passed, which
				// is why it must be kept alive in the finally block rather than deleted.
				__args [0] = new global::Java.Interop.JniArgumentValue (ContextHandle (context));
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				// Runs after the return value has been taken from InvokeBooleanMethod, so the
				// context stays reachable for the whole Java call.
				global::System.GC.KeepAlive (context);
			}
		}

		[global::Android.Runtime.Register ("hasChangeWifiStatePermission", "(Landroid/content/Context;)Z", "")]
		public static unsafe bool HasChangeWifiStatePermission (global::Android.Content.Context context)
		{
			// Same pattern as HasBluetoothPermission: one context argument in, one boolean out,
			// with only the __id key differing.
			const string __id = "hasChangeWifiStatePermission.(Landroid/content/Context;)Z";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (ContextHandle (context));
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		[global::Android.Runtime.Register ("hasClientToken", "()Ljava/lang/String;", "")]
		public static unsafe string HasClientToken ()
		{
			const string __id = "hasClientToken.()Ljava/lang/String;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// Follows the same no-argument, string-returning path as HasAppID.
			return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		}

		[global::Android.Runtime.Register ("hasContentProvider", "(Landroid/content/Context;)V", "")]
		public static unsafe void HasContentProvider (global::Android.Content.Context context)
		{
			// The V return means any outcome of the Java check can only reach the caller as a
			// thrown exception, since no value comes back.
			const string __id = "hasContentProvider.(Landroid/content/Context;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (ContextHandle (context));
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		[global::Android.Runtime.Register ("hasCustomTabRedirectActivity", "(Landroid/content/Context;Ljava/lang/String;)Z", "")]
		public static unsafe bool HasCustomTabRedirectActivity (global::Android.Content.Context context, string redirectURI)
		{
			const string __id = "hasCustomTabRedirectActivity.(Landroid/content/Context;Ljava/lang/String;)Z";
			// The redirect URI becomes a new Java string that this method owns, while the context
			// reuses its own handle, so only the string is deleted in the finally block.
			nint native_redirectURI = global::Android.Runtime.JNIEnv.NewString (redirectURI);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (ContextHandle (context));
				__args [1] = new global::Java.Interop.JniArgumentValue (native_redirectURI);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_redirectURI);
				global::System.GC.KeepAlive (context);
			}
		}

		[global::Android.Runtime.Register ("hasFacebookActivity", "(Landroid/content/Context;)V", "")]
		public static unsafe void HasFacebookActivity (global::Android.Content.Context context)
		{
			// This overload and the one below are both named hasFacebookActivity on the Java side;
			// they are told apart only by descriptor, (Context) versus (Context, boolean).
			const string __id = "hasFacebookActivity.(Landroid/content/Context;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (ContextHandle (context));
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		[global::Android.Runtime.Register ("hasFacebookActivity", "(Landroid/content/Context;Z)V", "")]
		public static unsafe void HasFacebookActivity (global::Android.Content.Context context, bool shouldThrow)
		{
			const string __id = "hasFacebookActivity.(Landroid/content/Context;Z)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (ContextHandle (context));
				// JniArgumentValue has a bool constructor, so the flag is passed directly as a JNI
				// boolean with no reference to free afterwards.
				__args [1] = new global::Java.Interop.JniArgumentValue (shouldThrow);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		[global::Android.Runtime.Register ("hasInternetPermissions", "(Landroid/content/Context;)V", "")]
		public static unsafe void HasInternetPermissions (global::Android.Content.Context context)
		{
			// The one-argument overload; the two-argument form below adds a boolean slot, Z in its
			// descriptor.
			const string __id = "hasInternetPermissions.(Landroid/content/Context;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (ContextHandle (context));
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		[global::Android.Runtime.Register ("hasInternetPermissions", "(Landroid/content/Context;Z)V", "")]
		public static unsafe void HasInternetPermissions (global::Android.Content.Context context, bool shouldThrow)
		{
			// With shouldThrow in slot 1 the descriptor becomes (Context, boolean) returning void,
			// so the __id must name both argument types.
			const string __id = "hasInternetPermissions.(Landroid/content/Context;Z)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (ContextHandle (context));
				__args [1] = new global::Java.Interop.JniArgumentValue (shouldThrow);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		[global::Android.Runtime.Register ("hasLocationPermission", "(Landroid/content/Context;)Z", "")]
		public static unsafe bool HasLocationPermission (global::Android.Content.Context context)
		{
			// Uses the same context-to-boolean path as the other permission checks.
			const string __id = "hasLocationPermission.(Landroid/content/Context;)Z";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (ContextHandle (context));
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		[global::Android.Runtime.Register ("hasPermission", "(Landroid/content/Context;Ljava/lang/String;)Z", "")]
		public static unsafe bool HasPermission (global::Android.Content.Context context, string permission)
		{
			// Both arguments travel as handles: the context's own handle and a new Java string for
			// the permission, and only the latter is deleted afterwards.
			const string __id = "hasPermission.(Landroid/content/Context;Ljava/lang/String;)Z";
			nint native_permission = global::Android.Runtime.JNIEnv.NewString (permission);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (ContextHandle (context));
				__args [1] = new global::Java.Interop.JniArgumentValue (native_permission);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_permission);
				global::System.GC.KeepAlive (context);
			}
		}

		[global::Android.Runtime.Register ("hasWiFiPermission", "(Landroid/content/Context;)Z", "")]
		public static unsafe bool HasWiFiPermission (global::Android.Content.Context context)
		{
			// Uses the same context-to-boolean path as the other permission checks.
			const string __id = "hasWiFiPermission.(Landroid/content/Context;)Z";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (ContextHandle (context));
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		[global::Android.Runtime.Register ("notEmpty", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static unsafe void NotEmpty (string arg, string name)
		{
			// Both strings are turned into new Java strings, so no managed object backs a handle
			// here and no GC.KeepAlive is needed, only the two deletes.
			const string __id = "notEmpty.(Ljava/lang/String;Ljava/lang/String;)V";
			nint native_arg = global::Android.Runtime.JNIEnv.NewString (arg);
			nint native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_arg);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_name);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_arg);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		[global::Android.Runtime.Register ("notEmpty", "(Ljava/util/Collection;Ljava/lang/String;)V", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] { "T" })]
		public static unsafe void NotEmpty (global::System.Collections.ICollection container, string name)
		{
			// Shares the name notEmpty with the string overload above; the (Collection, String)
			// descriptor selects this Java overload.
			const string __id = "notEmpty.(Ljava/util/Collection;Ljava/lang/String;)V";
			nint native_container = global::Android.Runtime.JavaCollection.ToLocalJniHandle (container);
			nint native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_container);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_name);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_container);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
				global::System.GC.KeepAlive (container);
			}
		}

		[global::Android.Runtime.Register ("notEmptyAndContainsNoNulls", "(Ljava/util/Collection;Ljava/lang/String;)V", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] { "T" })]
		public static unsafe void NotEmptyAndContainsNoNulls (global::System.Collections.ICollection container, string name)
		{
			// Marshals its arguments like NotEmpty(ICollection, string); only the Java method
			// named in __id differs.
			const string __id = "notEmptyAndContainsNoNulls.(Ljava/util/Collection;Ljava/lang/String;)V";
			nint native_container = global::Android.Runtime.JavaCollection.ToLocalJniHandle (container);
			nint native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_container);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_name);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_container);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
				global::System.GC.KeepAlive (container);
			}
		}

		[global::Android.Runtime.Register ("notNull", "(Ljava/lang/Object;Ljava/lang/String;)V", "")]
		public static unsafe void NotNull (global::Java.Lang.Object arg, string name)
		{
			const string __id = "notNull.(Ljava/lang/Object;Ljava/lang/String;)V";
			nint native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// Mapping null to IntPtr.Zero lets a null argument reach the Java method as null,
				// which matters for a method whose purpose is to receive possibly-null values.
				__args [0] = new global::Java.Interop.JniArgumentValue (arg == null ? global::System.IntPtr.Zero : arg.Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_name);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
				global::System.GC.KeepAlive (arg);
			}
		}

		[global::Android.Runtime.Register ("notNullOrEmpty", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string NotNullOrEmpty (string arg, string name)
		{
			// The descriptor returns a string, so the result is converted back to a new managed
			// string rather than being the same instance as arg.
			const string __id = "notNullOrEmpty.(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;";
			nint native_arg = global::Android.Runtime.JNIEnv.NewString (arg);
			nint native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_arg);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The returned reference is released inside GetString, while the finally block
				// still deletes the two argument strings, so a return from inside try frees every
				// reference.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_arg);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		[global::Android.Runtime.Register ("oneOf", "(Ljava/lang/Object;Ljava/lang/String;[Ljava/lang/Object;)V", "")]
		public static unsafe void OneOf (global::Java.Lang.Object arg, string name, params global::Java.Lang.Object[] values)
		{
			// The trailing [Ljava/lang/Object; in the descriptor is a Java Object array, which
			// receives the params values as one array.
			const string __id = "oneOf.(Ljava/lang/Object;Ljava/lang/String;[Ljava/lang/Object;)V";
			nint native_name = global::Android.Runtime.JNIEnv.NewString (name);
			// Builds a Java array holding the elements of values, so the Java method sees a
			// separate array and not the managed one.
			nint native_values = global::Android.Runtime.JNIEnv.NewArray<global::Java.Lang.Object> (values);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue (arg == null ? global::System.IntPtr.Zero : arg.Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_name);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_values);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
				// The array reference is only copied back and deleted when values is not null.
				if (values != null) {
					// Copies the Java array's elements back into the managed values array, so any
					// element the Java method changed is visible to the caller after the call.
					global::Android.Runtime.JNIEnv.CopyArray<global::Java.Lang.Object> (native_values, values);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_values);
				}
				// Both the checked object and the values array are kept reachable until after the
				// Java call and the copy-back have finished.
				global::System.GC.KeepAlive (arg);
				global::System.GC.KeepAlive (values);
			}
		}

		[global::Android.Runtime.Register ("runningOnUiThread", "()V", "")]
		public static unsafe void RunningOnUiThread ()
		{
			// A no-argument, void call: nothing is marshalled, so there is no try/finally and any
			// Java exception goes straight to the caller.
			const string __id = "runningOnUiThread.()V";
			_members.StaticMethods.InvokeVoidMethod (__id, null);
		}

		[global::Android.Runtime.Register ("sdkInitialized", "()V", "")]
		public static unsafe void SdkInitialized ()
		{
			// Like RunningOnUiThread, a plain no-argument void call whose only result can be a
			// thrown exception.
			const string __id = "sdkInitialized.()V";
			_members.StaticMethods.InvokeVoidMethod (__id, null);
		}
	}
}
