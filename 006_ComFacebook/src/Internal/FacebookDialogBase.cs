/*
 * Wraps the Java class com/facebook/internal/FacebookDialogBase and its nested Companion and
 * ModeHandler classes so .NET code can construct, call and subclass them over JNI. Calls going
 * from .NET to Java pass through each class's static _members table. That table looks up a Java
 * field, constructor or method by name plus JNI descriptor and invokes it on the Java object
 * behind Handle. Calls going from Java to .NET overrides arrive through static n_ callbacks, whose
 * delegates are built on first use by the connector methods named in each Register attribute and
 * cached in the matching cb_ field. A constructor must bind a Java object to Handle before any
 * instance member is used. Object arguments are kept alive until each Java call returns.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Internal {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase']"
	[global::Android.Runtime.Register ("com/facebook/internal/FacebookDialogBase", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new global::System.String [] {"CONTENT","RESULT"})]
	public abstract partial class FacebookDialogBase : global::Java.Lang.Object, global::Com.Facebook.IFacebookDialog {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase']/field[@name='BASE_AUTOMATIC_MODE']"
		[Register ("BASE_AUTOMATIC_MODE")]
		public static unsafe global::Java.Lang.Object BaseAutomaticMode {
			// Reads the static Java field on every access instead of caching it. The JNI local
			// reference from the lookup goes to the wrapper with TransferLocalRef, so the wrapper
			// takes ownership and this getter releases nothing itself. The trailing ! only quiets
			// nullable analysis and does not check the value.
			get {
				// The lookup key is the Java field name, a dot, then its JNI type descriptor. Both
				// halves must match the Java class exactly, or the field lookup fails at run time.
				const string __id = "BASE_AUTOMATIC_MODE.Ljava/lang/Object;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase']/field[@name='Companion']"
		[Register ("Companion")]
		public static unsafe global::Com.Facebook.Internal.FacebookDialogBase.Companion? CompanionField {
			// Uses the same read pattern as BaseAutomaticMode, but the value is wrapped as the
			// nested Companion type and may come back null. Kotlin publishes a companion object as
			// a static field named Companion, so the name and descriptor point at the
			// FacebookDialogBase$Companion class.
			get {
				const string __id = "Companion.Lcom/facebook/internal/FacebookDialogBase$Companion;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FacebookDialogBase.Companion> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Per-class table of JNI lookups for FacebookDialogBase, keyed by the Java class name and
		// tied to this managed type. Every field, constructor and method call in the outer class
		// resolves through it. Each nested class keeps its own table because it maps to a
		// different Java class.
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/internal/FacebookDialogBase", typeof (FacebookDialogBase));
		// Exposes the raw JNI class handle held by the table. The new modifier hides the base
		// member of the same name, so asking this type for class_ref yields the FacebookDialogBase
		// class.
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		// Returning this class's table lets the base Java.Lang.Object machinery resolve members
		// against com/facebook/internal/FacebookDialogBase rather than a base class.
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		// Together with ThresholdType, tells the runtime which Java class and managed type this
		// wrapper level stands for. The runtime uses this to tell a plain wrapper instance apart
		// from a managed subclass.
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Wraps a Java object that already exists. The transfer argument says whether this wrapper
		// takes over the given reference or leaves it with the caller. The runtime uses this form
		// when a Java reference of this type has to be surfaced in .NET.
		protected FacebookDialogBase (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase']/constructor[@name='FacebookDialogBase' and count(parameter)=2 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='int']]"
		[Register (".ctor", "(Landroid/app/Activity;I)V", "")]
		protected unsafe FacebookDialogBase (global::Android.App.Activity? activity, int requestCode) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// For constructors the lookup key is only the JNI signature: an Activity and an int,
			// returning void.
			const string __id = "(Landroid/app/Activity;I)V";

			// A non-zero Handle here means a Java object is already bound to this managed peer.
			// The constructor returns rather than creating a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			// The try/finally exists for the GC.KeepAlive below. The argument array holds only
			// activity's raw handle, so without it the managed Activity could be collected, and
			// its Java reference released, before the Java constructor finishes.
			try {
				// Argument slots must follow the signature order: slot 0 is the Activity and slot
				// 1 is the int request code.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null activity is passed to Java as a null reference, not rejected here.
				__args [0] = new JniArgumentValue (activity == null ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				__args [1] = new JniArgumentValue (requestCode);
				// Creation is split in two steps. StartCreateInstance obtains the Java object for
				// the runtime type from GetType(), which may be a managed subclass, and
				// FinishCreateInstance completes construction. SetHandle sits between them so that
				// a callback into an overridden method, made while the Java constructor runs, can
				// already find this managed peer.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				// TransferLocalRef hands the new local reference to this object, which then owns
				// its Java instance reference.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				GC.KeepAlive (activity);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase']/constructor[@name='FacebookDialogBase' and count(parameter)=2 and parameter[1][@type='com.facebook.internal.FragmentWrapper'] and parameter[2][@type='int']]"
		[Register (".ctor", "(Lcom/facebook/internal/FragmentWrapper;I)V", "")]
		protected unsafe FacebookDialogBase (global::Com.Facebook.Internal.FragmentWrapper? fragmentWrapper, int requestCode) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same creation sequence as the Activity constructor, but with a FragmentWrapper host.
			// The lookup key differs only in the first parameter's descriptor.
			const string __id = "(Lcom/facebook/internal/FragmentWrapper;I)V";

			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null fragmentWrapper likewise becomes a null Java reference.
				__args [0] = new JniArgumentValue (fragmentWrapper == null ? IntPtr.Zero : ((global::Java.Lang.Object) fragmentWrapper).Handle);
				__args [1] = new JniArgumentValue (requestCode);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				GC.KeepAlive (fragmentWrapper);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase']/constructor[@name='FacebookDialogBase' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register (".ctor", "(I)V", "")]
		protected unsafe FacebookDialogBase (int requestCode) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Host-less constructor that takes only the request code. It has no object arguments
			// to keep alive, so it needs no try/finally.
			const string __id = "(I)V";

			if (Handle != IntPtr.Zero)
				return;

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (requestCode);
			// Same Start, SetHandle, Finish order as the other constructors, for the same reason.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		}

		// Cache for the delegate Java calls when getOrderedModeHandlers runs on a managed
		// subclass. It stays null until the connector below first runs.
		static Delegate? cb_getOrderedModeHandlers;
#pragma warning disable 0169
		// Connector named in the Register attribute on OrderedModeHandlers; the runtime calls it
		// when registering native methods for a managed subclass. It builds the wrapped delegate
		// once and reuses it afterwards. There is no lock, so two threads arriving first may each
		// build one, and the last assignment is kept.
		static Delegate GetGetOrderedModeHandlersHandler ()
		{
			if (cb_getOrderedModeHandlers == null)
				cb_getOrderedModeHandlers = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetOrderedModeHandlers);
			return cb_getOrderedModeHandlers;
		}

		// Entry point Java reaches when it calls getOrderedModeHandlers on a managed subclass. It
		// finds the managed peer for the borrowed this reference (DoNotTransfer, so nothing is
		// released) and reads the subclass's OrderedModeHandlers. It then converts that managed
		// list into a Java list local reference that is returned to Java.
		static IntPtr n_GetOrderedModeHandlers (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Facebook.Internal.FacebookDialogBase __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FacebookDialogBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JavaList.ToLocalJniHandle (__this.OrderedModeHandlers);
		}
#pragma warning restore 0169

		// Has no body on the .NET side, so a managed subclass must supply the list. Java obtains
		// it only through n_GetOrderedModeHandlers above.
		protected abstract System.Collections.IList OrderedModeHandlers {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase']/method[@name='getOrderedModeHandlers' and count(parameter)=0]"
			[Register ("getOrderedModeHandlers", "()Ljava/util/List;", "GetGetOrderedModeHandlersHandler")]
			get;
		}

		// Both accessors use nonvirtual calls. They always run FacebookDialogBase's own Java
		// getRequestCode and setRequestCode, never a Java override in a subclass.
		public unsafe int RequestCode {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase']/method[@name='getRequestCode' and count(parameter)=0]"
			[Register ("getRequestCode", "()I", "")]
			get {
				const string __id = "getRequestCode.()I";
				// null is passed as the argument array because the Java getter takes no
				// parameters.
				return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase']/method[@name='setRequestCode' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setRequestCode", "(I)V", "")]
			set {
				const string __id = "setRequestCode.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The int is copied straight into the argument slot; a value type needs no
				// reference handling or KeepAlive.
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		// Holds the delegate for Java calls to canShow on managed subclasses; the connector below
		// builds it on demand.
		static Delegate? cb_canShow_Ljava_lang_Object_;
#pragma warning disable 0169
		// Same build-once-and-cache pattern, without a lock, as the other connectors.
		static Delegate GetCanShow_Ljava_lang_Object_Handler ()
		{
			if (cb_canShow_Ljava_lang_Object_ == null)
				cb_canShow_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_CanShow_Ljava_lang_Object_);
			return cb_canShow_Ljava_lang_Object_;
		}

		// Java-to-.NET path for canShow. Both incoming references are borrowed (DoNotTransfer), so
		// the wrappers neither own nor free them. The managed CanShow result is returned to Java
		// as a JNI boolean.
		static bool n_CanShow_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_content)
		{
			global::Com.Facebook.Internal.FacebookDialogBase __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FacebookDialogBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object? content = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_content, JniHandleOwnership.DoNotTransfer);
			return __this.CanShow (content);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase']/method[@name='canShow' and count(parameter)=1 and parameter[1][@type='T']]"
		[Register ("canShow", "(Ljava/lang/Object;)Z", "GetCanShow_Ljava_lang_Object_Handler")]
		public virtual unsafe bool CanShow (global::Java.Lang.Object? content)
		{
			const string __id = "canShow.(Ljava/lang/Object;)Z";
			// content becomes a fresh local reference owned by this method, which is why the
			// finally block deletes it. Most other object arguments in this file go by their
			// existing Handle and need no delete.
			IntPtr native_content = JNIEnv.ToLocalJniHandle (content);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_content);
				// Virtual invocation dispatches normally in Java for a plain wrapper. For a
				// managed subclass, the runtime calls the Java base implementation nonvirtually,
				// so an override that calls base.CanShow does not loop back into itself.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
				// Deleting the local reference in finally frees it even when the Java call throws,
				// so local references do not pile up across many calls in one JNI frame.
				JNIEnv.DeleteLocalRef (native_content);
				GC.KeepAlive (content);
			}
		}

		// Cache for the canShowImpl callback delegate.
		static Delegate? cb_canShowImpl_Ljava_lang_Object_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetCanShowImpl_Ljava_lang_Object_Ljava_lang_Object_Handler ()
		{
			if (cb_canShowImpl_Ljava_lang_Object_Ljava_lang_Object_ == null)
				cb_canShowImpl_Ljava_lang_Object_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_CanShowImpl_Ljava_lang_Object_Ljava_lang_Object_);
			return cb_canShowImpl_Ljava_lang_Object_Ljava_lang_Object_;
		}

		// Forwards a Java canShowImpl call to the managed override, wrapping both content and mode
		// as borrowed references.
		static bool n_CanShowImpl_Ljava_lang_Object_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_content, IntPtr native_mode)
		{
			global::Com.Facebook.Internal.FacebookDialogBase __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FacebookDialogBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object? content = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_content, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object? mode = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_mode, JniHandleOwnership.DoNotTransfer);
			return __this.CanShowImpl (content, mode);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase']/method[@name='canShowImpl' and count(parameter)=2 and parameter[1][@type='T'] and parameter[2][@type='Ljava.lang.Object;']]"
		[Register ("canShowImpl", "(Ljava/lang/Object;Ljava/lang/Object;)Z", "GetCanShowImpl_Ljava_lang_Object_Ljava_lang_Object_Handler")]
		protected virtual unsafe bool CanShowImpl (global::Java.Lang.Object? content, global::Java.Lang.Object? mode)
		{
			const string __id = "canShowImpl.(Ljava/lang/Object;Ljava/lang/Object;)Z";
			IntPtr native_content = JNIEnv.ToLocalJniHandle (content);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_content);
				// Unlike content, mode is passed by its existing Handle with no new local
				// reference, so only content is deleted below. A null mode becomes a null Java
				// reference.
				__args [1] = new JniArgumentValue (mode == null ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
				// Follows the same virtual-versus-base dispatch rule as CanShow.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_content);
				GC.KeepAlive (content);
				GC.KeepAlive (mode);
			}
		}

		// Cache for the callback of the one-argument createActivityResultContractForShowingDialog.
		static Delegate? cb_createActivityResultContractForShowingDialog_Lcom_facebook_CallbackManager_;
#pragma warning disable 0169
		static Delegate GetCreateActivityResultContractForShowingDialog_Lcom_facebook_CallbackManager_Handler ()
		{
			if (cb_createActivityResultContractForShowingDialog_Lcom_facebook_CallbackManager_ == null)
				cb_createActivityResultContractForShowingDialog_Lcom_facebook_CallbackManager_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateActivityResultContractForShowingDialog_Lcom_facebook_CallbackManager_);
			return cb_createActivityResultContractForShowingDialog_Lcom_facebook_CallbackManager_;
		}

		// Calls the managed override with the borrowed callback manager, then returns the
		// resulting contract to Java as a new local reference.
		static IntPtr n_CreateActivityResultContractForShowingDialog_Lcom_facebook_CallbackManager_ (IntPtr jnienv, IntPtr native__this, IntPtr native_callbackManager)
		{
			global::Com.Facebook.Internal.FacebookDialogBase __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FacebookDialogBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Facebook.ICallbackManager? callbackManager = global::Java.Lang.Object.GetObject<global::Com.Facebook.ICallbackManager> (native_callbackManager, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CreateActivityResultContractForShowingDialog (callbackManager));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase']/method[@name='createActivityResultContractForShowingDialog' and count(parameter)=1 and parameter[1][@type='com.facebook.CallbackManager']]"
		[Register ("createActivityResultContractForShowingDialog", "(Lcom/facebook/CallbackManager;)Landroidx/activity/result/contract/ActivityResultContract;", "GetCreateActivityResultContractForShowingDialog_Lcom_facebook_CallbackManager_Handler")]
		public virtual unsafe global::AndroidX.Activity.Result.Contract.ActivityResultContract CreateActivityResultContractForShowingDialog (global::Com.Facebook.ICallbackManager? callbackManager)
		{
			const string __id = "createActivityResultContractForShowingDialog.(Lcom/facebook/CallbackManager;)Landroidx/activity/result/contract/ActivityResultContract;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (callbackManager == null ? IntPtr.Zero : ((global::Java.Lang.Object) callbackManager).Handle);
				// Virtual call, so a subclass override runs. The returned local reference is
				// handed to the wrapper with TransferLocalRef.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::AndroidX.Activity.Result.Contract.ActivityResultContract> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				GC.KeepAlive (callbackManager);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase']/method[@name='createActivityResultContractForShowingDialog' and count(parameter)=2 and parameter[1][@type='com.facebook.CallbackManager'] and parameter[2][@type='T']]"
		[Register ("createActivityResultContractForShowingDialog", "(Lcom/facebook/CallbackManager;Ljava/lang/Object;)Landroidx/activity/result/contract/ActivityResultContract;", "")]
		protected unsafe global::AndroidX.Activity.Result.Contract.ActivityResultContract CreateActivityResultContractForShowingDialog (global::Com.Facebook.ICallbackManager? callbackManager, global::Java.Lang.Object? mode)
		{
			// Two-argument overload that also takes a mode. It is protected and non-virtual, and
			// its Register attribute names no connector, so Java calls to it are never routed to
			// .NET code.
			const string __id = "createActivityResultContractForShowingDialog.(Lcom/facebook/CallbackManager;Ljava/lang/Object;)Landroidx/activity/result/contract/ActivityResultContract;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (callbackManager == null ? IntPtr.Zero : ((global::Java.Lang.Object) callbackManager).Handle);
				__args [1] = new JniArgumentValue (mode == null ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
				// Nonvirtual call that always runs FacebookDialogBase's Java implementation of
				// this overload.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::AndroidX.Activity.Result.Contract.ActivityResultContract> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				GC.KeepAlive (callbackManager);
				GC.KeepAlive (mode);
			}
		}

		// Cache for the createBaseAppCall callback delegate.
		static Delegate? cb_createBaseAppCall;
#pragma warning disable 0169
		static Delegate GetCreateBaseAppCallHandler ()
		{
			if (cb_createBaseAppCall == null)
				cb_createBaseAppCall = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_CreateBaseAppCall);
			return cb_createBaseAppCall;
		}

		// Java reaches the managed CreateBaseAppCall through this method. The returned AppCall
		// goes back to Java as a local reference, or as a zero handle when it is null.
		static IntPtr n_CreateBaseAppCall (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Facebook.Internal.FacebookDialogBase __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FacebookDialogBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.CreateBaseAppCall ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase']/method[@name='createBaseAppCall' and count(parameter)=0]"
		[Register ("createBaseAppCall", "()Lcom/facebook/internal/AppCall;", "GetCreateBaseAppCallHandler")]
		protected abstract global::Com.Facebook.Internal.AppCall? CreateBaseAppCall ();

		// Cache for the two-argument registerCallback callback delegate.
		static Delegate? cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_;
#pragma warning disable 0169
		static Delegate GetRegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_Handler ()
		{
			if (cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_ == null)
				cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_RegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_);
			return cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_;
		}

		// Java-to-.NET path for registerCallback(CallbackManager, FacebookCallback). Both
		// arguments arrive as borrowed references and are wrapped as their interface types before
		// the managed method runs.
		static void n_RegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_callbackManager, IntPtr native__callback)
		{
			global::Com.Facebook.Internal.FacebookDialogBase __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FacebookDialogBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Facebook.ICallbackManager? callbackManager = global::Java.Lang.Object.GetObject<global::Com.Facebook.ICallbackManager> (native_callbackManager, JniHandleOwnership.DoNotTransfer);
			global::Com.Facebook.IFacebookCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Facebook.IFacebookCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
			__this.RegisterCallback (callbackManager, callback);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase']/method[@name='registerCallback' and count(parameter)=2 and parameter[1][@type='com.facebook.CallbackManager'] and parameter[2][@type='com.facebook.FacebookCallback&lt;RESULT&gt;']]"
		[Register ("registerCallback", "(Lcom/facebook/CallbackManager;Lcom/facebook/FacebookCallback;)V", "GetRegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_Handler")]
		public virtual unsafe void RegisterCallback (global::Com.Facebook.ICallbackManager? callbackManager, global::Com.Facebook.IFacebookCallback? callback)
		{
			const string __id = "registerCallback.(Lcom/facebook/CallbackManager;Lcom/facebook/FacebookCallback;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Both arguments are passed by their existing Handle, and a null for either
				// becomes a null Java reference. The KeepAlive calls below keep the managed
				// wrappers reachable until the call returns.
				__args [0] = new JniArgumentValue (callbackManager == null ? IntPtr.Zero : ((global::Java.Lang.Object) callbackManager).Handle);
				__args [1] = new JniArgumentValue (callback == null ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// Virtual call, following the same subclass rule as CanShow.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (callbackManager);
				GC.KeepAlive (callback);
			}
		}

		static Delegate? cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I;
#pragma warning disable 0169
		static Delegate GetRegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_IHandler ()
		{
			if (cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I == null)
				cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, int>) n_RegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I);
			return cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I;
		}

		// The extra int request code arrives by value and is passed straight to the managed
		// overload.
		static void n_RegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I (IntPtr jnienv, IntPtr native__this, IntPtr native_callbackManager, IntPtr native__callback, int requestCode)
		{
			global::Com.Facebook.Internal.FacebookDialogBase __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FacebookDialogBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Facebook.ICallbackManager? callbackManager = global::Java.Lang.Object.GetObject<global::Com.Facebook.ICallbackManager> (native_callbackManager, JniHandleOwnership.DoNotTransfer);
			global::Com.Facebook.IFacebookCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Facebook.IFacebookCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
			__this.RegisterCallback (callbackManager, callback, requestCode);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase']/method[@name='registerCallback' and count(parameter)=3 and parameter[1][@type='com.facebook.CallbackManager'] and parameter[2][@type='com.facebook.FacebookCallback&lt;RESULT&gt;'] and parameter[3][@type='int']]"
		[Register ("registerCallback", "(Lcom/facebook/CallbackManager;Lcom/facebook/FacebookCallback;I)V", "GetRegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_IHandler")]
		public virtual unsafe void RegisterCallback (global::Com.Facebook.ICallbackManager? callbackManager, global::Com.Facebook.IFacebookCallback? callback, int requestCode)
		{
			const string __id = "registerCallback.(Lcom/facebook/CallbackManager;Lcom/facebook/FacebookCallback;I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (callbackManager == null ? IntPtr.Zero : ((global::Java.Lang.Object) callbackManager).Handle);
				__args [1] = new JniArgumentValue (callback == null ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// Slot order follows the descriptor: manager, callback, then the int request code,
				// which needs no KeepAlive.
				__args [2] = new JniArgumentValue (requestCode);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (callbackManager);
				GC.KeepAlive (callback);
			}
		}

		// Cache for the registerCallbackImpl callback delegate.
		static Delegate? cb_registerCallbackImpl_Lcom_facebook_internal_CallbackManagerImpl_Lcom_facebook_FacebookCallback_;
#pragma warning disable 0169
		static Delegate GetRegisterCallbackImpl_Lcom_facebook_internal_CallbackManagerImpl_Lcom_facebook_FacebookCallback_Handler ()
		{
			if (cb_registerCallbackImpl_Lcom_facebook_internal_CallbackManagerImpl_Lcom_facebook_FacebookCallback_ == null)
				cb_registerCallbackImpl_Lcom_facebook_internal_CallbackManagerImpl_Lcom_facebook_FacebookCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_RegisterCallbackImpl_Lcom_facebook_internal_CallbackManagerImpl_Lcom_facebook_FacebookCallback_);
			return cb_registerCallbackImpl_Lcom_facebook_internal_CallbackManagerImpl_Lcom_facebook_FacebookCallback_;
		}

		// The first argument is wrapped as the concrete CallbackManagerImpl class, not the
		// ICallbackManager interface, matching the Java parameter type in the descriptor.
		// RegisterCallbackImpl has no .NET body, so this callback lands in a managed subclass's
		// implementation.
		static void n_RegisterCallbackImpl_Lcom_facebook_internal_CallbackManagerImpl_Lcom_facebook_FacebookCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_callbackManager, IntPtr native__callback)
		{
			global::Com.Facebook.Internal.FacebookDialogBase __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FacebookDialogBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Facebook.Internal.CallbackManagerImpl? callbackManager = global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.CallbackManagerImpl> (native_callbackManager, JniHandleOwnership.DoNotTransfer);
			global::Com.Facebook.IFacebookCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Facebook.IFacebookCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
			__this.RegisterCallbackImpl (callbackManager, callback);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase']/method[@name='registerCallbackImpl' and count(parameter)=2 and parameter[1][@type='com.facebook.internal.CallbackManagerImpl'] and parameter[2][@type='com.facebook.FacebookCallback&lt;RESULT&gt;']]"
		[Register ("registerCallbackImpl", "(Lcom/facebook/internal/CallbackManagerImpl;Lcom/facebook/FacebookCallback;)V", "GetRegisterCallbackImpl_Lcom_facebook_internal_CallbackManagerImpl_Lcom_facebook_FacebookCallback_Handler")]
		protected abstract void RegisterCallbackImpl (global::Com.Facebook.Internal.CallbackManagerImpl? callbackManager, global::Com.Facebook.IFacebookCallback? callback);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase']/method[@name='setCallbackManager' and count(parameter)=1 and parameter[1][@type='com.facebook.CallbackManager']]"
		[Register ("setCallbackManager", "(Lcom/facebook/CallbackManager;)V", "")]
		public unsafe void SetCallbackManager (global::Com.Facebook.ICallbackManager? callbackManager)
		{
			const string __id = "setCallbackManager.(Lcom/facebook/CallbackManager;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (callbackManager == null ? IntPtr.Zero : ((global::Java.Lang.Object) callbackManager).Handle);
				// Nonvirtual call to FacebookDialogBase's own setCallbackManager. Its Register
				// attribute has an empty connector, so Java offers no override hook for it.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (callbackManager);
			}
		}

		// Cache for the show callback delegate.
		static Delegate? cb_show_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetShow_Ljava_lang_Object_Handler ()
		{
			if (cb_show_Ljava_lang_Object_ == null)
				cb_show_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Show_Ljava_lang_Object_);
			return cb_show_Ljava_lang_Object_;
		}

		// Forwards a Java show call to the managed Show override, with content as a borrowed
		// reference.
		static void n_Show_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_content)
		{
			global::Com.Facebook.Internal.FacebookDialogBase __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FacebookDialogBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object? content = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_content, JniHandleOwnership.DoNotTransfer);
			__this.Show (content);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase']/method[@name='show' and count(parameter)=1 and parameter[1][@type='T']]"
		[Register ("show", "(Ljava/lang/Object;)V", "GetShow_Ljava_lang_Object_Handler")]
		public virtual unsafe void Show (global::Java.Lang.Object? content)
		{
			const string __id = "show.(Ljava/lang/Object;)V";
			// As in CanShow, content gets its own local reference, which the finally block
			// deletes.
			IntPtr native_content = JNIEnv.ToLocalJniHandle (content);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_content);
				// Virtual void call. For a managed subclass the runtime runs the Java base show,
				// so base.Show called from an override reaches Java.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_content);
				GC.KeepAlive (content);
			}
		}

		// Cache for the showImpl callback delegate.
		static Delegate? cb_showImpl_Ljava_lang_Object_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetShowImpl_Ljava_lang_Object_Ljava_lang_Object_Handler ()
		{
			if (cb_showImpl_Ljava_lang_Object_Ljava_lang_Object_ == null)
				cb_showImpl_Ljava_lang_Object_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_ShowImpl_Ljava_lang_Object_Ljava_lang_Object_);
			return cb_showImpl_Ljava_lang_Object_Ljava_lang_Object_;
		}

		// Java-to-.NET path for showImpl, wrapping both content and mode as borrowed references.
		static void n_ShowImpl_Ljava_lang_Object_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_content, IntPtr native_mode)
		{
			global::Com.Facebook.Internal.FacebookDialogBase __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FacebookDialogBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object? content = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_content, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object? mode = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_mode, JniHandleOwnership.DoNotTransfer);
			__this.ShowImpl (content, mode);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase']/method[@name='showImpl' and count(parameter)=2 and parameter[1][@type='T'] and parameter[2][@type='Ljava.lang.Object;']]"
		[Register ("showImpl", "(Ljava/lang/Object;Ljava/lang/Object;)V", "GetShowImpl_Ljava_lang_Object_Ljava_lang_Object_Handler")]
		protected virtual unsafe void ShowImpl (global::Java.Lang.Object? content, global::Java.Lang.Object? mode)
		{
			const string __id = "showImpl.(Ljava/lang/Object;Ljava/lang/Object;)V";
			IntPtr native_content = JNIEnv.ToLocalJniHandle (content);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_content);
				// Only content gets a new local reference. mode goes by its existing Handle, so
				// only native_content is deleted in finally.
				__args [1] = new JniArgumentValue (mode == null ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_content);
				GC.KeepAlive (content);
				GC.KeepAlive (mode);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase']/method[@name='startActivityForResult' and count(parameter)=2 and parameter[1][@type='android.content.Intent'] and parameter[2][@type='int']]"
		[Register ("startActivityForResult", "(Landroid/content/Intent;I)V", "")]
		protected unsafe void StartActivityForResult (global::Android.Content.Intent? intent, int requestCode)
		{
			// Protected, nonvirtual call into FacebookDialogBase's Java startActivityForResult.
			// The intent goes by its Handle and the request code by value. No callback exists, so
			// .NET cannot override it.
			const string __id = "startActivityForResult.(Landroid/content/Intent;I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (intent == null ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
				__args [1] = new JniArgumentValue (requestCode);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (intent);
			}
		}

		// Nonvirtual getter that calls getActivityContext. Its result is nullable, and a zero
		// handle from Java comes back as null.
		protected unsafe global::Android.App.Activity? ActivityContext {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase']/method[@name='getActivityContext' and count(parameter)=0]"
			[Register ("getActivityContext", "()Landroid/app/Activity;", "")]
			get {
				const string __id = "getActivityContext.()Landroid/app/Activity;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Android.App.Activity> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.Register ("com/facebook/internal/FacebookDialogBase$Companion", DoNotGenerateAcw=true)]
		public sealed partial class Companion : global::Java.Lang.Object {
			/// <summary>
			/// Companion keeps its own lookup table, keyed by the nested Java class name
			/// FacebookDialogBase$Companion.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/internal/FacebookDialogBase$Companion", typeof (Companion));
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal wrap-existing constructor. Outside code cannot wrap a raw handle as
			/// Companion, but the runtime can when reading CompanionField.
			/// </summary>
			internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase.Companion']/constructor[@name='FacebookDialogBase.Companion' and count(parameter)=1 and parameter[1][@type='kotlin.jvm.internal.DefaultConstructorMarker']]"
			[Register (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
			public unsafe Companion (global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Same guard and Start, SetHandle, Finish sequence as the outer constructors. The
				// signature literal is written out twice rather than held in a const, so both
				// copies must change together.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null marker is passed to Java as a null reference.
					__args [0] = new JniArgumentValue (_constructor_marker == null ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
				} finally {
					GC.KeepAlive (_constructor_marker);
				}
			}

		}

		[global::Android.Runtime.Register ("com/facebook/internal/FacebookDialogBase$ModeHandler", DoNotGenerateAcw=true)]
		protected internal abstract partial class ModeHandler : global::Java.Lang.Object {
			/// <summary>
			/// ModeHandler's own table, keyed by the nested Java class
			/// FacebookDialogBase$ModeHandler.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/internal/FacebookDialogBase$ModeHandler", typeof (ModeHandler));
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wrap-existing constructor, reached through ModeHandlerInvoker when a Java
			/// ModeHandler has to be surfaced in .NET.
			/// </summary>
			protected ModeHandler (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase.ModeHandler']/constructor[@name='FacebookDialogBase.ModeHandler' and count(parameter)=1 and parameter[1][@type='com.facebook.internal.FacebookDialogBase&lt;CONTENT, RESULT&gt;']]"
			[Register (".ctor", "(Lcom/facebook/internal/FacebookDialogBase;)V", "")]
			public unsafe ModeHandler (global::Com.Facebook.Internal.FacebookDialogBase __self) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Unlike the fixed signatures elsewhere, this descriptor is built at run time from
				// the class that declares the instance's runtime type, because the Java
				// constructor takes the enclosing dialog. For a type declared inside
				// FacebookDialogBase, such as ModeHandlerInvoker, it yields
				// (Lcom/facebook/internal/FacebookDialogBase;)V.
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (base.GetType ().DeclaringType!) + ";)V";
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// __self is the enclosing dialog instance that the Java inner class is tied
					// to; a null becomes a null Java reference.
					__args [0] = new JniArgumentValue (__self == null ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					GC.KeepAlive (__self);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase.ModeHandler']/method[@name='canShow' and count(parameter)=2 and parameter[1][@type='T'] and parameter[2][@type='boolean']]"
			[Register ("canShow", "(Ljava/lang/Object;Z)Z", "GetCanShow_Ljava_lang_Object_ZHandler")]
			public abstract bool CanShow (global::Java.Lang.Object? content, bool isBestEffort);

			/// <summary>
			/// Cache for the callback Java uses to reach a managed CanShow(content, isBestEffort)
			/// implementation.
			/// </summary>
			static Delegate? cb_canShow_Ljava_lang_Object_Z;
#pragma warning disable 0169
			static Delegate GetCanShow_Ljava_lang_Object_ZHandler ()
			{
				if (cb_canShow_Ljava_lang_Object_Z == null)
					cb_canShow_Ljava_lang_Object_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, bool>) n_CanShow_Ljava_lang_Object_Z);
				return cb_canShow_Ljava_lang_Object_Z;
			}

			/// <summary>
			/// isBestEffort arrives as a plain bool and is passed on unchanged; content is wrapped
			/// as a borrowed reference.
			/// </summary>
			static bool n_CanShow_Ljava_lang_Object_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_content, bool isBestEffort)
			{
				global::Com.Facebook.Internal.FacebookDialogBase.ModeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FacebookDialogBase.ModeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Java.Lang.Object? content = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_content, JniHandleOwnership.DoNotTransfer);
				return __this.CanShow (content, isBestEffort);
			}
#pragma warning restore 0169

			/// <summary>
			/// Virtual property whose getter and setter each carry a connector. A managed subclass
			/// can override either one, and Java calls to getMode or setMode then reach it.
			/// </summary>
			public virtual unsafe global::Java.Lang.Object? Mode {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase.ModeHandler']/method[@name='getMode' and count(parameter)=0]"
				[Register ("getMode", "()Ljava/lang/Object;", "GetGetModeHandler")]
				get {
					const string __id = "getMode.()Ljava/lang/Object;";
					// Dispatches virtually on the Java object; a null mode from Java comes back as
					// null.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
				// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase.ModeHandler']/method[@name='setMode' and count(parameter)=1 and parameter[1][@type='T']]"
				[Register ("setMode", "(Ljava/lang/Object;)V", "GetSetMode_Ljava_lang_Object_Handler")]
				set {
					const string __id = "setMode.(Ljava/lang/Object;)V";
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						// Setting null sends a null Java reference, and value is kept alive until
						// the Java call returns.
						__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
						_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
					} finally {
						GC.KeepAlive (value);
					}
				}
			}

			/// <summary>
			/// Cache for the getMode callback delegate.
			/// </summary>
			static Delegate? cb_getMode;
#pragma warning disable 0169
			static Delegate GetGetModeHandler ()
			{
				if (cb_getMode == null)
					cb_getMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMode);
				return cb_getMode;
			}

			/// <summary>
			/// Returns the managed Mode to Java as a new local reference, or a zero handle when it
			/// is null.
			/// </summary>
			static IntPtr n_GetMode (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Facebook.Internal.FacebookDialogBase.ModeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FacebookDialogBase.ModeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.Mode);
			}
#pragma warning restore 0169

			/// <summary>
			/// Cache for the setMode callback delegate.
			/// </summary>
			static Delegate? cb_setMode_Ljava_lang_Object_;
#pragma warning disable 0169
			static Delegate GetSetMode_Ljava_lang_Object_Handler ()
			{
				if (cb_setMode_Ljava_lang_Object_ == null)
					cb_setMode_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMode_Ljava_lang_Object_);
				return cb_setMode_Ljava_lang_Object_;
			}

			/// <summary>
			/// Wraps the borrowed value reference and assigns it through the managed Mode setter,
			/// so a managed override of the setter runs.
			/// </summary>
			static void n_SetMode_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
			{
				global::Com.Facebook.Internal.FacebookDialogBase.ModeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FacebookDialogBase.ModeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Java.Lang.Object? value = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_value, JniHandleOwnership.DoNotTransfer);
				__this.Mode = value;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookDialogBase.ModeHandler']/method[@name='createAppCall' and count(parameter)=1 and parameter[1][@type='T']]"
			[Register ("createAppCall", "(Ljava/lang/Object;)Lcom/facebook/internal/AppCall;", "GetCreateAppCall_Ljava_lang_Object_Handler")]
			public abstract global::Com.Facebook.Internal.AppCall? CreateAppCall (global::Java.Lang.Object? content);

			/// <summary>
			/// Cache for the createAppCall callback delegate.
			/// </summary>
			static Delegate? cb_createAppCall_Ljava_lang_Object_;
#pragma warning disable 0169
			static Delegate GetCreateAppCall_Ljava_lang_Object_Handler ()
			{
				if (cb_createAppCall_Ljava_lang_Object_ == null)
					cb_createAppCall_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateAppCall_Ljava_lang_Object_);
				return cb_createAppCall_Ljava_lang_Object_;
			}

			/// <summary>
			/// Runs the managed CreateAppCall and hands the resulting AppCall back to Java as a
			/// local reference, or zero when it is null.
			/// </summary>
			static IntPtr n_CreateAppCall_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_content)
			{
				global::Com.Facebook.Internal.FacebookDialogBase.ModeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FacebookDialogBase.ModeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Java.Lang.Object? content = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_content, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.CreateAppCall (content));
			}
#pragma warning restore 0169

		}

		[global::Android.Runtime.Register ("com/facebook/internal/FacebookDialogBase$ModeHandler", DoNotGenerateAcw=true)]
		internal partial class ModeHandlerInvoker : global::Com.Facebook.Internal.FacebookDialogBase.ModeHandler {

			/// <summary>
			/// Concrete type the runtime instantiates when a Java ModeHandler object must be
			/// wrapped, since the abstract ModeHandler cannot be created itself. Its Register
			/// attribute names the same Java class.
			/// </summary>
			public ModeHandlerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

			/// <summary>
			/// Separate table for the invoker, pointing at the same Java class but tied to the
			/// invoker type.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/internal/FacebookDialogBase$ModeHandler", typeof (ModeHandlerInvoker));

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Only ThresholdType is overridden here; ThresholdClass comes from ModeHandler, which
			/// names the same Java class.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			[Register ("canShow", "(Ljava/lang/Object;Z)Z", "GetCanShow_Ljava_lang_Object_ZHandler")]
			public override unsafe bool CanShow (global::Java.Lang.Object? content, bool isBestEffort)
			{
				const string __id = "canShow.(Ljava/lang/Object;Z)Z";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// content goes by its existing Handle, so there is no new local reference to
					// delete.
					__args [0] = new JniArgumentValue (content == null ? IntPtr.Zero : ((global::Java.Lang.Object) content).Handle);
					__args [1] = new JniArgumentValue (isBestEffort);
					// Abstract invocation always dispatches virtually on the Java object, because
					// ModeHandler has no Java body for canShow to call directly.
					return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
				} finally {
					GC.KeepAlive (content);
				}
			}

			[Register ("createAppCall", "(Ljava/lang/Object;)Lcom/facebook/internal/AppCall;", "GetCreateAppCall_Ljava_lang_Object_Handler")]
			public override unsafe global::Com.Facebook.Internal.AppCall? CreateAppCall (global::Java.Lang.Object? content)
			{
				const string __id = "createAppCall.(Ljava/lang/Object;)Lcom/facebook/internal/AppCall;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (content == null ? IntPtr.Zero : ((global::Java.Lang.Object) content).Handle);
					// Uses the same abstract dispatch for createAppCall. The new AppCall wrapper
					// owns the returned local reference, and a zero handle becomes null.
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.AppCall> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (content);
				}
			}

		}
	}
}
