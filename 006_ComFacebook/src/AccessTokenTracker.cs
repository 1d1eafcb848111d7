/*
 * Wraps a Java token-tracker class so managed code can subclass it, turn tracking on and off, and
 * read back whether tracking is active. Calls from managed code into Java go through the static
 * _members table. That table resolves each Java method, field or constructor from the
 * "name.signature" string in the call's __id. Calls from Java into managed code arrive at
 * n_OnCurrentAccessTokenChanged..., which hands the old and current token to the abstract
 * OnCurrentAccessTokenChanged that a subclass must implement. The nested Companion class wraps the
 * Java companion object returned by CompanionField and keeps its own, separate member table.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='AccessTokenTracker']"
	[global::Android.Runtime.Register ("com/facebook/AccessTokenTracker", DoNotGenerateAcw=true)]
	public abstract partial class AccessTokenTracker : global::Java.Lang.Object {
		/// <summary>
		/// Holds the marshaling delegate for the Java callback. It stays null until the handler
		/// getter first runs, and every later request reuses the same delegate.
		/// </summary>
		static Delegate cb_onCurrentAccessTokenChanged_Lcom_facebook_AccessToken_Lcom_facebook_AccessToken_;

#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on OnCurrentAccessTokenChanged names this getter, so the runtime
		/// can fetch the native entry point when it links a managed subclass to Java. The null
		/// check creates the delegate only once. JNINativeWrapper.CreateDelegate wraps the static
		/// callback so that a managed exception is marshaled back to Java and does not cross the
		/// JNI boundary unhandled.
		/// </summary>
		static Delegate GetOnCurrentAccessTokenChanged_Lcom_facebook_AccessToken_Lcom_facebook_AccessToken_Handler ()
		{
			if (cb_onCurrentAccessTokenChanged_Lcom_facebook_AccessToken_Lcom_facebook_AccessToken_ == null)
				cb_onCurrentAccessTokenChanged_Lcom_facebook_AccessToken_Lcom_facebook_AccessToken_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnCurrentAccessTokenChanged_Lcom_facebook_AccessToken_Lcom_facebook_AccessToken_);
			return cb_onCurrentAccessTokenChanged_Lcom_facebook_AccessToken_Lcom_facebook_AccessToken_;
		}

		/// <summary>
		/// Java calls this with raw JNI handles for the receiver and both tokens. It maps each
		/// handle to its managed peer and then calls the override. DoNotTransfer is used because
		/// these references belong to the calling Java frame, so the wrappers must not release
		/// them.
		/// </summary>
		static void n_OnCurrentAccessTokenChanged_Lcom_facebook_AccessToken_Lcom_facebook_AccessToken_ (IntPtr jnienv, IntPtr native__this, IntPtr native_oldAccessToken, IntPtr native_currentAccessToken)
		{
			AccessTokenTracker __this = global::Java.Lang.Object.GetObject<AccessTokenTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Both token parameters are declared nullable, so an override has to cope with null
			// for either the old or the current token.
			global::Com.Facebook.AccessToken? oldAccessToken = global::Java.Lang.Object.GetObject<global::Com.Facebook.AccessToken> (native_oldAccessToken, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Facebook.AccessToken? currentAccessToken = global::Java.Lang.Object.GetObject<global::Com.Facebook.AccessToken> (native_currentAccessToken, JniHandleOwnership.DoNotTransfer)!;
			__this.OnCurrentAccessTokenChanged (oldAccessToken, currentAccessToken);
		}
#pragma warning restore 0169

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AccessTokenTracker']/field[@name='Companion']"
		[Register ("Companion")]
		public static global::Com.Facebook.AccessTokenTracker.Companion CompanionField {
			// Each read fetches the Java static field again through JNI, and nothing is cached in
			// managed code. TransferLocalRef hands the local reference from GetObjectValue to the
			// returned wrapper, which then owns it and releases it.
			get {
				const string __id = "Companion.Lcom/facebook/AccessTokenTracker$Companion;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.AccessTokenTracker.Companion> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// JNI handle of the Java class, read from this class's member table. It hides the base
		/// class_ref so that code reaching it through this type gets this Java class and not a base
		/// one.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns this class's member table, so the shared Java.Lang.Object code resolves members
		/// against this Java class and not against Object.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is not possible to override members by adding [RequiresUnreferencedCode] and [RequiresDynamicCode].")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "It is not possible to override members by adding [RequiresUnreferencedCode] and [RequiresDynamicCode].")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType below give the Java class handle and the managed type
		/// this binding stands for. Both values come from the same member table as every other
		/// call.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is not possible to override members by adding [RequiresUnreferencedCode] and [RequiresDynamicCode].")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "It is not possible to override members by adding [RequiresUnreferencedCode] and [RequiresDynamicCode].")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is not possible to override members by adding [RequiresUnreferencedCode] and [RequiresDynamicCode].")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "It is not possible to override members by adding [RequiresUnreferencedCode] and [RequiresDynamicCode].")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java instance. The transfer argument says whether this wrapper takes
		/// ownership of the given reference.
		/// </summary>
		protected AccessTokenTracker (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='AccessTokenTracker']/constructor[@name='AccessTokenTracker' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe AccessTokenTracker () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means this peer is already bound to a Java object. In that case no
			// second Java instance is created.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			// GetType() is passed rather than typeof(AccessTokenTracker), so a managed subclass
			// gets an instance of its own Java class. The steps must stay in this order: SetHandle
			// binds the new reference to this wrapper before FinishCreateInstance is given this.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		public unsafe bool IsTracking {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AccessTokenTracker']/method[@name='isTracking' and count(parameter)=0]"
			[Register ("isTracking", "()Z", "")]
			get {
				// Calls Java isTracking non-virtually on this instance and returns the boolean
				// unchanged. The member table uses the id string as its key when it resolves and
				// caches the method.
				const string __id = "isTracking.()Z";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AccessTokenTracker']/method[@name='onCurrentAccessTokenChanged' and count(parameter)=2 and parameter[1][@type='com.facebook.AccessToken'] and parameter[2][@type='com.facebook.AccessToken']]"
		[Register ("onCurrentAccessTokenChanged", "(Lcom/facebook/AccessToken;Lcom/facebook/AccessToken;)V", "GetOnCurrentAccessTokenChanged_Lcom_facebook_AccessToken_Lcom_facebook_AccessToken_Handler")]
		protected abstract void OnCurrentAccessTokenChanged (global::Com.Facebook.AccessToken? oldAccessToken, global::Com.Facebook.AccessToken? currentAccessToken);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AccessTokenTracker']/method[@name='startTracking' and count(parameter)=0]"
		[Register ("startTracking", "()V", "")]
		public unsafe void StartTracking ()
		{
			// Non-virtual call to Java startTracking with no arguments. IsTracking reports the
			// resulting state.
			const string __id = "startTracking.()V";
			try {
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AccessTokenTracker']/method[@name='stopTracking' and count(parameter)=0]"
		[Register ("stopTracking", "()V", "")]
		public unsafe void StopTracking ()
		{
			// Non-virtual call to Java stopTracking, the counterpart of StartTracking.
			const string __id = "stopTracking.()V";
			try {
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Member table for this class, keyed by its JNI class name. Every method, field and
		/// constructor call in AccessTokenTracker is resolved through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/AccessTokenTracker", typeof (AccessTokenTracker));

		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='AccessTokenTracker']/class[@name='Companion']"
		[global::Android.Runtime.Register ("com/facebook/AccessTokenTracker$Companion", DoNotGenerateAcw=true)]
		public sealed partial class Companion : global::Java.Lang.Object {
			/// <summary>
			/// Resolves through Companion's own member table (declared at the end of the nested
			/// class), not through the outer class's table.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is not possible to override members by adding [RequiresUnreferencedCode] and [RequiresDynamicCode].")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "It is not possible to override members by adding [RequiresUnreferencedCode] and [RequiresDynamicCode].")]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is not possible to override members by adding [RequiresUnreferencedCode] and [RequiresDynamicCode].")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "It is not possible to override members by adding [RequiresUnreferencedCode] and [RequiresDynamicCode].")]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is not possible to override members by adding [RequiresUnreferencedCode] and [RequiresDynamicCode].")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "It is not possible to override members by adding [RequiresUnreferencedCode] and [RequiresDynamicCode].")]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java companion instance, such as the one CompanionField returns.
			/// </summary>
			internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='AccessTokenTracker']/class[@name='Companion']/constructor[@name='AccessTokenTracker.Companion' and count(parameter)=1 and parameter[1][@type='kotlin.jvm.internal.DefaultConstructorMarker']]"
			[Register (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
			public unsafe Companion (global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The constructor does nothing more when this peer already has a Java handle.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// Sets up a single stack-allocated argument slot for the marker. A null marker
					// is passed as a zero handle, which Java receives as null.
					var __p = stackalloc JniArgumentValue [1];
					__p [0] = new JniArgumentValue (_constructor_marker == null ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);

					const string __id = "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V";
					// Follows the same start, bind, finish order as the outer constructor, and
					// passes the marker argument to both the start and the finish step.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __p);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __p);
				} finally {
					// Keeps the marker wrapper reachable until the Java calls have returned,
					// because during the call only its raw handle is in use.
					global::System.GC.KeepAlive (_constructor_marker);
				}
			}

			/// <summary>
			/// Member table for the nested Java class name. Everything inside Companion resolves
			/// through it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/AccessTokenTracker$Companion", typeof (Companion));
		}
	}
}
