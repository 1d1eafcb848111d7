/*
 * Wraps a Java object that implements com/facebook/FacebookDialog so managed code can call it
 * through JNI. The calls ask whether content can be shown, show it, register a callback with or
 * without a request code, and create an ActivityResultContract. The static n_ methods go the other
 * way: from a JNI environment and raw handles they look up the managed IFacebookDialog and its
 * arguments, forward to the matching member, and turn any result back into a JNI value. Each
 * instance keeps a global reference to the wrapped object's class, and every outgoing method looks
 * up its method ID against it once and then reuses it. Delegates for the n_ methods are built once
 * and shared through static fields.
 */
#nullable disable
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using AndroidX.Activity.Result.Contract;
using Java.Interop;

namespace Com.Facebook;

[Register ("com/facebook/FacebookDialog", DoNotGenerateAcw = true)]
internal class IFacebookDialogInvoker : Java.Lang.Object, IFacebookDialog {

	/// <summary>
	/// Peer data under the interface name; java_class_ref reads that interface's class handle,
	/// which Validate uses for its instance-of test.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/FacebookDialog", typeof (IFacebookDialogInvoker));

	static Delegate cb_canShow_Ljava_lang_Object_;
	static Delegate cb_createActivityResultContractForShowingDialog_Lcom_facebook_CallbackManager_;
	static Delegate cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_;
	/// <summary>
	/// The two registerCallback overloads need separate delegates and method IDs because their JNI
	/// signatures differ: the second one has an extra int parameter.
	/// </summary>
	static Delegate cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I;
	static Delegate cb_show_Ljava_lang_Object_;

	/// <summary>
	/// Global reference to the runtime class of the wrapped object, owned by this instance and
	/// released in Dispose. Each cached method ID below stays zero until the first call of its
	/// method.
	/// </summary>
	IntPtr class_ref;
	IntPtr id_canShow_Ljava_lang_Object_;
	IntPtr id_createActivityResultContractForShowingDialog_Lcom_facebook_CallbackManager_;
	IntPtr id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_;
	IntPtr id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I;
	IntPtr id_show_Ljava_lang_Object_;

	static IntPtr java_class_ref {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	[EditorBrowsable (EditorBrowsableState.Never)]
	public override JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	[EditorBrowsable (EditorBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		get { return class_ref; }
	}

	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	[EditorBrowsable (EditorBrowsableState.Never)]
	protected override Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// The type check in Validate runs before base takes the handle, so a mismatched object raises
	/// InvalidCastException naming its Java class. GetObjectClass returns a local reference, which
	/// is promoted to a global one and freed at once.
	/// </summary>
	public IFacebookDialogInvoker (IntPtr handle, JniHandleOwnership transfer)
		: base (Validate (handle), transfer)
	{
		IntPtr localClass = JNIEnv.GetObjectClass (Handle);
		class_ref = JNIEnv.NewGlobalRef (localClass);
		JNIEnv.DeleteLocalRef (localClass);
	}

	/// <summary>
	/// Returns the managed peer for the handle, typed as IFacebookDialog, and passes the ownership
	/// mode through unchanged.
	/// </summary>
	public static IFacebookDialog GetObject (IntPtr handle, JniHandleOwnership transfer)
	{
		return Java.Lang.Object.GetObject<IFacebookDialog> (handle, transfer);
	}

	static IntPtr Validate (IntPtr handle)
	{
		if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
			throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.facebook.FacebookDialog'.");
		return handle;
	}

	/// <summary>
	/// class_ref is zeroed after release so that a repeated Dispose does not delete it again.
	/// </summary>
	protected override void Dispose (bool disposing)
	{
		if (class_ref != IntPtr.Zero)
			JNIEnv.DeleteGlobalRef (class_ref);
		class_ref = IntPtr.Zero;
		base.Dispose (disposing);
	}

	static Delegate GetCanShow_Ljava_lang_Object_Handler ()
	{
		if (cb_canShow_Ljava_lang_Object_ == null)
			cb_canShow_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_Z (n_CanShow_Ljava_lang_Object_));
		return cb_canShow_Ljava_lang_Object_;
	}

	static bool n_CanShow_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_content)
	{
		var target = Java.Lang.Object.GetObject<IFacebookDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// The content arrives as a plain Java object, so it is wrapped as Java.Lang.Object with no
		// narrower type.
		var content = Java.Lang.Object.GetObject<Java.Lang.Object> (native_content, JniHandleOwnership.DoNotTransfer);
		return target.CanShow (content);
	}

