/*
 * Exposes the Java class com/facebook/internal/CallbackManagerImpl to managed code, along with its
 * nested Callback interface, Companion object and RequestCodeOffset enum, and forwards each call
 * across JNI. Each type keeps a static JniPeerMembers table keyed by its Java class name. Every
 * field read and method call goes through that table by name plus JNI signature. Calls from
 * managed code into Java pack their arguments into a stack array and pass null references as
 * IntPtr.Zero; they keep the managed argument wrappers alive until the Java call returns. In the
 * other direction, ICallbackInvoker wraps Java Callback objects that have no managed peer, and its
 * handler routes Java's onActivityResult calls into the managed ICallback implementation.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Internal
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.internal']/class[@name='CallbackManagerImpl']"
	[global::Android.Runtime.Register ("com/facebook/internal/CallbackManagerImpl", DoNotGenerateAcw=true)]
	public sealed class CallbackManagerImpl : global::Java.Lang.Object, global::Com.Facebook.ICallbackManager {

		/// <summary>
		/// Reads the Java static field Companion on every access rather than caching it. The field
		/// read yields a local reference, and TransferLocalRef hands ownership of it to the
		/// returned wrapper.
		/// </summary>
		[global::Android.Runtime.Register ("Companion")]
		public static new global::Com.Facebook.Internal.CallbackManagerImpl.Companion CompanionField {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.CallbackManagerImpl.Companion> (_members.StaticFields.GetObjectValue ("Companion.Lcom/facebook/internal/CallbackManagerImpl$Companion;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Binding table for the Java class, looked up by JNI name. Fields and methods are found
		/// through it by name plus signature string, so a signature that does not match the Java
		/// declaration fails when the member is first used, not at build time.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/internal/CallbackManagerImpl", typeof (CallbackManagerImpl));

		/// <summary>
		/// Raw JNI handle of the Java class, taken from the shared table rather than from a new
		/// reference.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the Java.Lang.Object base the same table, so its own member access resolves
		/// against this Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the base class which Java class and which managed
		/// type this binding stands for. Both come from the shared table.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Activation path that wraps a reference received from Java instead of creating a new Java
		/// object. The transfer argument says whether the wrapper takes over that reference.
		/// </summary>
		internal CallbackManagerImpl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.internal']/class[@name='CallbackManagerImpl']/constructor[@name='CallbackManagerImpl' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe CallbackManagerImpl () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle here means construction has already bound this wrapper to a Java
			// instance, so creating a second Java object is skipped.
			if (Handle != IntPtr.Zero)
				return;

			// StartCreateInstance produces the Java object for the runtime type, and GetType() is
			// passed so that subclasses map to their own Java class. SetHandle then binds it to
			// this wrapper, and FinishCreateInstance completes construction with the ()V
			// constructor. The handle must be set before the finishing step so the managed peer is
			// known by then.
			global::Java.Interop.JniObjectReference peerReference = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			SetHandle (peerReference.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='CallbackManagerImpl']/method[@name='onActivityResult' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='android.content.Intent']]"
		[Register ("onActivityResult", "(IILandroid/content/Intent;)Z", "")]
		public unsafe bool OnActivityResult (int requestCode, int resultCode, global::Android.Content.Intent? data)
		{
			try {
				// Arguments sit in a stack buffer in Java parameter order. A null Intent becomes
				// IntPtr.Zero, which Java receives as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (requestCode);
				__args [1] = new JniArgumentValue (resultCode);
				__args [2] = new JniArgumentValue ((data == null) ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
				// Dispatched virtually, so an override in a Java subclass is the one that runs and
				// supplies the returned bool.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod ("onActivityResult.(IILandroid/content/Intent;)Z", this, __args);
			} finally {
				// Keeps the Intent wrapper reachable until the Java call has returned. Without it,
				// the GC could collect the wrapper and release the handle stored in __args while
				// Java is still using it.
				global::System.GC.KeepAlive (data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='CallbackManagerImpl']/method[@name='registerCallback' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='com.facebook.internal.CallbackManagerImpl.Callback']]"
		[Register ("registerCallback", "(ILcom/facebook/internal/CallbackManagerImpl$Callback;)V", "")]
		public unsafe void RegisterCallback (int requestCode, global::Com.Facebook.Internal.CallbackManagerImpl.ICallback? callback)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (requestCode);
				// The cast requires the ICallback implementation to derive from Java.Lang.Object;
				// any other implementer throws InvalidCastException here, before Java is called. A
				// null callback is sent as Java null.
				__args [1] = new JniArgumentValue (callback == null ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// Nonvirtual call, so the registerCallback body declared on CallbackManagerImpl
				// runs even when the instance is a Java subclass.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("registerCallback.(ILcom/facebook/internal/CallbackManagerImpl$Callback;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (callback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='CallbackManagerImpl']/method[@name='registerStaticCallback' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='com.facebook.internal.CallbackManagerImpl.Callback']]"
		[Register ("registerStaticCallback", "(ILcom/facebook/internal/CallbackManagerImpl$Callback;)V", "")]
		public static unsafe void RegisterStaticCallback (int requestCode, global::Com.Facebook.Internal.CallbackManagerImpl.ICallback? callback)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (requestCode);
				__args [1] = new JniArgumentValue (callback == null ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// Java static method, so no instance is passed and the registration is not tied to
				// any particular manager object.
				_members.StaticMethods.InvokeVoidMethod ("registerStaticCallback.(ILcom/facebook/internal/CallbackManagerImpl$Callback;)V", __args);
			} finally {
				global::System.GC.KeepAlive (callback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='CallbackManagerImpl']/method[@name='unregisterCallback' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("unregisterCallback", "(I)V", "")]
		public unsafe void UnregisterCallback (int requestCode)
		{
			// Only an int crosses JNI here, so there is no wrapper to keep alive and no
			// try/finally is needed.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (requestCode);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("unregisterCallback.(I)V", this, __args);
		}

		/// <summary>
		/// Wraps Java objects that implement CallbackManagerImpl$Callback but were not created from
		/// managed code, so they can be used as ICallback. Calls made on the wrapper go straight
		/// back to the Java object.
		/// </summary>
		[global::Android.Runtime.Register ("com/facebook/internal/CallbackManagerImpl$Callback", DoNotGenerateAcw=true)]
		internal class ICallbackInvoker : global::Java.Lang.Object, global::Com.Facebook.Internal.CallbackManagerImpl.ICallback {

			/// <summary>
			/// Table for the Callback interface itself. java_class_ref below is that interface
			/// class and is used only for the type check in Validate; class_ref holds the wrapped
			/// object's concrete class instead.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/internal/CallbackManagerImpl$Callback", typeof (ICallbackInvoker));

			static IntPtr java_class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Unlike the outer class, this reports the concrete class captured per instance in the
			/// constructor, not the interface class.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Global reference to the wrapped object's runtime class. It is created in the
			/// constructor, used to look up method IDs, and released in Dispose.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Resolves a handle to an ICallback, reusing a registered managed peer when one exists
			/// and otherwise building a wrapper. The transfer argument governs the reference just
			/// as it does in the constructors.
			/// </summary>
			public static new global::Com.Facebook.Internal.CallbackManagerImpl.ICallback? GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.CallbackManagerImpl.ICallback> (handle, transfer);
			}

			/// <summary>
			/// Runs inside the constructor initializer, before the base constructor. A handle to an
			/// object that does not implement the Callback interface is therefore rejected before
			/// any wrapper state exists, and the exception message names the object's actual Java
			/// class.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref)) {
					throw new InvalidCastException ($"Unable to convert instance of type '{JNIEnv.GetClassNameFromInstance (handle)}' to type 'com.facebook.internal.CallbackManagerImpl.Callback'.");
				}
				return handle;
			}

			/// <summary>
			/// Deletes the global class reference and zeroes the field, so a second Dispose skips
			/// the delete. The base call then releases the object handle itself.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public ICallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
					// GetObjectClass returns a local reference that is valid only in the current
					// JNI frame. It is promoted to a global reference that lasts as long as the
					// invoker, and the local reference is freed immediately.
					var __class = JNIEnv.GetObjectClass (Handle);
					class_ref = JNIEnv.NewGlobalRef (__class);
					JNIEnv.DeleteLocalRef (__class);
			}

			/// <summary>
			/// Delegate cached in a static on first request and reused afterwards. The Register
			/// attribute on ICallback.OnActivityResult names the getter below, which supplies this
			/// entry point for Java calls to that method.
			/// </summary>
			static Delegate? cb_onActivityResult_ILandroid_content_Intent_;
			static Delegate GetOnActivityResult_ILandroid_content_Intent_Handler ()
			{
				// CreateDelegate wraps n_OnActivityResult in the runtime's handling for calls that
				// arrive from Java, rather than exposing the raw method.
				if (cb_onActivityResult_ILandroid_content_Intent_ == null)
					cb_onActivityResult_ILandroid_content_Intent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_Z) n_OnActivityResult_ILandroid_content_Intent_);
				return cb_onActivityResult_ILandroid_content_Intent_;
			}

			/// <summary>
			/// Entry point when Java calls onActivityResult on a managed ICallback. native__this is
			/// resolved to its managed peer and native_data to an Intent wrapper, with a zero
			/// handle staying null. Both use DoNotTransfer because the JNI call still owns these
			/// references.
			/// </summary>
			static bool n_OnActivityResult_ILandroid_content_Intent_ (IntPtr jnienv, IntPtr native__this, int resultCode, IntPtr native_data)
			{
				global::Com.Facebook.Internal.CallbackManagerImpl.ICallback __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.CallbackManagerImpl.ICallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Android.Content.Intent? data = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_data, JniHandleOwnership.DoNotTransfer);
				// Dispatches through the interface, so whichever managed class implements
				// ICallback handles the result, and its bool is returned to Java.
				bool __ret = __this.OnActivityResult (resultCode, data);
				return __ret;
			}

			/// <summary>
			/// Method ID looked up once per invoker on the first call, against the object's
			/// concrete class, and reused after that.
			/// </summary>
			IntPtr id_onActivityResult_ILandroid_content_Intent_;
			public unsafe bool OnActivityResult (int resultCode, global::Android.Content.Intent? data)
			{
				if (id_onActivityResult_ILandroid_content_Intent_ == IntPtr.Zero)
					id_onActivityResult_ILandroid_content_Intent_ = JNIEnv.GetMethodID (class_ref, "onActivityResult", "(ILandroid/content/Intent;)Z");
				// Layout matches the (int, Intent) Java signature: resultCode first, then the
				// Intent handle, or IntPtr.Zero for null.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (resultCode);
				__args [1] = new JValue ((data == null) ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
				// Calls the Java method virtually on the wrapped object through its handle.
				var __rm = JNIEnv.CallBooleanMethod  (((global::Java.Lang.Object) this).Handle, id_onActivityResult_ILandroid_content_Intent_, __args);
				return __rm;
			}

		}

		/// <summary>
		/// Managed form of the Java Callback interface. The attribute names ICallbackInvoker as the
		/// type used whenever a Java implementation has to be surfaced as ICallback.
		/// </summary>
		[global::Android.Runtime.Register ("com/facebook/internal/CallbackManagerImpl$Callback", "", "Com.Facebook.Internal.CallbackManagerImpl/ICallbackInvoker")]
		public interface ICallback : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable
		{
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='CallbackManagerImpl.Callback']/method[@name='onActivityResult' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='android.content.Intent']]"
			[Register ("onActivityResult", "(ILandroid/content/Intent;)Z", "GetOnActivityResult_ILandroid_content_Intent_Handler:Com.Facebook.Internal.CallbackManagerImpl/ICallbackInvoker, Com.Facebook.Android.FacebookCore")]
			bool OnActivityResult (int resultCode, global::Android.Content.Intent? data);
		}

		/// <summary>
		/// Wraps the Kotlin companion object of CallbackManagerImpl. CompanionField returns the
		/// instance that Java holds.
		/// </summary>
		[global::Android.Runtime.Register ("com/facebook/internal/CallbackManagerImpl$Companion", DoNotGenerateAcw=true)]
		public sealed class Companion : global::Java.Lang.Object {
			/// <summary>
			/// Separate binding table keyed by the companion's own Java class name.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/internal/CallbackManagerImpl$Companion", typeof (Companion));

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
			/// Activation constructor for a reference obtained from Java, such as the one
			/// CompanionField reads.
			/// </summary>
			internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.internal']/class[@name='CallbackManagerImpl.Companion']/constructor[@name='CallbackManagerImpl.Companion' and count(parameter)=1 and parameter[1][@type='kotlin.jvm.internal.DefaultConstructorMarker']]"
			[Register (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
			public unsafe Companion (global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Same guard as the outer constructor: if a Java instance is already bound, no new
				// one is created.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The marker argument is sent as Java null when it is null, and otherwise as
					// its handle.
					__args [0] = new JniArgumentValue ((_constructor_marker == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
					// Same two-step creation as the outer constructor, with the marker passed as
					// the single argument to both steps.
					global::Java.Interop.JniObjectReference peerReference = _members.InstanceMethods.StartCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this.GetType (), __args);
					SetHandle (peerReference.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
				} finally {
					// Keeps the marker wrapper alive until both creation steps have finished using
					// its handle.
					global::System.GC.KeepAlive (_constructor_marker);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='CallbackManagerImpl.Companion']/method[@name='registerStaticCallback' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='com.facebook.internal.CallbackManagerImpl.Callback']]"
			[Register ("registerStaticCallback", "(ILcom/facebook/internal/CallbackManagerImpl$Callback;)V", "")]
			public unsafe void RegisterStaticCallback (int requestCode, global::Com.Facebook.Internal.CallbackManagerImpl.ICallback? callback)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (requestCode);
					__args [1] = new JniArgumentValue (callback == null ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
					// Instance call on the companion object. By contrast, the outer static
					// RegisterStaticCallback needs no instance; both take the request code and the
					// callback in the same order.
					_members.InstanceMethods.InvokeNonvirtualVoidMethod ("registerStaticCallback.(ILcom/facebook/internal/CallbackManagerImpl$Callback;)V", this, __args);
				} finally {
					global::System.GC.KeepAlive (callback);
				}
			}

		}

		/// <summary>
		/// Java enum of request-code offsets. Each constant property performs a new JNI static
		/// field read and returns the managed peer for that Java constant.
		/// </summary>
		[global::Android.Runtime.Register ("com/facebook/internal/CallbackManagerImpl$RequestCodeOffset", DoNotGenerateAcw=true)]
		public sealed class RequestCodeOffset : global::Java.Lang.Enum {

			/// <summary>
			/// This pattern repeats for every constant below. A read in a loop pays the field
			/// lookup each time, because nothing is cached on the managed side.
			/// </summary>
			[global::Android.Runtime.Register ("AppGroupCreate")]
			public static global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset AppGroupCreate {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset> (_members.StaticFields.GetObjectValue ("AppGroupCreate.Lcom/facebook/internal/CallbackManagerImpl$RequestCodeOffset;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("AppGroupJoin")]
			public static global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset AppGroupJoin {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset> (_members.StaticFields.GetObjectValue ("AppGroupJoin.Lcom/facebook/internal/CallbackManagerImpl$RequestCodeOffset;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("AppInvite")]
			public static global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset AppInvite {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset> (_members.StaticFields.GetObjectValue ("AppInvite.Lcom/facebook/internal/CallbackManagerImpl$RequestCodeOffset;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("DeviceShare")]
			public static global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset DeviceShare {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset> (_members.StaticFields.GetObjectValue ("DeviceShare.Lcom/facebook/internal/CallbackManagerImpl$RequestCodeOffset;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("GameRequest")]
			public static global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset GameRequest {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset> (_members.StaticFields.GetObjectValue ("GameRequest.Lcom/facebook/internal/CallbackManagerImpl$RequestCodeOffset;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("GamingContextChoose")]
			public static global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset GamingContextChoose {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset> (_members.StaticFields.GetObjectValue ("GamingContextChoose.Lcom/facebook/internal/CallbackManagerImpl$RequestCodeOffset;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("GamingContextCreate")]
			public static global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset GamingContextCreate {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset> (_members.StaticFields.GetObjectValue ("GamingContextCreate.Lcom/facebook/internal/CallbackManagerImpl$RequestCodeOffset;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("GamingContextSwitch")]
			public static global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset GamingContextSwitch {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset> (_members.StaticFields.GetObjectValue ("GamingContextSwitch.Lcom/facebook/internal/CallbackManagerImpl$RequestCodeOffset;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("GamingFriendFinder")]
			public static global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset GamingFriendFinder {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset> (_members.StaticFields.GetObjectValue ("GamingFriendFinder.Lcom/facebook/internal/CallbackManagerImpl$RequestCodeOffset;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("GamingGroupIntegration")]
			public static global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset GamingGroupIntegration {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset> (_members.StaticFields.GetObjectValue ("GamingGroupIntegration.Lcom/facebook/internal/CallbackManagerImpl$RequestCodeOffset;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("Like")]
			public static global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset Like {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset> (_members.StaticFields.GetObjectValue ("Like.Lcom/facebook/internal/CallbackManagerImpl$RequestCodeOffset;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("Login")]
			public static global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset Login {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset> (_members.StaticFields.GetObjectValue ("Login.Lcom/facebook/internal/CallbackManagerImpl$RequestCodeOffset;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("Message")]
			public static global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset Message {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset> (_members.StaticFields.GetObjectValue ("Message.Lcom/facebook/internal/CallbackManagerImpl$RequestCodeOffset;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("Referral")]
			public static global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset Referral {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset> (_members.StaticFields.GetObjectValue ("Referral.Lcom/facebook/internal/CallbackManagerImpl$RequestCodeOffset;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("Share")]
			public static global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset Share {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset> (_members.StaticFields.GetObjectValue ("Share.Lcom/facebook/internal/CallbackManagerImpl$RequestCodeOffset;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("TournamentJoinDialog")]
			public static global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset TournamentJoinDialog {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset> (_members.StaticFields.GetObjectValue ("TournamentJoinDialog.Lcom/facebook/internal/CallbackManagerImpl$RequestCodeOffset;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("TournamentShareDialog")]
			public static global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset TournamentShareDialog {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset> (_members.StaticFields.GetObjectValue ("TournamentShareDialog.Lcom/facebook/internal/CallbackManagerImpl$RequestCodeOffset;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			/// <summary>
			/// Binding table for the enum class, shared by the constant getters and the methods
			/// below.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/internal/CallbackManagerImpl$RequestCodeOffset", typeof (RequestCodeOffset));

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
			/// Activation constructor used when a Java enum constant is wrapped, as the getters and
			/// ValueOf do.
			/// </summary>
			internal RequestCodeOffset (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='CallbackManagerImpl.RequestCodeOffset']/method[@name='toRequestCode' and count(parameter)=0]"
			[Register ("toRequestCode", "()I", "")]
			public unsafe int ToRequestCode ()
			{
				// Nonvirtual call to Java toRequestCode. The mapping from constant to int is
				// computed in Java, and no copy of the numbers is kept here.
				return _members.InstanceMethods.InvokeNonvirtualInt32Method ("toRequestCode.()I", this, null);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='CallbackManagerImpl.RequestCodeOffset']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/internal/CallbackManagerImpl$RequestCodeOffset;", "")]
			public static unsafe global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset? ValueOf (string? value)
			{
				// Converts the managed string to a Java string local reference. The finally block
				// deletes it whether valueOf returns or throws.
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/facebook/internal/CallbackManagerImpl$RequestCodeOffset;", __args);
					// The returned enum reference is a local one, and TransferLocalRef hands it to
					// the wrapper so it is released there.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='CallbackManagerImpl.RequestCodeOffset']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/facebook/internal/CallbackManagerImpl$RequestCodeOffset;", "")]
			public static unsafe global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset []? Values ()
			{
				// Calls Java values() and converts the returned Java array into a new managed
				// array of wrappers, releasing the array's local reference. Each call therefore
				// builds a fresh array.
				return (global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset []?) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/facebook/internal/CallbackManagerImpl$RequestCodeOffset;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Facebook.Internal.CallbackManagerImpl.RequestCodeOffset));
			}

		}
	}
}
