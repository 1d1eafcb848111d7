/*
 * Exposes a Java class to .NET as a managed peer object. Each public method packs its arguments
 * into JNI values and calls the Java method with the matching signature through the shared
 * _members table. The static n_ methods and their lazily built delegates carry calls the other
 * way, from Java into the managed virtual methods, so a .NET subclass can override them. Instances
 * come only from GetInstance or from the protected handle constructor. Strings are copied into
 * Java local references that every method deletes in its finally block, and object arguments are
 * held alive with GC.KeepAlive until the JNI call returns.
 */
using System;
using System.ComponentModel;
using System.Runtime.Versioning;
using Android.Runtime;
using Com.Facebook;
using Java.Interop;
using Java.Lang;
using Org.Json;


namespace Com.Facebook.Gamingservices.Cloudgaming.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKLogger']"
	[global::Android.Runtime.Register ("com/facebook/gamingservices/cloudgaming/internal/SDKLogger", DoNotGenerateAcw=true)]
	public class SDKLogger : global::Java.Lang.Object {

		/// <summary>
		/// Returns the JNI class handle held by _members; it is the same value ThresholdClass
		/// returns.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the Java.Lang.Object base the shared _members table, so calls made through the
		/// base resolve against this Java class and not a parent's.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class handle that the base uses to tell which Java class this binding stands for;
		/// it comes from the same _members entry as class_ref.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type that pairs with ThresholdClass, taken from _members so the two always
		/// describe the same binding.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether the new wrapper takes
		/// over the handle, as TransferLocalRef does in GetInstance, or leaves it with the caller.
		/// </summary>
		protected SDKLogger (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKLogger']/method[@name='getInstance' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("getInstance", "(Landroid/content/Context;)Lcom/facebook/gamingservices/cloudgaming/internal/SDKLogger;", "")]
		public static unsafe global::Com.Facebook.Gamingservices.Cloudgaming.Internal.SDKLogger GetInstance (global::Android.Content.Context context)
		{
			// Calls the static Java getInstance(Context) and wraps the returned object. A null
			// context is sent as a zero handle, which Java receives as null.
			try {
				// One JNI argument slot on the stack; it is only valid for the duration of this
				// call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The key string joins the Java method name with its JNI signature; _members uses
				// it to find and cache the static method ID.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getInstance.(Landroid/content/Context;)Lcom/facebook/gamingservices/cloudgaming/internal/SDKLogger;", __args);
				// The returned handle is a local reference owned by this frame; TransferLocalRef
				// lets GetObject take it over, so it is not leaked, and a zero handle gives null.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Gamingservices.Cloudgaming.Internal.SDKLogger> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the raw handle of context was passed to Java, so without KeepAlive the
				// managed wrapper could be collected while the call is still running.
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed path of LogGameLoadComplete; it stays null until
		/// the handler is first requested.
		/// </summary>
		static Delegate? cb_logGameLoadComplete;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute of LogGameLoadComplete; the runtime calls it to get a
		/// native callback, which is built once and then reused.
		/// </summary>
		static Delegate GetLogGameLoadCompleteHandler ()
		{
			if (cb_logGameLoadComplete is null)
				cb_logGameLoadComplete = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_LogGameLoadComplete);
			return cb_logGameLoadComplete;
		}

		/// <summary>
		/// Entry point for Java calling logGameLoadComplete on an object that has a managed peer.
		/// It looks up that peer without taking ownership of the handle and calls the virtual
		/// method, so a managed override runs.
		/// </summary>
		static void n_LogGameLoadComplete (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Facebook.Gamingservices.Cloudgaming.Internal.SDKLogger> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.LogGameLoadComplete ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKLogger']/method[@name='logGameLoadComplete' and count(parameter)=0]"
		[global::Android.Runtime.Register ("logGameLoadComplete", "()V", "GetLogGameLoadCompleteHandler")]
		public unsafe virtual void LogGameLoadComplete ()
		{
			// Name plus JNI signature; this exact string must match the Java method or the lookup
			// fails.
			const string __id = "logGameLoadComplete.()V";
			try {
				// No arguments, so a null argument pointer is passed; the call goes to the Java
				// method on this object's handle.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Static overload with a leading context; its Register attribute names no handler, so Java
		/// has no route into a managed override of it.
		/// </summary>
		[global::Android.Runtime.Register ("logInternalError", "(Landroid/content/Context;Lcom/facebook/gamingservices/cloudgaming/internal/SDKMessageEnum;Ljava/lang/Exception;)V", "")]
		public static unsafe void LogInternalError (global::Android.Content.Context? context, global::Com.Facebook.Gamingservices.Cloudgaming.Internal.SDKMessageEnum? functionType, global::Java.Lang.Exception? e)
		{
			// Differs from the instance overload's key only by the leading Context in the
			// signature, which is how _members tells the two methods apart.
			const string __id = "logInternalError.(Landroid/content/Context;Lcom/facebook/gamingservices/cloudgaming/internal/SDKMessageEnum;Ljava/lang/Exception;)V";
			try {
				// Three slots, filled in the same order as the Java parameters: context,
				// functionType, e.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((functionType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) functionType).Handle);
				// The exception is read through Java.Lang.Throwable to get its handle; a null
				// exception becomes a zero handle.
				__args [2] = new JniArgumentValue ((e == null) ? IntPtr.Zero : ((global::Java.Lang.Throwable) e).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Keeps all three managed wrappers reachable until Java has returned, because only
				// their handles were passed.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (functionType);
				global::System.GC.KeepAlive (e);
			}
		}

		/// <summary>
		/// Cached delegate for Java calling the two-argument instance logInternalError; it is built
		/// on first request.
		/// </summary>
		static Delegate? cb_logInternalError_Lcom_facebook_gamingservices_cloudgaming_internal_SDKMessageEnum_Ljava_lang_Exception_;
#pragma warning disable 0169
		/// <summary>
		/// Returns the cached native callback for the instance LogInternalError, creating it on the
		/// first call.
		/// </summary>
		static Delegate GetLogInternalError_Lcom_facebook_gamingservices_cloudgaming_internal_SDKMessageEnum_Ljava_lang_Exception_Handler ()
		{
			if (cb_logInternalError_Lcom_facebook_gamingservices_cloudgaming_internal_SDKMessageEnum_Ljava_lang_Exception_ is null)
				cb_logInternalError_Lcom_facebook_gamingservices_cloudgaming_internal_SDKMessageEnum_Ljava_lang_Exception_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_LogInternalError_Lcom_facebook_gamingservices_cloudgaming_internal_SDKMessageEnum_Ljava_lang_Exception_);
			return cb_logInternalError_Lcom_facebook_gamingservices_cloudgaming_internal_SDKMessageEnum_Ljava_lang_Exception_;
		}

		/// <summary>
		/// Wraps the incoming functionType and exception handles as managed objects without taking
		/// ownership, then calls the virtual overload so a managed override receives them.
		/// </summary>
		static void n_LogInternalError_Lcom_facebook_gamingservices_cloudgaming_internal_SDKMessageEnum_Ljava_lang_Exception_ (IntPtr jnienv, IntPtr native__this, IntPtr native_functionType, IntPtr native_e)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Facebook.Gamingservices.Cloudgaming.Internal.SDKLogger> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var functionType = global::Java.Lang.Object.GetObject<Com.Facebook.Gamingservices.Cloudgaming.Internal.SDKMessageEnum> (native_functionType, JniHandleOwnership.DoNotTransfer)!;
			var e = global::Java.Lang.Object.GetObject<Java.Lang.Exception> (native_e, JniHandleOwnership.DoNotTransfer)!;
			__this.LogInternalError (functionType, e);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKLogger']/method[@name='logInternalError' and count(parameter)=2 and parameter[1][@type='com.facebook.gamingservices.cloudgaming.internal.SDKMessageEnum'] and parameter[2][@type='java.lang.Exception']]"
		[global::Android.Runtime.Register ("logInternalError", "(Lcom/facebook/gamingservices/cloudgaming/internal/SDKMessageEnum;Ljava/lang/Exception;)V", "GetLogInternalError_Lcom_facebook_gamingservices_cloudgaming_internal_SDKMessageEnum_Ljava_lang_Exception_Handler")]
		public unsafe virtual void LogInternalError (global::Com.Facebook.Gamingservices.Cloudgaming.Internal.SDKMessageEnum? functionType, global::Java.Lang.Exception? e)
		{
			// Instance overload; the key has no Context parameter, unlike the static method with
			// the same name.
			const string __id = "logInternalError.(Lcom/facebook/gamingservices/cloudgaming/internal/SDKMessageEnum;Ljava/lang/Exception;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null functionType is sent as a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue (functionType == null ? IntPtr.Zero : ((global::Java.Lang.Object) functionType).Handle);
				__args [1] = new JniArgumentValue ((e == null) ? IntPtr.Zero : ((global::Java.Lang.Throwable) e).Handle);
				// Two arguments, passed in the order of the Java signature.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Holds both arguments alive until the JNI call has finished.
				global::System.GC.KeepAlive (functionType);
				global::System.GC.KeepAlive (e);
			}
		}

		/// <summary>
		/// Cached delegate for Java calling logLoginSuccess; it stays null until first requested.
		/// </summary>
		static Delegate? cb_logLoginSuccess;
#pragma warning disable 0169
		/// <summary>
		/// Builds the LogLoginSuccess callback once and returns the same delegate afterwards.
		/// </summary>
		static Delegate GetLogLoginSuccessHandler ()
		{
			if (cb_logLoginSuccess is null)
				cb_logLoginSuccess = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_LogLoginSuccess);
			return cb_logLoginSuccess;
		}

		/// <summary>
		/// Finds the managed peer for the Java object and calls the virtual LogLoginSuccess, so an
		/// override runs.
		/// </summary>
		static void n_LogLoginSuccess (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Facebook.Gamingservices.Cloudgaming.Internal.SDKLogger> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.LogLoginSuccess ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKLogger']/method[@name='logLoginSuccess' and count(parameter)=0]"
		[global::Android.Runtime.Register ("logLoginSuccess", "()V", "GetLogLoginSuccessHandler")]
		public unsafe virtual void LogLoginSuccess ()
		{
			// Key for the no-argument logLoginSuccess method.
			const string __id = "logLoginSuccess.()V";
			try {
				// No arguments to marshal, so the finally block has nothing to release.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for Java calling logPreparingRequest.
		/// </summary>
		static Delegate? cb_logPreparingRequest_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_;
#pragma warning disable 0169
		/// <summary>
		/// Returns the logPreparingRequest callback, creating it on the first request.
		/// </summary>
		static Delegate GetLogPreparingRequest_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_Handler ()
		{
			if (cb_logPreparingRequest_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_ is null)
				cb_logPreparingRequest_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_LogPreparingRequest_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_);
			return cb_logPreparingRequest_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_;
		}

		/// <summary>
		/// Copies both Java strings into .NET strings and wraps the JSONObject handle, then calls
		/// the virtual LogPreparingRequest. None of the handles is taken over, since Java still
		/// owns them.
		/// </summary>
		static void n_LogPreparingRequest_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_functionType, IntPtr native_requestID, IntPtr native_payloads)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Facebook.Gamingservices.Cloudgaming.Internal.SDKLogger> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? functionType = JNIEnv.GetString (native_functionType, JniHandleOwnership.DoNotTransfer)!;
			string? requestID = JNIEnv.GetString (native_requestID, JniHandleOwnership.DoNotTransfer)!;
			var payloads = global::Java.Lang.Object.GetObject<Org.Json.JSONObject> (native_payloads, JniHandleOwnership.DoNotTransfer)!;
			__this.LogPreparingRequest (functionType, requestID, payloads);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKLogger']/method[@name='logPreparingRequest' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='org.json.JSONObject']]"
		[global::Android.Runtime.Register ("logPreparingRequest", "(Ljava/lang/String;Ljava/lang/String;Lorg/json/JSONObject;)V", "GetLogPreparingRequest_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_Handler")]
		public unsafe virtual void LogPreparingRequest (string? functionType, string? requestID, global::Org.Json.JSONObject? payloads)
		{
			// Key for logPreparingRequest with two strings and a JSONObject.
			const string __id = "logPreparingRequest.(Ljava/lang/String;Ljava/lang/String;Lorg/json/JSONObject;)V";
			// Each .NET string becomes a new Java string held as a local reference; a null string
			// gives a zero handle.
			nint native_functionType = JNIEnv.NewString (functionType);
			nint native_requestID = JNIEnv.NewString (requestID);
			try {
				// Three slots in Java parameter order: functionType, requestID, payloads.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_functionType);
				__args [1] = new JniArgumentValue (native_requestID);
				__args [2] = new JniArgumentValue ((payloads == null) ? IntPtr.Zero : ((global::Java.Lang.Object) payloads).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Deletes the two local string references made above; without this they would pile
				// up until the native frame ends.
				JNIEnv.DeleteLocalRef (native_functionType);
				JNIEnv.DeleteLocalRef (native_requestID);
				// payloads was passed only as a handle, so it is kept alive until Java returns.
				global::System.GC.KeepAlive (payloads);
			}
		}

		/// <summary>
		/// Cached delegate for Java calling logSendingErrorResponse.
		/// </summary>
		static Delegate? cb_logSendingErrorResponse_Lcom_facebook_FacebookRequestError_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Returns the logSendingErrorResponse callback, creating it once.
		/// </summary>
		static Delegate GetLogSendingErrorResponse_Lcom_facebook_FacebookRequestError_Ljava_lang_String_Handler ()
		{
			if (cb_logSendingErrorResponse_Lcom_facebook_FacebookRequestError_Ljava_lang_String_ is null)
				cb_logSendingErrorResponse_Lcom_facebook_FacebookRequestError_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_LogSendingErrorResponse_Lcom_facebook_FacebookRequestError_Ljava_lang_String_);
			return cb_logSendingErrorResponse_Lcom_facebook_FacebookRequestError_Ljava_lang_String_;
		}

		/// <summary>
		/// Wraps the error handle and copies the requestID string before calling the virtual
		/// method, so an override receives managed values.
		/// </summary>
		static void n_LogSendingErrorResponse_Lcom_facebook_FacebookRequestError_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_error, IntPtr native_requestID)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Facebook.Gamingservices.Cloudgaming.Internal.SDKLogger> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var error = global::Java.Lang.Object.GetObject<Com.Facebook.FacebookRequestError> (native_error, JniHandleOwnership.DoNotTransfer)!;
			string? requestID = JNIEnv.GetString (native_requestID, JniHandleOwnership.DoNotTransfer)!;
			__this.LogSendingErrorResponse (error, requestID);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKLogger']/method[@name='logSendingErrorResponse' and count(parameter)=2 and parameter[1][@type='com.facebook.FacebookRequestError'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("logSendingErrorResponse", "(Lcom/facebook/FacebookRequestError;Ljava/lang/String;)V", "GetLogSendingErrorResponse_Lcom_facebook_FacebookRequestError_Ljava_lang_String_Handler")]
		public unsafe virtual void LogSendingErrorResponse (global::Com.Facebook.FacebookRequestError? error, string? requestID)
		{
			// Key for logSendingErrorResponse(FacebookRequestError, String).
			const string __id = "logSendingErrorResponse.(Lcom/facebook/FacebookRequestError;Ljava/lang/String;)V";
			// Only requestID needs a new Java string; error already has a handle of its own.
			nint native_requestID = JNIEnv.NewString (requestID);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null error is sent as a zero handle.
				__args [0] = new JniArgumentValue ((error == null) ? IntPtr.Zero : ((global::Java.Lang.Object) error).Handle);
				__args [1] = new JniArgumentValue (native_requestID);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Frees the local string reference, then keeps error reachable until after the
				// call.
				JNIEnv.DeleteLocalRef (native_requestID);
				global::System.GC.KeepAlive (error);
			}
		}

		/// <summary>
		/// Cached delegate for Java calling logSendingSuccessResponse.
		/// </summary>
		static Delegate? cb_logSendingSuccessResponse_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the logSendingSuccessResponse callback on first request and reuses it afterwards.
		/// </summary>
		static Delegate GetLogSendingSuccessResponse_Ljava_lang_String_Handler ()
		{
			if (cb_logSendingSuccessResponse_Ljava_lang_String_ is null)
				cb_logSendingSuccessResponse_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_LogSendingSuccessResponse_Ljava_lang_String_);
			return cb_logSendingSuccessResponse_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the Java requestID string and calls the virtual LogSendingSuccessResponse.
		/// </summary>
		static void n_LogSendingSuccessResponse_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_requestID)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Facebook.Gamingservices.Cloudgaming.Internal.SDKLogger> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? requestID = JNIEnv.GetString (native_requestID, JniHandleOwnership.DoNotTransfer)!;
			__this.LogSendingSuccessResponse (requestID);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKLogger']/method[@name='logSendingSuccessResponse' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("logSendingSuccessResponse", "(Ljava/lang/String;)V", "GetLogSendingSuccessResponse_Ljava_lang_String_Handler")]
		public unsafe virtual void LogSendingSuccessResponse (string? requestID)
		{
			// Key for logSendingSuccessResponse(String).
			const string __id = "logSendingSuccessResponse.(Ljava/lang/String;)V";
			// Local Java string created before the try block, so the finally block can always
			// delete it.
			nint native_requestID = JNIEnv.NewString (requestID);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_requestID);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Frees the only local reference this method created.
				JNIEnv.DeleteLocalRef (native_requestID);
			}
		}

		/// <summary>
		/// Cached delegate for Java calling logSentRequest.
		/// </summary>
		static Delegate? cb_logSentRequest_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_;
