/*
 * Wraps a Java object that implements the Java interface behind IUXCamOcclusion when no managed
 * class represents it, so C# code can use it through that interface. The constructor first checks
 * that the handle is an instance of the interface, then keeps a global reference to the object's
 * concrete class. Each property looks up its method ID against that class on first use and caches
 * it per instance. Dispose releases the class reference. The static n_ thunks and handler getters
 * route Java calls into a managed implementation of the interface.
 */
using System;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

namespace Com.Uxcam.Datamodel {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.uxcam.datamodel']/interface[@name='UXCamOcclusion']"
	[global::Android.Runtime.Register ("com/uxcam/datamodel/UXCamOcclusion", DoNotGenerateAcw=true)]
	internal class IUXCamOcclusionInvoker : global::Java.Lang.Object, global::Com.Uxcam.Datamodel.IUXCamOcclusion {
		/// <summary>
		/// Describes the Java interface itself; java_class_ref reads its class handle, which
		/// Validate uses to check incoming objects.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/uxcam/datamodel/UXCamOcclusion", typeof (IUXCamOcclusionInvoker));
		/// <summary>
		/// Global reference to the concrete Java class of this instance, owned by this wrapper
		/// until Dispose; the method IDs below are resolved against it.
		/// </summary>
		nint class_ref;

		static nint java_class_ref {
			get {
#pragma warning disable CS0618 // Type or member is obsolete
				return _members.JniPeerType.PeerReference.Handle;
#pragma warning restore CS0618 // Type or member is obsolete
			}
		}

#pragma warning disable CS0414, CS0169, CS1998
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.Runtime.CompilerServices.MethodImpl (global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			[global::System.Runtime.CompilerServices.MethodImpl (global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
			get
			{
				// Uses the per-instance concrete class rather than the interface class held by
				// _members.
				return class_ref;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
#pragma warning restore CS0414, CS0169, CS1998

		/// <summary>
		/// Maps a JNI handle to its managed peer, wrapping it if no peer exists yet; transfer
		/// decides who owns the reference afterwards.
		/// </summary>
		public static global::Com.Uxcam.Datamodel.IUXCamOcclusion? GetObject (nint handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Uxcam.Datamodel.IUXCamOcclusion> (handle, transfer);
		}

		static nint Validate (nint handle)
		{
			// Runs before the base constructor stores the handle; an object of any other class
			// throws InvalidCastException naming its actual Java class, and the handle is never
			// adopted.
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle),
						"com.uxcam.datamodel.UXCamOcclusion"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The global reference is deleted only when set and then zeroed, so a repeated Dispose
			// does not delete it twice; base disposal runs last.
			if (this.class_ref != global::System.IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = global::System.IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IUXCamOcclusionInvoker (nint handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference valid only in the current JNI frame; it is
			// promoted to a global one so later property calls can use it, and the local one is
			// freed right away.
			IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_getExcludeMentionedScreens;
#pragma warning disable 0169
		static Delegate GetGetExcludeMentionedScreensHandler ()
		{
			if (cb_getExcludeMentionedScreens is null)
				cb_getExcludeMentionedScreens = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_GetExcludeMentionedScreens);
			return cb_getExcludeMentionedScreens;
		}

		static bool n_GetExcludeMentionedScreens (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Uxcam.Datamodel.IUXCamOcclusion __this = global::Java.Lang.Object.GetObject<global::Com.Uxcam.Datamodel.IUXCamOcclusion> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.ExcludeMentionedScreens;
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache where zero means not yet looked up; it stays usable while class_ref
		/// keeps the class alive.
		/// </summary>
		IntPtr id_getExcludeMentionedScreens;
		public bool ExcludeMentionedScreens {
			get {
				if (id_getExcludeMentionedScreens == IntPtr.Zero)
					id_getExcludeMentionedScreens = JNIEnv.GetMethodID (class_ref, "getExcludeMentionedScreens", "()Z");
				// Calls virtually on this object's handle, so the Java object's own implementation
				// runs.
				return global::Android.Runtime.JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_getExcludeMentionedScreens);
			}
		}

		static Delegate? cb_isWithoutGesture;
#pragma warning disable 0169
		static Delegate GetIsWithoutGestureHandler ()
		{
			if (cb_isWithoutGesture is null)
				cb_isWithoutGesture = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsWithoutGesture);
			return cb_isWithoutGesture;
		}

		static bool n_IsWithoutGesture (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Uxcam.Datamodel.IUXCamOcclusion __this = global::Java.Lang.Object.GetObject<global::Com.Uxcam.Datamodel.IUXCamOcclusion> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.IsWithoutGesture;
		}
#pragma warning restore 0169

		IntPtr id_isWithoutGesture;
		public bool IsWithoutGesture {
			get {
				if (id_isWithoutGesture == IntPtr.Zero)
					id_isWithoutGesture = JNIEnv.GetMethodID (class_ref, "isWithoutGesture", "()Z");
				return global::Android.Runtime.JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_isWithoutGesture);
			}
		}

		static Delegate? cb_getScreens;
#pragma warning disable 0169
		static Delegate GetGetScreensHandler ()
		{
			if (cb_getScreens is null)
				cb_getScreens = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetScreens);
			return cb_getScreens;
		}

		static IntPtr n_GetScreens (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Uxcam.Datamodel.IUXCamOcclusion __this = global::Java.Lang.Object.GetObject<global::Com.Uxcam.Datamodel.IUXCamOcclusion> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// Converts the managed list into a Java list and returns a local reference for Java to
			// own.
			return global::Android.Runtime.JavaList.ToLocalJniHandle (__this.Screens);
		}
#pragma warning restore 0169

		IntPtr id_getScreens;
		public global::System.Collections.IList? Screens {
			get {
				if (id_getScreens == IntPtr.Zero)
					id_getScreens = JNIEnv.GetMethodID (class_ref, "getScreens", "()Ljava/util/List;");
				// TransferLocalRef passes ownership of the local reference returned by getScreens
				// to the JavaList wrapper.
				return global::Android.Runtime.JavaList.FromJniHandle (global::Android.Runtime.JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getScreens), JniHandleOwnership.TransferLocalRef);
			}
		}
	}

}

#pragma warning restore 1591
