/*
 * Exposes a Java blur-occlusion object and its nested builder to C#, with every member routed
 * through the Java Native Interface. Callers configure a Builder by chaining calls, each of which
 * sends its argument to the Java method and wraps the Java object it returns; Build then yields a
 * UXCamBlur. That object's state can be read through its Java getters, or read and written through
 * its Java fields directly. Each class resolves its Java class and member IDs through its own
 * static peer-members table. The static n_ methods and their cached delegates carry calls the
 * other way, from Java into C#, so that an override in a C# subclass runs.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Uxcam.Datamodel
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='UXCamBlur']"
	[Register("com/uxcam/datamodel/UXCamBlur", DoNotGenerateAcw = true)]
	public class UXCamBlur : Java.Lang.Object, IUXCamOcclusion
	{
		// Metadata.xml XPath field reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='UXCamBlur']/field[@name='a']"
		[Register("a")]
		public int BlurRadiusValue {
			// Reads the Java int field directly. The key "a.I" pairs the field name with its JNI
			// type signature I (int), so the lookup goes to the field and not through any Java
			// method.
			get {
				return _members.InstanceFields.GetInt32Value("a.I", this);
			}
			set {
				// Writes straight into the Java object's field, so Java code sees the new value at
				// once without going through the Builder.
				_members.InstanceFields.SetValue("a.I", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='UXCamBlur']/field[@name='b']"
		[Register("b")]
		public bool ExcludeMentionedScreensValue {
			get {
				// Z is the JNI signature for boolean. A signature letter that does not match the
				// Java field's type makes the field lookup fail at runtime.
				return _members.InstanceFields.GetBooleanValue("b.Z", this);
			}
			set {
				_members.InstanceFields.SetValue("b.Z", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='UXCamBlur']/field[@name='c']"
		[Register("c")]
		public global::System.Collections.IList ScreensValue {
			get {
				// GetObjectValue yields a local reference to the Java list, and TransferLocalRef
				// hands that reference to the JavaList wrapper, which from then on is responsible
				// for releasing it.
				return Android.Runtime.JavaList.FromJniHandle (_members.InstanceFields.GetObjectValue ("c.Ljava/util/List;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Converts the managed list into a JNI local reference that this setter owns until
				// the finally block below.
				var __v = global::Android.Runtime.JavaList.ToLocalJniHandle (value);
				try {
					// Wrapping the handle with reference type Invalid means the wrapper does not
					// claim ownership, so the only release is the explicit DeleteLocalRef below.
					_members.InstanceFields.SetValue ("c.Ljava/util/List;", this, new Java.Interop.JniObjectReference (__v, Java.Interop.JniObjectReferenceType.Invalid));
				} finally {
					// Running in finally releases the local reference even if SetValue throws. JNI
					// local reference slots are limited per native frame, so one leak per set
					// would add up in a loop.
					JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='UXCamBlur']/field[@name='d']"
		[Register("d")]
		public bool WithoutGestureValue {
			get {
				// Same direct boolean field access as ExcludeMentionedScreensValue, here on field
				// d.
				return _members.InstanceFields.GetBooleanValue("d.Z", this);
			}
			set {
				_members.InstanceFields.SetValue("d.Z", this, value);
			}
		}

		/// <summary>
		/// Returns the Java class handle cached in _members. ThresholdClass below returns the same
		/// value.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				// The Java.Lang.Object base uses this table to resolve members. Returning the
				// shared static means the class and its member IDs are looked up once per type,
				// not once per instance.
				return _members;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// ThresholdClass and ThresholdType give the runtime the Java class and the managed
			// type this wrapper binds. Both come from _members, so they always describe the same
			// pair.
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// The runtime calls this to wrap a Java instance it already has. Removing it breaks any
		/// path that returns an existing UXCamBlur from Java.
		/// </summary>
		protected UXCamBlur (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='UXCamBlur']/constructor[@name='UXCamBlur' and count(parameter)=1 and parameter[1][@type='com.uxcam.datamodel.UXCamBlur.Builder']]"
		[Register (".ctor", "(Lcom/uxcam/datamodel/UXCamBlur$Builder;)V", "")]
		public unsafe UXCamBlur (global::Com.Uxcam.Datamodel.UXCamBlur.Builder p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If the runtime has already attached a Java peer before this body runs, the
			// constructor returns rather than create a second Java instance.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The one-element argument array lives on the stack and is valid only for the
				// duration of this call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null p0 is passed to Java as a JNI null reference rather than throwing on the
				// C# side.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// StartCreateInstance chooses the Java class from this.GetType(), so a C# subclass
				// gets an instance of its own Java peer class rather than of UXCamBlur.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/uxcam/datamodel/UXCamBlur$Builder;)V", this.GetType (), __args);
				// The handle is attached before FinishCreateInstance runs the Java constructor.
				// This way any Java call back into overridden methods during construction finds
				// this managed object.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/uxcam/datamodel/UXCamBlur$Builder;)V", this, __args);
			} finally {
				// Keeps p0 from being collected or finalized, which would release its Java
				// reference, while only its raw handle is being passed to Java.
				GC.KeepAlive (p0);
			}
		}
		/// <summary>
		/// Created on the first request to the handler getter and then reused for every later
		/// binding of this method.
		/// </summary>
		static Delegate cb_getExcludeMentionedScreens;
#pragma warning disable 0169
		static Delegate GetGetExcludeMentionedScreensHandler ()
		{
			if (cb_getExcludeMentionedScreens == null)
				cb_getExcludeMentionedScreens = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_GetExcludeMentionedScreens);
			return cb_getExcludeMentionedScreens;
		}

		/// <summary>
		/// Called from Java. DoNotTransfer finds or wraps the managed object without taking over
		/// Java's reference. The call then goes to the virtual C# property, so a C# override takes
		/// effect.
		/// </summary>
		static bool n_GetExcludeMentionedScreens (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Uxcam.Datamodel.UXCamBlur __this = global::Java.Lang.Object.GetObject<global::Com.Uxcam.Datamodel.UXCamBlur> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ExcludeMentionedScreens;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='UXCamBlur']/method[@name='getExcludeMentionedScreens' and count(parameter)=0]"
		public virtual unsafe bool ExcludeMentionedScreens {
			[Register ("getExcludeMentionedScreens", "()Z", "GetGetExcludeMentionedScreensHandler")]
			get {
				// Invokes the Java getter virtually, so a Java override of
				// getExcludeMentionedScreens is honored. ExcludeMentionedScreensValue, by
				// contrast, reads field b directly.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("getExcludeMentionedScreens.()Z", this, null);
			}
		}

		static Delegate cb_isWithoutGesture;
#pragma warning disable 0169
		static Delegate GetIsWithoutGestureHandler ()
		{
			if (cb_isWithoutGesture == null)
				cb_isWithoutGesture = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsWithoutGesture);
			return cb_isWithoutGesture;
		}

		static bool n_IsWithoutGesture (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Uxcam.Datamodel.UXCamBlur __this = global::Java.Lang.Object.GetObject<global::Com.Uxcam.Datamodel.UXCamBlur> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Dispatches to the virtual C# property so that a subclass override answers the Java
			// call.
			return __this.IsWithoutGesture;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='UXCamBlur']/method[@name='isWithoutGesture' and count(parameter)=0]"
		public virtual unsafe bool IsWithoutGesture {
			[Register ("isWithoutGesture", "()Z", "GetIsWithoutGestureHandler")]
			get {
				// Goes through the Java method isWithoutGesture rather than reading field d.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isWithoutGesture.()Z", this, null);
			}
		}

		static Delegate cb_getScreens;
#pragma warning disable 0169
		static Delegate GetGetScreensHandler ()
		{
			if (cb_getScreens == null)
				cb_getScreens = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetScreens);
			return cb_getScreens;
		}

		static IntPtr n_GetScreens (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Uxcam.Datamodel.UXCamBlur __this = global::Java.Lang.Object.GetObject<global::Com.Uxcam.Datamodel.UXCamBlur> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Turns the managed list into a new local reference, which becomes the value returned
			// to the Java caller.
			return global::Android.Runtime.JavaList.ToLocalJniHandle (__this.Screens);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='UXCamBlur']/method[@name='getScreens' and count(parameter)=0]"
		public virtual unsafe global::System.Collections.IList Screens {
			[Register ("getScreens", "()Ljava/util/List;", "GetGetScreensHandler")]
			get {
				// The local reference returned by the Java getter is handed to the JavaList
				// wrapper along with the duty to release it.
				return Android.Runtime.JavaList.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod ("getScreens.()Ljava/util/List;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// One static table per class caches the Java class and the member IDs, keyed by the
		/// name-plus-signature strings used throughout. Each member therefore costs a JNI lookup
		/// only on first use.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/uxcam/datamodel/UXCamBlur", typeof (UXCamBlur));

		// Metadata.xml XPath class reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='UXCamBlur.Builder']"
		[global::Android.Runtime.Register ("com/uxcam/datamodel/UXCamBlur$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object
		{

			/// <summary>
			/// Same class and threshold plumbing as the outer class, but bound to the nested Java
			/// class through the Builder's own _members.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get {
					return _members.ManagedPeerType;
				}
			}

			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='UXCamBlur.Builder']/constructor[@name='UXCamBlur.Builder' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// As in UXCamBlur's constructor, an already attached Java peer means no new Java
				// instance is created.
				if (Handle != IntPtr.Zero)
					return;

				// A null argument pointer matches the ()V signature of the Java no-argument
				// constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}
			static Delegate cb_blurRadius_I;
#pragma warning disable 0169
			static Delegate GetBlurRadius_IHandler ()
			{
				if (cb_blurRadius_I == null)
					cb_blurRadius_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_BlurRadius_I);
				return cb_blurRadius_I;
			}

			/// <summary>
			/// Java-to-C# entry point for blurRadius. The Builder returned by the C# method is
			/// converted to a new local reference, which Java receives as its result.
			/// </summary>
			static IntPtr n_BlurRadius_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::Com.Uxcam.Datamodel.UXCamBlur.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Uxcam.Datamodel.UXCamBlur.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.BlurRadius (p0));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='UXCamBlur.Builder']/method[@name='blurRadius' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("blurRadius", "(I)Lcom/uxcam/datamodel/UXCamBlur$Builder;", "GetBlurRadius_IHandler")]
			public virtual unsafe global::Com.Uxcam.Datamodel.UXCamBlur.Builder BlurRadius (int p0)
			{
				// The id joins the Java method name and signature. It must match the Register
				// attribute exactly, or the method lookup fails at runtime.
				const string __id = "blurRadius.(I)Lcom/uxcam/datamodel/UXCamBlur$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// GetObject maps the returned Java Builder back to an existing C# wrapper when one
				// is registered for that Java object. This lets chained calls that return the same
				// builder keep the same managed instance.
				return global::Java.Lang.Object.GetObject<global::Com.Uxcam.Datamodel.UXCamBlur.Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

			static Delegate cb_build;
#pragma warning disable 0169
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Build);
				return cb_build;
			}

			/// <summary>
			/// Lets Java's build call reach a C# override of Build; the resulting UXCamBlur is
			/// returned to Java as a new local reference.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Uxcam.Datamodel.UXCamBlur.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Uxcam.Datamodel.UXCamBlur.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='UXCamBlur.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lcom/uxcam/datamodel/UXCamBlur;", "GetBuildHandler")]
			public virtual unsafe global::Com.Uxcam.Datamodel.UXCamBlur Build ()
			{
				const string __id = "build.()Lcom/uxcam/datamodel/UXCamBlur;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Build calls the Java build method, which passes the Builder to the UXCamBlur
				// constructor above.
				return global::Java.Lang.Object.GetObject<global::Com.Uxcam.Datamodel.UXCamBlur>(__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

			static Delegate cb_excludeMentionedScreens_Z;
#pragma warning disable 0169
			static Delegate GetExcludeMentionedScreens_ZHandler ()
			{
				if (cb_excludeMentionedScreens_Z == null)
					cb_excludeMentionedScreens_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_L) n_ExcludeMentionedScreens_Z);
				return cb_excludeMentionedScreens_Z;
			}

			static IntPtr n_ExcludeMentionedScreens_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::Com.Uxcam.Datamodel.UXCamBlur.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Uxcam.Datamodel.UXCamBlur.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Same pattern as n_BlurRadius_I, passing the Java boolean straight through as a
				// C# bool.
				return JNIEnv.ToLocalJniHandle (__this.ExcludeMentionedScreens (p0));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='UXCamBlur.Builder']/method[@name='excludeMentionedScreens' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("excludeMentionedScreens", "(Z)Lcom/uxcam/datamodel/UXCamBlur$Builder;", "GetExcludeMentionedScreens_ZHandler")]
			public virtual unsafe global::Com.Uxcam.Datamodel.UXCamBlur.Builder ExcludeMentionedScreens (bool p0)
			{
				// Example: new Builder().BlurRadius(10).ExcludeMentionedScreens(true).Build() runs
				// the Java constructor, then blurRadius, excludeMentionedScreens and build in that
				// order, each on the object the previous call returned.
				const string __id = "excludeMentionedScreens.(Z)Lcom/uxcam/datamodel/UXCamBlur$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Uxcam.Datamodel.UXCamBlur.Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

			static Delegate cb_screens_Ljava_util_List_;
#pragma warning disable 0169
			static Delegate GetScreens_Ljava_util_List_Handler ()
			{
				if (cb_screens_Ljava_util_List_ == null)
					cb_screens_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Screens_Ljava_util_List_);
				return cb_screens_Ljava_util_List_;
			}

			static IntPtr n_Screens_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Uxcam.Datamodel.UXCamBlur.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Uxcam.Datamodel.UXCamBlur.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The incoming list is wrapped with DoNotTransfer because Java still owns that
				// argument reference for the duration of the call.
				global::System.Collections.IList p0 = global::Android.Runtime.JavaList.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.Screens (p0));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='UXCamBlur.Builder']/method[@name='screens' and count(parameter)=1 and parameter[1][@type='java.util.List']]"
			[Register ("screens", "(Ljava/util/List;)Lcom/uxcam/datamodel/UXCamBlur$Builder;", "GetScreens_Ljava_util_List_Handler")]
			public virtual unsafe global::Com.Uxcam.Datamodel.UXCamBlur.Builder Screens (global::System.Collections.IList p0)
			{
				const string __id = "screens.(Ljava/util/List;)Lcom/uxcam/datamodel/UXCamBlur$Builder;";
				// The conversion happens before the try block, so the finally block runs only once
				// a reference exists to delete.
				var native_p0 = global::Android.Runtime.JavaList.ToLocalJniHandle (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Uxcam.Datamodel.UXCamBlur.Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					// Deletes this method's local reference whether or not the Java call threw. If
					// Java stored the list, its own reference keeps the list alive.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
					// Keeps p0 reachable until the Java call that used its converted handle has
					// finished.
					GC.KeepAlive (p0);
				}
			}

			static Delegate cb_withoutGesture_Z;
#pragma warning disable 0169
			static Delegate GetWithoutGesture_ZHandler ()
			{
				if (cb_withoutGesture_Z == null)
					cb_withoutGesture_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_L) n_WithoutGesture_Z);
				return cb_withoutGesture_Z;
			}

			static IntPtr n_WithoutGesture_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::Com.Uxcam.Datamodel.UXCamBlur.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Uxcam.Datamodel.UXCamBlur.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Same pattern as n_ExcludeMentionedScreens_Z, for withoutGesture.
				return JNIEnv.ToLocalJniHandle (__this.WithoutGesture (p0));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='UXCamBlur.Builder']/method[@name='withoutGesture' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withoutGesture", "(Z)Lcom/uxcam/datamodel/UXCamBlur$Builder;", "GetWithoutGesture_ZHandler")]
			public virtual unsafe global::Com.Uxcam.Datamodel.UXCamBlur.Builder WithoutGesture (bool p0)
			{
				const string __id = "withoutGesture.(Z)Lcom/uxcam/datamodel/UXCamBlur$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The returned Builder is wrapped as in BlurRadius, so chained calls can continue
				// on it.
				return global::Java.Lang.Object.GetObject<global::Com.Uxcam.Datamodel.UXCamBlur.Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

			/// <summary>
			/// Uses the $ form of the nested class name, which is how JNI names inner classes; a
			/// dot here would make the class lookup fail.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/uxcam/datamodel/UXCamBlur$Builder", typeof (UXCamBlur.Builder));
		}
	}
}
