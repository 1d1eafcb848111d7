/*
 * Wraps a Java object that implements com/facebook/FacebookCallback so managed code can call its
 * onCancel, onError and onSuccess through JNI. The static n_ methods go the other way: they look
 * up the managed IFacebookCallback for a JNI handle and forward the call to it. The constructor
 * checks the handle's Java type and keeps the object's runtime class as a global reference. Each
 * outgoing method looks up its method ID against that class on first use and then reuses it.
 */
#nullable disable
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook;

[Register ("com/facebook/FacebookCallback", DoNotGenerateAcw = true)]
internal class IFacebookCallbackInvoker : Java.Lang.Object, IFacebookCallback {

	/// <summary>
	/// Peer data keyed on the Java interface name; java_class_ref reads that interface's class
	/// handle from it, and Validate tests against that handle.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/FacebookCallback", typeof (IFacebookCallbackInvoker));

	/// <summary>
	/// These delegates are static, so there is one per callback for the whole process; the matching
	/// Get...Handler method creates each one on first request and then reuses it.
	/// </summary>
	static Delegate cb_onCancel;
	static Delegate cb_onError_Lcom_facebook_FacebookException_;
	static Delegate cb_onSuccess_Ljava_lang_Object_;

	/// <summary>
	/// Global reference to the wrapped object's own class, not the interface class. The method IDs
	/// below are looked up against it, are cached per instance and stay zero until the first call.
	/// </summary>
	IntPtr class_ref;
	IntPtr id_onCancel;
	IntPtr id_onError_Lcom_facebook_FacebookException_;
	IntPtr id_onSuccess_Ljava_lang_Object_;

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
	/// Validate runs before the base constructor, so a handle of the wrong Java type throws before
	/// the wrapper takes it. The local class reference is promoted to a global one and then freed.
	/// </summary>
	public IFacebookCallbackInvoker (IntPtr handle, JniHandleOwnership transfer)
		: base (Validate (handle), transfer)
	{
		IntPtr localClass = JNIEnv.GetObjectClass (Handle);
		class_ref = JNIEnv.NewGlobalRef (localClass);
		JNIEnv.DeleteLocalRef (localClass);
	}

	public static IFacebookCallback GetObject (IntPtr handle, JniHandleOwnership transfer)
	{
		return Java.Lang.Object.GetObject<IFacebookCallback> (handle, transfer);
	}

	static IntPtr Validate (IntPtr handle)
	{
		if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
			throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.facebook.FacebookCallback'.");
		return handle;
	}

	/// <summary>
	/// Zeroing class_ref after deleting it keeps a second Dispose from freeing the same global
	/// reference again.
	/// </summary>
	protected override void Dispose (bool disposing)
	{
		if (class_ref != IntPtr.Zero)
			JNIEnv.DeleteGlobalRef (class_ref);
		class_ref = IntPtr.Zero;
		base.Dispose (disposing);
	}

	static Delegate GetOnCancelHandler ()
	{
		if (cb_onCancel == null)
			cb_onCancel = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_OnCancel));
		return cb_onCancel;
	}

	static void n_OnCancel (IntPtr jnienv, IntPtr native__this)
	{
		// DoNotTransfer is used because the handle belongs to the JNI caller, so the wrapper
		// looked up here must not release it.
		var target = Java.Lang.Object.GetObject<IFacebookCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		target.OnCancel ();
	}

	public void OnCancel ()
	{
		if (id_onCancel == IntPtr.Zero)
			id_onCancel = JNIEnv.GetMethodID (class_ref, "onCancel", "()V");
		JNIEnv.CallVoidMethod (Handle, id_onCancel);
	}

	static Delegate GetOnError_Lcom_facebook_FacebookException_Handler ()
	{
		if (cb_onError_Lcom_facebook_FacebookException_ == null)
			cb_onError_Lcom_facebook_FacebookException_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnError_Lcom_facebook_FacebookException_));
		return cb_onError_Lcom_facebook_FacebookException_;
	}

	static void n_OnError_Lcom_facebook_FacebookException_ (IntPtr jnienv, IntPtr native__this, IntPtr native_error)
	{
		var target = Java.Lang.Object.GetObject<IFacebookCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var error = Java.Lang.Object.GetObject<FacebookException> (native_error, JniHandleOwnership.DoNotTransfer);
		target.OnError (error);
	}

	public unsafe void OnError (FacebookException error)
	{
		if (id_onError_Lcom_facebook_FacebookException_ == IntPtr.Zero)
			id_onError_Lcom_facebook_FacebookException_ = JNIEnv.GetMethodID (class_ref, "onError", "(Lcom/facebook/FacebookException;)V");
		// A null error is passed to Java as a null reference rather than throwing.
		JValue* args = stackalloc JValue [1];
		args [0] = new JValue (error == null ? IntPtr.Zero : ((Java.Lang.Throwable) error).Handle);
		JNIEnv.CallVoidMethod (Handle, id_onError_Lcom_facebook_FacebookException_, args);
	}

	static Delegate GetOnSuccess_Ljava_lang_Object_Handler ()
	{
		if (cb_onSuccess_Ljava_lang_Object_ == null)
			cb_onSuccess_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnSuccess_Ljava_lang_Object_));
		return cb_onSuccess_Ljava_lang_Object_;
	}

	static void n_OnSuccess_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_result)
	{
		var target = Java.Lang.Object.GetObject<IFacebookCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var result = Java.Lang.Object.GetObject<Java.Lang.Object> (native_result, JniHandleOwnership.DoNotTransfer);
		target.OnSuccess (result);
	}

	public unsafe void OnSuccess (Java.Lang.Object result)
	{
		if (id_onSuccess_Ljava_lang_Object_ == IntPtr.Zero)
			id_onSuccess_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "onSuccess", "(Ljava/lang/Object;)V");
		// ToLocalJniHandle creates a local reference that this method owns. It is deleted only
		// after CallVoidMethod returns, because Java still reads it during the call.
		IntPtr resultHandle = JNIEnv.ToLocalJniHandle (result);
		JValue* args = stackalloc JValue [1];
		args [0] = new JValue (resultHandle);
		JNIEnv.CallVoidMethod (Handle, id_onSuccess_Ljava_lang_Object_, args);
		JNIEnv.DeleteLocalRef (resultHandle);
	}

}