	/// <summary>
	/// Content goes through ToLocalJniHandle, which gives a new local reference owned here. The
	/// boolean result is stored first and the reference is deleted only after the Java call has
	/// returned.
	/// </summary>
	public unsafe bool CanShow (Java.Lang.Object content)
	{
		if (id_canShow_Ljava_lang_Object_ == IntPtr.Zero)
			id_canShow_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "canShow", "(Ljava/lang/Object;)Z");
		IntPtr contentHandle = JNIEnv.ToLocalJniHandle (content);
		JValue* args = stackalloc JValue [1];
		args [0] = new JValue (contentHandle);
		bool result = JNIEnv.CallBooleanMethod (Handle, id_canShow_Ljava_lang_Object_, args);
		JNIEnv.DeleteLocalRef (contentHandle);
		return result;
	}

	static Delegate GetCreateActivityResultContractForShowingDialog_Lcom_facebook_CallbackManager_Handler ()
	{
		if (cb_createActivityResultContractForShowingDialog_Lcom_facebook_CallbackManager_ == null)
			cb_createActivityResultContractForShowingDialog_Lcom_facebook_CallbackManager_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_CreateActivityResultContractForShowingDialog_Lcom_facebook_CallbackManager_));
		return cb_createActivityResultContractForShowingDialog_Lcom_facebook_CallbackManager_;
	}

	static IntPtr n_CreateActivityResultContractForShowingDialog_Lcom_facebook_CallbackManager_ (IntPtr jnienv, IntPtr native__this, IntPtr native_callbackManager)
	{
		var target = Java.Lang.Object.GetObject<IFacebookDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var callbackManager = Java.Lang.Object.GetObject<ICallbackManager> (native_callbackManager, JniHandleOwnership.DoNotTransfer);
		// The returned contract becomes a new local reference for the JNI caller to receive; a
		// null contract becomes a null handle.
		return JNIEnv.ToLocalJniHandle (target.CreateActivityResultContractForShowingDialog (callbackManager));
	}

	public unsafe ActivityResultContract CreateActivityResultContractForShowingDialog (ICallbackManager callbackManager)
	{
		if (id_createActivityResultContractForShowingDialog_Lcom_facebook_CallbackManager_ == IntPtr.Zero)
			id_createActivityResultContractForShowingDialog_Lcom_facebook_CallbackManager_ = JNIEnv.GetMethodID (class_ref, "createActivityResultContractForShowingDialog", "(Lcom/facebook/CallbackManager;)Landroidx/activity/result/contract/ActivityResultContract;");
		JValue* args = stackalloc JValue [1];
		// The interface argument is cast to Java.Lang.Object to reach its Handle, and null is sent
		// as a null Java reference. No new reference is created, so nothing needs deleting after
		// the call.
		args [0] = new JValue (callbackManager == null ? IntPtr.Zero : ((Java.Lang.Object) callbackManager).Handle);
		IntPtr returned = JNIEnv.CallObjectMethod (Handle, id_createActivityResultContractForShowingDialog_Lcom_facebook_CallbackManager_, args);
		// TransferLocalRef hands the returned local reference to the wrapper, which then owns its
		// release; a null return gives a null result.
		return Java.Lang.Object.GetObject<ActivityResultContract> (returned, JniHandleOwnership.TransferLocalRef);
	}

	static Delegate GetRegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_Handler ()
	{
		if (cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_ == null)
			cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_V (n_RegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_));
		return cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_;
	}

	static void n_RegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_callbackManager, IntPtr native__callback)
	{
		var target = Java.Lang.Object.GetObject<IFacebookDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var callbackManager = Java.Lang.Object.GetObject<ICallbackManager> (native_callbackManager, JniHandleOwnership.DoNotTransfer);
		// Each handle is wrapped with DoNotTransfer because the references stay owned by the JNI
		// caller.
		var callback = Java.Lang.Object.GetObject<IFacebookCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
		target.RegisterCallback (callbackManager, callback);
	}

	public unsafe void RegisterCallback (ICallbackManager callbackManager, IFacebookCallback callback)
	{
		if (id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_ == IntPtr.Zero)
			id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_ = JNIEnv.GetMethodID (class_ref, "registerCallback", "(Lcom/facebook/CallbackManager;Lcom/facebook/FacebookCallback;)V");
		JValue* args = stackalloc JValue [2];
		args [0] = new JValue (callbackManager == null ? IntPtr.Zero : ((Java.Lang.Object) callbackManager).Handle);
		args [1] = new JValue (callback == null ? IntPtr.Zero : ((Java.Lang.Object) callback).Handle);
		JNIEnv.CallVoidMethod (Handle, id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_, args);
	}

	static Delegate GetRegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_IHandler ()
	{
		if (cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I == null)
			cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLLI_V (n_RegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I));
		return cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I;
	}

	/// <summary>
	/// requestCode arrives as a plain int, so it is passed on unchanged while the two object
	/// handles are wrapped.
	/// </summary>
	static void n_RegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I (IntPtr jnienv, IntPtr native__this, IntPtr native_callbackManager, IntPtr native__callback, int requestCode)
	{
		var target = Java.Lang.Object.GetObject<IFacebookDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var callbackManager = Java.Lang.Object.GetObject<ICallbackManager> (native_callbackManager, JniHandleOwnership.DoNotTransfer);
		var callback = Java.Lang.Object.GetObject<IFacebookCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
		target.RegisterCallback (callbackManager, callback, requestCode);
	}

	public unsafe void RegisterCallback (ICallbackManager callbackManager, IFacebookCallback callback, int requestCode)
	{
		if (id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I == IntPtr.Zero)
			id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I = JNIEnv.GetMethodID (class_ref, "registerCallback", "(Lcom/facebook/CallbackManager;Lcom/facebook/FacebookCallback;I)V");
		// Three slots hold the two object handles followed by requestCode, which is stored
		// directly as a JNI int.
		JValue* args = stackalloc JValue [3];
		args [0] = new JValue (callbackManager == null ? IntPtr.Zero : ((Java.Lang.Object) callbackManager).Handle);
		args [1] = new JValue (callback == null ? IntPtr.Zero : ((Java.Lang.Object) callback).Handle);
		args [2] = new JValue (requestCode);
		JNIEnv.CallVoidMethod (Handle, id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I, args);
	}

	static Delegate GetShow_Ljava_lang_Object_Handler ()
	{
		if (cb_show_Ljava_lang_Object_ == null)
			cb_show_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_Show_Ljava_lang_Object_));
		return cb_show_Ljava_lang_Object_;
	}

	static void n_Show_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_content)
	{
		var target = Java.Lang.Object.GetObject<IFacebookDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var content = Java.Lang.Object.GetObject<Java.Lang.Object> (native_content, JniHandleOwnership.DoNotTransfer);
		target.Show (content);
	}

	public unsafe void Show (Java.Lang.Object content)
	{
		if (id_show_Ljava_lang_Object_ == IntPtr.Zero)
			id_show_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "show", "(Ljava/lang/Object;)V");
		// Works the same way as CanShow: the local reference for content stays valid during the
		// Java call and is freed after it returns.
		IntPtr contentHandle = JNIEnv.ToLocalJniHandle (content);
		JValue* args = stackalloc JValue [1];
		args [0] = new JValue (contentHandle);
		JNIEnv.CallVoidMethod (Handle, id_show_Ljava_lang_Object_, args);
		JNIEnv.DeleteLocalRef (contentHandle);
	}

}
