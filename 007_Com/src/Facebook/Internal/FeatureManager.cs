/*
 * Exposes the Java FeatureManager class and its nested Feature enum, Callback interface, Companion
 * and WhenMappings types to managed code through JNI wrappers. Each wrapper type holds one static
 * JniPeerMembers table built from its JNI class name, and every property or method turns a managed
 * call into a JNI static field read or method invocation. Each of those reads and calls is looked
 * up in that table by a string that joins the Java member name and its JNI signature with a dot.
 * Arguments become JNI handles, with a managed null becoming Java null, and strings are copied
 * into temporary local references that are deleted afterwards. Results are wrapped back into
 * managed peers. Calls also run the other way through ICallbackInvoker, which lets managed code
 * call a Java Callback and lets Java reach a managed ICallback through a delegate that is created
 * on first request.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Internal {
	[global::Android.Runtime.Register ("com/facebook/internal/FeatureManager", DoNotGenerateAcw=true)]
	[global::System.Obsolete ("While this type is 'public', Google considers it internal API and reserves the right to modify or delete it in the future. Use at your own risk.", DiagnosticId="XAOBS001")]
	public sealed partial class FeatureManager : global::Java.Lang.Object {
		
		/// <summary>
		/// JNI handle of the Java FeatureManager class, read from the shared _members table each
		/// time. The reference belongs to that table, so code using it must not delete it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning this class's own _members makes the Java.Lang.Object base resolve fields and
		/// methods against the FeatureManager class rather than against java.lang.Object.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1022:Overriding jni peer type member is not recommended", Justification = "HACK: Needed for Android SupportLib bindings")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			get { return _members; }
		}

		/// <summary>
		/// Reports the JNI class this wrapper type stands for. It comes from _members, so it always
		/// agrees with the class name given when that table was built.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1022:Overriding jni peer type member is not recommended", Justification = "HACK: Needed for Android SupportLib bindings")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed counterpart of ThresholdClass: ManagedPeerType is the typeof(FeatureManager)
		/// passed to the _members constructor.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1022:Overriding jni peer type member is not recommended", Justification = "HACK: Needed for Android SupportLib bindings")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps an existing Java FeatureManager reference. transfer tells
		/// the base whether to take over, copy or leave that reference. No public constructor is
		/// declared here, so managed code gets instances from Java, for example through INSTANCE.
		/// </summary>
		internal FeatureManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Peer table for com/facebook/internal/FeatureManager. Every static field read and method
		/// call in this class goes through it by string key, so the JNI name here must match the
		/// Java class exactly or the lookups fail when first used.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/facebook/internal/FeatureManager", typeof (FeatureManager));

		/// <summary>
		/// Reads the Java static field INSTANCE on every get, with no managed caching. The key
		/// joins the field name and its JNI type descriptor after a dot.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
		public static global::Com.Facebook.Internal.FeatureManager INSTANCE {
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
			[global::Android.Runtime.Register ("INSTANCE", "Lcom/facebook/internal/FeatureManager;", "")]
			get {
				// GetObjectValue yields a local reference. TransferLocalRef hands ownership of it
				// to GetObject, which returns the managed peer and releases the local reference,
				// so this getter needs no finally block.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/facebook/internal/FeatureManager;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FeatureManager']/method[@name='checkFeature' and count(parameter)=2 and parameter[1][@type='com.facebook.internal.FeatureManager.Feature'] and parameter[2][@type='com.facebook.internal.FeatureManager.Callback']]"
		[global::Android.Runtime.Register ("checkFeature", "(Lcom/facebook/internal/FeatureManager$Feature;Lcom/facebook/internal/FeatureManager$Callback;)V", "")]
		public static unsafe void CheckFeature (global::Com.Facebook.Internal.FeatureManager.Feature? feature, global::Com.Facebook.Internal.FeatureManager.ICallback? callback)
		{
			// Two-argument static call. No value is returned here, and the only way back to
			// managed code in this type's declarations is ICallback.OnCompleted(bool).
			try {
				// The stack buffer holds exactly two slots in the order of the JNI signature: the
				// Feature first, then the Callback. Swapping them would hand Java objects of the
				// wrong types.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null feature becomes IntPtr.Zero, which Java receives as null. How
				// checkFeature treats that is decided on the Java side.
				__args [0] = new JniArgumentValue ((feature == null) ? IntPtr.Zero : ((global::Java.Lang.Object) feature).Handle);
				// The callback is cast to Java.Lang.Object to reach its Handle. It must therefore
				// be a Java-backed object, such as a Java.Lang.Object subclass or an
				// ICallbackInvoker; any other ICallback implementation makes this cast throw
				// InvalidCastException.
				__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// Static void invocation keyed by name plus signature. A Java exception thrown by
				// checkFeature surfaces as a managed exception from this call, and the finally
				// block still runs.
				_members.StaticMethods.InvokeVoidMethod ("checkFeature.(Lcom/facebook/internal/FeatureManager$Feature;Lcom/facebook/internal/FeatureManager$Callback;)V", __args);
			} finally {
				// KeepAlive keeps both wrappers reachable until the JNI call has returned. Without
				// it, a finalizer could release their Java handles while Java is still using them.
				GC.KeepAlive (feature);
				GC.KeepAlive (callback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FeatureManager']/method[@name='disableFeature' and count(parameter)=1 and parameter[1][@type='com.facebook.internal.FeatureManager.Feature']]"
		[global::Android.Runtime.Register ("disableFeature", "(Lcom/facebook/internal/FeatureManager$Feature;)V", "")]
		public static unsafe void DisableFeature (global::Com.Facebook.Internal.FeatureManager.Feature? feature)
		{
			// Same argument handling as CheckFeature, but with a single Feature argument. Whatever
			// disabling means is carried out entirely on the Java side.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null feature is forwarded as Java null rather than rejected in managed code.
				__args [0] = new JniArgumentValue ((feature == null) ? IntPtr.Zero : ((global::Java.Lang.Object) feature).Handle);
				// The key string must match Java's disableFeature(Feature) signature exactly; a
				// mismatch only shows up when this line first runs.
				_members.StaticMethods.InvokeVoidMethod ("disableFeature.(Lcom/facebook/internal/FeatureManager$Feature;)V", __args);
			} finally {
				// Without KeepAlive, feature could become collectable right after its Handle is
				// read and before InvokeVoidMethod finishes.
				GC.KeepAlive (feature);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FeatureManager']/method[@name='getFeature' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getFeature", "(Ljava/lang/String;)Lcom/facebook/internal/FeatureManager$Feature;", "")]
		public static unsafe global::Com.Facebook.Internal.FeatureManager.Feature GetFeature (string? className)
		{
			// Copies className into a new Java string and takes a local reference to it. This
			// method owns that reference and deletes it in finally, whether the call succeeds or
			// throws.
			IntPtr native_className = global::Android.Runtime.JNIEnv.NewString (className);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The string reference goes into the argument buffer directly; no cast is needed
				// because it is already a raw handle.
				__args [0] = new JniArgumentValue (native_className);
				// The static, object-returning call yields a local reference that is only valid in
				// the current JNI frame.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getFeature.(Ljava/lang/String;)Lcom/facebook/internal/FeatureManager$Feature;", __args);
				// Wraps the returned Feature constant. If Java returns null, the handle is zero
				// and GetObject gives a managed null.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deleting the string reference promptly keeps the JNI local reference table from
				// growing when GetFeature is called many times on one thread.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_className);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FeatureManager']/method[@name='isEnabled' and count(parameter)=1 and parameter[1][@type='com.facebook.internal.FeatureManager.Feature']]"
		[global::Android.Runtime.Register ("isEnabled", "(Lcom/facebook/internal/FeatureManager$Feature;)Z", "")]
		public static unsafe bool IsEnabled (global::Com.Facebook.Internal.FeatureManager.Feature? feature)
		{
			// Boolean query with the same null-to-Java-null handling as the other static methods.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((feature == null) ? IntPtr.Zero : ((global::Java.Lang.Object) feature).Handle);
				// Returns Java's boolean as is. Nothing is cached, so every call crosses into Java
				// again and sees the current Java state.
				return _members.StaticMethods.InvokeBooleanMethod ("isEnabled.(Lcom/facebook/internal/FeatureManager$Feature;)Z", __args);
			} finally {
				// Holds feature reachable until the boolean has come back from Java.
				GC.KeepAlive (feature);
			}
		}

		[global::Android.Runtime.Register ("com/facebook/internal/FeatureManager$Callback", DoNotGenerateAcw=true)]
		internal partial class ICallbackInvoker : global::Java.Lang.Object, global::Com.Facebook.Internal.FeatureManager.ICallback {
			/// <summary>
			/// Global reference to the runtime class of the wrapped Java object, not to the
			/// Callback interface. It is created in the constructor, used by OnCompleted for the
			/// method ID lookup and released in Dispose.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Hides Java.Lang.Object.GetObject so that it returns the interface type. It delegates
			/// to the generic lookup, which finds or creates a managed peer for handle according to
			/// transfer.
			/// </summary>
			public static new global::Com.Facebook.Internal.FeatureManager.ICallback? GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.ICallback> (handle, transfer);
			}

			/// <summary>
			/// Called inside the base(...) argument list, so a handle of the wrong Java type throws
			/// InvalidCastException before any wrapper state exists. The message names the object's
			/// actual Java class and the expected Callback interface.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle),
							"com.facebook.internal.FeatureManager.Callback"));
				// The handle is returned unchanged so it can be passed straight on to the base
				// constructor.
				return handle;
			}

			/// <summary>
			/// Releases the class reference this invoker owns before letting the base dispose the
			/// object handle itself.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				// The zero check, together with the reset that follows, makes a repeated Dispose
				// harmless: the global reference is deleted at most once.
				if (this.class_ref != IntPtr.Zero)
					global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				// Base disposal runs last, so the object handle is still valid while the class
				// reference is being cleaned up.
				base.Dispose (disposing);
			}

			/// <summary>
			/// Validate has already run through the base call by the time this body executes, so
			/// Handle is known to implement Callback here.
			/// </summary>
			public ICallbackInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference that stops being valid when the current
				// JNI frame ends. It is therefore promoted to a global reference, and the local
				// one is dropped right away.
				IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
				this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Delegate shared by all instances. It is built on the first request and then reused
			/// for every native registration of onCompleted.
			/// </summary>
			static Delegate? cb_onCompleted_Z;
#pragma warning disable 0169
			/// <summary>
			/// Factory named in the Register attribute on ICallback.OnCompleted. The runtime calls
			/// it to get the delegate it binds to Java onCompleted for managed implementations, and
			/// CreateDelegate wraps n_OnCompleted_Z in the runtime's native-call wrapper before
			/// caching it.
			/// </summary>
			static Delegate GetOnCompleted_ZHandler ()
			{
				if (cb_onCompleted_Z == null)
					cb_onCompleted_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_OnCompleted_Z);
				return cb_onCompleted_Z;
			}

			/// <summary>
			/// Entry point when Java invokes onCompleted on an object backed by a managed
			/// ICallback. native__this is resolved to its managed peer, and the call is forwarded
			/// with the same boolean.
			/// </summary>
			static void n_OnCompleted_Z (IntPtr jnienv, IntPtr native__this, bool enabled)
			{
				// DoNotTransfer is used because native__this belongs to the calling Java frame and
				// must not be released here. The null-forgiving operator assumes a managed peer
				// exists for that object.
				global::Com.Facebook.Internal.FeatureManager.ICallback __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.ICallback> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				__this.OnCompleted (enabled);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID cached per invoker instance after the first OnCompleted call. Zero means
			/// it has not been looked up yet.
			/// </summary>
			IntPtr id_onCompleted_Z;
			/// <summary>
			/// Managed-to-Java direction: calls onCompleted(boolean) on the wrapped Java object.
			/// </summary>
			public unsafe void OnCompleted (bool enabled)
			{
				// The lookup uses class_ref, the object's concrete class, with signature (Z)V: one
				// boolean parameter and a void return.
				if (id_onCompleted_Z == IntPtr.Zero)
					id_onCompleted_Z = JNIEnv.GetMethodID (class_ref, "onCompleted", "(Z)V");
				// Uses the older JValue buffer with raw JNIEnv calls, unlike the JniArgumentValue
				// buffers used by the static methods above.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (enabled);
				// CallVoidMethod dispatches virtually, so the onCompleted defined by the object's
				// concrete Java class is the one that runs.
				JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onCompleted_Z, __args);
			}

			/// <summary>
			/// Peer table for the Callback interface itself. It supplies the class used by Validate
			/// and the peer-type properties; OnCompleted goes through raw JNIEnv instead.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/internal/FeatureManager$Callback", typeof (ICallbackInvoker));

			/// <summary>
			/// Class handle of the Callback interface. Validate checks each incoming handle against
			/// it with IsInstanceOf.
			/// </summary>
			internal static IntPtr java_class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points the base at the Callback interface's member table rather than at
			/// java.lang.Object.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1022:Overriding jni peer type member is not recommended", Justification = "HACK: Needed for Android SupportLib bindings")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
				get { return _members; }
			}

			/// <summary>
			/// Unlike the other wrappers here, this reports the wrapped object's concrete class
			/// held in class_ref, not the class from _members. After Dispose it therefore returns
			/// IntPtr.Zero.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1022:Overriding jni peer type member is not recommended", Justification = "HACK: Needed for Android SupportLib bindings")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
				get { return class_ref; }
			}

			/// <summary>
			/// Managed type is ICallbackInvoker, as registered when _members was built.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1022:Overriding jni peer type member is not recommended", Justification = "HACK: Needed for Android SupportLib bindings")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
				get { return _members.ManagedPeerType; }
			}
		}
		[global::Android.Runtime.Register ("com/facebook/internal/FeatureManager$Feature", DoNotGenerateAcw=true)]
		public sealed partial class Feature : global::Java.Lang.Enum {
			
			/// <summary>
			/// new hides an inherited member of the same name, so within Feature class_ref refers
			/// to the Feature enum class.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// The Java.Lang.Enum base uses this table, so instance calls such as getParent and
			/// toKey resolve on the Feature class.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1022:Overriding jni peer type member is not recommended", Justification = "HACK: Needed for Android SupportLib bindings")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
				get { return _members; }
			}

			/// <summary>
			/// Class handle for Feature, taken from the same table as class_ref.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1022:Overriding jni peer type member is not recommended", Justification = "HACK: Needed for Android SupportLib bindings")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// The managed peer type is Feature, matching the typeof passed to _members.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1022:Overriding jni peer type member is not recommended", Justification = "HACK: Needed for Android SupportLib bindings")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// No public constructor is declared here. Feature values come from Java as enum
			/// constants, and this constructor wraps the references returned by the field reads and
			/// calls in this class.
			/// </summary>
			internal Feature (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Peer table for the Feature enum. It backs every constant property, Parent, ToKey,
			/// ValueOf and Values.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/facebook/internal/FeatureManager$Feature", typeof (Feature));

			/// <summary>
			/// Each constant property reads the matching Java static field on every get. Here the
			/// Java field is AAM while the managed name is Aam, so the key string, not the property
			/// name, decides which constant comes back.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature Aam {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("AAM", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("AAM.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Key format is the Java field name, a dot, then the field's JNI type descriptor. A
			/// typo in either part only fails at the moment the property is read.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature AndroidIAPSubscriptionAutoLogging {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("AndroidIAPSubscriptionAutoLogging", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("AndroidIAPSubscriptionAutoLogging.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature AndroidManualImplicitPurchaseDedupe {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("AndroidManualImplicitPurchaseDedupe", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("AndroidManualImplicitPurchaseDedupe.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature AndroidManualImplicitSubsDedupe {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("AndroidManualImplicitSubsDedupe", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("AndroidManualImplicitSubsDedupe.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Like the other constants, this has no managed cache: each read crosses JNI and wraps
			/// the result through GetObject with TransferLocalRef.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature AnrReport {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("AnrReport", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("AnrReport.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature AppEvents {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("AppEvents", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("AppEvents.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature BannedParamFiltering {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("BannedParamFiltering", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("BannedParamFiltering.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature BlocklistEvents {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("BlocklistEvents", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("BlocklistEvents.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature BypassAppSwitch {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("BypassAppSwitch", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("BypassAppSwitch.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature ChromeCustomTabsPrefetching {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("ChromeCustomTabsPrefetching", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("ChromeCustomTabsPrefetching.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature CloudBridge {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("CloudBridge", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("CloudBridge.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature CodelessEvents {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("CodelessEvents", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("CodelessEvents.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Unlike its neighbours, this returns the Companion object rather than a Feature
			/// constant. It cannot be named Companion because the nested class already uses that
			/// name. It is the way to reach FromInt, which is an instance method of Companion.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature.Companion CompanionField {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("Companion", "Lcom/facebook/internal/FeatureManager$Feature$Companion;", "")]
				get {
					// The key's descriptor names the Companion class, not Feature, so it differs
					// from the constant keys in its type part as well.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature.Companion> (_members.StaticFields.GetObjectValue ("Companion.Lcom/facebook/internal/FeatureManager$Feature$Companion;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature Core {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("Core", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("Core.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature CrashReport {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("CrashReport", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("CrashReport.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature CrashShield {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("CrashShield", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("CrashShield.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature Elora {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("Elora", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("Elora.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature ErrorReport {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("ErrorReport", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("ErrorReport.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature EventDeactivation {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("EventDeactivation", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("EventDeactivation.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature FilterRedactedEvents {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("FilterRedactedEvents", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("FilterRedactedEvents.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature FilterSensitiveParams {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("FilterSensitiveParams", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("FilterSensitiveParams.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature GPSARATriggers {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("GPSARATriggers", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("GPSARATriggers.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature GPSPACAProcessing {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("GPSPACAProcessing", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("GPSPACAProcessing.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature IapLogging {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("IapLogging", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("IapLogging.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature IapLoggingLib2 {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("IapLoggingLib2", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("IapLoggingLib2.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature IapLoggingLib5To7 {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("IapLoggingLib5To7", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("IapLoggingLib5To7.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature IgnoreAppSwitchToLoggedOut {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("IgnoreAppSwitchToLoggedOut", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("IgnoreAppSwitchToLoggedOut.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature Instrument {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("Instrument", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("Instrument.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature IntelligentIntegrity {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("IntelligentIntegrity", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("IntelligentIntegrity.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature Login {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("Login", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("Login.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature MACARuleMatching {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("MACARuleMatching", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("MACARuleMatching.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature Megatron {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("Megatron", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("Megatron.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature ModelRequest {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("ModelRequest", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("ModelRequest.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature Monitoring {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("Monitoring", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("Monitoring.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature OnDeviceEventProcessing {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("OnDeviceEventProcessing", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("OnDeviceEventProcessing.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature OnDevicePostInstallEventProcessing {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("OnDevicePostInstallEventProcessing", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("OnDevicePostInstallEventProcessing.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature PrivacyProtection {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("PrivacyProtection", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("PrivacyProtection.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature ProtectedMode {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("ProtectedMode", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("ProtectedMode.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature RestrictiveDataFiltering {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("RestrictiveDataFiltering", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("RestrictiveDataFiltering.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature ServiceUpdateCompliance {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("ServiceUpdateCompliance", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("ServiceUpdateCompliance.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature Share {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("Share", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("Share.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature StdParamEnforcement {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("StdParamEnforcement", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("StdParamEnforcement.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature SuggestedEvents {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("SuggestedEvents", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("SuggestedEvents.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature ThreadCheck {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("ThreadCheck", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("ThreadCheck.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Read through the same keyed static field pattern as every other constant. Which
			/// integer codes or names map to it is decided by the Java enum.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1033:Static property declaration uses explicit getter method naming", Justification = "HACK: Needed for Java bindings compatibility")]
			public static global::Com.Facebook.Internal.FeatureManager.Feature Unknown {
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1030:Symbol can be converted to a static property with default property name", Justification = "Should be possible in binding")]
				[global::Android.Runtime.Register ("Unknown", "Lcom/facebook/internal/FeatureManager$Feature;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (_members.StaticFields.GetObjectValue ("Unknown.Lcom/facebook/internal/FeatureManager$Feature;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FeatureManager.Feature']/method[@name='getParent' and count(parameter)=0]"
			public unsafe global::Com.Facebook.Internal.FeatureManager.Feature? Parent {
				// getParent is called non-virtually on this constant with no arguments.
				[global::Android.Runtime.Register ("getParent", "()Lcom/facebook/internal/FeatureManager$Feature;", "")] get {
					// Key combining the Java method name and its JNI signature, used for the
					// instance method lookup.
					const string __id = "getParent.()Lcom/facebook/internal/FeatureManager$Feature;";
					try {
						// Passing null for the argument pointer matches the empty parameter list
						// in the signature.
						var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
						// A null parent from Java comes back as a managed null, which the nullable
						// return type allows.
						return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FeatureManager.Feature']/method[@name='toKey' and count(parameter)=0]"
			[global::Android.Runtime.Register ("toKey", "()Ljava/lang/String;", "")]
			public unsafe string? ToKey ()
			{
				// Key for the no-argument toKey method, which returns java.lang.String.
				const string __id = "toKey.()Ljava/lang/String;";
				try {
					// Non-virtual call on this constant; the result is a local reference to a Java
					// string.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					// GetString copies the Java string into a managed string and, under
					// TransferLocalRef, releases the local reference. A Java null becomes a
					// managed null.
					return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FeatureManager.Feature']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/internal/FeatureManager$Feature;", "")]
			public static unsafe global::Com.Facebook.Internal.FeatureManager.Feature? ValueOf (string? value)
			{
				// Looks up a constant by its Java field name, for example "AAM", not by the
				// managed property name Aam. Java's enum valueOf throws IllegalArgumentException
				// for a name that matches no constant.
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					// Static call returning the matching constant as a local reference.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/facebook/internal/FeatureManager$Feature;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
					// The temporary string reference is deleted even when valueOf throws.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FeatureManager.Feature']/method[@name='values' and count(parameter)=0]"
			[global::Android.Runtime.Register ("values", "()[Lcom/facebook/internal/FeatureManager$Feature;", "")]
			public static unsafe global::Com.Facebook.Internal.FeatureManager.Feature[] Values ()
			{
				// Java values() returns a fresh array of all constants in declaration order.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/facebook/internal/FeatureManager$Feature;", null);
				// GetArray copies the Java array into a new managed Feature[] and releases its
				// local reference, so changing the returned array affects nothing in Java.
				return (global::Com.Facebook.Internal.FeatureManager.Feature[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (global::Com.Facebook.Internal.FeatureManager.Feature));
			}
			[global::Android.Runtime.Register ("com/facebook/internal/FeatureManager$Feature$Companion", DoNotGenerateAcw=true)]
			public sealed partial class Companion : global::Java.Lang.Object {
				
				/// <summary>
				/// JNI handle of the Feature Companion class, owned by this class's _members table.
				/// </summary>
				internal static IntPtr class_ref {
					get {
						return _members.JniPeerType.PeerReference.Handle;
					}
				}

				/// <summary>
				/// Makes the base resolve members against the Companion class, which is where
				/// fromInt is looked up.
				/// </summary>
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1022:Overriding jni peer type member is not recommended", Justification = "HACK: Needed for Android SupportLib bindings")]
				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				public override global::Java.Interop.JniPeerMembers JniPeerMembers {
					[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
					get { return _members; }
				}

				/// <summary>
				/// Class handle reported for Companion wrappers, taken from _members.
				/// </summary>
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1022:Overriding jni peer type member is not recommended", Justification = "HACK: Needed for Android SupportLib bindings")]
				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				protected override IntPtr ThresholdClass {
					[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
					get { return _members.JniPeerType.PeerReference.Handle; }
				}

				/// <summary>
				/// Managed peer type for Companion, matching its _members registration.
				/// </summary>
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1022:Overriding jni peer type member is not recommended", Justification = "HACK: Needed for Android SupportLib bindings")]
				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				protected override global::System.Type ThresholdType {
					[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
					get { return _members.ManagedPeerType; }
				}

				/// <summary>
				/// Wraps an existing Java Companion reference, such as the one read through
				/// Feature.CompanionField.
				/// </summary>
				internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

				/// <summary>
				/// Peer table for the Companion class, used by the constructor below and by
				/// FromInt.
				/// </summary>
				static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/facebook/internal/FeatureManager$Feature$Companion", typeof (Companion));

				// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.internal']/class[@name='FeatureManager.Feature.Companion']/constructor[@name='FeatureManager.Feature.Companion' and count(parameter)=1 and parameter[1][@type='kotlin.jvm.internal.DefaultConstructorMarker']]"
				[global::Android.Runtime.Register (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
				public unsafe Companion (global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
				{
					// Handle is already non-zero when the runtime has bound this wrapper to an
					// existing Java object. In that case construction stops here, and no second
					// Java instance is created.
					if (Handle != IntPtr.Zero)
						return;

					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						// The marker argument only selects which Java constructor overload runs; a
						// null marker is passed as Java null.
						__args [0] = new JniArgumentValue ((_constructor_marker == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
						// StartCreateInstance, SetHandle and FinishCreateInstance must run in this
						// order. The first produces the Java object, the second binds its local
						// reference to this wrapper, and the third completes construction against
						// the bound wrapper.
						var __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this.GetType (), __args);
						// TransferLocalRef lets the wrapper take ownership of the new object's
						// local reference, so it is not deleted separately.
						SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
						_members.InstanceMethods.FinishCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
					} finally {
						// Keeps the marker's wrapper alive until both creation steps have finished
						// using its handle.
						global::System.GC.KeepAlive (_constructor_marker);
					}
				}

				// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FeatureManager.Feature.Companion']/method[@name='fromInt' and count(parameter)=1 and parameter[1][@type='int']]"
				[global::Android.Runtime.Register ("fromInt", "(I)Lcom/facebook/internal/FeatureManager$Feature;", "")]
				public unsafe global::Com.Facebook.Internal.FeatureManager.Feature? FromInt (int code)
				{
					// Instance method on the Companion object, so callers first get it through
					// Feature.CompanionField. It maps an integer code to a Feature constant.
					const string __id = "fromInt.(I)Lcom/facebook/internal/FeatureManager$Feature;";
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						// code travels as a JNI int, matching the (I) in the signature.
						__args [0] = new JniArgumentValue (code);
						var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
						// The return type is nullable: a Java null for a code with no constant
						// comes back as a managed null.
						return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.FeatureManager.Feature> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}

			}

			[global::Android.Runtime.Register ("com/facebook/internal/FeatureManager$Feature$WhenMappings", DoNotGenerateAcw=true)]
			public sealed partial class WhenMappings : global::Java.Lang.Object {
				
				/// <summary>
				/// Wraps the Java Feature$WhenMappings helper class. This wrapper declares no
				/// fields or methods beyond the peer plumbing.
				/// </summary>
				internal static IntPtr class_ref {
					get {
						return _members.JniPeerType.PeerReference.Handle;
					}
				}

				/// <summary>
				/// Member table for the helper class. With no bound members it is used only for
				/// type identity.
				/// </summary>
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1022:Overriding jni peer type member is not recommended", Justification = "HACK: Needed for Android SupportLib bindings")]
				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				public override global::Java.Interop.JniPeerMembers JniPeerMembers {
					[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
					get { return _members; }
				}

				/// <summary>
				/// Class handle reported for this helper, taken from _members.
				/// </summary>
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1022:Overriding jni peer type member is not recommended", Justification = "HACK: Needed for Android SupportLib bindings")]
				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				protected override IntPtr ThresholdClass {
					[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
					get { return _members.JniPeerType.PeerReference.Handle; }
				}

				/// <summary>
				/// Managed peer type for the nested WhenMappings, distinct from the
				/// FeatureManager-level class of the same name.
				/// </summary>
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1022:Overriding jni peer type member is not recommended", Justification = "HACK: Needed for Android SupportLib bindings")]
				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				protected override global::System.Type ThresholdType {
					[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
					get { return _members.ManagedPeerType; }
				}

				/// <summary>
				/// Wraps an existing reference. No public constructor is declared here.
				/// </summary>
				internal WhenMappings (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

				/// <summary>
				/// Registered under the nested JNI name Feature$WhenMappings, which keeps it apart
				/// from the outer WhenMappings class below.
				/// </summary>
				static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/facebook/internal/FeatureManager$Feature$WhenMappings", typeof (WhenMappings));
			}

		}
		[global::Android.Runtime.Register ("com/facebook/internal/FeatureManager$WhenMappings", DoNotGenerateAcw=true)]
		public sealed partial class WhenMappings : global::Java.Lang.Object {
			
			/// <summary>
			/// Wraps the Java FeatureManager$WhenMappings class. Like the Feature-level helper, it
			/// declares only peer plumbing.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Resolves against the FeatureManager$WhenMappings class.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1022:Overriding jni peer type member is not recommended", Justification = "HACK: Needed for Android SupportLib bindings")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
				get { return _members; }
			}

			/// <summary>
			/// Class handle of FeatureManager$WhenMappings, from _members.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1022:Overriding jni peer type member is not recommended", Justification = "HACK: Needed for Android SupportLib bindings")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed peer type for this outer WhenMappings.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1022:Overriding jni peer type member is not recommended", Justification = "HACK: Needed for Android SupportLib bindings")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing reference; no public constructor is declared here.
			/// </summary>
			internal WhenMappings (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Separate peer table from Feature.WhenMappings, even though both managed classes have
			/// the same simple name.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/facebook/internal/FeatureManager$WhenMappings", typeof (WhenMappings));
		}
		
		[global::Android.Runtime.Register ("com/facebook/internal/FeatureManager$Callback", "", "Com.Facebook.Internal.FeatureManager/ICallbackInvoker")]
		public partial interface ICallback : global::Android.Runtime.IJavaObject {
			/// <summary>
			/// Register ties onCompleted with signature (Z)V to the connector
			/// GetOnCompleted_ZHandler in ICallbackInvoker. Implementations passed to CheckFeature
			/// must also be Java-backed objects, because CheckFeature reads their Handle through a
			/// Java.Lang.Object cast.
			/// </summary>
			[global::Android.Runtime.Register ("onCompleted", "(Z)V", "GetOnCompleted_ZHandler:Com.Facebook.Internal.FeatureManager/ICallbackInvoker, Com.Facebook.Android.FacebookCore")]
			void OnCompleted (bool enabled);
		}
	}
}
