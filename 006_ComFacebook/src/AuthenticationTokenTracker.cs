/*
 * Binds a Java tracker class for authentication tokens. Managed code can subclass it, start or
 * stop tracking, and query whether tracking is active. Outgoing calls are resolved through the
 * static _members table from the "name.signature" strings in each __id. Incoming calls from Java
 * enter through n_OnCurrentAuthenticationTokenChanged..., which converts the raw handles and
 * passes the old and current token to the abstract OnCurrentAuthenticationTokenChanged that
 * subclasses must implement. The marshaling delegate for that path is built lazily by the handler
 * getter named in the Register attribute. The nested Companion wraps the Java companion object
 * exposed by CompanionField.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenTracker']"
	[global::Android.Runtime.Register ("com/facebook/AuthenticationTokenTracker", DoNotGenerateAcw=true)]
	public abstract partial class AuthenticationTokenTracker : global::Java.Lang.Object {
		/// <summary>
		/// Holds the cached delegate for the Java-to-managed callback. It is null until the handler
		/// getter first runs and is shared by all instances after that.
		/// </summary>
		static Delegate cb_onCurrentAuthenticationTokenChanged_Lcom_facebook_AuthenticationToken_Lcom_facebook_AuthenticationToken_;

#pragma warning disable 0169
		/// <summary>
		/// The runtime finds this getter through the connector name in the Register attribute when
		/// it wires up a managed subclass. The delegate is created on the first request only.
		/// CreateDelegate wraps the static callback so that a managed exception is returned to Java
		/// and does not unwind through native frames.
		/// </summary>
		static Delegate GetOnCurrentAuthenticationTokenChanged_Lcom_facebook_AuthenticationToken_Lcom_facebook_AuthenticationToken_Handler ()
		{
			if (cb_onCurrentAuthenticationTokenChanged_Lcom_facebook_AuthenticationToken_Lcom_facebook_AuthenticationToken_ == null)
				cb_onCurrentAuthenticationTokenChanged_Lcom_facebook_AuthenticationToken_Lcom_facebook_AuthenticationToken_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnCurrentAuthenticationTokenChanged_Lcom_facebook_AuthenticationToken_Lcom_facebook_AuthenticationToken_);
			return cb_onCurrentAuthenticationTokenChanged_Lcom_facebook_AuthenticationToken_Lcom_facebook_AuthenticationToken_;
		}

		/// <summary>
		/// Native entry point. It turns the receiver handle and both token handles into managed
		/// peers and calls the override. DoNotTransfer leaves ownership of the references with the
		/// calling Java frame, so the wrappers never release them.
		/// </summary>
		static void n_OnCurrentAuthenticationTokenChanged_Lcom_facebook_AuthenticationToken_Lcom_facebook_AuthenticationToken_ (IntPtr jnienv, IntPtr native__this, IntPtr native_oldAuthenticationToken, IntPtr native_currentAuthenticationToken)
		{
			AuthenticationTokenTracker __this = global::Java.Lang.Object.GetObject<AuthenticationTokenTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The old and the current token are typed nullable, so an override must accept null
			// for either argument.
			global::Com.Facebook.AuthenticationToken? oldAuthenticationToken = global::Java.Lang.Object.GetObject<global::Com.Facebook.AuthenticationToken> (native_oldAuthenticationToken, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Facebook.AuthenticationToken? currentAuthenticationToken = global::Java.Lang.Object.GetObject<global::Com.Facebook.AuthenticationToken> (native_currentAuthenticationToken, JniHandleOwnership.DoNotTransfer)!;
			__this.OnCurrentAuthenticationTokenChanged (oldAuthenticationToken, currentAuthenticationToken);
		}
#pragma warning restore 0169

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenTracker']/field[@name='Companion']"
		[Register ("Companion")]
		public static global::Com.Facebook.AuthenticationTokenTracker.Companion CompanionField {
			// Reads the Java static field on every access, with no managed-side caching.
			// TransferLocalRef makes the returned wrapper the owner of the local reference that
			// GetObjectValue produced, and the wrapper releases it.
			get {
				const string __id = "Companion.Lcom/facebook/AuthenticationTokenTracker$Companion;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.AuthenticationTokenTracker.Companion> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// JNI class handle taken from the member table. The new modifier hides the inherited
		/// class_ref with this class's own handle.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the shared base code this class's member table, so member lookups use this Java
		/// class.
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
		/// Reports the Java class handle for this binding. ThresholdType below gives the matching
		/// managed type, and both come from _members.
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
		/// Wraps a Java object that already exists. The transfer argument decides whether this
		/// wrapper takes over the reference.
		/// </summary>
		protected AuthenticationTokenTracker (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenTracker']/constructor[@name='AuthenticationTokenTracker' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe AuthenticationTokenTracker () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When a Java handle is already present, construction stops here and no new Java
			// object is made.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			// Uses the runtime type so that subclasses create their own Java class. SetHandle must
			// run before FinishCreateInstance, which receives this already bound to the new
			// reference.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		public unsafe bool IsTracking {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenTracker']/method[@name='isTracking' and count(parameter)=0]"
			[Register ("isTracking", "()Z", "")]
			get {
				// Non-virtual boolean call to Java isTracking. The id string is the key the member
				// table uses to find and cache the method.
				const string __id = "isTracking.()Z";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenTracker']/method[@name='onCurrentAuthenticationTokenChanged' and count(parameter)=2 and parameter[1][@type='com.facebook.AuthenticationToken'] and parameter[2][@type='com.facebook.AuthenticationToken']]"
		[Register ("onCurrentAuthenticationTokenChanged", "(Lcom/facebook/AuthenticationToken;Lcom/facebook/AuthenticationToken;)V", "GetOnCurrentAuthenticationTokenChanged_Lcom_facebook_AuthenticationToken_Lcom_facebook_AuthenticationToken_Handler")]
		protected abstract void OnCurrentAuthenticationTokenChanged (global::Com.Facebook.AuthenticationToken? oldAuthenticationToken, global::Com.Facebook.AuthenticationToken? currentAuthenticationToken);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenTracker']/method[@name='startTracking' and count(parameter)=0]"
		[Register ("startTracking", "()V", "")]
		public unsafe void StartTracking ()
		{
			// Non-virtual call to Java startTracking. Its effect can be checked through
			// IsTracking.
			const string __id = "startTracking.()V";
			try {
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenTracker']/method[@name='stopTracking' and count(parameter)=0]"
		[Register ("stopTracking", "()V", "")]
		public unsafe void StopTracking ()
		{
			// Non-virtual call to Java stopTracking, which pairs with StartTracking.
			const string __id = "stopTracking.()V";
			try {
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Member table keyed by the JNI class name. All Java access from this class goes through
		/// it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/AuthenticationTokenTracker", typeof (AuthenticationTokenTracker));

		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenTracker']/class[@name='Companion']"
		[global::Android.Runtime.Register ("com/facebook/AuthenticationTokenTracker$Companion", DoNotGenerateAcw=true)]
		public sealed partial class Companion : global::Java.Lang.Object {
			/// <summary>
			/// Uses Companion's own member table, separate from the one in
			/// AuthenticationTokenTracker.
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
			/// Wraps an existing Java companion instance, such as the value returned by
			/// CompanionField.
			/// </summary>
			internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenTracker']/class[@name='Companion']/constructor[@name='AuthenticationTokenTracker.Companion' and count(parameter)=1 and parameter[1][@type='kotlin.jvm.internal.DefaultConstructorMarker']]"
			[Register (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
			public unsafe Companion (global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// An already bound peer skips Java object creation.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// One argument slot on the stack for the marker. A null marker becomes a zero
					// handle, which Java receives as null.
					var __p = stackalloc JniArgumentValue [1];
					__p [0] = new JniArgumentValue (_constructor_marker == null ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);

					const string __id = "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V";
					// Start, bind and finish run in the same order as the outer constructor, and
					// the marker argument goes to both Java steps.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __p);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __p);
				} finally {
					// Keeps the marker wrapper alive until the Java calls have finished, because
					// only its raw handle is passed during them.
					global::System.GC.KeepAlive (_constructor_marker);
				}
			}

			/// <summary>
			/// Member table for the nested Java class, used by every member of Companion.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/AuthenticationTokenTracker$Companion", typeof (Companion));
		}
	}
}
