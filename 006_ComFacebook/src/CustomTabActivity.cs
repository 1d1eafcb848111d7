/*
 * Binds a sealed Java Activity class, together with its companion object, for use from managed
 * code. Two static string fields and the Companion field are fetched from Java through the shared
 * _members table on every access, so no value is held in managed code. Besides those fields, the
 * class offers only its constructors and the plumbing that ties it to its Java class. The nested
 * Companion wraps the Java companion object and resolves its members through a separate table.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='CustomTabActivity']"
	[global::Android.Runtime.Register ("com/facebook/CustomTabActivity", DoNotGenerateAcw=true)]
	public sealed partial class CustomTabActivity : global::Android.App.Activity {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='CustomTabActivity']/field[@name='Companion']"
		[Register ("Companion")]
		public static global::Com.Facebook.CustomTabActivity.Companion CompanionField {
			// Reads the Java static Companion field on each access. TransferLocalRef gives the
			// resulting wrapper ownership of the local reference so that it gets released.
			get {
				const string __id = "Companion.Lcom/facebook/CustomTabActivity$Companion;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.CustomTabActivity.Companion> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='CustomTabActivity']/field[@name='CUSTOM_TAB_REDIRECT_ACTION']"
		[Register ("CUSTOM_TAB_REDIRECT_ACTION")]
		public static string CustomTabRedirectAction {
			// Fetches a Java static String and converts it to a managed string. Passing
			// TransferLocalRef lets the conversion release the local reference it receives.
			get {
				const string __id = "CUSTOM_TAB_REDIRECT_ACTION.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='CustomTabActivity']/field[@name='DESTROY_ACTION']"
		[Register ("DESTROY_ACTION")]
		public static string DestroyAction {
			// Follows the same pattern as CustomTabRedirectAction for a second static String. It
			// is read from Java on every access.
			get {
				const string __id = "DESTROY_ACTION.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// JNI class handle for this Activity, from the member table. It hides the class_ref
		/// inherited from Activity.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the shared base code this class's member table, so lookups target this Java class
		/// and not Activity.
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
		/// Reports the Java class handle, and ThresholdType below reports the managed type. Both
		/// come from _members.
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
		/// Wraps an existing Java instance and is internal to the binding assembly. The transfer
		/// argument sets whether the wrapper takes over the reference.
		/// </summary>
		internal CustomTabActivity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='CustomTabActivity']/constructor[@name='CustomTabActivity' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe CustomTabActivity () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If the peer already has a Java handle, the constructor returns and no second Java
			// object is created.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			// GetType() picks the class to instantiate. SetHandle binds the new reference before
			// FinishCreateInstance is handed this, so the order of these three calls matters.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Member table keyed by the Java class name. It backs the static fields, the constructor
		/// and the overrides above.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/CustomTabActivity", typeof (CustomTabActivity));

		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='CustomTabActivity']/class[@name='Companion']"
		[global::Android.Runtime.Register ("com/facebook/CustomTabActivity$Companion", DoNotGenerateAcw=true)]
		public sealed partial class Companion : global::Java.Lang.Object {
			/// <summary>
			/// Companion has its own member table, and its class handle comes from there.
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
			/// Wraps an existing Java companion object, such as the one CompanionField returns.
			/// </summary>
			internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='CustomTabActivity']/class[@name='Companion']/constructor[@name='CustomTabActivity.Companion' and count(parameter)=1 and parameter[1][@type='kotlin.jvm.internal.DefaultConstructorMarker']]"
			[Register (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
			public unsafe Companion (global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when the peer is already bound to a Java object.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// One stack slot carries the marker handle. A null marker is sent as a zero
					// handle, which is a Java null.
					var __p = stackalloc JniArgumentValue [1];
					__p [0] = new JniArgumentValue (_constructor_marker == null ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);

					const string __id = "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V";
					// Uses the same start, bind, finish sequence as the outer constructor, with
					// the marker argument passed to both Java steps.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __p);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __p);
				} finally {
					// Keeps the marker wrapper reachable until the Java calls return, because only
					// its raw handle is used during them.
					global::System.GC.KeepAlive (_constructor_marker);
				}
			}

			/// <summary>
			/// Member table for the nested Java class. All of Companion resolves through it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/CustomTabActivity$Companion", typeof (Companion));
		}
	}
}
