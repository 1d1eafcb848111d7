/*
 * Exposes the static Java class com.facebook.FacebookSdk to C# as constants, static boolean
 * fields, static properties and static methods. All of them forward through one shared peer-member
 * table, `_members`, which finds each Java member by a key made of its name and JNI signature and
 * then invokes it. Arguments are packed into stack-allocated `JniArgumentValue` arrays. Java
 * strings and arrays created for a call are released in `finally` blocks, and managed wrappers
 * passed in are kept alive until the call returns. Results come back as JNI local references,
 * which the string, object and set converters take over. A nested invoker lets C# call Java
 * `InitializeCallback` objects and routes Java `onInitialized` calls to managed implementations.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']"
	[global::Android.Runtime.Register ("com/facebook/FacebookSdk", DoNotGenerateAcw=true)]
	public sealed class FacebookSdk : Java.Lang.Object {
		/// <summary>
		/// Each constant is tied to the Java static field of the same name through `Register`.
		/// Because these are C# `const` values, the string is compiled into every caller, so
		/// callers keep this text even if the Java library at run time holds a different value.
		/// Most keys here share the com.facebook.sdk prefix.
		/// </summary>
		[Register ("ADVERTISER_ID_COLLECTION_ENABLED_PROPERTY")]
		public const string ADVERTISER_ID_COLLECTION_ENABLED_PROPERTY = (string) "com.facebook.sdk.AdvertiserIDCollectionEnabled";
		[Register ("APPLICATION_ID_PROPERTY")]
		public const string APPLICATION_ID_PROPERTY = (string) "com.facebook.sdk.ApplicationId";
		[Register ("APPLICATION_NAME_PROPERTY")]
		public const string APPLICATION_NAME_PROPERTY = (string) "com.facebook.sdk.ApplicationName";
		[Register ("APP_EVENT_PREFERENCES")]
		public const string APP_EVENT_PREFERENCES = (string) "com.facebook.sdk.appEventPreferences";
		[Register ("AUTO_INIT_ENABLED_PROPERTY")]
		public const string AUTO_INIT_ENABLED_PROPERTY = (string) "com.facebook.sdk.AutoInitEnabled";
		[Register ("AUTO_LOG_APP_EVENTS_ENABLED_PROPERTY")]
		public const string AUTO_LOG_APP_EVENTS_ENABLED_PROPERTY = (string) "com.facebook.sdk.AutoLogAppEventsEnabled";
		/// <summary>
		/// Unlike the surrounding keys, this constant and the next one hold whole message sentences
		/// rather than lookup keys. Nothing in this class reads them, so whatever uses them lives
		/// on the Java side or in callers.
		/// </summary>
		[Register ("CALLBACK_OFFSET_CHANGED_AFTER_INIT")]
		public const string CALLBACK_OFFSET_CHANGED_AFTER_INIT = (string) "The callback request code offset can't be updated once the SDK is initialized. Call FacebookSdk.setCallbackRequestCodeOffset inside your Application.onCreate method";
		[Register ("CALLBACK_OFFSET_NEGATIVE")]
		public const string CALLBACK_OFFSET_NEGATIVE = (string) "The callback request code offset can't be negative.";
		[Register ("CALLBACK_OFFSET_PROPERTY")]
		public const string CALLBACK_OFFSET_PROPERTY = (string) "com.facebook.sdk.CallbackOffset";
		[Register ("CLIENT_TOKEN_PROPERTY")]
		public const string CLIENT_TOKEN_PROPERTY = (string) "com.facebook.sdk.ClientToken";
		[Register ("CLOUDBRIDGE_SAVED_CREDENTIALS")]
		public const string CLOUDBRIDGE_SAVED_CREDENTIALS = (string) "com.facebook.sdk.CloudBridgeSavedCredentials";
		[Register ("CODELESS_DEBUG_LOG_ENABLED_PROPERTY")]
		public const string CODELESS_DEBUG_LOG_ENABLED_PROPERTY = (string) "com.facebook.sdk.CodelessDebugLogEnabled";
		[Register ("DATA_PROCESSING_OPTIONS_PREFERENCES")]
		public const string DATA_PROCESSING_OPTIONS_PREFERENCES = (string) "com.facebook.sdk.DataProcessingOptions";
		/// <summary>
		/// These three DATA_PROCESSION_* keys carry no package prefix, unlike
		/// DATA_PROCESSING_OPTIONS_PREFERENCES above. Do not swap one family for the other when
		/// building or reading stored values.
		/// </summary>
		[Register ("DATA_PROCESSION_OPTIONS")]
		public const string DATA_PROCESSION_OPTIONS = (string) "data_processing_options";
		[Register ("DATA_PROCESSION_OPTIONS_COUNTRY")]
		public const string DATA_PROCESSION_OPTIONS_COUNTRY = (string) "data_processing_options_country";
		[Register ("DATA_PROCESSION_OPTIONS_STATE")]
		public const string DATA_PROCESSION_OPTIONS_STATE = (string) "data_processing_options_state";
		/// <summary>
		/// Bare host names and short identifiers. They are plain constants and are not what the
		/// FacebookDomain, GraphDomain or InstagramDomain properties below return; those properties
		/// ask the Java side each time.
		/// </summary>
		[Register ("FACEBOOK_COM")]
		public const string FACEBOOK_COM = (string) "facebook.com";
		[Register ("FB_GG")]
		public const string FB_GG = (string) "fb.gg";
		[Register ("GAMING")]
		public const string GAMING = (string) "gaming";
		[Register ("INSTAGRAM")]
		public const string INSTAGRAM = (string) "instagram";
		[Register ("INSTAGRAM_COM")]
		public const string INSTAGRAM_COM = (string) "instagram.com";
		[Register ("MONITOR_ENABLED_PROPERTY")]
		public const string MONITOR_ENABLED_PROPERTY = (string) "com.facebook.sdk.MonitorEnabled";
		[Register ("WEB_DIALOG_THEME")]
		public const string WEB_DIALOG_THEME = (string) "com.facebook.sdk.WebDialogTheme";

		/// <summary>
		/// Binds the Java static boolean field `bypassAppSwitch` directly, without any Java getter
		/// or setter. The leading underscore keeps the property name from clashing with other
		/// members.
		/// </summary>
		[Register ("bypassAppSwitch")]
		public static bool _bypassAppSwitch {
			get {
				// The key "bypassAppSwitch.Z" is the field name plus the JNI type code Z
				// (boolean). Nothing is cached, so every read fetches the current Java value.
				return _members.StaticFields.GetBooleanValue ("bypassAppSwitch.Z");
			}
			set {
				// Writes the Java field directly, so no Java method runs. Any bookkeeping a Java
				// setter might do alongside the write does not happen here.
				_members.StaticFields.SetValue ("bypassAppSwitch.Z", value);
			}
		}

		/// <summary>
		/// Same direct field binding as above, for the boolean field `hasCustomTabsPrefetching`.
		/// Each get and set is a live JNI field access.
		/// </summary>
		[Register ("hasCustomTabsPrefetching")]
		public static bool _hasCustomTabsPrefetching {
			get {
				return _members.StaticFields.GetBooleanValue ("hasCustomTabsPrefetching.Z");
			}
			set {
				_members.StaticFields.SetValue ("hasCustomTabsPrefetching.Z", value);
			}
		}

		/// <summary>
		/// Same direct field binding, for the boolean field `ignoreAppSwitchToLoggedOut`.
		/// </summary>
		[Register ("ignoreAppSwitchToLoggedOut")]
		public static bool _ignoreAppSwitchToLoggedOut {
			get {
				return _members.StaticFields.GetBooleanValue ("ignoreAppSwitchToLoggedOut.Z");
			}
			set {
				_members.StaticFields.SetValue ("ignoreAppSwitchToLoggedOut.Z", value);
			}
		}

		/// <summary>
		/// Read-only access to the Java static field INSTANCE, whose type signature is
		/// Lcom/facebook/FacebookSdk;. No setter exists, so C# cannot replace it.
		/// </summary>
		[Register ("INSTANCE")]
		public static Com.Facebook.FacebookSdk INSTANCE {
			// `GetObjectValue` returns a local reference. `TransferLocalRef` hands it to
			// `GetObject`, which releases it after finding or creating the managed wrapper. A Java
			// null field gives a zero handle, which `GetObject` turns into a null result.
			get { return Java.Lang.Object.GetObject<Com.Facebook.FacebookSdk> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/facebook/FacebookSdk;").Handle, JniHandleOwnership.TransferLocalRef); }
		}

		/// <summary>
		/// `new` hides the base member of the same name. Both give the JNI class handle that
		/// `_members` resolved for com/facebook/FacebookSdk.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns the shared member table, so the `Java.Lang.Object` base and `JniPeerMembers`
		/// consumers resolve fields and methods against com/facebook/FacebookSdk rather than
		/// java/lang/Object.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111", Justification = "The class and constructor are made known to the trimmer by registering the type with the Android runtime.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050", Justification = "The class and constructor are made known to the trimmer by registering the type with the Android runtime.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The base class compares this Java class with an instance's runtime class to decide
		/// whether a subclass overrides a member. Here it is always the FacebookSdk class itself.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111", Justification = "The class and constructor are made known to the trimmer by registering the type with the Android runtime.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050", Justification = "The class and constructor are made known to the trimmer by registering the type with the Android runtime.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed counterpart of `ThresholdClass`: the type registered in `_members`, which is
		/// `FacebookSdk`.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111", Justification = "The class and constructor are made known to the trimmer by registering the type with the Android runtime.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050", Justification = "The class and constructor are made known to the trimmer by registering the type with the Android runtime.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The one member table for the whole class. It is static and readonly, so every static
		/// property and method below shares it. It resolves and caches JNI field and method IDs on
		/// demand from the "name.signature" keys.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/FacebookSdk", typeof (FacebookSdk));

		/// <summary>
		/// The runtime uses this constructor to wrap an existing Java object. `transfer` says
		/// whether the wrapper takes over the incoming reference or copies it. It is internal, so
		/// C# code outside this assembly cannot create instances.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111:UnrecognizedReflectionPattern", Justification = "https://github.com/dotnet/runtime/issues/119229")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050", Justification = "https://github.com/dotnet/runtime/issues/119229")]
		internal FacebookSdk (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Shows the pattern every bool property below repeats. The getter calls a no-argument
		/// static Java method returning Z, and the setter passes one boolean to a static method
		/// returning V (void).
		/// </summary>
		public static unsafe bool AdvertiserIDCollectionEnabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='getAdvertiserIDCollectionEnabled' and count(parameter)=0]"
			[Register ("getAdvertiserIDCollectionEnabled", "()Z", "")]
			get {
				// Method keys have the form "javaName.(params)return". Here "()Z" means no
				// parameters and a boolean result. A key that does not match a Java method fails
				// at lookup time, when the property is first used.
				const string __id = "getAdvertiserIDCollectionEnabled.()Z";
				// Passing null for the argument pointer is how a zero-parameter static call is
				// made.
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='setAdvertiserIDCollectionEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setAdvertiserIDCollectionEnabled", "(Z)V", "")]
			set {
				const string __id = "setAdvertiserIDCollectionEnabled.(Z)V";
				// One argument slot is allocated on the stack, which is why the accessor is
				// `unsafe`. The slot lives only until the setter returns, which is long enough
				// because the call is synchronous.
				var __args = stackalloc JniArgumentValue [1];
				// The C# bool is stored as a JNI boolean. No references are involved, so this
				// setter needs no `try`/`finally`.
				__args [0] = new JniArgumentValue (value);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			}
		}

		/// <summary>
		/// Read-only here: there is no Java setter binding. The returned `Context` wrapper is found
		/// or created from a local reference that `GetObject` takes over and then releases.
		/// </summary>
		public static unsafe global::Android.Content.Context ApplicationContext {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='getApplicationContext' and count(parameter)=0]"
			[Register ("getApplicationContext", "()Landroid/content/Context;", "")]
			get {
				const string __id = "getApplicationContext.()Landroid/content/Context;";
				return Java.Lang.Object.GetObject<global::Android.Content.Context> (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Shows the string pattern shared by ApplicationName, ClientToken, FacebookDomain and
		/// GraphApiVersion. The getter converts a returned Java string, and the setter creates a
		/// Java string for the duration of one call.
		/// </summary>
		public static unsafe string ApplicationId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='getApplicationId' and count(parameter)=0]"
			[Register ("getApplicationId", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getApplicationId.()Ljava/lang/String;";
				// `GetString` with `TransferLocalRef` copies the Java string into a .NET string
				// and deletes the local reference. A Java null comes back as a C# null.
				return global::Android.Runtime.JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='setApplicationId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setApplicationId", "(Ljava/lang/String;)V", "")]
			set {
				const string __id = "setApplicationId.(Ljava/lang/String;)V";
				// Creates a new Java string as a local reference. It is made before the `try`, so
				// if creation fails there is nothing to release.
				var native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.StaticMethods.InvokeVoidMethod (__id, __args);
				} finally {
					// Deletes the temporary Java string even if the Java call throws. Without
					// this, each set would leave a local reference behind until the thread
					// returned to Java, and repeated sets in a loop could fill the local reference
					// table.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Same string get/set pattern as ApplicationId, bound to getApplicationName and
		/// setApplicationName.
		/// </summary>
		public static unsafe string ApplicationName {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='getApplicationName' and count(parameter)=0]"
			[Register ("getApplicationName", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getApplicationName.()Ljava/lang/String;";
				return global::Android.Runtime.JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='setApplicationName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setApplicationName", "(Ljava/lang/String;)V", "")]
			set {
				const string __id = "setApplicationName.(Ljava/lang/String;)V";
				var native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.StaticMethods.InvokeVoidMethod (__id, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		public static unsafe bool AutoInitEnabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='getAutoInitEnabled' and count(parameter)=0]"
			[Register ("getAutoInitEnabled", "()Z", "")]
			get {
				const string __id = "getAutoInitEnabled.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='setAutoInitEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setAutoInitEnabled", "(Z)V", "")]
			set {
				const string __id = "setAutoInitEnabled.(Z)V";
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			}
		}

		public static unsafe bool AutoLogAppEventsEnabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='getAutoLogAppEventsEnabled' and count(parameter)=0]"
			[Register ("getAutoLogAppEventsEnabled", "()Z", "")]
			get {
				const string __id = "getAutoLogAppEventsEnabled.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='setAutoLogAppEventsEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setAutoLogAppEventsEnabled", "(Z)V", "")]
			set {
				const string __id = "setAutoLogAppEventsEnabled.(Z)V";
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			}
		}

		/// <summary>
		/// Shows the object pattern. The getter wraps the returned java.io.File, and the setter
		/// passes the wrapper's JNI handle.
		/// </summary>
		public static unsafe global::Java.IO.File CacheDir {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='getCacheDir' and count(parameter)=0]"
			[Register ("getCacheDir", "()Ljava/io/File;", "")]
			get {
				const string __id = "getCacheDir.()Ljava/io/File;";
				return Java.Lang.Object.GetObject<global::Java.IO.File> (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='setCacheDir' and count(parameter)=1 and parameter[1][@type='java.io.File']]"
			[Register ("setCacheDir", "(Ljava/io/File;)V", "")]
			set {
				const string __id = "setCacheDir.(Ljava/io/File;)V";
				try {
					var __args = stackalloc JniArgumentValue [1];
					// A null `File` is sent as a zero handle, which Java receives as null. The
					// cast to `Java.Lang.Object` is only needed to reach `Handle`.
					__args [0] = new JniArgumentValue (((global::Java.Lang.Object) value) == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.StaticMethods.InvokeVoidMethod (__id, __args);
				} finally {
					// Keeps the managed wrapper reachable until the Java call has finished.
					// Otherwise the garbage collector could finalize it while only its raw handle
					// was in use, releasing the Java reference mid-call.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Only a getter is bound here, so C# cannot change the offset through this property. "()I"
		/// returns a 32-bit Java int.
		/// </summary>
		public static unsafe int CallbackRequestCodeOffset {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='getCallbackRequestCodeOffset' and count(parameter)=0]"
			[Register ("getCallbackRequestCodeOffset", "()I", "")]
			get {
				const string __id = "getCallbackRequestCodeOffset.()I";
				return _members.StaticMethods.InvokeInt32Method (__id, null);
			}
		}

		/// <summary>
		/// Same string get/set pattern as ApplicationId, bound to getClientToken and
		/// setClientToken.
		/// </summary>
		public static unsafe string ClientToken {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='getClientToken' and count(parameter)=0]"
			[Register ("getClientToken", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getClientToken.()Ljava/lang/String;";
				return global::Android.Runtime.JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='setClientToken' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setClientToken", "(Ljava/lang/String;)V", "")]
			set {
				const string __id = "setClientToken.(Ljava/lang/String;)V";
				var native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.StaticMethods.InvokeVoidMethod (__id, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Same bool get/set pattern as AdvertiserIDCollectionEnabled.
		/// </summary>
		public static unsafe bool CodelessDebugLogEnabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='getCodelessDebugLogEnabled' and count(parameter)=0]"
			[Register ("getCodelessDebugLogEnabled", "()Z", "")]
			get {
				const string __id = "getCodelessDebugLogEnabled.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='setCodelessDebugLogEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setCodelessDebugLogEnabled", "(Z)V", "")]
			set {
				const string __id = "setCodelessDebugLogEnabled.(Z)V";
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			}
		}

		/// <summary>
		/// Read-only boolean, bound only to getCodelessSetupEnabled.
		/// </summary>
		public static unsafe bool CodelessSetupEnabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='getCodelessSetupEnabled' and count(parameter)=0]"
			[Register ("getCodelessSetupEnabled", "()Z", "")]
			get {
				const string __id = "getCodelessSetupEnabled.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		/// <summary>
		/// Exposes a java.util.concurrent.Executor through the bound `IExecutor` interface. The
		/// getter resolves the returned reference to whatever managed wrapper matches it.
		/// </summary>
		public static unsafe global::Java.Util.Concurrent.IExecutor Executor {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='getExecutor' and count(parameter)=0]"
			[Register ("getExecutor", "()Ljava/util/concurrent/Executor;", "")]
			get {
				const string __id = "getExecutor.()Ljava/util/concurrent/Executor;";
				return Java.Lang.Object.GetObject<global::Java.Util.Concurrent.IExecutor> (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='setExecutor' and count(parameter)=1 and parameter[1][@type='java.util.concurrent.Executor']]"
			[Register ("setExecutor", "(Ljava/util/concurrent/Executor;)V", "")]
			set {
				const string __id = "setExecutor.(Ljava/util/concurrent/Executor;)V";
				try {
					var __args = stackalloc JniArgumentValue [1];
					// `value` is an interface, so it is cast through `object` to
					// `Java.Lang.Object` to reach `Handle`. An `IExecutor` implementation that
					// does not derive from `Java.Lang.Object` makes this cast throw
					// `InvalidCastException` before any Java call.
					__args [0] = new JniArgumentValue (((object) value) == null ? IntPtr.Zero : ((global::Java.Lang.Object) (object) value).Handle);
					_members.StaticMethods.InvokeVoidMethod (__id, __args);
				} finally {
					// Keeps the executor wrapper alive through the call, as in the CacheDir
					// setter.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Same string get/set pattern. The value comes from Java on every read and is not taken
		/// from the FACEBOOK_COM constant.
		/// </summary>
		public static unsafe string FacebookDomain {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='getFacebookDomain' and count(parameter)=0]"
			[Register ("getFacebookDomain", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getFacebookDomain.()Ljava/lang/String;";
				return global::Android.Runtime.JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='setFacebookDomain' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setFacebookDomain", "(Ljava/lang/String;)V", "")]
			set {
				const string __id = "setFacebookDomain.(Ljava/lang/String;)V";
				var native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.StaticMethods.InvokeVoidMethod (__id, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Read-only string bound to getFacebookGamingDomain. Each read converts a fresh Java
		/// string.
		/// </summary>
		public static unsafe string FacebookGamingDomain {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='getFacebookGamingDomain' and count(parameter)=0]"
			[Register ("getFacebookGamingDomain", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getFacebookGamingDomain.()Ljava/lang/String;";
				return global::Android.Runtime.JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same string get/set pattern, bound to getGraphApiVersion and setGraphApiVersion.
		/// </summary>
		public static unsafe string GraphApiVersion {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='getGraphApiVersion' and count(parameter)=0]"
			[Register ("getGraphApiVersion", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getGraphApiVersion.()Ljava/lang/String;";
				return global::Android.Runtime.JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='setGraphApiVersion' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setGraphApiVersion", "(Ljava/lang/String;)V", "")]
			set {
				const string __id = "setGraphApiVersion.(Ljava/lang/String;)V";
				var native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.StaticMethods.InvokeVoidMethod (__id, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Read-only string bound to getGraphDomain.
		/// </summary>
		public static unsafe string GraphDomain {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='getGraphDomain' and count(parameter)=0]"
			[Register ("getGraphDomain", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getGraphDomain.()Ljava/lang/String;";
				return global::Android.Runtime.JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Read-only string bound to getInstagramDomain.
		/// </summary>
		public static unsafe string InstagramDomain {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='getInstagramDomain' and count(parameter)=0]"
			[Register ("getInstagramDomain", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getInstagramDomain.()Ljava/lang/String;";
				return global::Android.Runtime.JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The getter binds isDebugEnabled and the setter binds setIsDebugEnabled. The two Java
		/// names differ, but both follow the bool pattern.
		/// </summary>
		public static unsafe bool IsDebugEnabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='isDebugEnabled' and count(parameter)=0]"
			[Register ("isDebugEnabled", "()Z", "")]
			get {
				const string __id = "isDebugEnabled.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='setIsDebugEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setIsDebugEnabled", "(Z)V", "")]
			set {
				const string __id = "setIsDebugEnabled.(Z)V";
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			}
		}

		/// <summary>
		/// The `Obsolete` attribute with DiagnosticId XAOBS001 makes every C# use of this getter
		/// raise a warning. That ID can be suppressed on its own without hiding other obsolete
		/// warnings.
		/// </summary>
		public static unsafe bool IsFullyInitialized {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='isFullyInitialized' and count(parameter)=0]"
			[global::System.Obsolete ("While this member is 'public', Google considers it internal API and reserves the right to modify or delete it in the future. Use at your own risk.", DiagnosticId = "XAOBS001")]
			[Register ("isFullyInitialized", "()Z", "")]
			get {
				const string __id = "isFullyInitialized.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		/// <summary>
		/// Read-only boolean from isInitialized. It is separate from IsFullyInitialized above, and
		/// each binds its own Java method.
		/// </summary>
		public static unsafe bool IsInitialized {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='isInitialized' and count(parameter)=0]"
			[Register ("isInitialized", "()Z", "")]
			get {
				const string __id = "isInitialized.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		/// <summary>
		/// The getter binds isLegacyTokenUpgradeSupported and the setter binds
		/// setLegacyTokenUpgradeSupported, using the bool pattern.
		/// </summary>
		public static unsafe bool LegacyTokenUpgradeSupported {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='isLegacyTokenUpgradeSupported' and count(parameter)=0]"
			[Register ("isLegacyTokenUpgradeSupported", "()Z", "")]
			get {
				const string __id = "isLegacyTokenUpgradeSupported.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='setLegacyTokenUpgradeSupported' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setLegacyTokenUpgradeSupported", "(Z)V", "")]
			set {
				const string __id = "setLegacyTokenUpgradeSupported.(Z)V";
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			}
		}

		/// <summary>
		/// Returns the Java Set from getLoggingBehaviors, typed as a collection of
		/// `LoggingBehavior` wrappers.
		/// </summary>
		public static unsafe global::System.Collections.Generic.ICollection<global::Com.Facebook.LoggingBehavior> LoggingBehaviors {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='getLoggingBehaviors' and count(parameter)=0]"
			[Register ("getLoggingBehaviors", "()Ljava/util/Set;", "")]
			get {
				const string __id = "getLoggingBehaviors.()Ljava/util/Set;";
				// `JavaSet<T>.FromJniHandle` takes over the local reference and gives back a
				// managed collection over the Java set. Elements are turned into `LoggingBehavior`
				// wrappers as they are read.
				return global::Android.Runtime.JavaSet<global::Com.Facebook.LoggingBehavior>.FromJniHandle (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same bool get/set pattern, bound to getMonitorEnabled and setMonitorEnabled.
		/// </summary>
		public static unsafe bool MonitorEnabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='getMonitorEnabled' and count(parameter)=0]"
			[Register ("getMonitorEnabled", "()Z", "")]
			get {
				const string __id = "getMonitorEnabled.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='setMonitorEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setMonitorEnabled", "(Z)V", "")]
			set {
				const string __id = "setMonitorEnabled.(Z)V";
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			}
		}

		/// <summary>
		/// The "J" in the signatures is the 64-bit Java long, which matches C# `long` exactly, so
		/// no range is lost in either direction.
		/// </summary>
		public static unsafe long OnProgressThreshold {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='getOnProgressThreshold' and count(parameter)=0]"
			[Register ("getOnProgressThreshold", "()J", "")]
			get {
				const string __id = "getOnProgressThreshold.()J";
				return _members.StaticMethods.InvokeInt64Method (__id, null);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='setOnProgressThreshold' and count(parameter)=1 and parameter[1][@type='long']]"
			[Register ("setOnProgressThreshold", "(J)V", "")]
			set {
				const string __id = "setOnProgressThreshold.(J)V";
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			}
		}

		/// <summary>
		/// Read-only string from getSdkVersion. It is fetched from the loaded Java library on each
		/// read.
		/// </summary>
		public static unsafe string SdkVersion {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='getSdkVersion' and count(parameter)=0]"
			[Register ("getSdkVersion", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getSdkVersion.()Ljava/lang/String;";
				return global::Android.Runtime.JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='addLoggingBehavior' and count(parameter)=1 and parameter[1][@type='com.facebook.LoggingBehavior']]"
		[Register ("addLoggingBehavior", "(Lcom/facebook/LoggingBehavior;)V", "")]
		public static unsafe void AddLoggingBehavior (global::Com.Facebook.LoggingBehavior behavior)
		{
			// Passes one `LoggingBehavior` wrapper by handle, as in the object setters. A null
			// behavior is sent as a Java null.
			const string __id = "addLoggingBehavior.(Lcom/facebook/LoggingBehavior;)V";
			try {
				var __args = stackalloc JniArgumentValue [1];
				// The enum-like `LoggingBehavior` is a `Java.Lang.Object` wrapper, so its handle
				// is passed directly, with no conversion.
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) behavior) == null ? IntPtr.Zero : ((global::Java.Lang.Object) behavior).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Keeps the behavior wrapper alive until the Java call returns.
				global::System.GC.KeepAlive (behavior);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='clearLoggingBehaviors' and count(parameter)=0]"
		[Register ("clearLoggingBehaviors", "()V", "")]
		public static unsafe void ClearLoggingBehaviors ()
		{
			// There are no arguments and no references to release, so the call needs no
			// `try`/`finally`.
			const string __id = "clearLoggingBehaviors.()V";
				_members.StaticMethods.InvokeVoidMethod (__id, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='fullyInitialize' and count(parameter)=0]"
		[Register ("fullyInitialize", "()V", "")]
		public static unsafe void FullyInitialize ()
		{
			// Same no-argument static call as `ClearLoggingBehaviors`, bound to fullyInitialize.
			const string __id = "fullyInitialize.()V";
				_members.StaticMethods.InvokeVoidMethod (__id, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='getApplicationSignature' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getApplicationSignature", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string? GetApplicationSignature (global::Android.Content.Context? context)
		{
			// Takes an optional `Context`, sent as Java null when the C# argument is null, and
			// returns a nullable string.
			const string __id = "getApplicationSignature.(Landroid/content/Context;)Ljava/lang/String;";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) context) == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The result is kept as a local reference until the next line converts it.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Converting with `TransferLocalRef` frees the local reference. A null Java result
				// becomes a C# null, which is why the return type is `string?`.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='getLimitEventAndDataUsage' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getLimitEventAndDataUsage", "(Landroid/content/Context;)Z", "")]
		public static unsafe bool GetLimitEventAndDataUsage (global::Android.Content.Context? context)
		{
			// Takes a nullable `Context` and returns a Java boolean. The `try`/`finally` exists
			// only to keep `context` alive during the call.
			const string __id = "getLimitEventAndDataUsage.(Landroid/content/Context;)Z";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) context) == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='isFacebookRequestCode' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("isFacebookRequestCode", "(I)Z", "")]
		public static unsafe bool IsFacebookRequestCode (int requestCode)
		{
			// The request code is passed as a 32-bit Java int by value. No references are created,
			// so no cleanup is needed.
			const string __id = "isFacebookRequestCode.(I)Z";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (requestCode);
			return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='isLoggingBehaviorEnabled' and count(parameter)=1 and parameter[1][@type='com.facebook.LoggingBehavior']]"
		[Register ("isLoggingBehaviorEnabled", "(Lcom/facebook/LoggingBehavior;)Z", "")]
		public static unsafe bool IsLoggingBehaviorEnabled (global::Com.Facebook.LoggingBehavior behavior)
		{
			// Same handle-passing and keep-alive pattern as `AddLoggingBehavior`, but it returns
			// the Java boolean result.
			const string __id = "isLoggingBehaviorEnabled.(Lcom/facebook/LoggingBehavior;)Z";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) behavior) == null ? IntPtr.Zero : ((global::Java.Lang.Object) behavior).Handle);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (behavior);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='publishInstallAsync' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Register ("publishInstallAsync", "(Landroid/content/Context;Ljava/lang/String;)V", "")]
		public static unsafe void PublishInstallAsync (global::Android.Content.Context context, string applicationId)
		{
			// The only two-argument call that both converts a string and passes an object handle,
			// so its `finally` has two cleanup steps.
			const string __id = "publishInstallAsync.(Landroid/content/Context;Ljava/lang/String;)V";
			// The Java string is created before the `try`. Its local reference is deleted
			// afterwards no matter how the call ends.
			var native_applicationId = global::Android.Runtime.JNIEnv.NewString (applicationId);
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) context) == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_applicationId);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Releases the temporary Java string for `applicationId`.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_applicationId);
				// Keeps the `context` wrapper alive through the call.
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='removeLoggingBehavior' and count(parameter)=1 and parameter[1][@type='com.facebook.LoggingBehavior']]"
		[Register ("removeLoggingBehavior", "(Lcom/facebook/LoggingBehavior;)V", "")]
		public static unsafe void RemoveLoggingBehavior (global::Com.Facebook.LoggingBehavior behavior)
		{
			// Mirror of `AddLoggingBehavior`, bound to removeLoggingBehavior.
			const string __id = "removeLoggingBehavior.(Lcom/facebook/LoggingBehavior;)V";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) behavior) == null ? IntPtr.Zero : ((global::Java.Lang.Object) behavior).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (behavior);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='sdkInitialize' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Obsolete ("deprecated")]
		[Register ("sdkInitialize", "(Landroid/content/Context;)V", "")]
		public static unsafe void SdkInitialize (global::Android.Content.Context applicationContext)
		{
			// Each of these four `SdkInitialize` overloads is marked obsolete, so C# callers get a
			// compiler warning. Each one binds a different Java overload through its own JNI
			// signature key.
			const string __id = "sdkInitialize.(Landroid/content/Context;)V";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) applicationContext) == null ? IntPtr.Zero : ((global::Java.Lang.Object) applicationContext).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (applicationContext);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='sdkInitialize' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.facebook.FacebookSdk.InitializeCallback']]"
		[Obsolete ("deprecated")]
		[Register ("sdkInitialize", "(Landroid/content/Context;Lcom/facebook/FacebookSdk$InitializeCallback;)V", "")]
		public static unsafe void SdkInitialize (global::Android.Content.Context applicationContext, global::Com.Facebook.FacebookSdk.IInitializeCallback? callback)
		{
			const string __id = "sdkInitialize.(Landroid/content/Context;Lcom/facebook/FacebookSdk$InitializeCallback;)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) applicationContext) == null ? IntPtr.Zero : ((global::Java.Lang.Object) applicationContext).Handle);
				// A null callback is sent as a Java null. A non-null one must be a
				// `Java.Lang.Object`, or the cast throws before the call.
				__args [1] = new JniArgumentValue (callback == null ? IntPtr.Zero : ((global::Java.Lang.Object) (object) callback).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (applicationContext);
				// Both the context and the callback wrappers are kept alive until the Java call
				// returns.
				global::System.GC.KeepAlive (callback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='sdkInitialize' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='int']]"
		[Obsolete ("deprecated")]
		[Register ("sdkInitialize", "(Landroid/content/Context;I)V", "")]
		public static unsafe void SdkInitialize (global::Android.Content.Context applicationContext, int callbackRequestCodeOffset)
		{
			// Adds an int request-code offset to the arguments. For example, `(context, 100)`
			// fills slot 0 with the context handle and slot 1 with the int 100.
			const string __id = "sdkInitialize.(Landroid/content/Context;I)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) applicationContext) == null ? IntPtr.Zero : ((global::Java.Lang.Object) applicationContext).Handle);
				__args [1] = new JniArgumentValue (callbackRequestCodeOffset);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (applicationContext);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='sdkInitialize' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='int'] and parameter[3][@type='com.facebook.FacebookSdk.InitializeCallback']]"
		[Obsolete ("deprecated")]
		[Register ("sdkInitialize", "(Landroid/content/Context;ILcom/facebook/FacebookSdk$InitializeCallback;)V", "")]
		public static unsafe void SdkInitialize (global::Android.Content.Context applicationContext, int callbackRequestCodeOffset, global::Com.Facebook.FacebookSdk.IInitializeCallback? callback)
		{
			// The three-argument overload: context handle, int offset, then callback handle, in
			// that order, matching the signature
			// `(Landroid/content/Context;ILcom/facebook/FacebookSdk$InitializeCallback;)V`.
			const string __id = "sdkInitialize.(Landroid/content/Context;ILcom/facebook/FacebookSdk$InitializeCallback;)V";
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) applicationContext) == null ? IntPtr.Zero : ((global::Java.Lang.Object) applicationContext).Handle);
				__args [1] = new JniArgumentValue (callbackRequestCodeOffset);
				__args [2] = new JniArgumentValue (callback == null ? IntPtr.Zero : ((global::Java.Lang.Object) (object) callback).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (applicationContext);
				global::System.GC.KeepAlive (callback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='setDataProcessingOptions' and count(parameter)=1 and parameter[1][@type='java.lang.String[]']]"
		[Register ("setDataProcessingOptions", "([Ljava/lang/String;)V", "")]
		public static unsafe void SetDataProcessingOptions (string[]? options)
		{
			// Passes a .NET string array to Java as a java.lang.String[].
			const string __id = "setDataProcessingOptions.([Ljava/lang/String;)V";
			// `NewArray` builds a Java array holding a Java string for each element. For example,
			// a two-element C# array becomes a Java array of length 2.
			IntPtr native_options = global::Android.Runtime.JNIEnv.NewArray (options);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_options);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// The copy-back and release are skipped when `options` is null, because then there
				// is no array to copy into and no reference to free.
				if (options != null) {
					// Copies the Java array's elements back into the caller's array. Any element
					// the Java side replaced is visible in `options` after the call; for a
					// two-element array, both slots are copied back.
					global::Android.Runtime.JNIEnv.CopyArray (native_options, options);
					// Deletes the Java array's local reference after the copy-back. The order
					// matters: deleting first would leave `CopyArray` nothing to read.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_options);
				}
				global::System.GC.KeepAlive (options);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='setDataProcessingOptions' and count(parameter)=3 and parameter[1][@type='java.lang.String[]'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("setDataProcessingOptions", "([Ljava/lang/String;II)V", "")]
		public static unsafe void SetDataProcessingOptions (string[]? options, int country, int state)
		{
			// Same array handling as the one-argument overload, plus two ints passed by value in
			// the order country, then state.
			const string __id = "setDataProcessingOptions.([Ljava/lang/String;II)V";
			IntPtr native_options = global::Android.Runtime.JNIEnv.NewArray (options);
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_options);
				__args [1] = new JniArgumentValue (country);
				__args [2] = new JniArgumentValue (state);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				if (options != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_options, options);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_options);
				}
				global::System.GC.KeepAlive (options);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='FacebookSdk']/method[@name='setLimitEventAndDataUsage' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='boolean']]"
		[Register ("setLimitEventAndDataUsage", "(Landroid/content/Context;Z)V", "")]
		public static unsafe void SetLimitEventAndDataUsage (global::Android.Content.Context context, bool limitEventUsage)
		{
			// Context handle first, then a JNI boolean. Only the context needs to be kept alive.
			const string __id = "setLimitEventAndDataUsage.(Landroid/content/Context;Z)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) context) == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (limitEventUsage);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Wraps a Java object that implements FacebookSdk$InitializeCallback so C# can call its
		/// `onInitialized` method. The runtime creates it when a Java callback reaches C# without
		/// an existing managed peer.
		/// </summary>
		[Register ("com/facebook/FacebookSdk$InitializeCallback", DoNotGenerateAcw=true)]
		internal class IInitializeCallbackInvoker : global::Java.Lang.Object, IInitializeCallback {

			/// <summary>
			/// This table is separate from the outer class's table and is bound to the interface's
			/// Java name.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/FacebookSdk$InitializeCallback", typeof (IInitializeCallbackInvoker));

			/// <summary>
			/// The interface class itself, used only by `Validate` to check incoming handles.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Exposes the interface's member table to the `Java.Lang.Object` base.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Unlike the outer class, this returns the wrapped object's runtime class, captured
			/// per instance in the constructor, rather than the interface class.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// A global reference to this instance's Java runtime class. It is owned by this
			/// wrapper and released in `Dispose`.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Resolves a handle to a managed `IInitializeCallback`, reusing an existing peer when
			/// one is registered. `transfer` decides what happens to the incoming reference.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111:UnrecognizedReflectionPattern", Justification = "https://github.com/dotnet/runtime/issues/119229")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050", Justification = "https://github.com/dotnet/runtime/issues/119229")]
			public static global::Com.Facebook.FacebookSdk.IInitializeCallback? GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.FacebookSdk.IInitializeCallback> (handle, transfer);
			}

			/// <summary>
			/// Runs before the base constructor takes the handle, because it is called inside the
			/// base-constructor argument. An object that is not an InitializeCallback is rejected
			/// with `InvalidCastException` naming its actual Java class.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.facebook.FacebookSdk.InitializeCallback"));
				return handle;
			}

			/// <summary>
			/// Frees the class global reference once and zeroes the field, so a second dispose
			/// skips the delete. The base dispose then releases the object reference itself.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// The handle is validated first. Then the object's class is looked up and kept as a
			/// global reference, because local references do not survive past the current JNI
			/// frame.
			/// </summary>
			public IInitializeCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// `GetObjectClass` returns a local reference to the object's runtime class.
				IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				// The local class reference is no longer needed once the global copy exists.
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Holds the delegate that Java calls for onInitialized. It is built once and reused,
			/// so the delegate is not collected while Java still holds the native function pointer.
			/// </summary>
			static Delegate? cb_onInitialized;
			/// <summary>
			/// The interface method's `Register` attribute names this method as the connector. The
			/// runtime calls it to obtain the native entry point when registering a managed
			/// implementation's onInitialized.
			/// </summary>
			static Delegate GetOnInitializedHandler ()
			{
				if (cb_onInitialized == null)
					cb_onInitialized = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnInitialized);
				return cb_onInitialized;
			}

			/// <summary>
			/// The native entry point Java reaches. `jnienv` is the calling thread's JNI
			/// environment, and `native__this` is the Java object receiving the call.
			/// </summary>
			static void n_OnInitialized (IntPtr jnienv, IntPtr native__this)
			{
				// `DoNotTransfer` is used because the reference belongs to the JNI call frame and
				// Java frees it. The `!` assumes a managed peer always exists for the receiving
				// object.
				global::Com.Facebook.FacebookSdk.IInitializeCallback __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.FacebookSdk.IInitializeCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Dispatches to the managed implementation's `OnInitialized`.
				__this.OnInitialized ();
			}

			/// <summary>
			/// Caches the Java method ID for onInitialized per wrapper. It starts at zero until the
			/// first call looks it up.
			/// </summary>
			IntPtr id_onInitialized;
			public void OnInitialized ()
			{
				// The lookup happens on first use against `class_ref`, the object's own runtime
				// class. Later calls reuse the cached ID.
				if (id_onInitialized == IntPtr.Zero)
					id_onInitialized = JNIEnv.GetMethodID (class_ref, "onInitialized", "()V");
				// A virtual JNI call on the wrapped Java object with no arguments. Java's own
				// dispatch then runs the implementation's onInitialized.
				JNIEnv.CallVoidMethod (Handle, id_onInitialized);
			}

		}
		/// <summary>
		/// Links the Java interface name to this C# interface and names
		/// `IInitializeCallbackInvoker` as the wrapper type used when a Java object must be seen as
		/// this interface.
		/// </summary>
		[Register ("com/facebook/FacebookSdk$InitializeCallback", "", "Com.Facebook.FacebookSdk/IInitializeCallbackInvoker")]
		public interface IInitializeCallback : IJavaObject, IDisposable
		{


			/// <summary>
			/// Maps `OnInitialized` to the Java method onInitialized with signature `()V`, and
			/// names the connector method, its type and its assembly that supply the native
			/// callback for managed implementations.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111:UnrecognizedReflectionPattern", Justification = "https://github.com/dotnet/runtime/issues/119229")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050", Justification = "https://github.com/dotnet/runtime/issues/119229")]
			[global::Android.Runtime.Register ("onInitialized", "()V", "GetOnInitializedHandler:Com.Facebook.FacebookSdk/IInitializeCallbackInvoker, Com.Facebook.Android.FacebookCore")]

			void OnInitialized ();

		}
	}
}
