/*
 * Exposes the Java CustomAudience class and its nested Builder to .NET code. Each Builder setter
 * turns its managed argument into a JNI value and calls the Java method through the type's static
 * _members table, using a key made of the method name and signature. It then wraps the Java
 * Builder that comes back, so setter calls can be chained, and Build returns the finished
 * CustomAudience. Each virtual method also has a cached delegate and an n_ callback, named in its
 * Register attribute, through which Java can reach a managed override. The intended order is:
 * construct a Builder, call setters, then call Build.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Android.Adservices.Customaudience {
	/// <summary>
	/// Ties this managed class to the Java class of the same JNI name. DoNotGenerateAcw means no
	/// Java callable wrapper is emitted for this type itself, because Android already supplies the
	/// Java class.
	/// </summary>
	[global::Android.Runtime.Register ("android/adservices/customaudience/CustomAudience", DoNotGenerateAcw=true)]
	public class CustomAudience : global::Java.Lang.Object {
		/// <summary>
		/// JNI class handle of the Java class, taken from _members; internal so other types in this
		/// assembly can reach it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base class this type's static member table, the same one every call in this
		/// class goes through.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "CA1510:Use ArgumentNullException throw helper", Justification = "Targeting .NET Standard. API is not available.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "CA1513:Use ObjectDisposedException throw helper", Justification = "Targeting .NET Standard. API is not available.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report to the base class the Java class handle and the
		/// managed type that this wrapper level stands for, both read from _members.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "CA1510:Use ArgumentNullException throw helper", Justification = "Targeting .NET Standard. API is not available.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "CA1513:Use ObjectDisposedException throw helper", Justification = "Targeting .NET Standard. API is not available.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "CA1510:Use ArgumentNullException throw helper", Justification = "Targeting .NET Standard. API is not available.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "CA1513:Use ObjectDisposedException throw helper", Justification = "Targeting .NET Standard. API is not available.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference instead of creating a Java object; transfer states
		/// whether the wrapper takes over that reference or leaves it with the caller.
		/// </summary>
		protected CustomAudience (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Created once per type from the JNI class name and the managed type. Every constructor
		/// and method call below looks up its Java member through this table, so the name string
		/// must match the Java class exactly.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("android/adservices/customaudience/CustomAudience", typeof (global::Android.Adservices.Customaudience.CustomAudience));

		/// <summary>
		/// The empty third argument means there is no connector, so this constructor is not routed
		/// back from Java to managed code.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe CustomAudience ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle can already be set when this wrapper is being created for a Java object
			// that exists; returning here avoids creating a second Java object.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// JNI signature of the no-argument constructor.
			const string __id = "()V";
			// Passes the runtime type, not the declared one, so a managed subclass has its own
			// Java type constructed.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			// Binds the new Java object to this wrapper before construction finishes;
			// TransferLocalRef lets the wrapper take over the local reference it was given.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Completes construction with the same signature; the handle must already be set,
			// because this call is given this wrapper.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}


		/// <summary>
		/// Binds Java's CustomAudience$Builder, where the $ in the JNI name marks a nested class.
		/// Each setter returns a Builder, so calls can be chained before Build.
		/// </summary>
		[global::Android.Runtime.Register ("android/adservices/customaudience/CustomAudience$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "CA1510:Use ArgumentNullException throw helper", Justification = "Targeting .NET Standard. API is not available.")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "CA1513:Use ObjectDisposedException throw helper", Justification = "Targeting .NET Standard. API is not available.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "CA1510:Use ArgumentNullException throw helper", Justification = "Targeting .NET Standard. API is not available.")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "CA1513:Use ObjectDisposedException throw helper", Justification = "Targeting .NET Standard. API is not available.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "CA1510:Use ArgumentNullException throw helper", Justification = "Targeting .NET Standard. API is not available.")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "CA1513:Use ObjectDisposedException throw helper", Justification = "Targeting .NET Standard. API is not available.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// A separate member table keyed by the nested class's JNI name; Builder calls go
			/// through this table rather than the outer class's.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("android/adservices/customaudience/CustomAudience$Builder", typeof (global::Android.Adservices.Customaudience.CustomAudience.Builder));

			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe Builder ()
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Same early return as the outer constructor: an existing handle means the Java
				// Builder already exists.
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				const string __id = "()V";
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			}

			/// <summary>
			/// Cached delegate for n_Build; it stays null until the runtime first asks for the
			/// handler.
			/// </summary>
			static Delegate? cb_build;
			/// <summary>
			/// Named as the connector in Build's Register attribute. The runtime calls it when a
			/// managed override of Build must be registered with Java; it builds the wrapper
			/// delegate once and returns the cached one afterwards.
			/// </summary>
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Build);
				return cb_build;
			}

			/// <summary>
			/// Entry point Java calls when Build is overridden in managed code. It finds the
			/// managed wrapper for the Java this, calls the virtual Build so the override runs, and
			/// returns the result as a new local JNI reference.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				// DoNotTransfer because the reference belongs to the Java caller; the
				// null-forgiving operator assumes a wrapper is found.
				global::Android.Adservices.Customaudience.CustomAudience.Builder __this = global::Java.Lang.Object.GetObject<global::Android.Adservices.Customaudience.CustomAudience.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle ( __this.Build ());
			}

			/// <summary>
			/// Gives the Java method name, its JNI signature (no arguments, returns CustomAudience)
			/// and the connector that yields the override callback.
			/// </summary>
			[global::Android.Runtime.Register ("build", "()Landroid/adservices/customaudience/CustomAudience;", "GetBuildHandler")]
			public virtual unsafe global::Android.Adservices.Customaudience.CustomAudience? Build ()
			{
				// Method name and signature joined by a dot; _members uses this key to find the
				// Java method.
				const string __id = "build.()Landroid/adservices/customaudience/CustomAudience;";

				// There are no arguments, so null is passed instead of an argument array.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef makes the new wrapper responsible for the local reference that
				// Java returned.
				return global::Java.Lang.Object.GetObject<global::Android.Adservices.Customaudience.CustomAudience> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Cached delegate for n_SetAds_Ljava_util_List_, filled on first request in the same
			/// way as cb_build.
			/// </summary>
			static Delegate? cb_setAds_Ljava_util_List_;
			static Delegate GetSetAds_Ljava_util_List_Handler ()
			{
				if (cb_setAds_Ljava_util_List_ == null)
					cb_setAds_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetAds_Ljava_util_List_);
				return cb_setAds_Ljava_util_List_;
			}

			/// <summary>
			/// Java-to-managed path for a SetAds override. The incoming list is wrapped as a
			/// managed IList of AdData without taking over its reference, and the Builder the
			/// override returns goes back as a new local reference.
			/// </summary>
			static IntPtr n_SetAds_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ads)
			{
				global::Android.Adservices.Customaudience.CustomAudience.Builder __this = global::Java.Lang.Object.GetObject<global::Android.Adservices.Customaudience.CustomAudience.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::System.Collections.Generic.IList<global::Android.Adservices.Common.AdData>? ads = global::Android.Runtime.JavaList<global::Android.Adservices.Common.AdData>.FromJniHandle (native_ads, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle ( __this.SetAds (ads));
			}

			[global::Android.Runtime.Register ("setAds", "(Ljava/util/List;)Landroid/adservices/customaudience/CustomAudience$Builder;", "GetSetAds_Ljava_util_List_Handler")]
			public virtual unsafe global::Android.Adservices.Customaudience.CustomAudience.Builder? SetAds (global::System.Collections.Generic.IList<global::Android.Adservices.Common.AdData>? ads)
			{
				const string __id = "setAds.(Ljava/util/List;)Landroid/adservices/customaudience/CustomAudience$Builder;";
				// Produces a local reference to a Java list holding the ads; this method owns it,
				// which is why the finally block deletes it.
				IntPtr native_ads = global::Android.Runtime.JavaList<global::Android.Adservices.Common.AdData>.ToLocalJniHandle (ads);
				try {
					// One argument slot on the stack; it only has to live for the synchronous call
					// below.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_ads);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps the Builder that Java returns, which is what lets setter calls be
					// chained.
					return global::Java.Lang.Object.GetObject<global::Android.Adservices.Customaudience.CustomAudience.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Runs even when the call throws, so local references do not pile up across
					// repeated calls.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_ads);
					// Keeps the managed list reachable until the Java call has returned.
					global::System.GC.KeepAlive (ads);
				}
			}

			/// <summary>
			/// Cached delegate for the SetBiddingLogicUri callback; the setters below follow this
			/// same handler, callback and wrapper pattern with one object argument.
			/// </summary>
			static Delegate? cb_setBiddingLogicUri_Landroid_net_Uri_;
			static Delegate GetSetBiddingLogicUri_Landroid_net_Uri_Handler ()
			{
				if (cb_setBiddingLogicUri_Landroid_net_Uri_ == null)
					cb_setBiddingLogicUri_Landroid_net_Uri_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetBiddingLogicUri_Landroid_net_Uri_);
				return cb_setBiddingLogicUri_Landroid_net_Uri_;
			}

			static IntPtr n_SetBiddingLogicUri_Landroid_net_Uri_ (IntPtr jnienv, IntPtr native__this, IntPtr native_biddingLogicUri)
			{
				global::Android.Adservices.Customaudience.CustomAudience.Builder __this = global::Java.Lang.Object.GetObject<global::Android.Adservices.Customaudience.CustomAudience.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The Uri arrives as a borrowed reference, so it is wrapped with DoNotTransfer and
				// not deleted here.
				global::Android.Net.Uri? biddingLogicUri = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_biddingLogicUri, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle ( __this.SetBiddingLogicUri (biddingLogicUri));
			}

			[global::Android.Runtime.Register ("setBiddingLogicUri", "(Landroid/net/Uri;)Landroid/adservices/customaudience/CustomAudience$Builder;", "GetSetBiddingLogicUri_Landroid_net_Uri_Handler")]
			public virtual unsafe global::Android.Adservices.Customaudience.CustomAudience.Builder? SetBiddingLogicUri (global::Android.Net.Uri? biddingLogicUri)
			{
				const string __id = "setBiddingLogicUri.(Landroid/net/Uri;)Landroid/adservices/customaudience/CustomAudience$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null Uri becomes IntPtr.Zero, which Java receives as null. Otherwise the
					// wrapper's own handle is passed, so no new reference is created and nothing
					// needs deleting afterwards.
					__args [0] = new JniArgumentValue (biddingLogicUri == null ? IntPtr.Zero : ((global::Java.Lang.Object) biddingLogicUri).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Android.Adservices.Customaudience.CustomAudience.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the Uri wrapper alive until Java has used its handle; without this the
					// wrapper could be collected during the call.
					global::System.GC.KeepAlive (biddingLogicUri);
				}
			}

			static Delegate? cb_setBuyer_Landroid_adservices_common_AdTechIdentifier_;
			static Delegate GetSetBuyer_Landroid_adservices_common_AdTechIdentifier_Handler ()
			{
				if (cb_setBuyer_Landroid_adservices_common_AdTechIdentifier_ == null)
					cb_setBuyer_Landroid_adservices_common_AdTechIdentifier_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetBuyer_Landroid_adservices_common_AdTechIdentifier_);
				return cb_setBuyer_Landroid_adservices_common_AdTechIdentifier_;
			}

			static IntPtr n_SetBuyer_Landroid_adservices_common_AdTechIdentifier_ (IntPtr jnienv, IntPtr native__this, IntPtr native_buyer)
			{
				global::Android.Adservices.Customaudience.CustomAudience.Builder __this = global::Java.Lang.Object.GetObject<global::Android.Adservices.Customaudience.CustomAudience.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The buyer identifier is wrapped as a borrowed reference, like the Uri in the
				// bidding-logic callback.
				global::Android.Adservices.Common.AdTechIdentifier? buyer = global::Java.Lang.Object.GetObject<global::Android.Adservices.Common.AdTechIdentifier> (native_buyer, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle ( __this.SetBuyer (buyer));
			}

			[global::Android.Runtime.Register ("setBuyer", "(Landroid/adservices/common/AdTechIdentifier;)Landroid/adservices/customaudience/CustomAudience$Builder;", "GetSetBuyer_Landroid_adservices_common_AdTechIdentifier_Handler")]
			public virtual unsafe global::Android.Adservices.Customaudience.CustomAudience.Builder? SetBuyer (global::Android.Adservices.Common.AdTechIdentifier? buyer)
			{
				const string __id = "setBuyer.(Landroid/adservices/common/AdTechIdentifier;)Landroid/adservices/customaudience/CustomAudience$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Same null-to-zero conversion as SetBiddingLogicUri; since no reference is
					// created, the finally block only needs KeepAlive.
					__args [0] = new JniArgumentValue (buyer == null ? IntPtr.Zero : ((global::Java.Lang.Object) buyer).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Android.Adservices.Customaudience.CustomAudience.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (buyer);
				}
			}

			static Delegate? cb_setDailyUpdateUri_Landroid_net_Uri_;
			static Delegate GetSetDailyUpdateUri_Landroid_net_Uri_Handler ()
			{
				if (cb_setDailyUpdateUri_Landroid_net_Uri_ == null)
					cb_setDailyUpdateUri_Landroid_net_Uri_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetDailyUpdateUri_Landroid_net_Uri_);
				return cb_setDailyUpdateUri_Landroid_net_Uri_;
			}

			static IntPtr n_SetDailyUpdateUri_Landroid_net_Uri_ (IntPtr jnienv, IntPtr native__this, IntPtr native_dailyUpdateUri)
			{
				global::Android.Adservices.Customaudience.CustomAudience.Builder __this = global::Java.Lang.Object.GetObject<global::Android.Adservices.Customaudience.CustomAudience.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Android.Net.Uri? dailyUpdateUri = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_dailyUpdateUri, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle ( __this.SetDailyUpdateUri (dailyUpdateUri));
			}

			[global::Android.Runtime.Register ("setDailyUpdateUri", "(Landroid/net/Uri;)Landroid/adservices/customaudience/CustomAudience$Builder;", "GetSetDailyUpdateUri_Landroid_net_Uri_Handler")]
			public virtual unsafe global::Android.Adservices.Customaudience.CustomAudience.Builder? SetDailyUpdateUri (global::Android.Net.Uri? dailyUpdateUri)
			{
				const string __id = "setDailyUpdateUri.(Landroid/net/Uri;)Landroid/adservices/customaudience/CustomAudience$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null value passes through as a Java null, as in the other object setters.
					__args [0] = new JniArgumentValue (dailyUpdateUri == null ? IntPtr.Zero : ((global::Java.Lang.Object) dailyUpdateUri).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Android.Adservices.Customaudience.CustomAudience.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (dailyUpdateUri);
				}
			}

			static Delegate? cb_setName_Ljava_lang_String_;
			static Delegate GetSetName_Ljava_lang_String_Handler ()
			{
				if (cb_setName_Ljava_lang_String_ == null)
					cb_setName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetName_Ljava_lang_String_);
				return cb_setName_Ljava_lang_String_;
			}

			static IntPtr n_SetName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_name)
			{
				global::Android.Adservices.Customaudience.CustomAudience.Builder __this = global::Java.Lang.Object.GetObject<global::Android.Adservices.Customaudience.CustomAudience.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Converts the Java string to a managed string; the reference stays with the
				// caller.
				string? name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle ( __this.SetName (name));
			}

			[global::Android.Runtime.Register ("setName", "(Ljava/lang/String;)Landroid/adservices/customaudience/CustomAudience$Builder;", "GetSetName_Ljava_lang_String_Handler")]
			public virtual unsafe global::Android.Adservices.Customaudience.CustomAudience.Builder? SetName (string? name)
			{
				const string __id = "setName.(Ljava/lang/String;)Landroid/adservices/customaudience/CustomAudience$Builder;";
				// Creates a new Java string local reference, which this method owns and deletes in
				// finally.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Android.Adservices.Customaudience.CustomAudience.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Deleted even if the call throws. Unlike the object setters, there is no
					// wrapper to keep alive here, only this reference to release.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
				}
			}

			static Delegate? cb_setTrustedBiddingData_Landroid_adservices_customaudience_TrustedBiddingData_;
			static Delegate GetSetTrustedBiddingData_Landroid_adservices_customaudience_TrustedBiddingData_Handler ()
			{
				if (cb_setTrustedBiddingData_Landroid_adservices_customaudience_TrustedBiddingData_ == null)
					cb_setTrustedBiddingData_Landroid_adservices_customaudience_TrustedBiddingData_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetTrustedBiddingData_Landroid_adservices_customaudience_TrustedBiddingData_);
				return cb_setTrustedBiddingData_Landroid_adservices_customaudience_TrustedBiddingData_;
			}

			static IntPtr n_SetTrustedBiddingData_Landroid_adservices_customaudience_TrustedBiddingData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_trustedBiddingData)
			{
				global::Android.Adservices.Customaudience.CustomAudience.Builder __this = global::Java.Lang.Object.GetObject<global::Android.Adservices.Customaudience.CustomAudience.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Wrapped without taking over the caller's reference.
				global::Android.Adservices.Customaudience.TrustedBiddingData? trustedBiddingData = global::Java.Lang.Object.GetObject<global::Android.Adservices.Customaudience.TrustedBiddingData> (native_trustedBiddingData, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle ( __this.SetTrustedBiddingData (trustedBiddingData));
			}

			[global::Android.Runtime.Register ("setTrustedBiddingData", "(Landroid/adservices/customaudience/TrustedBiddingData;)Landroid/adservices/customaudience/CustomAudience$Builder;", "GetSetTrustedBiddingData_Landroid_adservices_customaudience_TrustedBiddingData_Handler")]
			public virtual unsafe global::Android.Adservices.Customaudience.CustomAudience.Builder? SetTrustedBiddingData (global::Android.Adservices.Customaudience.TrustedBiddingData? trustedBiddingData)
			{
				const string __id = "setTrustedBiddingData.(Landroid/adservices/customaudience/TrustedBiddingData;)Landroid/adservices/customaudience/CustomAudience$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Same null handling as the other object setters.
					__args [0] = new JniArgumentValue (trustedBiddingData == null ? IntPtr.Zero : ((global::Java.Lang.Object) trustedBiddingData).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Android.Adservices.Customaudience.CustomAudience.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (trustedBiddingData);
				}
			}

			static Delegate? cb_setUserBiddingSignals_Landroid_adservices_common_AdSelectionSignals_;
			static Delegate GetSetUserBiddingSignals_Landroid_adservices_common_AdSelectionSignals_Handler ()
			{
				if (cb_setUserBiddingSignals_Landroid_adservices_common_AdSelectionSignals_ == null)
					cb_setUserBiddingSignals_Landroid_adservices_common_AdSelectionSignals_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetUserBiddingSignals_Landroid_adservices_common_AdSelectionSignals_);
				return cb_setUserBiddingSignals_Landroid_adservices_common_AdSelectionSignals_;
			}

			static IntPtr n_SetUserBiddingSignals_Landroid_adservices_common_AdSelectionSignals_ (IntPtr jnienv, IntPtr native__this, IntPtr native_userBiddingSignals)
			{
				global::Android.Adservices.Customaudience.CustomAudience.Builder __this = global::Java.Lang.Object.GetObject<global::Android.Adservices.Customaudience.CustomAudience.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Android.Adservices.Common.AdSelectionSignals? userBiddingSignals = global::Java.Lang.Object.GetObject<global::Android.Adservices.Common.AdSelectionSignals> (native_userBiddingSignals, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle ( __this.SetUserBiddingSignals (userBiddingSignals));
			}

			[global::Android.Runtime.Register ("setUserBiddingSignals", "(Landroid/adservices/common/AdSelectionSignals;)Landroid/adservices/customaudience/CustomAudience$Builder;", "GetSetUserBiddingSignals_Landroid_adservices_common_AdSelectionSignals_Handler")]
			public virtual unsafe global::Android.Adservices.Customaudience.CustomAudience.Builder? SetUserBiddingSignals (global::Android.Adservices.Common.AdSelectionSignals? userBiddingSignals)
			{
				const string __id = "setUserBiddingSignals.(Landroid/adservices/common/AdSelectionSignals;)Landroid/adservices/customaudience/CustomAudience$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Same pattern again; the KeepAlive in finally keeps userBiddingSignals
					// reachable until the call returns.
					__args [0] = new JniArgumentValue (userBiddingSignals == null ? IntPtr.Zero : ((global::Java.Lang.Object) userBiddingSignals).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Android.Adservices.Customaudience.CustomAudience.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (userBiddingSignals);
				}
			}

		}
	}
}
