/*
 * Exposes the Java class com/facebook/appevents/AppEventsLogger and its nested Companion,
 * FlushBehavior, ProductAvailability and ProductCondition types to C#, with each member forwarding
 * over JNI to the Java member named in its Register attribute. Every call follows the same path:
 * C# strings become Java strings held as local references, the arguments are packed into a
 * stack-allocated JniArgumentValue array, and the type's static _members table resolves and
 * invokes the Java method from a "name.signature" key. Local references made here are deleted in
 * finally blocks, and GC.KeepAlive keeps managed wrappers reachable until the Java call returns.
 * Static AppEventsLogger members call Java statics, while Companion offers the same method names
 * as instance calls on the object read through CompanionField. The three enum wrappers read their
 * constants from Java static fields on each access.
 */
using System;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

namespace Com.Facebook.Appevents {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']"
	[global::Android.Runtime.Register ("com/facebook/appevents/AppEventsLogger", DoNotGenerateAcw=true)]
	public sealed partial class AppEventsLogger : global::Java.Lang.Object {
		/// <summary>
		/// <para>Action name for broadcast intent.</para>
		/// </summary>
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/field[@name='ACTION_APP_EVENTS_FLUSHED']"
		[global::Android.Runtime.Register ("ACTION_APP_EVENTS_FLUSHED")]
		public const string ACTION_APP_EVENTS_FLUSHED = (string) "com.facebook.sdk.APP_EVENTS_FLUSHED";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/field[@name='APP_EVENTS_EXTRA_FLUSH_RESULT']"
		[global::Android.Runtime.Register ("APP_EVENTS_EXTRA_FLUSH_RESULT")]
		public const string APP_EVENTS_EXTRA_FLUSH_RESULT = (string) "com.facebook.sdk.APP_EVENTS_FLUSH_RESULT";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/field[@name='APP_EVENTS_EXTRA_NUM_EVENTS_FLUSHED']"
		[global::Android.Runtime.Register ("APP_EVENTS_EXTRA_NUM_EVENTS_FLUSHED")]
		public const string APP_EVENTS_EXTRA_NUM_EVENTS_FLUSHED = (string) "com.facebook.sdk.APP_EVENTS_NUM_EVENTS_FLUSHED";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/field[@name='Companion']"
		[global::Android.Runtime.Register ("Companion")]
		public static global::Com.Facebook.Appevents.AppEventsLogger.Companion CompanionField {
			// Reads the Java static field named Companion on every access rather than caching it.
			// The key pairs the field name with its JNI type descriptor, and GetObject takes over
			// the returned local reference and wraps it as a managed Companion, so callers receive
			// a wrapper around the Java companion instance.
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.AppEventsLogger.Companion> (_members.StaticFields.GetObjectValue ("Companion.Lcom/facebook/appevents/AppEventsLogger$Companion;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Raw JNI handle of the Java class, taken from the peer type that _members resolved. It
		/// reads the same handle as ThresholdClass, so both depend on _members being initialised.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Lets the Java.Lang.Object base find this type's method and field lookup table; without
		/// this override the base would resolve members against the wrong Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class handle the base object compares against when it decides how to dispatch calls
		/// for an instance of this type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Managed type paired with ThresholdClass; it comes from _members, which was built with
		/// typeof(AppEventsLogger), so the two stay consistent.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object handle without running any Java constructor; transfer
		/// tells the base whether this wrapper now owns the reference or only borrows it.
		/// </summary>
		internal AppEventsLogger (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/constructor[@name='AppEventsLogger' and count(parameter)=4 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.facebook.AccessToken'] and parameter[4][@type='kotlin.jvm.internal.DefaultConstructorMarker']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Ljava/lang/String;Lcom/facebook/AccessToken;Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
		public unsafe AppEventsLogger (global::Android.Content.Context? context, string? applicationId, global::Com.Facebook.AccessToken? accessToken, global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When the base call already attached a Java object to this wrapper, the Java
			// constructor must not run a second time, so construction stops here.
			if (Handle != IntPtr.Zero)
				return;

			// The Java string is made before the try block and released in its finally, so the
			// local reference lives exactly as long as the constructor call needs it.
			IntPtr native_applicationId = global::Android.Runtime.JNIEnv.NewString (applicationId);
			try {
				// Four slots match the four parameters in the JNI signature; the slot order must
				// follow the signature order or Java receives arguments of the wrong type.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_applicationId);
				__args [2] = new JniArgumentValue ((accessToken == null) ? IntPtr.Zero : ((global::Java.Lang.Object) accessToken).Handle);
				// A null marker is passed as a JNI null reference; the Java signature ends in
				// kotlin/jvm/internal/DefaultConstructorMarker, so this slot still has to be
				// filled to match it.
				__args [3] = new JniArgumentValue ((_constructor_marker == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
				// Creation is split into two steps keyed by the same signature string; GetType()
				// is passed so creation follows the runtime type of this wrapper.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Ljava/lang/String;Lcom/facebook/AccessToken;Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this.GetType (), __args);
				// The new Java object is bound to this wrapper before FinishCreateInstance runs,
				// and TransferLocalRef hands the returned local reference to the wrapper so it is
				// not released twice.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes creation using the same signature and argument array as
				// StartCreateInstance; changing one signature string without the other would break
				// the pairing.
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Ljava/lang/String;Lcom/facebook/AccessToken;Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
			} finally {
				// Deletes the local reference for the application id even if creation throws,
				// keeping the thread's JNI local reference table from growing.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_applicationId);
				// Holding context, accessToken and the marker alive until here stops their
				// finalizers from releasing Java handles that were copied into the argument array
				// while the call was still running.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (accessToken);
				global::System.GC.KeepAlive (_constructor_marker);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='clearUserData' and count(parameter)=0]"
		[global::Android.Runtime.Register ("clearUserData", "()V", "")]
		public static unsafe void ClearUserData ()
		{
			// The lookup key is the Java method name, a dot, then the JNI signature; "()V" means
			// no arguments and a void return.
			const string __id = "clearUserData.()V";
			// A null argument pointer is passed because the Java method takes no parameters.
			_members.StaticMethods.InvokeVoidMethod (__id, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='clearUserID' and count(parameter)=0]"
		[global::Android.Runtime.Register ("clearUserID", "()V", "")]
		public static unsafe void ClearUserID ()
		{
			// Same shape as ClearUserData: a static, argument-less, void Java call resolved by
			// name and signature.
			const string __id = "clearUserID.()V";
			_members.StaticMethods.InvokeVoidMethod (__id, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='flush' and count(parameter)=0]"
		[global::Android.Runtime.Register ("flush", "()V", "")]
		public unsafe void Flush ()
		{
			// An instance method, so the Java call needs this wrapper's handle as its receiver.
			const string __id = "flush.()V";
			// The nonvirtual call runs the flush method declared on this Java class directly
			// instead of looking it up on the object's runtime class.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='getAnonymousAppDeviceGUID' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("getAnonymousAppDeviceGUID", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string? GetAnonymousAppDeviceGUID (global::Android.Content.Context? context)
		{
			// The signature ends in Ljava/lang/String;, so the result comes back as a Java string
			// reference that must be converted.
			const string __id = "getAnonymousAppDeviceGUID.(Landroid/content/Context;)Ljava/lang/String;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// InvokeObjectMethod returns a JNI object reference; for this signature it refers
				// to a Java string or is null.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// GetString converts the Java string to a C# string, and TransferLocalRef lets it
				// release the returned local reference once the copy is made.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='getFlushBehavior' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getFlushBehavior", "()Lcom/facebook/appevents/AppEventsLogger$FlushBehavior;", "")]
		public static unsafe global::Com.Facebook.Appevents.AppEventsLogger.FlushBehavior? GetFlushBehavior ()
		{
			// No arguments and an object result typed as the nested FlushBehavior enum, written
			// with $ in its JNI class name.
			const string __id = "getFlushBehavior.()Lcom/facebook/appevents/AppEventsLogger$FlushBehavior;";
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Wraps the returned enum reference as a managed FlushBehavior, taking ownership
				// of the local reference; comparing the result with FlushBehavior.Auto or
				// ExplicitOnly tells which mode is set.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.AppEventsLogger.FlushBehavior> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='initializeLib' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("initializeLib", "(Landroid/content/Context;Ljava/lang/String;)V", "")]
		public static unsafe void InitializeLib (global::Android.Content.Context? context, string? applicationId)
		{
			// Two arguments: a Context object and a String, in that order, matching the two slots
			// filled below.
			const string __id = "initializeLib.(Landroid/content/Context;Ljava/lang/String;)V";
			// Only the string argument needs a new Java object; the Context already owns a Java
			// handle that is passed through as is.
			IntPtr native_applicationId = global::Android.Runtime.JNIEnv.NewString (applicationId);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_applicationId);
				// Void static call; nothing is returned, so only the local string reference and
				// the Context wrapper need cleanup.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_applicationId);
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='isValidForAccessToken' and count(parameter)=1 and parameter[1][@type='com.facebook.AccessToken']]"
		[global::Android.Runtime.Register ("isValidForAccessToken", "(Lcom/facebook/AccessToken;)Z", "")]
		public unsafe bool IsValidForAccessToken (global::Com.Facebook.AccessToken? accessToken)
		{
			// The trailing Z in the signature is the JNI code for a Java boolean return.
			const string __id = "isValidForAccessToken.(Lcom/facebook/AccessToken;)Z";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null token becomes a JNI null reference, and the Java method decides how to
				// treat it.
				__args [0] = new JniArgumentValue ((accessToken == null) ? IntPtr.Zero : ((global::Java.Lang.Object) accessToken).Handle);
				// InvokeNonvirtualBooleanMethod returns a C# bool directly, so no reference
				// handling or wrapping is needed for the result.
				var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (accessToken);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='logEvent' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("logEvent", "(Ljava/lang/String;)V", "")]
		public unsafe void LogEvent (string? eventName)
		{
			// Overload with only an event name; the other LogEvent overloads add a Bundle, a
			// double value, or both, and each is told apart by its own signature key.
			const string __id = "logEvent.(Ljava/lang/String;)V";
			// The event name is the only argument that needs a new Java string; it is freed in the
			// finally block.
			IntPtr native_eventName = global::Android.Runtime.JNIEnv.NewString (eventName);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_eventName);
				// Runs the one-argument logEvent declared on this Java class against this
				// instance's handle.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_eventName);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='logEvent' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.os.Bundle']]"
		[global::Android.Runtime.Register ("logEvent", "(Ljava/lang/String;Landroid/os/Bundle;)V", "")]
		public unsafe void LogEvent (string? eventName, global::Android.OS.Bundle? parameters)
		{
			// Signature for a String plus an android/os/Bundle, so the second slot carries the
			// Bundle's handle.
			const string __id = "logEvent.(Ljava/lang/String;Landroid/os/Bundle;)V";
			IntPtr native_eventName = global::Android.Runtime.JNIEnv.NewString (eventName);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_eventName);
				// A null parameters Bundle is sent as a JNI null reference rather than an empty
				// Bundle.
				__args [1] = new JniArgumentValue ((parameters == null) ? IntPtr.Zero : ((global::Java.Lang.Object) parameters).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_eventName);
				// Keeps the Bundle wrapper alive through the call because only its raw handle sits
				// in the argument array.
				global::System.GC.KeepAlive (parameters);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='logEvent' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='double']]"
		[global::Android.Runtime.Register ("logEvent", "(Ljava/lang/String;D)V", "")]
		public unsafe void LogEvent (string? eventName, double valueToSum)
		{
			// The D in "(Ljava/lang/String;D)V" is the JNI code for a Java double, which matches
			// the valueToSum parameter.
			const string __id = "logEvent.(Ljava/lang/String;D)V";
			IntPtr native_eventName = global::Android.Runtime.JNIEnv.NewString (eventName);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_eventName);
				// A double is passed by value in the argument slot, so it needs no local reference
				// and no KeepAlive, unlike the Bundle overloads.
				__args [1] = new JniArgumentValue (valueToSum);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_eventName);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='logEvent' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='double'] and parameter[3][@type='android.os.Bundle']]"
		[global::Android.Runtime.Register ("logEvent", "(Ljava/lang/String;DLandroid/os/Bundle;)V", "")]
		public unsafe void LogEvent (string? eventName, double valueToSum, global::Android.OS.Bundle? parameters)
		{
			// Three parameters in signature order: String, double, Bundle, matching slots 0, 1 and
			// 2 below.
			const string __id = "logEvent.(Ljava/lang/String;DLandroid/os/Bundle;)V";
			IntPtr native_eventName = global::Android.Runtime.JNIEnv.NewString (eventName);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_eventName);
				// The numeric value occupies the middle slot; placing it anywhere else would not
				// match the "D" at that position in the signature.
				__args [1] = new JniArgumentValue (valueToSum);
				__args [2] = new JniArgumentValue ((parameters == null) ? IntPtr.Zero : ((global::Java.Lang.Object) parameters).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// Only the event name string was created here, so it is the only local reference
				// deleted; the Bundle reference belongs to its wrapper.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_eventName);
				global::System.GC.KeepAlive (parameters);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='logProductItem' and count(parameter)=13 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.facebook.appevents.AppEventsLogger.ProductAvailability'] and parameter[3][@type='com.facebook.appevents.AppEventsLogger.ProductCondition'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='java.lang.String'] and parameter[7][@type='java.lang.String'] and parameter[8][@type='java.math.BigDecimal'] and parameter[9][@type='java.util.Currency'] and parameter[10][@type='java.lang.String'] and parameter[11][@type='java.lang.String'] and parameter[12][@type='java.lang.String'] and parameter[13][@type='android.os.Bundle']]"
		[global::Android.Runtime.Register ("logProductItem", "(Ljava/lang/String;Lcom/facebook/appevents/AppEventsLogger$ProductAvailability;Lcom/facebook/appevents/AppEventsLogger$ProductCondition;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/math/BigDecimal;Ljava/util/Currency;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Landroid/os/Bundle;)V", "")]
		public unsafe void LogProductItem (string? itemID, global::Com.Facebook.Appevents.AppEventsLogger.ProductAvailability? availability, global::Com.Facebook.Appevents.AppEventsLogger.ProductCondition? condition, string? description, string? imageLink, string? link, string? title, global::Java.Math.BigDecimal? priceAmount, global::Java.Util.Currency? currency, string? gtin, string? mpn, string? brand, global::Android.OS.Bundle? parameters)
		{
			// Thirteen parameters, in order: item id, availability and condition enums, four
			// strings, a BigDecimal price, a Currency, three more strings, then a Bundle.
			const string __id = "logProductItem.(Ljava/lang/String;Lcom/facebook/appevents/AppEventsLogger$ProductAvailability;Lcom/facebook/appevents/AppEventsLogger$ProductCondition;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/math/BigDecimal;Ljava/util/Currency;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Landroid/os/Bundle;)V";
			// Eight of the thirteen arguments are C# strings, so eight Java strings are created
			// here and all eight are released in the finally block.
			IntPtr native_itemID = global::Android.Runtime.JNIEnv.NewString (itemID);
			IntPtr native_description = global::Android.Runtime.JNIEnv.NewString (description);
			IntPtr native_imageLink = global::Android.Runtime.JNIEnv.NewString (imageLink);
			IntPtr native_link = global::Android.Runtime.JNIEnv.NewString (link);
			IntPtr native_title = global::Android.Runtime.JNIEnv.NewString (title);
			IntPtr native_gtin = global::Android.Runtime.JNIEnv.NewString (gtin);
			IntPtr native_mpn = global::Android.Runtime.JNIEnv.NewString (mpn);
			IntPtr native_brand = global::Android.Runtime.JNIEnv.NewString (brand);
			try {
				// Slot indexes follow the signature, not the order of the NewString calls; for
				// example priceAmount is the eighth parameter and so goes in slot 7.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [13];
				__args [0] = new JniArgumentValue (native_itemID);
				// The enum wrappers pass their Java handles; a null availability or condition
				// becomes a JNI null reference.
				__args [1] = new JniArgumentValue ((availability == null) ? IntPtr.Zero : ((global::Java.Lang.Object) availability).Handle);
				__args [2] = new JniArgumentValue ((condition == null) ? IntPtr.Zero : ((global::Java.Lang.Object) condition).Handle);
				__args [3] = new JniArgumentValue (native_description);
				__args [4] = new JniArgumentValue (native_imageLink);
				__args [5] = new JniArgumentValue (native_link);
				__args [6] = new JniArgumentValue (native_title);
				// BigDecimal and Currency are Java object wrappers, so their handles are passed
				// directly and they are kept alive in the finally block.
				__args [7] = new JniArgumentValue ((priceAmount == null) ? IntPtr.Zero : ((global::Java.Lang.Object) priceAmount).Handle);
				__args [8] = new JniArgumentValue ((currency == null) ? IntPtr.Zero : ((global::Java.Lang.Object) currency).Handle);
				__args [9] = new JniArgumentValue (native_gtin);
				__args [10] = new JniArgumentValue (native_mpn);
				__args [11] = new JniArgumentValue (native_brand);
				// The final Bundle slot, index 12, completes the thirteen-slot array allocated
				// above.
				__args [12] = new JniArgumentValue ((parameters == null) ? IntPtr.Zero : ((global::Java.Lang.Object) parameters).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// Each Java string made above is deleted once, whether or not the Java call threw.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_itemID);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_description);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_imageLink);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_link);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_title);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_gtin);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_mpn);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_brand);
				// These five are the arguments passed as handles of existing wrappers; holding
				// them alive until this point stops their handles being released mid-call.
				global::System.GC.KeepAlive (availability);
				global::System.GC.KeepAlive (condition);
				global::System.GC.KeepAlive (priceAmount);
				global::System.GC.KeepAlive (currency);
				global::System.GC.KeepAlive (parameters);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='logPurchase' and count(parameter)=2 and parameter[1][@type='java.math.BigDecimal'] and parameter[2][@type='java.util.Currency']]"
		[global::Android.Runtime.Register ("logPurchase", "(Ljava/math/BigDecimal;Ljava/util/Currency;)V", "")]
		public unsafe void LogPurchase (global::Java.Math.BigDecimal? purchaseAmount, global::Java.Util.Currency? currency)
		{
			// Price amount and currency are Java objects, so unlike LogEvent no strings are
			// created and there is nothing to delete afterwards.
			const string __id = "logPurchase.(Ljava/math/BigDecimal;Ljava/util/Currency;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// A null purchase amount or currency is passed as a JNI null reference; the Java
				// side decides what that means.
				__args [0] = new JniArgumentValue ((purchaseAmount == null) ? IntPtr.Zero : ((global::Java.Lang.Object) purchaseAmount).Handle);
				__args [1] = new JniArgumentValue ((currency == null) ? IntPtr.Zero : ((global::Java.Lang.Object) currency).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (purchaseAmount);
				global::System.GC.KeepAlive (currency);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='logPurchase' and count(parameter)=3 and parameter[1][@type='java.math.BigDecimal'] and parameter[2][@type='java.util.Currency'] and parameter[3][@type='android.os.Bundle']]"
		[global::Android.Runtime.Register ("logPurchase", "(Ljava/math/BigDecimal;Ljava/util/Currency;Landroid/os/Bundle;)V", "")]
		public unsafe void LogPurchase (global::Java.Math.BigDecimal? purchaseAmount, global::Java.Util.Currency? currency, global::Android.OS.Bundle? parameters)
		{
			// Same as the two-argument purchase overload plus a trailing Bundle, told apart by the
			// extra Landroid/os/Bundle; in the signature.
			const string __id = "logPurchase.(Ljava/math/BigDecimal;Ljava/util/Currency;Landroid/os/Bundle;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((purchaseAmount == null) ? IntPtr.Zero : ((global::Java.Lang.Object) purchaseAmount).Handle);
				__args [1] = new JniArgumentValue ((currency == null) ? IntPtr.Zero : ((global::Java.Lang.Object) currency).Handle);
				// The Bundle goes in the third slot, after amount and currency, following the
				// signature order.
				__args [2] = new JniArgumentValue ((parameters == null) ? IntPtr.Zero : ((global::Java.Lang.Object) parameters).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (purchaseAmount);
				global::System.GC.KeepAlive (currency);
				global::System.GC.KeepAlive (parameters);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='logPushNotificationOpen' and count(parameter)=1 and parameter[1][@type='android.os.Bundle']]"
		[global::Android.Runtime.Register ("logPushNotificationOpen", "(Landroid/os/Bundle;)V", "")]
		public unsafe void LogPushNotificationOpen (global::Android.OS.Bundle? payload)
		{
			// Takes only the notification payload Bundle; the overload below adds an action
			// string.
			const string __id = "logPushNotificationOpen.(Landroid/os/Bundle;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// The payload Bundle is passed as its existing Java handle, so the only cleanup
				// needed is keeping its wrapper alive.
				__args [0] = new JniArgumentValue ((payload == null) ? IntPtr.Zero : ((global::Java.Lang.Object) payload).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (payload);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='logPushNotificationOpen' and count(parameter)=2 and parameter[1][@type='android.os.Bundle'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("logPushNotificationOpen", "(Landroid/os/Bundle;Ljava/lang/String;)V", "")]
		public unsafe void LogPushNotificationOpen (global::Android.OS.Bundle? payload, string? action)
		{
			const string __id = "logPushNotificationOpen.(Landroid/os/Bundle;Ljava/lang/String;)V";
			// Only the action string needs a new Java string; the payload already has a Java
			// handle.
			IntPtr native_action = global::Android.Runtime.JNIEnv.NewString (action);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((payload == null) ? IntPtr.Zero : ((global::Java.Lang.Object) payload).Handle);
				// The action string goes after the payload, matching the Bundle-then-String order
				// of the signature.
				__args [1] = new JniArgumentValue (native_action);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_action);
				global::System.GC.KeepAlive (payload);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='newLogger' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("newLogger", "(Landroid/content/Context;)Lcom/facebook/appevents/AppEventsLogger;", "")]
		public static unsafe global::Com.Facebook.Appevents.AppEventsLogger? NewLogger (global::Android.Content.Context? context)
		{
			// A static factory returning a wrapped Java AppEventsLogger built from a Context; the
			// overloads add an access token, an application id, or both.
			const string __id = "newLogger.(Landroid/content/Context;)Lcom/facebook/appevents/AppEventsLogger;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The Java method returns a new logger object as a local reference, or null.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// GetObject wraps that reference as a managed AppEventsLogger through the internal
				// handle constructor, taking ownership of the local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.AppEventsLogger> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='newLogger' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.facebook.AccessToken']]"
		[global::Android.Runtime.Register ("newLogger", "(Landroid/content/Context;Lcom/facebook/AccessToken;)Lcom/facebook/appevents/AppEventsLogger;", "")]
		public static unsafe global::Com.Facebook.Appevents.AppEventsLogger? NewLogger (global::Android.Content.Context? context, global::Com.Facebook.AccessToken? accessToken)
		{
			// Signature for Context plus AccessToken; it differs from the Context plus String
			// overload only in the second parameter type.
			const string __id = "newLogger.(Landroid/content/Context;Lcom/facebook/AccessToken;)Lcom/facebook/appevents/AppEventsLogger;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The access token is passed as its existing handle, so no local reference is made
				// for it.
				__args [1] = new JniArgumentValue ((accessToken == null) ? IntPtr.Zero : ((global::Java.Lang.Object) accessToken).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.AppEventsLogger> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (accessToken);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='newLogger' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("newLogger", "(Landroid/content/Context;Ljava/lang/String;)Lcom/facebook/appevents/AppEventsLogger;", "")]
		public static unsafe global::Com.Facebook.Appevents.AppEventsLogger? NewLogger (global::Android.Content.Context? context, string? applicationId)
		{
			// Context plus String overload; the application id is the only argument turned into a
			// new Java string.
			const string __id = "newLogger.(Landroid/content/Context;Ljava/lang/String;)Lcom/facebook/appevents/AppEventsLogger;";
			// Created before the try so the finally block can always delete it after the call,
			// even when the call fails.
			IntPtr native_applicationId = global::Android.Runtime.JNIEnv.NewString (applicationId);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_applicationId);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.AppEventsLogger> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_applicationId);
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='newLogger' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.facebook.AccessToken']]"
		[global::Android.Runtime.Register ("newLogger", "(Landroid/content/Context;Ljava/lang/String;Lcom/facebook/AccessToken;)Lcom/facebook/appevents/AppEventsLogger;", "")]
		public static unsafe global::Com.Facebook.Appevents.AppEventsLogger? NewLogger (global::Android.Content.Context? context, string? applicationId, global::Com.Facebook.AccessToken? accessToken)
		{
			// Three-parameter factory: Context, String and AccessToken, in that order.
			const string __id = "newLogger.(Landroid/content/Context;Ljava/lang/String;Lcom/facebook/AccessToken;)Lcom/facebook/appevents/AppEventsLogger;";
			IntPtr native_applicationId = global::Android.Runtime.JNIEnv.NewString (applicationId);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_applicationId);
				__args [2] = new JniArgumentValue ((accessToken == null) ? IntPtr.Zero : ((global::Java.Lang.Object) accessToken).Handle);
				// Like the other factories, the returned logger is wrapped from the returned local
				// reference and its ownership moves to the wrapper.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.AppEventsLogger> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_applicationId);
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (accessToken);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='onContextStop' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onContextStop", "()V", "")]
		public static unsafe void OnContextStop ()
		{
			// Static, argument-less, void call with the same shape as ClearUserData.
			const string __id = "onContextStop.()V";
			// No parameters, so a null argument pointer is passed.
			_members.StaticMethods.InvokeVoidMethod (__id, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='setFlushBehavior' and count(parameter)=1 and parameter[1][@type='com.facebook.appevents.AppEventsLogger.FlushBehavior']]"
		[global::Android.Runtime.Register ("setFlushBehavior", "(Lcom/facebook/appevents/AppEventsLogger$FlushBehavior;)V", "")]
		public static unsafe void SetFlushBehavior (global::Com.Facebook.Appevents.AppEventsLogger.FlushBehavior? flushBehavior)
		{
			// Takes one FlushBehavior enum instance; the value read back through GetFlushBehavior
			// comes from the same static Java method pair.
			const string __id = "setFlushBehavior.(Lcom/facebook/appevents/AppEventsLogger$FlushBehavior;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// Pass FlushBehavior.Auto or FlushBehavior.ExplicitOnly; null is forwarded as a
				// JNI null reference.
				__args [0] = new JniArgumentValue ((flushBehavior == null) ? IntPtr.Zero : ((global::Java.Lang.Object) flushBehavior).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (flushBehavior);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='setInstallReferrer' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::System.Obsolete ("While this member is 'public', Google considers it internal API and reserves the right to modify or delete it in the future. Use at your own risk.", DiagnosticId = "XAOBS001")]
		[global::Android.Runtime.Register ("setInstallReferrer", "(Ljava/lang/String;)V", "")]
		public static unsafe void SetInstallReferrer (string? referrer)
		{
			// This method inlines its lookup key in the call below instead of using an __id
			// constant; the key format is the same.
			IntPtr native_referrer = global::Android.Runtime.JNIEnv.NewString (referrer);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_referrer);
				// Static void call taking one Java string, the referrer passed in.
				_members.StaticMethods.InvokeVoidMethod ("setInstallReferrer.(Ljava/lang/String;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_referrer);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='setPushNotificationsRegistrationId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setPushNotificationsRegistrationId", "(Ljava/lang/String;)V", "")]
		public static unsafe void SetPushNotificationsRegistrationId (string? registrationId)
		{
			// One string argument converted to a Java string and released afterwards, as in
			// SetInstallReferrer.
			IntPtr native_registrationId = global::Android.Runtime.JNIEnv.NewString (registrationId);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_registrationId);
				// The key again pairs the Java method name with its signature, here one String and
				// a void return.
				_members.StaticMethods.InvokeVoidMethod ("setPushNotificationsRegistrationId.(Ljava/lang/String;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_registrationId);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='setUserData' and count(parameter)=10 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='java.lang.String'] and parameter[7][@type='java.lang.String'] and parameter[8][@type='java.lang.String'] and parameter[9][@type='java.lang.String'] and parameter[10][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setUserData", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static unsafe void SetUserData (string? email, string? firstName, string? lastName, string? phone, string? dateOfBirth, string? gender, string? city, string? state, string? zip, string? country)
		{
			// Ten C# strings become ten Java local references before the call; all ten are deleted
			// in the finally block.
			IntPtr native_email = global::Android.Runtime.JNIEnv.NewString (email);
			IntPtr native_firstName = global::Android.Runtime.JNIEnv.NewString (firstName);
			IntPtr native_lastName = global::Android.Runtime.JNIEnv.NewString (lastName);
			IntPtr native_phone = global::Android.Runtime.JNIEnv.NewString (phone);
			IntPtr native_dateOfBirth = global::Android.Runtime.JNIEnv.NewString (dateOfBirth);
			IntPtr native_gender = global::Android.Runtime.JNIEnv.NewString (gender);
			IntPtr native_city = global::Android.Runtime.JNIEnv.NewString (city);
			IntPtr native_state = global::Android.Runtime.JNIEnv.NewString (state);
			IntPtr native_zip = global::Android.Runtime.JNIEnv.NewString (zip);
			IntPtr native_country = global::Android.Runtime.JNIEnv.NewString (country);
			try {
				// Ten slots, one per string parameter, in the order email, first name, last name,
				// phone, date of birth, gender, city, state, zip, country.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [10];
				__args [0] = new JniArgumentValue (native_email);
				__args [1] = new JniArgumentValue (native_firstName);
				__args [2] = new JniArgumentValue (native_lastName);
				__args [3] = new JniArgumentValue (native_phone);
				__args [4] = new JniArgumentValue (native_dateOfBirth);
				__args [5] = new JniArgumentValue (native_gender);
				__args [6] = new JniArgumentValue (native_city);
				__args [7] = new JniArgumentValue (native_state);
				// Slot 8 is zip and slot 9 is country; swapping two string slots would still match
				// the signature, since all ten are Strings, so order errors here would pass
				// silently.
				__args [8] = new JniArgumentValue (native_zip);
				__args [9] = new JniArgumentValue (native_country);
				// All ten parameters share the Ljava/lang/String; descriptor, so the signature
				// alone cannot catch a misordered argument.
				_members.StaticMethods.InvokeVoidMethod ("setUserData.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", __args);
			} finally {
				// Every local reference created above is deleted here, one delete per NewString
				// call.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_email);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_firstName);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_lastName);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_phone);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_dateOfBirth);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_gender);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_city);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_state);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_zip);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_country);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='getUserData' and count(parameter)=0]"
		public static unsafe string? UserData {
			// The Register attribute sits on the getter because the Java getter getUserData backs
			// this read-only property; there is no setter.
			[global::Android.Runtime.Register ("getUserData", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getUserData.()Ljava/lang/String;";
				try {
					// Static object call with no arguments; the result is a Java string reference
					// or null.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// Converts to a C# string and releases the returned local reference.
					return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='getUserID' and count(parameter)=0]"
		public static unsafe string? UserID {
			// The getter maps to Java getUserID and the setter below maps to setUserID, so the
			// property pairs two separate Java statics.
			[global::Android.Runtime.Register ("getUserID", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getUserID.()Ljava/lang/String;";
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// The returned Java string is copied into a C# string and its local reference
					// is handed over for release.
					return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// The setter sends the assigned C# value to the Java static setUserID.
			[global::Android.Runtime.Register ("setUserID", "(Ljava/lang/String;)V", "")]
			set {
				const string __id = "setUserID.(Ljava/lang/String;)V";
				// value is the string assigned to the property; it becomes a Java local reference
				// deleted in the finally block.
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					// Static void call with the single string argument.
					_members.StaticMethods.InvokeVoidMethod (__id, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='getApplicationId' and count(parameter)=0]"
		public unsafe string? ApplicationId {
			// Read-only instance property backed by the Java getter getApplicationId on this
			// logger object.
			[global::Android.Runtime.Register ("getApplicationId", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getApplicationId.()Ljava/lang/String;";
				try {
					// Unlike the static getters, this call needs this instance as the receiver, so
					// the result belongs to this particular logger.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					// The returned Java string is copied into a C# string and its local reference
					// released.
					return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='activateApp' and count(parameter)=1 and parameter[1][@type='android.app.Application']]"
		[global::Android.Runtime.Register ("activateApp", "(Landroid/app/Application;)V", "")]
		public static unsafe void ActivateApp (global::Android.App.Application? application)
		{
			// Static call taking an android/app/Application; the overload below adds an
			// application id string.
			const string __id = "activateApp.(Landroid/app/Application;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// The Application wrapper passes its handle; a null application becomes a JNI null
				// reference.
				__args [0] = new JniArgumentValue ((application == null) ? IntPtr.Zero : ((global::Java.Lang.Object) application).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (application);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='activateApp' and count(parameter)=2 and parameter[1][@type='android.app.Application'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("activateApp", "(Landroid/app/Application;Ljava/lang/String;)V", "")]
		public static unsafe void ActivateApp (global::Android.App.Application? application, string? applicationId)
		{
			// Application plus String; the string is the only argument made into a new Java
			// string.
			const string __id = "activateApp.(Landroid/app/Application;Ljava/lang/String;)V";
			IntPtr native_applicationId = global::Android.Runtime.JNIEnv.NewString (applicationId);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((application == null) ? IntPtr.Zero : ((global::Java.Lang.Object) application).Handle);
				// The application id takes the second slot, after the Application handle.
				__args [1] = new JniArgumentValue (native_applicationId);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_applicationId);
				global::System.GC.KeepAlive (application);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger']/method[@name='augmentWebView' and count(parameter)=2 and parameter[1][@type='android.webkit.WebView'] and parameter[2][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("augmentWebView", "(Landroid/webkit/WebView;Landroid/content/Context;)V", "")]
		public static unsafe void AugmentWebView (global::Android.Webkit.WebView? webView, global::Android.Content.Context? context)
		{
			// Takes a WebView and a Context, both passed as handles of existing wrappers, so there
			// are no local references to delete.
			const string __id = "augmentWebView.(Landroid/webkit/WebView;Landroid/content/Context;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// Slot 0 is the WebView and slot 1 the Context; both fall back to a JNI null
				// reference when null.
				__args [0] = new JniArgumentValue ((webView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) webView).Handle);
				__args [1] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Both wrappers are kept alive through the call since only their raw handles were
				// copied into the argument array.
				global::System.GC.KeepAlive (webView);
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Per-type lookup table built once when the type initialises, from the JNI class name and
		/// the managed type; every field read and method call above goes through it, and it must
		/// name the same Java class as the Register attribute on this class.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members =             new global::Android.Runtime.XAPeerMembers ("com/facebook/appevents/AppEventsLogger", typeof (AppEventsLogger));


		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.Companion']"
		[global::Android.Runtime.Register ("com/facebook/appevents/AppEventsLogger$Companion", DoNotGenerateAcw=true)]
		public sealed partial class Companion : global::Java.Lang.Object {
			/// <summary>
			/// JNI handle for the Java Companion class, resolved through the Companion's own
			/// _members rather than the outer class's table.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points the base object at the Companion lookup table, so the calls below resolve
			/// against AppEventsLogger$Companion rather than AppEventsLogger.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Java class handle for the Companion, used by the base for dispatch decisions on
			/// Companion instances.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Managed type paired with the Companion class handle, taken from the same _members
			/// table.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps a Java Companion handle, such as the one read through CompanionField, without
			/// running the Java constructor.
			/// </summary>
			internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.Companion']/constructor[@name='AppEventsLogger.Companion' and count(parameter)=1 and parameter[1][@type='kotlin.jvm.internal.DefaultConstructorMarker']]"
			[global::Android.Runtime.Register (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
			public unsafe Companion (global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Stops here when the base call already bound a Java object, so the Java
				// constructor does not run twice.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// One slot for the DefaultConstructorMarker, the only parameter in this
					// constructor's signature.
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((_constructor_marker == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
					// First step of two-step creation, keyed by the marker-only signature and the
					// runtime type of this wrapper.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this.GetType (), __args);
					// Binds the new Java object to this wrapper and takes over the returned local
					// reference before creation completes.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					// Second step; it must use the same signature and arguments as
					// StartCreateInstance.
					_members.InstanceMethods.FinishCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
				} finally {
					// Keeps the marker wrapper reachable until creation has finished with its
					// handle.
					global::System.GC.KeepAlive (_constructor_marker);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.Companion']/method[@name='getFlushBehavior' and count(parameter)=0]"
			public unsafe global::Com.Facebook.Appevents.AppEventsLogger.FlushBehavior? FlushBehavior {
				// Property form of the Java getter and setter pair getFlushBehavior and
				// setFlushBehavior, called on the companion object instead of as statics.
				[global::Android.Runtime.Register ("getFlushBehavior", "()Lcom/facebook/appevents/AppEventsLogger$FlushBehavior;", "")]
				get {
					const string __id = "getFlushBehavior.()Lcom/facebook/appevents/AppEventsLogger$FlushBehavior;";
					try {
						// Instance call with the companion as receiver; the result is an enum
						// reference that GetObject wraps and takes ownership of.
						var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
						return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.AppEventsLogger.FlushBehavior> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
				[global::Android.Runtime.Register ("setFlushBehavior", "(Lcom/facebook/appevents/AppEventsLogger$FlushBehavior;)V", "")]
				set {
					// The setter is keyed by the setFlushBehavior signature, which takes one
					// FlushBehavior and returns void.
					const string __id = "setFlushBehavior.(Lcom/facebook/appevents/AppEventsLogger$FlushBehavior;)V";
					try {
						global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
						// value is the FlushBehavior assigned to the property; null is passed as a
						// JNI null reference.
						__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
						// Keeps the assigned enum wrapper alive until the Java setter returns.
						global::System.GC.KeepAlive (value);
					}
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.Companion']/method[@name='getUserData' and count(parameter)=0]"
			public unsafe string? UserData {
				// Read-only; the companion maps only getUserData here, with no Java setter
				// registered.
				[global::Android.Runtime.Register ("getUserData", "()Ljava/lang/String;", "")]
				get {
					const string __id = "getUserData.()Ljava/lang/String;";
					try {
						// Nonvirtual call on the companion object; the returned Java string is
						// converted and its local reference released.
						var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
						return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.Companion']/method[@name='getUserID' and count(parameter)=0]"
			public unsafe string? UserID {
				// Getter and setter map to getUserID and setUserID on the companion object.
				[global::Android.Runtime.Register ("getUserID", "()Ljava/lang/String;", "")]
				get {
					const string __id = "getUserID.()Ljava/lang/String;";
					try {
						// Returns the Java string as a C# string, handing the local reference over
						// for release.
						var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
						return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
				[global::Android.Runtime.Register ("setUserID", "(Ljava/lang/String;)V", "")]
				set {
					const string __id = "setUserID.(Ljava/lang/String;)V";
					// The assigned value becomes a Java string that is deleted after the setter
					// call.
					IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
					try {
						global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
						__args [0] = new JniArgumentValue (native_value);
						// Instance void call with the companion as receiver and one string
						// argument.
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.Companion']/method[@name='activateApp' and count(parameter)=1 and parameter[1][@type='android.app.Application']]"
			[global::Android.Runtime.Register ("activateApp", "(Landroid/app/Application;)V", "")]
			public unsafe void ActivateApp (global::Android.App.Application? application)
			{
				// Companion counterpart of the static ActivateApp with the same name and
				// signature, invoked on the companion instance.
				const string __id = "activateApp.(Landroid/app/Application;)V";
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((application == null) ? IntPtr.Zero : ((global::Java.Lang.Object) application).Handle);
					// Nonvirtual instance call; the Application handle is the only argument.
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (application);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.Companion']/method[@name='activateApp' and count(parameter)=2 and parameter[1][@type='android.app.Application'] and parameter[2][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("activateApp", "(Landroid/app/Application;Ljava/lang/String;)V", "")]
			public unsafe void ActivateApp (global::Android.App.Application? application, string? applicationId)
			{
				// Companion counterpart taking an Application plus an application id string.
				const string __id = "activateApp.(Landroid/app/Application;Ljava/lang/String;)V";
				IntPtr native_applicationId = global::Android.Runtime.JNIEnv.NewString (applicationId);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((application == null) ? IntPtr.Zero : ((global::Java.Lang.Object) application).Handle);
					__args [1] = new JniArgumentValue (native_applicationId);
					// The application id string sits after the Application handle, following the
					// signature.
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
					// The application id local reference is deleted and the Application wrapper
					// kept alive, whatever the outcome of the call.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_applicationId);
					global::System.GC.KeepAlive (application);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.Companion']/method[@name='augmentWebView' and count(parameter)=2 and parameter[1][@type='android.webkit.WebView'] and parameter[2][@type='android.content.Context']]"
			[global::Android.Runtime.Register ("augmentWebView", "(Landroid/webkit/WebView;Landroid/content/Context;)V", "")]
			public unsafe void AugmentWebView (global::Android.Webkit.WebView? webView, global::Android.Content.Context? context)
			{
				// Same WebView and Context pair as the static AugmentWebView, sent to the
				// companion instance.
				const string __id = "augmentWebView.(Landroid/webkit/WebView;Landroid/content/Context;)V";
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((webView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) webView).Handle);
					__args [1] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					// Both arguments are existing handles, so only KeepAlive is needed afterwards.
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (webView);
					global::System.GC.KeepAlive (context);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.Companion']/method[@name='setInstallReferrer' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::System.Obsolete ("While this member is 'public', Google considers it internal API and reserves the right to modify or delete it in the future. Use at your own risk.", DiagnosticId = "XAOBS001")]
			[global::Android.Runtime.Register ("setInstallReferrer", "(Ljava/lang/String;)V", "")]
			public unsafe void SetInstallReferrer (string? referrer)
			{
				// Companion counterpart of SetInstallReferrer, using an __id constant where the
				// static version inlines its key.
				const string __id = "setInstallReferrer.(Ljava/lang/String;)V";
				IntPtr native_referrer = global::Android.Runtime.JNIEnv.NewString (referrer);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_referrer);
					// One Java string argument, passed to the companion instance.
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_referrer);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.Companion']/method[@name='setPushNotificationsRegistrationId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("setPushNotificationsRegistrationId", "(Ljava/lang/String;)V", "")]
			public unsafe void SetPushNotificationsRegistrationId (string? registrationId)
			{
				// Companion counterpart of SetPushNotificationsRegistrationId.
				const string __id = "setPushNotificationsRegistrationId.(Ljava/lang/String;)V";
				IntPtr native_registrationId = global::Android.Runtime.JNIEnv.NewString (registrationId);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_registrationId);
					// Instance void call taking the registration id as a Java string.
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_registrationId);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.Companion']/method[@name='setUserData' and count(parameter)=10 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='java.lang.String'] and parameter[7][@type='java.lang.String'] and parameter[8][@type='java.lang.String'] and parameter[9][@type='java.lang.String'] and parameter[10][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("setUserData", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
			public unsafe void SetUserData (string? email, string? firstName, string? lastName, string? phone, string? dateOfBirth, string? gender, string? city, string? state, string? zip, string? country)
			{
				const string __id = "setUserData.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V";
				// Ten Java strings are created and must each be deleted below; adding a parameter
				// means adding its NewString, its slot and its DeleteLocalRef together.
				IntPtr native_email = global::Android.Runtime.JNIEnv.NewString (email);
				IntPtr native_firstName = global::Android.Runtime.JNIEnv.NewString (firstName);
				IntPtr native_lastName = global::Android.Runtime.JNIEnv.NewString (lastName);
				IntPtr native_phone = global::Android.Runtime.JNIEnv.NewString (phone);
				IntPtr native_dateOfBirth = global::Android.Runtime.JNIEnv.NewString (dateOfBirth);
				IntPtr native_gender = global::Android.Runtime.JNIEnv.NewString (gender);
				IntPtr native_city = global::Android.Runtime.JNIEnv.NewString (city);
				IntPtr native_state = global::Android.Runtime.JNIEnv.NewString (state);
				IntPtr native_zip = global::Android.Runtime.JNIEnv.NewString (zip);
				IntPtr native_country = global::Android.Runtime.JNIEnv.NewString (country);
				try {
					// Ten slots in the same order as the static SetUserData: email through
					// country.
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [10];
					__args [0] = new JniArgumentValue (native_email);
					__args [1] = new JniArgumentValue (native_firstName);
					__args [2] = new JniArgumentValue (native_lastName);
					__args [3] = new JniArgumentValue (native_phone);
					__args [4] = new JniArgumentValue (native_dateOfBirth);
					__args [5] = new JniArgumentValue (native_gender);
					__args [6] = new JniArgumentValue (native_city);
					__args [7] = new JniArgumentValue (native_state);
					__args [8] = new JniArgumentValue (native_zip);
					__args [9] = new JniArgumentValue (native_country);
					// Nonvirtual instance call on the companion with all ten string arguments.
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
					// One DeleteLocalRef for each string created above, run even if the call
					// throws.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_email);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_firstName);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_lastName);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_phone);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_dateOfBirth);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_gender);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_city);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_state);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_zip);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_country);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.Companion']/method[@name='clearUserData' and count(parameter)=0]"
			[global::Android.Runtime.Register ("clearUserData", "()V", "")]
			public unsafe void ClearUserData ()
			{
				// No arguments, so a null pointer is passed to the companion's clearUserData.
				const string __id = "clearUserData.()V";
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.Companion']/method[@name='clearUserID' and count(parameter)=0]"
			[global::Android.Runtime.Register ("clearUserID", "()V", "")]
			public unsafe void ClearUserID ()
			{
				// Same shape as ClearUserData, calling clearUserID on the companion.
				const string __id = "clearUserID.()V";
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.Companion']/method[@name='getAnonymousAppDeviceGUID' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
			[global::Android.Runtime.Register ("getAnonymousAppDeviceGUID", "(Landroid/content/Context;)Ljava/lang/String;", "")]
			public unsafe string? GetAnonymousAppDeviceGUID (global::Android.Content.Context? context)
			{
				// Returns a string computed from a Context, as the static
				// GetAnonymousAppDeviceGUID does.
				const string __id = "getAnonymousAppDeviceGUID.(Landroid/content/Context;)Ljava/lang/String;";
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					// The Context handle is the only argument; the result is a Java string
					// reference or null.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					// Copies the Java string to C# and releases the returned local reference.
					return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (context);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.Companion']/method[@name='initializeLib' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("initializeLib", "(Landroid/content/Context;Ljava/lang/String;)V", "")]
			public unsafe void InitializeLib (global::Android.Content.Context? context, string? applicationId)
			{
				// Companion counterpart of InitializeLib taking a Context and an application id.
				const string __id = "initializeLib.(Landroid/content/Context;Ljava/lang/String;)V";
				IntPtr native_applicationId = global::Android.Runtime.JNIEnv.NewString (applicationId);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue (native_applicationId);
					// Instance void call; the Context goes first and the application id string
					// second.
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_applicationId);
					global::System.GC.KeepAlive (context);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.Companion']/method[@name='newLogger' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
			[global::Android.Runtime.Register ("newLogger", "(Landroid/content/Context;)Lcom/facebook/appevents/AppEventsLogger;", "")]
			public unsafe global::Com.Facebook.Appevents.AppEventsLogger? NewLogger (global::Android.Content.Context? context)
			{
				// Companion factory returning a wrapped Java AppEventsLogger built from a Context.
				const string __id = "newLogger.(Landroid/content/Context;)Lcom/facebook/appevents/AppEventsLogger;";
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					// The returned logger reference is wrapped by GetObject on the next line,
					// which takes ownership of it.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.AppEventsLogger> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (context);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.Companion']/method[@name='newLogger' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.facebook.AccessToken']]"
			[global::Android.Runtime.Register ("newLogger", "(Landroid/content/Context;Lcom/facebook/AccessToken;)Lcom/facebook/appevents/AppEventsLogger;", "")]
			public unsafe global::Com.Facebook.Appevents.AppEventsLogger? NewLogger (global::Android.Content.Context? context, global::Com.Facebook.AccessToken? accessToken)
			{
				// Context plus AccessToken overload of the companion factory.
				const string __id = "newLogger.(Landroid/content/Context;Lcom/facebook/AccessToken;)Lcom/facebook/appevents/AppEventsLogger;";
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue ((accessToken == null) ? IntPtr.Zero : ((global::Java.Lang.Object) accessToken).Handle);
					// Both arguments are handles of existing wrappers, so no local references are
					// created here.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.AppEventsLogger> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (context);
					global::System.GC.KeepAlive (accessToken);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.Companion']/method[@name='newLogger' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("newLogger", "(Landroid/content/Context;Ljava/lang/String;)Lcom/facebook/appevents/AppEventsLogger;", "")]
			public unsafe global::Com.Facebook.Appevents.AppEventsLogger? NewLogger (global::Android.Content.Context? context, string? applicationId)
			{
				// Context plus application id overload; only the id becomes a new Java string.
				const string __id = "newLogger.(Landroid/content/Context;Ljava/lang/String;)Lcom/facebook/appevents/AppEventsLogger;";
				IntPtr native_applicationId = global::Android.Runtime.JNIEnv.NewString (applicationId);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue (native_applicationId);
					// The id string sits in slot 1, after the Context handle.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.AppEventsLogger> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_applicationId);
					global::System.GC.KeepAlive (context);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.Companion']/method[@name='newLogger' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.facebook.AccessToken']]"
			[global::Android.Runtime.Register ("newLogger", "(Landroid/content/Context;Ljava/lang/String;Lcom/facebook/AccessToken;)Lcom/facebook/appevents/AppEventsLogger;", "")]
			public unsafe global::Com.Facebook.Appevents.AppEventsLogger? NewLogger (global::Android.Content.Context? context, string? applicationId, global::Com.Facebook.AccessToken? accessToken)
			{
				// Three-argument companion factory: Context, application id and AccessToken.
				const string __id = "newLogger.(Landroid/content/Context;Ljava/lang/String;Lcom/facebook/AccessToken;)Lcom/facebook/appevents/AppEventsLogger;";
				IntPtr native_applicationId = global::Android.Runtime.JNIEnv.NewString (applicationId);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue (native_applicationId);
					__args [2] = new JniArgumentValue ((accessToken == null) ? IntPtr.Zero : ((global::Java.Lang.Object) accessToken).Handle);
					// Returns the new logger reference, wrapped as AppEventsLogger on the next
					// line.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.AppEventsLogger> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_applicationId);
					global::System.GC.KeepAlive (context);
					global::System.GC.KeepAlive (accessToken);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.Companion']/method[@name='onContextStop' and count(parameter)=0]"
			[global::Android.Runtime.Register ("onContextStop", "()V", "")]
			public unsafe void OnContextStop ()
			{
				// No arguments; calls onContextStop on the companion instance.
				const string __id = "onContextStop.()V";
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
			}

			/// <summary>
			/// Lookup table for the Companion class; it names AppEventsLogger$Companion, so every
			/// Companion member resolves against the nested Java class and not the outer one.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members =             new global::Android.Runtime.XAPeerMembers ("com/facebook/appevents/AppEventsLogger$Companion", typeof (Companion));

		}
		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.FlushBehavior']"
		[global::Android.Runtime.Register ("com/facebook/appevents/AppEventsLogger$FlushBehavior", DoNotGenerateAcw=true)]
		public sealed partial class FlushBehavior : global::Java.Lang.Enum {
			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.FlushBehavior']/field[@name='AUTO']"
			[global::Android.Runtime.Register ("AUTO")]
			public static global::Com.Facebook.Appevents.AppEventsLogger.FlushBehavior Auto {
				get {
					// Reads the Java static AUTO field on every access and wraps the returned enum
					// reference; callers get a wrapper each time rather than a cached value.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.AppEventsLogger.FlushBehavior> (_members.StaticFields.GetObjectValue ("AUTO.Lcom/facebook/appevents/AppEventsLogger$FlushBehavior;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.FlushBehavior']/field[@name='EXPLICIT_ONLY']"
			[global::Android.Runtime.Register ("EXPLICIT_ONLY")]
			public static global::Com.Facebook.Appevents.AppEventsLogger.FlushBehavior ExplicitOnly {
				get {
					// Reads the EXPLICIT_ONLY field the same way as Auto, keyed by field name and
					// its enum type descriptor.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.AppEventsLogger.FlushBehavior> (_members.StaticFields.GetObjectValue ("EXPLICIT_ONLY.Lcom/facebook/appevents/AppEventsLogger$FlushBehavior;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// JNI handle of the FlushBehavior Java class, from this enum's own lookup table.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Returns the FlushBehavior table so the Java.Lang.Enum base resolves members
				// against this Java enum.
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get {
					// Class handle the base compares against when dispatching calls on
					// FlushBehavior instances.
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				// Managed type paired with the FlushBehavior class handle.
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// The only constructor: wraps an existing Java enum constant, since Java enum
			/// instances come from the static fields or from ValueOf and Values.
			/// </summary>
			internal FlushBehavior (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.FlushBehavior']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/appevents/AppEventsLogger$FlushBehavior;", "")]
			public static unsafe global::Com.Facebook.Appevents.AppEventsLogger.FlushBehavior? ValueOf (string? value)
			{
				// The constant name to look up, such as "AUTO" or "EXPLICIT_ONLY", becomes a Java
				// string that is deleted afterwards.
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					// Static valueOf on the Java enum; the result is the constant whose name
					// matches the given string.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/facebook/appevents/AppEventsLogger$FlushBehavior;", __args);
					// Wraps the returned constant, taking ownership of its local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.AppEventsLogger.FlushBehavior> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.FlushBehavior']/method[@name='values' and count(parameter)=0]"
			[global::Android.Runtime.Register ("values", "()[Lcom/facebook/appevents/AppEventsLogger$FlushBehavior;", "")]
			public static unsafe global::Com.Facebook.Appevents.AppEventsLogger.FlushBehavior[]? Values ()
			{
				// The [ before the class descriptor in the signature marks an array return, so the
				// result is a Java array of FlushBehavior.
				const string __id = "values.()[Lcom/facebook/appevents/AppEventsLogger$FlushBehavior;";
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// GetArray copies the Java array into a managed array whose elements are
					// wrapped as FlushBehavior, releasing the returned local reference.
					return (global::Com.Facebook.Appevents.AppEventsLogger.FlushBehavior[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Facebook.Appevents.AppEventsLogger.FlushBehavior));
				} finally {
				}
			}

			/// <summary>
			/// Lookup table for the FlushBehavior Java enum; both the constant getters and ValueOf
			/// and Values resolve through it.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members =             new global::Android.Runtime.XAPeerMembers ("com/facebook/appevents/AppEventsLogger$FlushBehavior", typeof (FlushBehavior));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.ProductAvailability']"
		[global::Android.Runtime.Register ("com/facebook/appevents/AppEventsLogger$ProductAvailability", DoNotGenerateAcw=true)]
		public sealed partial class ProductAvailability : global::Java.Lang.Enum {
			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.ProductAvailability']/field[@name='AVALIABLE_FOR_ORDER']"
			[global::Android.Runtime.Register ("AVALIABLE_FOR_ORDER")]
			public static global::Com.Facebook.Appevents.AppEventsLogger.ProductAvailability AVALIABLE_FOR_ORDER {
				get {
					// Reads the Java static AVALIABLE_FOR_ORDER field each time it is accessed;
					// the property keeps the Java field's spelling, and the lookup key must match
					// that field name exactly.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.AppEventsLogger.ProductAvailability> (_members.StaticFields.GetObjectValue ("AVALIABLE_FOR_ORDER.Lcom/facebook/appevents/AppEventsLogger$ProductAvailability;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.ProductAvailability']/field[@name='DISCONTINUED']"
			[global::Android.Runtime.Register ("DISCONTINUED")]
			public static global::Com.Facebook.Appevents.AppEventsLogger.ProductAvailability DISCONTINUED {
				get {
					// Reads the DISCONTINUED field each time and wraps the returned enum
					// reference.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.AppEventsLogger.ProductAvailability> (_members.StaticFields.GetObjectValue ("DISCONTINUED.Lcom/facebook/appevents/AppEventsLogger$ProductAvailability;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.ProductAvailability']/field[@name='IN_STOCK']"
			[global::Android.Runtime.Register ("IN_STOCK")]
			public static global::Com.Facebook.Appevents.AppEventsLogger.ProductAvailability IN_STOCK {
				get {
					// Reads the IN_STOCK field the same way; the key pairs field name and enum
					// descriptor.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.AppEventsLogger.ProductAvailability> (_members.StaticFields.GetObjectValue ("IN_STOCK.Lcom/facebook/appevents/AppEventsLogger$ProductAvailability;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.ProductAvailability']/field[@name='OUT_OF_STOCK']"
			[global::Android.Runtime.Register ("OUT_OF_STOCK")]
			public static global::Com.Facebook.Appevents.AppEventsLogger.ProductAvailability OUT_OF_STOCK {
				get {
					// Reads the OUT_OF_STOCK field and wraps the returned reference.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.AppEventsLogger.ProductAvailability> (_members.StaticFields.GetObjectValue ("OUT_OF_STOCK.Lcom/facebook/appevents/AppEventsLogger$ProductAvailability;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.ProductAvailability']/field[@name='PREORDER']"
			[global::Android.Runtime.Register ("PREORDER")]
			public static global::Com.Facebook.Appevents.AppEventsLogger.ProductAvailability PREORDER {
				get {
					// Reads the PREORDER field; the ProductAvailability constants passed to
					// LogProductItem come from these getters or from ValueOf.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.AppEventsLogger.ProductAvailability> (_members.StaticFields.GetObjectValue ("PREORDER.Lcom/facebook/appevents/AppEventsLogger$ProductAvailability;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// JNI handle of the ProductAvailability Java class.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Points the enum base at the ProductAvailability lookup table.
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get {
					// Class handle used by the base for dispatch on ProductAvailability instances.
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				// Managed type paired with the ProductAvailability class handle.
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java enum constant; there is no constructor that creates a new
			/// Java object.
			/// </summary>
			internal ProductAvailability (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.ProductAvailability']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/appevents/AppEventsLogger$ProductAvailability;", "")]
			public static unsafe global::Com.Facebook.Appevents.AppEventsLogger.ProductAvailability? ValueOf (string? value)
			{
				// The constant name, spelled as in the Java enum, becomes a Java string freed in
				// the finally block.
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					// Static valueOf on the ProductAvailability Java enum, with the lookup key
					// inlined.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/facebook/appevents/AppEventsLogger$ProductAvailability;", __args);
					// Wraps the returned constant as a managed ProductAvailability and takes over
					// its local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.AppEventsLogger.ProductAvailability> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.ProductAvailability']/method[@name='values' and count(parameter)=0]"
			[global::Android.Runtime.Register ("values", "()[Lcom/facebook/appevents/AppEventsLogger$ProductAvailability;", "")]
			public static unsafe global::Com.Facebook.Appevents.AppEventsLogger.ProductAvailability[]? Values ()
			{
				const string __id = "values.()[Lcom/facebook/appevents/AppEventsLogger$ProductAvailability;";
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// Converts the returned Java array into a managed ProductAvailability array,
					// wrapping each element.
					return (global::Com.Facebook.Appevents.AppEventsLogger.ProductAvailability[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Facebook.Appevents.AppEventsLogger.ProductAvailability));
				} finally {
				}
			}

			/// <summary>
			/// Lookup table naming the AppEventsLogger$ProductAvailability Java class, shared by
			/// all members of this enum wrapper.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members =             new global::Android.Runtime.XAPeerMembers ("com/facebook/appevents/AppEventsLogger$ProductAvailability", typeof (ProductAvailability));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.ProductCondition']"
		[global::Android.Runtime.Register ("com/facebook/appevents/AppEventsLogger$ProductCondition", DoNotGenerateAcw=true)]
		public sealed partial class ProductCondition : global::Java.Lang.Enum {
			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.ProductCondition']/field[@name='NEW']"
			[global::Android.Runtime.Register ("NEW")]
			public static global::Com.Facebook.Appevents.AppEventsLogger.ProductCondition New {
				get {
					// Reads the Java static NEW field on every access and wraps it as a
					// ProductCondition.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.AppEventsLogger.ProductCondition> (_members.StaticFields.GetObjectValue ("NEW.Lcom/facebook/appevents/AppEventsLogger$ProductCondition;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.ProductCondition']/field[@name='REFURBISHED']"
			[global::Android.Runtime.Register ("REFURBISHED")]
			public static global::Com.Facebook.Appevents.AppEventsLogger.ProductCondition Refurbished {
				get {
					// Reads the REFURBISHED field each time it is accessed.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.AppEventsLogger.ProductCondition> (_members.StaticFields.GetObjectValue ("REFURBISHED.Lcom/facebook/appevents/AppEventsLogger$ProductCondition;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.ProductCondition']/field[@name='USED']"
			[global::Android.Runtime.Register ("USED")]
			public static global::Com.Facebook.Appevents.AppEventsLogger.ProductCondition Used {
				get {
					// Reads the USED field; these constants supply the condition argument of
					// LogProductItem.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.AppEventsLogger.ProductCondition> (_members.StaticFields.GetObjectValue ("USED.Lcom/facebook/appevents/AppEventsLogger$ProductCondition;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			internal static IntPtr class_ref {
				get {
					// JNI handle of the ProductCondition Java class.
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Points the enum base at the ProductCondition lookup table.
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get {
					// Class handle used for dispatch decisions on ProductCondition instances.
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				// Managed type paired with the ProductCondition class handle.
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java ProductCondition constant from a field read, ValueOf or
			/// Values.
			/// </summary>
			internal ProductCondition (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.ProductCondition']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/appevents/AppEventsLogger$ProductCondition;", "")]
			public static unsafe global::Com.Facebook.Appevents.AppEventsLogger.ProductCondition? ValueOf (string? value)
			{
				// Converts the requested constant name into a Java string, released after the
				// lookup.
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					// Static valueOf on the ProductCondition Java enum.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/facebook/appevents/AppEventsLogger$ProductCondition;", __args);
					// Wraps the matching constant and takes over its local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.AppEventsLogger.ProductCondition> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsLogger.ProductCondition']/method[@name='values' and count(parameter)=0]"
			[global::Android.Runtime.Register ("values", "()[Lcom/facebook/appevents/AppEventsLogger$ProductCondition;", "")]
			public static unsafe global::Com.Facebook.Appevents.AppEventsLogger.ProductCondition[]? Values ()
			{
				// Array-returning signature, as marked by the [ before the class descriptor.
				const string __id = "values.()[Lcom/facebook/appevents/AppEventsLogger$ProductCondition;";
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// Copies the Java array into a managed ProductCondition array and releases the
					// returned local reference.
					return (global::Com.Facebook.Appevents.AppEventsLogger.ProductCondition[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Facebook.Appevents.AppEventsLogger.ProductCondition));
				} finally {
				}
			}

			/// <summary>
			/// Lookup table naming the AppEventsLogger$ProductCondition Java class for every member
			/// of this enum wrapper.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members =             new global::Android.Runtime.XAPeerMembers ("com/facebook/appevents/AppEventsLogger$ProductCondition", typeof (ProductCondition));
		}

	}
}
#pragma warning restore 1591
