/*
 * Lets .NET code use a Java logger class by forwarding each constructor, property and method
 * through JNI. Every call goes through the shared _members table, which resolves the Java class
 * and looks up each method from a "name.signature" key, so the key text and the argument slots
 * must match the Java signature exactly. Managed strings and dictionaries become JNI local
 * references before a call and are deleted in a finally block. Managed wrapper arguments are held
 * with GC.KeepAlive until the call returns. The outer class forwards to Java static members, and
 * the nested Companion class offers the same operations as instance calls on a Companion object,
 * which CompanionField reads from a static field.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents {


	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger']"
	[Obsolete ("While this type is 'public', Google considers it internal API and reserves the right to modify or delete it in the future. Use at your own risk.", DiagnosticId = "XAOBS001")]
	[global::Android.Runtime.Register ("com/facebook/appevents/InternalAppEventsLogger", DoNotGenerateAcw=true)]
	public sealed partial class InternalAppEventsLogger : global::Java.Lang.Object {
		/// <summary>
		/// Exposes the Java static field Companion as a managed wrapper, so the instance methods of
		/// the nested Companion class can be reached from an object that Java already created.
		/// </summary>
		[global::Android.Runtime.Register ("Companion")]
		public static global::Com.Facebook.Appevents.InternalAppEventsLogger.Companion? CompanionField {
			// The key combines the field name with the JNI type descriptor of the nested class,
			// and the lookup runs on every access. GetObject takes ownership of the returned local
			// reference through TransferLocalRef, so nothing has to be deleted here. A Java null
			// field yields a .NET null.
			get { return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.InternalAppEventsLogger.Companion> (_members.StaticFields.GetObjectValue ("Companion.Lcom/facebook/appevents/InternalAppEventsLogger$Companion;").Handle, JniHandleOwnership.TransferLocalRef); }
		}

		/// <summary>
		/// Raw JNI handle of the bound Java class, read from the shared member table so it always
		/// names the same class that the method lookups below use.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the Java.Lang.Object base the shared member table, so operations in the base class
		/// resolve against this Java class rather than a generic one.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType below, this tells the base machinery which Java class and
		/// managed type this wrapper binds. Both values come from _members, so they cannot drift
		/// apart from the method lookups.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Returns the managed type registered in _members, which is InternalAppEventsLogger itself
		/// because the table was built with typeof of this class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java reference that already exists instead of creating a new Java object. This
		/// is the constructor shape the runtime uses when GetObject below has to produce a wrapper.
		/// The transfer argument decides whether this object takes over the reference or makes its
		/// own copy.
		/// </summary>
		internal InternalAppEventsLogger (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger']/constructor[@name='InternalAppEventsLogger' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe InternalAppEventsLogger (global::Android.Content.Context? context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means this managed object is already attached to a Java object, so
			// creating a second Java instance is skipped. The base call passes IntPtr.Zero, which
			// is why a fresh object normally continues past this check.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// One stack slot per parameter in the JNI signature, which here is one Context.
				// The buffer lives only for this call and must not be stored anywhere.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context);
				// Creation takes three steps, and their order matters. StartCreateInstance
				// allocates the Java object for GetType() and returns a local reference. SetHandle
				// then takes ownership of that reference. FinishCreateInstance runs the Java
				// constructor with the same signature. Because of this order, the managed peer
				// already holds its handle when the Java constructor executes.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				// JniArgumentValue copies only the Java handle out of context. Without this call,
				// the wrapper could be collected and its Java reference released while the
				// constructor is still using it.
				global::System.GC.KeepAlive (context);
			}
		}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger']/constructor[@name='InternalAppEventsLogger' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Ljava/lang/String;)V", "")]
		public unsafe InternalAppEventsLogger (global::Android.Content.Context? context, string? applicationId) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same attach check as in the one-argument constructor. On this early return, no Java
			// string is created and so none is leaked.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// The string is turned into a Java string local reference before the try block. The
			// finally block deletes it on both success and exception, because JNI local references
			// come from a limited per-thread table.
			IntPtr native_applicationId = global::Android.Runtime.JNIEnv.NewString (applicationId);
			try {
				// The slots follow the signature (Context, String). Swapping them would make the
				// JNI call receive arguments of the wrong types.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (context);
				__args [1] = new JniArgumentValue (native_applicationId);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Ljava/lang/String;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Ljava/lang/String;)V", this, __args);
			} finally {
				// Deleting the local string reference here is safe because the Java constructor
				// has already returned, and any copy Java kept is its own reference. Only context
				// needs KeepAlive, because the string was never a managed wrapper.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_applicationId);
				global::System.GC.KeepAlive (context);
			}
		}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger']/constructor[@name='InternalAppEventsLogger' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.facebook.AccessToken']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Lcom/facebook/AccessToken;)V", "")]
		public unsafe InternalAppEventsLogger (string? activityName, string? applicationId, global::Com.Facebook.AccessToken? accessToken) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same attach check, placed before either Java string is created, so nothing has to be
			// cleaned up on the early return.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Both strings are converted before try. If the second NewString throws, the first
			// reference is not yet under the finally block and is not deleted there.
			IntPtr native_activityName = global::Android.Runtime.JNIEnv.NewString (activityName);
			IntPtr native_applicationId = global::Android.Runtime.JNIEnv.NewString (applicationId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// The slot order must match (String, String, AccessToken) in the signature.
				// activityName goes first and the token goes last.
				__args [0] = new JniArgumentValue (native_activityName);
				__args [1] = new JniArgumentValue (native_applicationId);
				__args [2] = new JniArgumentValue (accessToken);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Lcom/facebook/AccessToken;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Lcom/facebook/AccessToken;)V", this, __args);
			} finally {
				// Both string references are deleted, and only accessToken, the sole managed
				// wrapper argument, is kept alive.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_activityName);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_applicationId);
				global::System.GC.KeepAlive (accessToken);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger']/method[@name='getAnalyticsExecutor' and count(parameter)=0]"
		public static unsafe global::Java.Util.Concurrent.IExecutor? AnalyticsExecutor {
			// The JNI getter name and signature are attached to the get accessor, because the Java
			// method is getAnalyticsExecutor and the property is only the managed view of it.
			[Register ("getAnalyticsExecutor", "()Ljava/util/concurrent/Executor;", "")]
			get {
				const string __id = "getAnalyticsExecutor.()Ljava/util/concurrent/Executor;";
				// Calls the Java static getter with a null argument pointer, since the method
				// takes no parameters. The result is wrapped as IExecutor, and a Java null becomes
				// a .NET null.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return global::Java.Lang.Object.GetObject<global::Java.Util.Concurrent.IExecutor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger']/method[@name='getFlushBehavior' and count(parameter)=0]"
		public static unsafe global::Com.Facebook.Appevents.AppEventsLogger.FlushBehavior? FlushBehavior {
			// The returned Java object is an AppEventsLogger$FlushBehavior, as the signature
			// shows, and it is wrapped as the managed FlushBehavior type.
			[Register ("getFlushBehavior", "()Lcom/facebook/appevents/AppEventsLogger$FlushBehavior;", "")]
			get {
				const string __id = "getFlushBehavior.()Lcom/facebook/appevents/AppEventsLogger$FlushBehavior;";
				// Static invocation needs no instance, so this property works without constructing
				// a logger.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.AppEventsLogger.FlushBehavior> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger']/method[@name='getPushNotificationsRegistrationId' and count(parameter)=0]"
		public static unsafe string? PushNotificationsRegistrationId {
			[Register ("getPushNotificationsRegistrationId", "()Ljava/lang/String;", "")]
			get {
				// The key is the getter name, a dot, and its JNI signature. _members uses it to
				// find and cache the static method.
				const string __id = "getPushNotificationsRegistrationId.()Ljava/lang/String;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// GetString converts the Java string into a .NET string and, because of
				// TransferLocalRef, deletes the local reference. A Java null comes back as a .NET
				// null.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger']/method[@name='createInstance' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Obsolete ("While this member is 'public', Google considers it internal API and reserves the right to modify or delete it in the future. Use at your own risk.", DiagnosticId = "XAOBS001")]
		[Register ("createInstance", "(Landroid/content/Context;)Lcom/facebook/appevents/InternalAppEventsLogger;", "")]
		public static unsafe global::Com.Facebook.Appevents.InternalAppEventsLogger? CreateInstance (global::Android.Content.Context? context)
		{
			// Unlike the constructors, this asks a Java static factory to build the logger. The
			// returned reference is passed to GetObject, which may return an existing peer for it
			// or create one through the internal handle constructor.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context);
				// Uses the same one-Context signature as the first constructor but calls a static
				// method, so no managed object exists before the call.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("createInstance.(Landroid/content/Context;)Lcom/facebook/appevents/InternalAppEventsLogger;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.InternalAppEventsLogger> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Context is kept alive until the factory returns, for the same reason as in the
				// constructors.
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger']/method[@name='createInstance' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Obsolete ("While this member is 'public', Google considers it internal API and reserves the right to modify or delete it in the future. Use at your own risk.", DiagnosticId = "XAOBS001")]
		[Register ("createInstance", "(Landroid/content/Context;Ljava/lang/String;)Lcom/facebook/appevents/InternalAppEventsLogger;", "")]
		public static unsafe global::Com.Facebook.Appevents.InternalAppEventsLogger? CreateInstance (global::Android.Content.Context? context, string? applicationId)
		{
			// The application id string is created before try, and the finally block below deletes
			// it after the factory call.
			IntPtr native_applicationId = global::Android.Runtime.JNIEnv.NewString (applicationId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (context);
				__args [1] = new JniArgumentValue (native_applicationId);
				// The key ends with the return descriptor of InternalAppEventsLogger. It must
				// match the Java method exactly, or the lookup fails at run time rather than at
				// compile time.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("createInstance.(Landroid/content/Context;Ljava/lang/String;)Lcom/facebook/appevents/InternalAppEventsLogger;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.InternalAppEventsLogger> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_applicationId);
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger']/method[@name='createInstance' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.facebook.AccessToken']]"
		[Obsolete ("While this member is 'public', Google considers it internal API and reserves the right to modify or delete it in the future. Use at your own risk.", DiagnosticId = "XAOBS001")]
		[Register ("createInstance", "(Ljava/lang/String;Ljava/lang/String;Lcom/facebook/AccessToken;)Lcom/facebook/appevents/InternalAppEventsLogger;", "")]
		public static unsafe global::Com.Facebook.Appevents.InternalAppEventsLogger? CreateInstance (string? activityName, string? applicationId, global::Com.Facebook.AccessToken? accessToken)
		{
			// Same conversion order as the three-argument constructor: activityName, then
			// applicationId, each deleted later in the finally block.
			IntPtr native_activityName = global::Android.Runtime.JNIEnv.NewString (activityName);
			IntPtr native_applicationId = global::Android.Runtime.JNIEnv.NewString (applicationId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_activityName);
				__args [1] = new JniArgumentValue (native_applicationId);
				__args [2] = new JniArgumentValue (accessToken);
				// Slots 0 to 2 hold activityName, applicationId and accessToken, in the order the
				// signature lists String, String and AccessToken.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("createInstance.(Ljava/lang/String;Ljava/lang/String;Lcom/facebook/AccessToken;)Lcom/facebook/appevents/InternalAppEventsLogger;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.InternalAppEventsLogger> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both string references are always released, even if the factory throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_activityName);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_applicationId);
				global::System.GC.KeepAlive (accessToken);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger']/method[@name='flush' and count(parameter)=0]"
		[Register ("flush", "()V", "")]
		public unsafe void Flush ()
		{
			// Flush takes no arguments, so the argument pointer is null.
			const string __id = "flush.()V";
			// The call is non-virtual: the Java method is resolved on this class and invoked
			// directly on this object's handle. Because the class is sealed, no managed override
			// exists that this could bypass.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger']/method[@name='logChangedSettingsEvent' and count(parameter)=1 and parameter[1][@type='android.os.Bundle']]"
		[Register ("logChangedSettingsEvent", "(Landroid/os/Bundle;)V", "")]
		public unsafe void LogChangedSettingsEvent (global::Android.OS.Bundle? parameters)
		{
			// The Bundle is passed as a managed wrapper, so only its handle goes into the slot and
			// the wrapper is kept alive until the call ends.
			const string __id = "logChangedSettingsEvent.(Landroid/os/Bundle;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (parameters);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (parameters);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger']/method[@name='logEvent' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.os.Bundle']]"
		[Register ("logEvent", "(Ljava/lang/String;Landroid/os/Bundle;)V", "")]
		public unsafe void LogEvent (string? eventName, global::Android.OS.Bundle? parameters)
		{
			// Two parameters, String and Bundle. For example, the key
			// "logEvent.(Ljava/lang/String;Landroid/os/Bundle;)V" splits at the first dot into the
			// method name logEvent and its signature.
			const string __id = "logEvent.(Ljava/lang/String;Landroid/os/Bundle;)V";
			// The event name becomes a local Java string, which the finally block deletes.
			// parameters stays a wrapper and is only kept alive.
			IntPtr native_eventName = global::Android.Runtime.JNIEnv.NewString (eventName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_eventName);
				__args [1] = new JniArgumentValue (parameters);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_eventName);
				global::System.GC.KeepAlive (parameters);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger']/method[@name='logEvent' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='double'] and parameter[3][@type='android.os.Bundle']]"
		[Register ("logEvent", "(Ljava/lang/String;DLandroid/os/Bundle;)V", "")]
		public unsafe void LogEvent (string? eventName, double valueToSum, global::Android.OS.Bundle? parameters)
		{
			// The D in the signature is a primitive double. valueToSum is therefore copied into
			// its slot by value, can never be null, and needs neither deletion nor KeepAlive.
			const string __id = "logEvent.(Ljava/lang/String;DLandroid/os/Bundle;)V";
			IntPtr native_eventName = global::Android.Runtime.JNIEnv.NewString (eventName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_eventName);
				// The middle slot carries the raw double. The three slots must stay in the order
				// String, double, Bundle.
				__args [1] = new JniArgumentValue (valueToSum);
				__args [2] = new JniArgumentValue (parameters);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_eventName);
				global::System.GC.KeepAlive (parameters);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger']/method[@name='logEventFromSE' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("logEventFromSE", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe void LogEventFromSE (string? eventName, string? buttonText)
		{
			// Both arguments are strings, so cleanup consists only of two DeleteLocalRef calls,
			// with no KeepAlive.
			const string __id = "logEventFromSE.(Ljava/lang/String;Ljava/lang/String;)V";
			IntPtr native_eventName = global::Android.Runtime.JNIEnv.NewString (eventName);
			// The second string is created before try. If its creation throws, the first local
			// reference is not deleted by the finally block.
			IntPtr native_buttonText = global::Android.Runtime.JNIEnv.NewString (buttonText);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_eventName);
				__args [1] = new JniArgumentValue (native_buttonText);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_eventName);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_buttonText);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger']/method[@name='logEventImplicitly' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("logEventImplicitly", "(Ljava/lang/String;)V", "")]
		public unsafe void LogEventImplicitly (string? eventName)
		{
			// The single-argument form passes only the event name. The finally block releases the
			// local string and keeps nothing alive.
			const string __id = "logEventImplicitly.(Ljava/lang/String;)V";
			IntPtr native_eventName = global::Android.Runtime.JNIEnv.NewString (eventName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_eventName);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_eventName);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger']/method[@name='logEventImplicitly' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.os.Bundle']]"
		[Register ("logEventImplicitly", "(Ljava/lang/String;Landroid/os/Bundle;)V", "")]
		public unsafe void LogEventImplicitly (string? eventName, global::Android.OS.Bundle? parameters)
		{
			// Same argument layout as the two-argument LogEvent, but it calls the Java method
			// logEventImplicitly.
			const string __id = "logEventImplicitly.(Ljava/lang/String;Landroid/os/Bundle;)V";
			IntPtr native_eventName = global::Android.Runtime.JNIEnv.NewString (eventName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_eventName);
				__args [1] = new JniArgumentValue (parameters);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_eventName);
				global::System.GC.KeepAlive (parameters);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger']/method[@name='logEventImplicitly' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Double'] and parameter[3][@type='android.os.Bundle']]"
		[Register ("logEventImplicitly", "(Ljava/lang/String;Ljava/lang/Double;Landroid/os/Bundle;)V", "")]
		public unsafe void LogEventImplicitly (string? eventName, global::Java.Lang.Double? valueToSum, global::Android.OS.Bundle? parameters)
		{
			// Here valueToSum is a Java Double object, not a primitive, so a caller may pass null.
			// It is a managed wrapper and is kept alive like the Bundle.
			const string __id = "logEventImplicitly.(Ljava/lang/String;Ljava/lang/Double;Landroid/os/Bundle;)V";
			IntPtr native_eventName = global::Android.Runtime.JNIEnv.NewString (eventName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_eventName);
				// Only the handle of the Double wrapper goes into the slot, which is why the
				// KeepAlive in the finally block is needed.
				__args [1] = new JniArgumentValue (valueToSum);
				__args [2] = new JniArgumentValue (parameters);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_eventName);
				global::System.GC.KeepAlive (valueToSum);
				global::System.GC.KeepAlive (parameters);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger']/method[@name='logEventImplicitly' and count(parameter)=5 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.math.BigDecimal'] and parameter[3][@type='java.util.Currency'] and parameter[4][@type='android.os.Bundle'] and parameter[5][@type='com.facebook.appevents.OperationalData']]"
		[Register ("logEventImplicitly", "(Ljava/lang/String;Ljava/math/BigDecimal;Ljava/util/Currency;Landroid/os/Bundle;Lcom/facebook/appevents/OperationalData;)V", "")]
		public unsafe void LogEventImplicitly (string? eventName, global::Java.Math.BigDecimal? purchaseAmount, global::Java.Util.Currency? currency, global::Android.OS.Bundle? parameters, global::Com.Facebook.Appevents.OperationalData? operationalData)
		{
			// Five parameters in the fixed order String, BigDecimal, Currency, Bundle and
			// OperationalData. The slots below follow that order one to one.
			const string __id = "logEventImplicitly.(Ljava/lang/String;Ljava/math/BigDecimal;Ljava/util/Currency;Landroid/os/Bundle;Lcom/facebook/appevents/OperationalData;)V";
			IntPtr native_eventName = global::Android.Runtime.JNIEnv.NewString (eventName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (native_eventName);
				__args [1] = new JniArgumentValue (purchaseAmount);
				__args [2] = new JniArgumentValue (currency);
				__args [3] = new JniArgumentValue (parameters);
				__args [4] = new JniArgumentValue (operationalData);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// Only the event name is a local reference created here. The other four arguments
				// are managed wrappers, so they are kept alive rather than deleted.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_eventName);
				global::System.GC.KeepAlive (purchaseAmount);
				global::System.GC.KeepAlive (currency);
				global::System.GC.KeepAlive (parameters);
				global::System.GC.KeepAlive (operationalData);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger']/method[@name='logPurchaseImplicitly' and count(parameter)=4 and parameter[1][@type='java.math.BigDecimal'] and parameter[2][@type='java.util.Currency'] and parameter[3][@type='android.os.Bundle'] and parameter[4][@type='com.facebook.appevents.OperationalData']]"
		[Register ("logPurchaseImplicitly", "(Ljava/math/BigDecimal;Ljava/util/Currency;Landroid/os/Bundle;Lcom/facebook/appevents/OperationalData;)V", "")]
		public unsafe void LogPurchaseImplicitly (global::Java.Math.BigDecimal? purchaseAmount, global::Java.Util.Currency? currency, global::Android.OS.Bundle? parameters, global::Com.Facebook.Appevents.OperationalData? operationalData)
		{
			// Same trailing four arguments as the five-argument LogEventImplicitly, without the
			// event name. No string conversion is needed, so cleanup consists only of KeepAlive
			// calls.
			const string __id = "logPurchaseImplicitly.(Ljava/math/BigDecimal;Ljava/util/Currency;Landroid/os/Bundle;Lcom/facebook/appevents/OperationalData;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				// The slot order must be BigDecimal, Currency, Bundle, OperationalData, as the
				// signature lists them.
				__args [0] = new JniArgumentValue (purchaseAmount);
				__args [1] = new JniArgumentValue (currency);
				__args [2] = new JniArgumentValue (parameters);
				__args [3] = new JniArgumentValue (operationalData);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (purchaseAmount);
				global::System.GC.KeepAlive (currency);
				global::System.GC.KeepAlive (parameters);
				global::System.GC.KeepAlive (operationalData);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger']/method[@name='setInternalUserData' and count(parameter)=1 and parameter[1][@type='java.util.Map']]"
		[Obsolete ("While this member is 'public', Google considers it internal API and reserves the right to modify or delete it in the future. Use at your own risk.", DiagnosticId = "XAOBS001")]
		[Register ("setInternalUserData", "(Ljava/util/Map;)V", "")]
		public static unsafe void SetInternalUserData (global::System.Collections.Generic.IDictionary<string, string>? ud)
		{
			// This static method forwards to the Java static setInternalUserData, which takes a
			// java.util.Map.
			const string __id = "setInternalUserData.(Ljava/util/Map;)V";
			// ToLocalJniHandle builds a Java Map local reference from the managed dictionary. The
			// reference is owned here and deleted in the finally block.
			IntPtr native_ud = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (ud);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_ud);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// The Map reference is deleted after the call, and the dictionary is kept alive
				// for the same reason as wrapper arguments elsewhere.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_ud);
				global::System.GC.KeepAlive (ud);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger']/method[@name='setUserData' and count(parameter)=1 and parameter[1][@type='android.os.Bundle']]"
		[Register ("setUserData", "(Landroid/os/Bundle;)V", "")]
		public static unsafe void SetUserData (global::Android.OS.Bundle? userData)
		{
			// Forwards a Bundle to the Java static setUserData. The Bundle goes in as a wrapper,
			// so it is kept alive rather than deleted.
			const string __id = "setUserData.(Landroid/os/Bundle;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (userData);
				// InvokeVoidMethod on StaticMethods takes no instance, unlike the non-virtual
				// instance calls that the logging methods use.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (userData);
			}
		}

		/// <summary>
		/// The per-class JNI lookup table, built once from the Java class name and this managed
		/// type. Every key string above is resolved through it, and the resolved IDs are cached for
		/// later calls.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/appevents/InternalAppEventsLogger", typeof (InternalAppEventsLogger));

		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger.Companion']"
		[global::Android.Runtime.Register ("com/facebook/appevents/InternalAppEventsLogger$Companion", DoNotGenerateAcw=true)]
		public sealed partial class Companion : global::Java.Lang.Object {

			/// <summary>
			/// JNI handle of the Companion Java class. It comes from Companion's own _members, not
			/// from the outer class's table.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Gives the base class Companion's own member table, so base operations resolve
			/// against the Companion Java class.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				// Returns typeof(Companion), as registered in this class's member table.
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Companion reference, such as the one CompanionField reads from the
			/// outer class's static field.
			/// </summary>
			internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger.Companion']/constructor[@name='InternalAppEventsLogger.Companion' and count(parameter)=1 and parameter[1][@type='kotlin.jvm.internal.DefaultConstructorMarker']]"
			[Register (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
			public unsafe Companion (global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creating a Java object when this wrapper is already attached to one.
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The marker is the only constructor argument. It is passed through as a
					// wrapper handle and kept alive until the Java constructor finishes.
					__args [0] = new JniArgumentValue (_constructor_marker);
					// The same three-step creation as the outer constructors: allocate the Java
					// object, take ownership of its handle, then run the Java constructor.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
				} finally {
					global::System.GC.KeepAlive (_constructor_marker);
				}
			}


			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger.Companion']/method[@name='getAnalyticsExecutor' and count(parameter)=0]"
			public unsafe global::Java.Util.Concurrent.IExecutor? AnalyticsExecutor {
				// Same getter as the outer static AnalyticsExecutor, but invoked as an instance
				// method on this Companion object.
				[Register ("getAnalyticsExecutor", "()Ljava/util/concurrent/Executor;", "")]
				get {
					const string __id = "getAnalyticsExecutor.()Ljava/util/concurrent/Executor;";
					// A non-virtual instance call, so this object must hold a live Java handle,
					// for example one obtained from CompanionField.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Java.Util.Concurrent.IExecutor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger.Companion']/method[@name='getFlushBehavior' and count(parameter)=0]"
			public unsafe global::Com.Facebook.Appevents.AppEventsLogger.FlushBehavior? FlushBehavior {
				[Register ("getFlushBehavior", "()Lcom/facebook/appevents/AppEventsLogger$FlushBehavior;", "")]
				get {
					const string __id = "getFlushBehavior.()Lcom/facebook/appevents/AppEventsLogger$FlushBehavior;";
					// Calls the instance getter on the Companion object and wraps the returned
					// FlushBehavior reference, turning a Java null into null.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.AppEventsLogger.FlushBehavior> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger.Companion']/method[@name='getPushNotificationsRegistrationId' and count(parameter)=0]"
			public unsafe string? PushNotificationsRegistrationId {
				[Register ("getPushNotificationsRegistrationId", "()Ljava/lang/String;", "")]
				get {
					const string __id = "getPushNotificationsRegistrationId.()Ljava/lang/String;";
					// The returned Java string is converted to a .NET string and its local
					// reference released by GetString.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger.Companion']/method[@name='createInstance' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
			[Obsolete ("While this member is 'public', Google considers it internal API and reserves the right to modify or delete it in the future. Use at your own risk.", DiagnosticId = "XAOBS001")]
			[Register ("createInstance", "(Landroid/content/Context;)Lcom/facebook/appevents/InternalAppEventsLogger;", "")]
			public unsafe global::Com.Facebook.Appevents.InternalAppEventsLogger? CreateInstance (global::Android.Content.Context? context)
			{
				// Instance counterpart of the outer static CreateInstance(Context). It has the
				// same argument slot and return handling, but the call goes to this Companion
				// object.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (context);
					// The key is the same text as the outer static call, but the method is
					// resolved through Companion's table as an instance method.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("createInstance.(Landroid/content/Context;)Lcom/facebook/appevents/InternalAppEventsLogger;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.InternalAppEventsLogger> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (context);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger.Companion']/method[@name='createInstance' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
			[Obsolete ("While this member is 'public', Google considers it internal API and reserves the right to modify or delete it in the future. Use at your own risk.", DiagnosticId = "XAOBS001")]
			[Register ("createInstance", "(Landroid/content/Context;Ljava/lang/String;)Lcom/facebook/appevents/InternalAppEventsLogger;", "")]
			public unsafe global::Com.Facebook.Appevents.InternalAppEventsLogger? CreateInstance (global::Android.Content.Context? context, string? applicationId)
			{
				// The application id becomes a local Java string, which the finally block deletes
				// after the call.
				IntPtr native_applicationId = global::Android.Runtime.JNIEnv.NewString (applicationId);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (context);
					__args [1] = new JniArgumentValue (native_applicationId);
					// Slots follow (Context, String). GetObject takes ownership of the returned
					// logger reference.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("createInstance.(Landroid/content/Context;Ljava/lang/String;)Lcom/facebook/appevents/InternalAppEventsLogger;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.InternalAppEventsLogger> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_applicationId);
					global::System.GC.KeepAlive (context);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger.Companion']/method[@name='createInstance' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.facebook.AccessToken']]"
			[Obsolete ("While this member is 'public', Google considers it internal API and reserves the right to modify or delete it in the future. Use at your own risk.", DiagnosticId = "XAOBS001")]
			[Register ("createInstance", "(Ljava/lang/String;Ljava/lang/String;Lcom/facebook/AccessToken;)Lcom/facebook/appevents/InternalAppEventsLogger;", "")]
			public unsafe global::Com.Facebook.Appevents.InternalAppEventsLogger? CreateInstance (string? activityName, string? applicationId, global::Com.Facebook.AccessToken? accessToken)
			{
				// Both strings are converted before try, in the same order as their slots.
				IntPtr native_activityName = global::Android.Runtime.JNIEnv.NewString (activityName);
				IntPtr native_applicationId = global::Android.Runtime.JNIEnv.NewString (applicationId);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (native_activityName);
					__args [1] = new JniArgumentValue (native_applicationId);
					__args [2] = new JniArgumentValue (accessToken);
					// Slots hold activityName, applicationId and accessToken, matching the
					// three-parameter signature.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("createInstance.(Ljava/lang/String;Ljava/lang/String;Lcom/facebook/AccessToken;)Lcom/facebook/appevents/InternalAppEventsLogger;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.InternalAppEventsLogger> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Both local string references are released, and only the token wrapper is
					// kept alive.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_activityName);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_applicationId);
					global::System.GC.KeepAlive (accessToken);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger.Companion']/method[@name='setInternalUserData' and count(parameter)=1 and parameter[1][@type='java.util.Map']]"
			[Obsolete ("While this member is 'public', Google considers it internal API and reserves the right to modify or delete it in the future. Use at your own risk.", DiagnosticId = "XAOBS001")]
			[Register ("setInternalUserData", "(Ljava/util/Map;)V", "")]
			public unsafe void SetInternalUserData (global::System.Collections.Generic.IDictionary<string, string>? ud)
			{
				const string __id = "setInternalUserData.(Ljava/util/Map;)V";
				// Builds a Java Map local reference from the dictionary, which is deleted after
				// the instance call completes.
				IntPtr native_ud = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (ud);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_ud);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
					// Releases the Map reference and keeps the dictionary alive until the call has
					// returned.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_ud);
					global::System.GC.KeepAlive (ud);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='InternalAppEventsLogger.Companion']/method[@name='setUserData' and count(parameter)=1 and parameter[1][@type='android.os.Bundle']]"
			[Register ("setUserData", "(Landroid/os/Bundle;)V", "")]
			public unsafe void SetUserData (global::Android.OS.Bundle? userData)
			{
				// Instance form of the static SetUserData. It calls the Java method on this
				// Companion object instead of on the class.
				const string __id = "setUserData.(Landroid/os/Bundle;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (userData);
					// The Bundle handle is passed in a single slot, and the wrapper is kept alive
					// by the finally block.
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (userData);
				}
			}

			/// <summary>
			/// Companion's own lookup table, keyed by the nested Java class name with its
			/// $Companion suffix. It is separate from the outer _members, so each class caches its
			/// own method IDs.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/appevents/InternalAppEventsLogger$Companion", typeof (Companion));
		}
	}
}
