/*
 * Exposes a Java share-content validation class to C# by forwarding each call through JNI. The
 * outer sealed type offers static entry points: each packs its arguments into a stack-allocated
 * JNI argument array, invokes the Java static method named by a name-plus-signature key, and keeps
 * the managed arguments alive until the call returns. Every entry point returns void, so the
 * outcome of a check reaches the caller only as an exception carried out of the Java call. The
 * nested Validator type forwards in both directions. Its Validate overloads call into Java, and
 * when a C# subclass overrides one, Java calls come back through a cached native delegate to that
 * override. ValidateMedium accepts a Validator, so a C# subclass can take part in the Java
 * validation pass.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Share.Internal
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.share.internal']/class[@name='ShareContentValidation']"
	[Register ("com/facebook/share/internal/ShareContentValidation", DoNotGenerateAcw=true)]
	public sealed class ShareContentValidation : global::Java.Lang.Object {
		/// <summary>
		/// Wraps the Java static field INSTANCE. The field is read anew over JNI on every access,
		/// so callers that use it often can hold the returned reference.
		/// </summary>
		[Register ("INSTANCE")]
		public static global::Com.Facebook.Share.Internal.ShareContentValidation INSTANCE {
			get {
				// GetObjectValue returns a fresh JNI local reference. TransferLocalRef hands that
				// reference to GetObject, which releases it, so repeated reads do not pile up
				// local references. GetObject reuses an existing managed peer for the same Java
				// object if one is registered; otherwise it builds one through the internal handle
				// constructor.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Internal.ShareContentValidation> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/facebook/share/internal/ShareContentValidation;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Gives the JNI class handle for the Java class, taken from the shared _members lookup.
		/// The lookup is resolved once and then reused.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The binding runtime reads this to find the cached method and field IDs that every call
		/// in this class resolves through. It is hidden from the debugger and IntelliSense because
		/// it is plumbing.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType below, this reports the Java class and managed type at which
		/// this binding sits. The runtime compares them with an instance's actual type when it
		/// decides how to dispatch calls on subclasses.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type paired with ThresholdClass. It is always this class, so any subclass is
		/// recognised as one.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used only by the runtime to wrap an existing Java object. For example, GetObject in
		/// INSTANCE uses it. No public constructor exists, so managed code cannot create a second
		/// Java instance.
		/// </summary>
		internal ShareContentValidation (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The single shared lookup table for this Java class. The static methods, INSTANCE and
		/// class_ref all resolve through it, and it caches method and field IDs after their first
		/// use.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/share/internal/ShareContentValidation", typeof (ShareContentValidation));
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share.internal']/class[@name='ShareContentValidation']/method[@name='validateForApiShare' and count(parameter)=1 and parameter[1][@type='com.facebook.share.model.ShareContent']]"
		[Register ("validateForApiShare", "(Lcom/facebook/share/model/ShareContent;)V", "")]
		public static unsafe void ValidateForApiShare (global::Com.Facebook.Share.Model.ShareContent? content)
		{
			// The key is the Java method name, a dot, then its JNI descriptor. Here the descriptor
			// means one ShareContent object argument and a void return. It must match the Java
			// signature exactly, or the method lookup fails at call time.
			const string __id = "validateForApiShare.(Lcom/facebook/share/model/ShareContent;)V";
			try {
				// One slot per Java parameter, allocated on the stack, so nothing is
				// heap-allocated per call. The slot count and order must follow the descriptor.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null content becomes IntPtr.Zero, which Java receives as null. What the Java
				// method does with null is decided on the Java side.
				__args [0] = new JniArgumentValue ((content == null) ? IntPtr.Zero : ((global::Java.Lang.Object) content).Handle);
				// Static dispatch on the Java class. No instance is involved, which is why
				// INSTANCE is not needed to validate.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Only the raw handle was passed to JNI. KeepAlive stops the managed wrapper from
				// being collected, and its handle from being released, before the Java call has
				// finished with it.
				global::System.GC.KeepAlive (content);
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share.internal']/class[@name='ShareContentValidation']/method[@name='validateForMessage' and count(parameter)=1 and parameter[1][@type='com.facebook.share.model.ShareContent']]"
		[Register ("validateForMessage", "(Lcom/facebook/share/model/ShareContent;)V", "")]
		public static unsafe void ValidateForMessage (global::Com.Facebook.Share.Model.ShareContent? content)
		{
			// The same call shape as ValidateForApiShare, but it targets the Java method
			// validateForMessage. Only the key differs, so a change to one entry point usually
			// applies to all five single-content entry points.
			const string __id = "validateForMessage.(Lcom/facebook/share/model/ShareContent;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((content == null) ? IntPtr.Zero : ((global::Java.Lang.Object) content).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (content);
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share.internal']/class[@name='ShareContentValidation']/method[@name='validateForNativeShare' and count(parameter)=1 and parameter[1][@type='com.facebook.share.model.ShareContent']]"
		[Register ("validateForNativeShare", "(Lcom/facebook/share/model/ShareContent;)V", "")]
		public static unsafe void ValidateForNativeShare (global::Com.Facebook.Share.Model.ShareContent? content)
		{
			// Targets validateForNativeShare. The argument marshalling and the lifetime handling
			// match the other single-content entry points.
			const string __id = "validateForNativeShare.(Lcom/facebook/share/model/ShareContent;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((content == null) ? IntPtr.Zero : ((global::Java.Lang.Object) content).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (content);
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share.internal']/class[@name='ShareContentValidation']/method[@name='validateForStoryShare' and count(parameter)=1 and parameter[1][@type='com.facebook.share.model.ShareContent']]"
		[Register ("validateForStoryShare", "(Lcom/facebook/share/model/ShareContent;)V", "")]
		public static unsafe void ValidateForStoryShare (global::Com.Facebook.Share.Model.ShareContent? content)
		{
			// Targets validateForStoryShare. The descriptor still names the base ShareContent
			// type, so any ShareContent subclass can be passed in.
			const string __id = "validateForStoryShare.(Lcom/facebook/share/model/ShareContent;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((content == null) ? IntPtr.Zero : ((global::Java.Lang.Object) content).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (content);
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share.internal']/class[@name='ShareContentValidation']/method[@name='validateForWebShare' and count(parameter)=1 and parameter[1][@type='com.facebook.share.model.ShareContent']]"
		[Register ("validateForWebShare", "(Lcom/facebook/share/model/ShareContent;)V", "")]
		public static unsafe void ValidateForWebShare (global::Com.Facebook.Share.Model.ShareContent? content)
		{
			// Targets validateForWebShare. As with the others, a failure inside the Java method
			// surfaces here rather than as a return value.
			const string __id = "validateForWebShare.(Lcom/facebook/share/model/ShareContent;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((content == null) ? IntPtr.Zero : ((global::Java.Lang.Object) content).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (content);
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share.internal']/class[@name='ShareContentValidation']/method[@name='validateMedium' and count(parameter)=2 and parameter[1][@type='com.facebook.share.model.ShareMedia'] and parameter[2][@type='com.facebook.share.internal.ShareContentValidation.Validator']]"
		[Register ("validateMedium", "(Lcom/facebook/share/model/ShareMedia;Lcom/facebook/share/internal/ShareContentValidation$Validator;)V", "")]
		public static unsafe void ValidateMedium (global::Com.Facebook.Share.Model.ShareMedia? medium, global::Com.Facebook.Share.Internal.ShareContentValidation.Validator? validator)
		{
			// The descriptor lists two object parameters in order: ShareMedia, then the nested
			// Validator, whose JNI name uses a dollar sign to mark it as a nested class.
			const string __id = "validateMedium.(Lcom/facebook/share/model/ShareMedia;Lcom/facebook/share/internal/ShareContentValidation$Validator;)V";
			try {
				// Two slots: index 0 must hold the medium and index 1 the validator, matching the
				// descriptor order. Swapping them would pass objects of the wrong Java types.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((medium == null) ? IntPtr.Zero : ((global::Java.Lang.Object) medium).Handle);
				// A null validator is passed to Java as null. Passing a C# subclass instance
				// passes its Java peer, so Java's calls on it can reach the C# overrides.
				__args [1] = new JniArgumentValue ((validator == null) ? IntPtr.Zero : ((global::Java.Lang.Object) validator).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Both arguments are kept alive because the Java method may still be using both
				// handles until it returns.
				global::System.GC.KeepAlive (medium);
				global::System.GC.KeepAlive (validator);
			}
		}
		
		/// <summary>
		/// A non-sealed binding of the nested Java class. C# code can subclass it and override the
		/// Validate overloads to customise checks, then pass the subclass to ValidateMedium.
		/// </summary>
		[Register ("com/facebook/share/internal/ShareContentValidation$Validator", DoNotGenerateAcw=true)]
		public class Validator : global::Java.Lang.Object {
			/// <summary>
			/// Each of these nine fields caches the native-callable delegate for one Validate
			/// overload. Each is created lazily by its Get..._Handler method the first time the
			/// runtime registers that override, then reused.
			/// </summary>
			private static Delegate? cb_validate_Lcom_facebook_share_model_ShareCameraEffectContent_;
			private static Delegate? cb_validate_Lcom_facebook_share_model_ShareLinkContent_;
			private static Delegate? cb_validate_Lcom_facebook_share_model_ShareMedia_;
			private static Delegate? cb_validate_Lcom_facebook_share_model_ShareMediaContent_;
			private static Delegate? cb_validate_Lcom_facebook_share_model_SharePhoto_;
			private static Delegate? cb_validate_Lcom_facebook_share_model_SharePhotoContent_;
			private static Delegate? cb_validate_Lcom_facebook_share_model_ShareStoryContent_;
			private static Delegate? cb_validate_Lcom_facebook_share_model_ShareVideo_;
			private static Delegate? cb_validate_Lcom_facebook_share_model_ShareVideoContent_;

			/// <summary>
			/// The JNI class handle for the nested Java class, resolved through this type's own
			/// _members table, which is separate from the outer class's table.
			/// </summary>
			internal static new IntPtr class_ref {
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
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Protected rather than internal, so that subclasses can offer the handle constructor
			/// the runtime needs when it wraps Java-created instances of them.
			/// </summary>
			protected Validator (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// The lookup table for the nested class. The constructor and all nine Validate
			/// overloads resolve their method IDs through it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/share/internal/ShareContentValidation$Validator", typeof (Validator));
			
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.share.internal']/class[@name='ShareContentValidation']/class[@name='Validator']/constructor[@name='ShareContentValidation.Validator' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe Validator () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The handle is already set when this constructor runs as part of wrapping a Java
				// object that already exists. Creating another Java instance then would leave the
				// managed object bound to the wrong peer.
				if (Handle != IntPtr.Zero)
					return;

				const string __id = "()V";

				// Passing GetType() rather than Validator means that, for a C# subclass, the Java
				// class created is the one generated for that subclass. This is what lets Java
				// calls reach the overrides.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				// The new local reference is adopted and the handle is registered before the Java
				// constructor runs, so any callback during construction can find this managed
				// object.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction by running the Java no-argument constructor on the object
				// just allocated.
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			}
			
			/// <summary>
			/// The connector named in the Register attribute of the ShareCameraEffectContent
			/// overload. The runtime calls it when a subclass overrides that overload, to get the
			/// delegate that the Java native method is bound to.
			/// </summary>
			static Delegate? GetValidate_Lcom_facebook_share_model_ShareCameraEffectContent_Handler ()
			{
				// Wrapping through JNINativeWrapper lets a managed exception thrown by the
				// override be handled at the JNI boundary instead of unwinding into native frames.
				if (cb_validate_Lcom_facebook_share_model_ShareCameraEffectContent_ is null)
					cb_validate_Lcom_facebook_share_model_ShareCameraEffectContent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Validate_Lcom_facebook_share_model_ShareCameraEffectContent_);
				return cb_validate_Lcom_facebook_share_model_ShareCameraEffectContent_;
			}

			/// <summary>
			/// The entry point Java invokes. It receives the JNI environment, the Java receiver and
			/// the raw argument handle.
			/// </summary>
			static void n_Validate_Lcom_facebook_share_model_ShareCameraEffectContent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cameraEffectContent)
			{
				// The receiver is the Java object the method was called on, so it is non-null and
				// its managed peer is looked up. DoNotTransfer is used because JNI owns these
				// reference arguments and frees them after the call.
				var __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Internal.ShareContentValidation.Validator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Unlike the receiver, the argument may be null, and the override then receives
				// null.
				var cameraEffectContent = global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Model.ShareCameraEffectContent> (native_cameraEffectContent, JniHandleOwnership.DoNotTransfer);
				// A virtual call, so it lands in the subclass override that caused this callback
				// to be registered.
				__this.Validate (cameraEffectContent);
			}
			
			/// <summary>
			/// The third Register value names the connector above. Overriding this method in C# is
			/// what causes Java to route validate calls with this signature to n_Validate.
			/// </summary>
			[Register ("validate", "(Lcom/facebook/share/model/ShareCameraEffectContent;)V", "GetValidate_Lcom_facebook_share_model_ShareCameraEffectContent_Handler")]
			public virtual unsafe void Validate (global::Com.Facebook.Share.Model.ShareCameraEffectContent? cameraEffectContent)
			{
				const string __id = "validate.(Lcom/facebook/share/model/ShareCameraEffectContent;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((cameraEffectContent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cameraEffectContent).Handle);
					// InvokeVirtualVoidMethod dispatches virtually when this is exactly Validator,
					// and non-virtually when this is a subclass. An override calling base
					// therefore reaches the Java implementation instead of looping back into
					// itself.
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (cameraEffectContent);
				}
			}
			
			/// <summary>
			/// Connector for the ShareLinkContent overload. The create-once caching is the same as
			/// in the ShareCameraEffectContent connector.
			/// </summary>
			static Delegate? GetValidate_Lcom_facebook_share_model_ShareLinkContent_Handler ()
			{
				if (cb_validate_Lcom_facebook_share_model_ShareLinkContent_ is null)
					cb_validate_Lcom_facebook_share_model_ShareLinkContent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Validate_Lcom_facebook_share_model_ShareLinkContent_);
				return cb_validate_Lcom_facebook_share_model_ShareLinkContent_;
			}

			/// <summary>
			/// Java-to-C# entry for validate(ShareLinkContent). It rebuilds the receiver and the
			/// nullable argument, then calls the virtual overload.
			/// </summary>
			static void n_Validate_Lcom_facebook_share_model_ShareLinkContent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_linkContent)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Internal.ShareContentValidation.Validator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				var linkContent = global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Model.ShareLinkContent> (native_linkContent, JniHandleOwnership.DoNotTransfer);
				__this.Validate (linkContent);
			}
			
			/// <summary>
			/// Calls Java validate(ShareLinkContent) on this instance. C# overload resolution picks
			/// this overload by the static type of the argument.
			/// </summary>
			[Register ("validate", "(Lcom/facebook/share/model/ShareLinkContent;)V", "GetValidate_Lcom_facebook_share_model_ShareLinkContent_Handler")]
			public virtual unsafe void Validate (global::Com.Facebook.Share.Model.ShareLinkContent? linkContent)
			{
				const string __id = "validate.(Lcom/facebook/share/model/ShareLinkContent;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((linkContent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) linkContent).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (linkContent);
				}
			}
			
			/// <summary>
			/// Connector for the ShareMedia overload. This overload takes the base media type, so
			/// the ShareVideo and SharePhoto overloads below are separate Java methods and not
			/// covered by it.
			/// </summary>
			static Delegate? GetValidate_Lcom_facebook_share_model_ShareMedia_Handler ()
			{
				if (cb_validate_Lcom_facebook_share_model_ShareMedia_ is null)
					cb_validate_Lcom_facebook_share_model_ShareMedia_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Validate_Lcom_facebook_share_model_ShareMedia_);
				return cb_validate_Lcom_facebook_share_model_ShareMedia_;
			}

			/// <summary>
			/// Java-to-C# entry for validate(ShareMedia). The argument is wrapped as the base
			/// ShareMedia type, so an override that needs a subtype must check the runtime type
			/// itself.
			/// </summary>
			static void n_Validate_Lcom_facebook_share_model_ShareMedia_ (IntPtr jnienv, IntPtr native__this, IntPtr native_medium)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Internal.ShareContentValidation.Validator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				var medium = global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Model.ShareMedia> (native_medium, JniHandleOwnership.DoNotTransfer);
				__this.Validate (medium);
			}
			
			/// <summary>
			/// Calls Java validate(ShareMedia). In C#, a variable typed as SharePhoto or ShareVideo
			/// binds to their own overloads instead of this one.
			/// </summary>
			[Register ("validate", "(Lcom/facebook/share/model/ShareMedia;)V", "GetValidate_Lcom_facebook_share_model_ShareMedia_Handler")]
			public virtual unsafe void Validate (global::Com.Facebook.Share.Model.ShareMedia? medium)
			{
				const string __id = "validate.(Lcom/facebook/share/model/ShareMedia;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((medium == null) ? IntPtr.Zero : ((global::Java.Lang.Object) medium).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (medium);
				}
			}
			
			/// <summary>
			/// Connector for the ShareMediaContent overload, cached in its own field.
			/// </summary>
			static Delegate? GetValidate_Lcom_facebook_share_model_ShareMediaContent_Handler ()
			{
				if (cb_validate_Lcom_facebook_share_model_ShareMediaContent_ is null)
					cb_validate_Lcom_facebook_share_model_ShareMediaContent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Validate_Lcom_facebook_share_model_ShareMediaContent_);
				return cb_validate_Lcom_facebook_share_model_ShareMediaContent_;
			}

			/// <summary>
			/// Java-to-C# entry for validate(ShareMediaContent). It follows the same receiver and
			/// argument handling as the other callbacks.
			/// </summary>
			static void n_Validate_Lcom_facebook_share_model_ShareMediaContent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_mediaContent)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Internal.ShareContentValidation.Validator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				var mediaContent = global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Model.ShareMediaContent> (native_mediaContent, JniHandleOwnership.DoNotTransfer);
				__this.Validate (mediaContent);
			}
			
			/// <summary>
			/// Calls Java validate(ShareMediaContent) on this instance, keeping the argument alive
			/// for the duration of the call.
			/// </summary>
			[Register ("validate", "(Lcom/facebook/share/model/ShareMediaContent;)V", "GetValidate_Lcom_facebook_share_model_ShareMediaContent_Handler")]
			public virtual unsafe void Validate (global::Com.Facebook.Share.Model.ShareMediaContent? mediaContent)
			{
				const string __id = "validate.(Lcom/facebook/share/model/ShareMediaContent;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((mediaContent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mediaContent).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (mediaContent);
				}
			}
			
			/// <summary>
			/// Connector for the SharePhoto overload, cached in its own field.
			/// </summary>
			static Delegate? GetValidate_Lcom_facebook_share_model_SharePhoto_Handler ()
			{
				if (cb_validate_Lcom_facebook_share_model_SharePhoto_ is null)
					cb_validate_Lcom_facebook_share_model_SharePhoto_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Validate_Lcom_facebook_share_model_SharePhoto_);
				return cb_validate_Lcom_facebook_share_model_SharePhoto_;
			}

			/// <summary>
			/// Java-to-C# entry for validate(SharePhoto). The photo argument may be null.
			/// </summary>
			static void n_Validate_Lcom_facebook_share_model_SharePhoto_ (IntPtr jnienv, IntPtr native__this, IntPtr native_photo)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Internal.ShareContentValidation.Validator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				var photo = global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Model.SharePhoto> (native_photo, JniHandleOwnership.DoNotTransfer);
				__this.Validate (photo);
			}
			
			/// <summary>
			/// Calls Java validate(SharePhoto). The JNI descriptor names SharePhoto, so the Java
			/// overload taking SharePhoto is chosen rather than the ShareMedia one.
			/// </summary>
			[Register ("validate", "(Lcom/facebook/share/model/SharePhoto;)V", "GetValidate_Lcom_facebook_share_model_SharePhoto_Handler")]
			public virtual unsafe void Validate (global::Com.Facebook.Share.Model.SharePhoto? photo)
			{
				const string __id = "validate.(Lcom/facebook/share/model/SharePhoto;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((photo == null) ? IntPtr.Zero : ((global::Java.Lang.Object) photo).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (photo);
				}
			}
			
			/// <summary>
			/// Connector for the SharePhotoContent overload, cached in its own field.
			/// </summary>
			static Delegate? GetValidate_Lcom_facebook_share_model_SharePhotoContent_Handler ()
			{
				if (cb_validate_Lcom_facebook_share_model_SharePhotoContent_ is null)
					cb_validate_Lcom_facebook_share_model_SharePhotoContent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Validate_Lcom_facebook_share_model_SharePhotoContent_);
				return cb_validate_Lcom_facebook_share_model_SharePhotoContent_;
			}

			/// <summary>
			/// Java-to-C# entry for validate(SharePhotoContent). It finds the managed peer and
			/// forwards to the virtual overload.
			/// </summary>
			static void n_Validate_Lcom_facebook_share_model_SharePhotoContent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_photoContent)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Internal.ShareContentValidation.Validator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				var photoContent = global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Model.SharePhotoContent> (native_photoContent, JniHandleOwnership.DoNotTransfer);
				__this.Validate (photoContent);
			}
			
			/// <summary>
			/// Calls Java validate(SharePhotoContent), virtually or non-virtually depending on
			/// whether this is a subclass.
			/// </summary>
			[Register ("validate", "(Lcom/facebook/share/model/SharePhotoContent;)V", "GetValidate_Lcom_facebook_share_model_SharePhotoContent_Handler")]
			public virtual unsafe void Validate (global::Com.Facebook.Share.Model.SharePhotoContent? photoContent)
			{
				const string __id = "validate.(Lcom/facebook/share/model/SharePhotoContent;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((photoContent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) photoContent).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (photoContent);
				}
			}
			
			/// <summary>
			/// Connector for the ShareStoryContent overload, cached in its own field.
			/// </summary>
			static Delegate? GetValidate_Lcom_facebook_share_model_ShareStoryContent_Handler ()
			{
				if (cb_validate_Lcom_facebook_share_model_ShareStoryContent_ is null)
					cb_validate_Lcom_facebook_share_model_ShareStoryContent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Validate_Lcom_facebook_share_model_ShareStoryContent_);
				return cb_validate_Lcom_facebook_share_model_ShareStoryContent_;
			}

			/// <summary>
			/// Java-to-C# entry for validate(ShareStoryContent). The argument handle belongs to JNI
			/// and is not released here.
			/// </summary>
			static void n_Validate_Lcom_facebook_share_model_ShareStoryContent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_storyContent)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Internal.ShareContentValidation.Validator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				var storyContent = global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Model.ShareStoryContent> (native_storyContent, JniHandleOwnership.DoNotTransfer);
				__this.Validate (storyContent);
			}
			
			/// <summary>
			/// Calls Java validate(ShareStoryContent) on this instance.
			/// </summary>
			[Register ("validate", "(Lcom/facebook/share/model/ShareStoryContent;)V", "GetValidate_Lcom_facebook_share_model_ShareStoryContent_Handler")]
			public virtual unsafe void Validate (global::Com.Facebook.Share.Model.ShareStoryContent? storyContent)
			{
				const string __id = "validate.(Lcom/facebook/share/model/ShareStoryContent;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((storyContent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) storyContent).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (storyContent);
				}
			}
			
			/// <summary>
			/// Connector for the ShareVideo overload, cached in its own field.
			/// </summary>
			static Delegate? GetValidate_Lcom_facebook_share_model_ShareVideo_Handler ()
			{
				if (cb_validate_Lcom_facebook_share_model_ShareVideo_ is null)
					cb_validate_Lcom_facebook_share_model_ShareVideo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Validate_Lcom_facebook_share_model_ShareVideo_);
				return cb_validate_Lcom_facebook_share_model_ShareVideo_;
			}

			/// <summary>
			/// Java-to-C# entry for validate(ShareVideo). It wraps the argument as ShareVideo and
			/// calls the matching virtual overload.
			/// </summary>
			static void n_Validate_Lcom_facebook_share_model_ShareVideo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_video)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Internal.ShareContentValidation.Validator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				var video = global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Model.ShareVideo> (native_video, JniHandleOwnership.DoNotTransfer);
				__this.Validate (video);
			}
			
			/// <summary>
			/// Calls Java validate(ShareVideo). As with SharePhoto, the descriptor selects the
			/// video-specific Java overload over the ShareMedia one.
			/// </summary>
			[Register ("validate", "(Lcom/facebook/share/model/ShareVideo;)V", "GetValidate_Lcom_facebook_share_model_ShareVideo_Handler")]
			public virtual unsafe void Validate (global::Com.Facebook.Share.Model.ShareVideo? video)
			{
				const string __id = "validate.(Lcom/facebook/share/model/ShareVideo;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((video == null) ? IntPtr.Zero : ((global::Java.Lang.Object) video).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (video);
				}
			}
			
			/// <summary>
			/// Connector for the ShareVideoContent overload, the last of the nine cached delegates.
			/// </summary>
			static Delegate? GetValidate_Lcom_facebook_share_model_ShareVideoContent_Handler ()
			{
				if (cb_validate_Lcom_facebook_share_model_ShareVideoContent_ is null)
					cb_validate_Lcom_facebook_share_model_ShareVideoContent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Validate_Lcom_facebook_share_model_ShareVideoContent_);
				return cb_validate_Lcom_facebook_share_model_ShareVideoContent_;
			}

			/// <summary>
			/// Java-to-C# entry for validate(ShareVideoContent). It forwards to the virtual
			/// overload, which is a subclass override whenever this callback is registered.
			/// </summary>
			static void n_Validate_Lcom_facebook_share_model_ShareVideoContent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_videoContent)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Internal.ShareContentValidation.Validator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				var videoContent = global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Model.ShareVideoContent> (native_videoContent, JniHandleOwnership.DoNotTransfer);
				__this.Validate (videoContent);
			}
			
			/// <summary>
			/// Calls Java validate(ShareVideoContent) on this instance. Like every other Validate
			/// overload, it keeps its argument alive until the JNI call returns.
			/// </summary>
			[Register ("validate", "(Lcom/facebook/share/model/ShareVideoContent;)V", "GetValidate_Lcom_facebook_share_model_ShareVideoContent_Handler")]
			public virtual unsafe void Validate (global::Com.Facebook.Share.Model.ShareVideoContent? videoContent)
			{
				const string __id = "validate.(Lcom/facebook/share/model/ShareVideoContent;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((videoContent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) videoContent).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (videoContent);
				}
			}
			
		}
	}
}