#pragma warning disable 0169
		/// <summary>
		/// Returns the logSentRequest callback, creating it on first use.
		/// </summary>
		static Delegate GetLogSentRequest_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_Handler ()
		{
			if (cb_logSentRequest_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_ is null)
				cb_logSentRequest_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_LogSentRequest_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_);
			return cb_logSentRequest_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_;
		}

		/// <summary>
		/// Same marshalling as the preparing-request callback: two strings are copied and the
		/// JSONObject is wrapped before the virtual call.
		/// </summary>
		static void n_LogSentRequest_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_functionType, IntPtr native_requestID, IntPtr native_payloads)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Facebook.Gamingservices.Cloudgaming.Internal.SDKLogger> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? functionType = JNIEnv.GetString (native_functionType, JniHandleOwnership.DoNotTransfer)!;
			string? requestID = JNIEnv.GetString (native_requestID, JniHandleOwnership.DoNotTransfer)!;
			var payloads = global::Java.Lang.Object.GetObject<Org.Json.JSONObject> (native_payloads, JniHandleOwnership.DoNotTransfer)!;
			__this.LogSentRequest (functionType, requestID, payloads);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKLogger']/method[@name='logSentRequest' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='org.json.JSONObject']]"
		[global::Android.Runtime.Register ("logSentRequest", "(Ljava/lang/String;Ljava/lang/String;Lorg/json/JSONObject;)V", "GetLogSentRequest_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_Handler")]
		public unsafe virtual void LogSentRequest (string? functionType, string? requestID, global::Org.Json.JSONObject? payloads)
		{
			// Key for logSentRequest; it has the same signature as logPreparingRequest, and only
			// the method name differs.
			const string __id = "logSentRequest.(Ljava/lang/String;Ljava/lang/String;Lorg/json/JSONObject;)V";
			// Both strings become local Java references that are released in the finally block.
			nint native_functionType = JNIEnv.NewString (functionType);
			nint native_requestID = JNIEnv.NewString (requestID);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_functionType);
				__args [1] = new JniArgumentValue (native_requestID);
				// A null payloads is sent as a zero handle.
				__args [2] = new JniArgumentValue ((payloads == null) ? IntPtr.Zero : ((global::Java.Lang.Object) payloads).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Deletes both string references and keeps payloads alive until the call returns.
				JNIEnv.DeleteLocalRef (native_functionType);
				JNIEnv.DeleteLocalRef (native_requestID);
				global::System.GC.KeepAlive (payloads);
			}
		}

		/// <summary>
		/// Cached delegate for Java calling setAppID.
		/// </summary>
		static Delegate? cb_setAppID_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Returns the setAppID callback, building it once.
		/// </summary>
		static Delegate GetSetAppID_Ljava_lang_String_Handler ()
		{
			if (cb_setAppID_Ljava_lang_String_ is null)
				cb_setAppID_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetAppID_Ljava_lang_String_);
			return cb_setAppID_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the Java appID string and passes it to the virtual SetAppID.
		/// </summary>
		static void n_SetAppID_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_appID)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Facebook.Gamingservices.Cloudgaming.Internal.SDKLogger> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? appID = JNIEnv.GetString (native_appID, JniHandleOwnership.DoNotTransfer)!;
			__this.SetAppID (appID);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKLogger']/method[@name='setAppID' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setAppID", "(Ljava/lang/String;)V", "GetSetAppID_Ljava_lang_String_Handler")]
		public unsafe virtual void SetAppID (string? appID)
		{
			// Key for setAppID(String).
			const string __id = "setAppID.(Ljava/lang/String;)V";
			// A null appID gives a zero handle, which reaches Java as null.
			nint native_appID = JNIEnv.NewString (appID);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_appID);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Frees the local string reference after the call.
				JNIEnv.DeleteLocalRef (native_appID);
			}
		}

		/// <summary>
		/// Cached delegate for Java calling setSessionID.
		/// </summary>
		static Delegate? cb_setSessionID_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Returns the setSessionID callback, creating it on first request.
		/// </summary>
		static Delegate GetSetSessionID_Ljava_lang_String_Handler ()
		{
			if (cb_setSessionID_Ljava_lang_String_ is null)
				cb_setSessionID_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetSessionID_Ljava_lang_String_);
			return cb_setSessionID_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the Java sessionID string and calls the virtual SetSessionID, so a managed
		/// override receives it.
		/// </summary>
		static void n_SetSessionID_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_sessionID)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Facebook.Gamingservices.Cloudgaming.Internal.SDKLogger> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? sessionID = JNIEnv.GetString (native_sessionID, JniHandleOwnership.DoNotTransfer)!;
			__this.SetSessionID (sessionID);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKLogger']/method[@name='setSessionID' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setSessionID", "(Ljava/lang/String;)V", "GetSetSessionID_Ljava_lang_String_Handler")]
		public unsafe virtual void SetSessionID (string? sessionID)
		{
			// Key for setSessionID(String).
			const string __id = "setSessionID.(Ljava/lang/String;)V";
			// Local Java string for sessionID; a null value is sent as a zero handle.
			nint native_sessionID = JNIEnv.NewString (sessionID);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_sessionID);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Deletes the local reference once Java has returned.
				JNIEnv.DeleteLocalRef (native_sessionID);
			}
		}

		/// <summary>
		/// Cached delegate for Java calling setUserID.
		/// </summary>
		static Delegate? cb_setUserID_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Returns the setUserID callback, building it once and reusing it.
		/// </summary>
		static Delegate GetSetUserID_Ljava_lang_String_Handler ()
		{
			if (cb_setUserID_Ljava_lang_String_ is null)
				cb_setUserID_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetUserID_Ljava_lang_String_);
			return cb_setUserID_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the Java userID string and calls the virtual SetUserID.
		/// </summary>
		static void n_SetUserID_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_userID)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Facebook.Gamingservices.Cloudgaming.Internal.SDKLogger> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? userID = JNIEnv.GetString (native_userID, JniHandleOwnership.DoNotTransfer)!;
			__this.SetUserID (userID);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKLogger']/method[@name='setUserID' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setUserID", "(Ljava/lang/String;)V", "GetSetUserID_Ljava_lang_String_Handler")]
		public unsafe virtual void SetUserID (string? userID)
		{
			// Key for setUserID(String).
			const string __id = "setUserID.(Ljava/lang/String;)V";
			// Local Java string for userID; it is released in the finally block even if the call
			// throws.
			nint native_userID = JNIEnv.NewString (userID);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_userID);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Frees the local string reference.
				JNIEnv.DeleteLocalRef (native_userID);
			}
		}

		/// <summary>
		/// Single member table for this binding, pairing the Java class path with the managed type.
		/// Every property and call above reads it, and it caches method IDs under the
		/// name-plus-signature keys, so those strings must stay exact.
		/// </summary>
		private static  readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/gamingservices/cloudgaming/internal/SDKLogger", typeof (SDKLogger));
	}
}
