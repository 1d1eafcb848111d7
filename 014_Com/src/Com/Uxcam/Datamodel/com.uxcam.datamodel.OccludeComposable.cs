/*
 * Exposes a Java object's two float fields and its getters for edges, parent offsets, an
 * identifier and a weakly held view to managed code. Every member goes through the shared static
 * _members table, which finds the Java class once and caches JNI field and method IDs keyed by
 * name plus JNI signature. No value is stored on the managed side, so each read crosses into Java.
 * Each getter is paired with a lazily built callback delegate and a static n_ thunk, which let
 * Java calls on a managed subclass instance come back into the virtual managed member. The field
 * properties X and Y bypass the Java methods getX and getY that GetX and GetY call, so the two
 * pairs can disagree.
 */
using System;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

namespace Com.Uxcam.Datamodel {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='OccludeComposable']"
	[global::Android.Runtime.Register ("com/uxcam/datamodel/OccludeComposable", DoNotGenerateAcw=true)]
	public partial class OccludeComposable : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='OccludeComposable']/field[@name='x']"
		[Register ("x")]
		public float X {
			// Reads Java field x on every access; in the key "x.F" the part after the dot is the
			// JNI type code, F meaning float, and it must match the Java declaration or the field
			// ID lookup throws.
			get {
				return _members.InstanceFields.GetSingleValue ("x.F", this);
			}
			set {
				// Writes straight into the Java field without calling any Java setter, so no Java
				// code runs when the value changes.
				_members.InstanceFields.SetValue ("x.F", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='OccludeComposable']/field[@name='y']"
		[Register ("y")]
		public float Y {
			get {
				// Same pattern as X for field y; nothing is cached, so two reads can differ if
				// Java code changes the field in between.
				return _members.InstanceFields.GetSingleValue ("y.F", this);
			}
			set {
				_members.InstanceFields.SetValue ("y.F", this, value);
			}
		}

		/// <summary>
		/// Shared by every instance: built from the JNI class name and this managed type, it
		/// resolves the Java class and caches the field and method IDs used below under their
		/// "name.signature" keys.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/uxcam/datamodel/OccludeComposable", typeof (OccludeComposable));

		/// <summary>
		/// Raw JNI handle of the Java class held by _members; `new` hides the base member of the
		/// same name.
		/// </summary>
		internal static new nint class_ref {
			[global::System.Runtime.CompilerServices.MethodImpl (global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

#pragma warning disable CS0414, CS0169, CS1998
		/// <summary>
		/// Returning _members lets the InvokeVirtual calls below tell whether `this` is exactly
		/// this class or a managed subclass; in the subclass case the Java method is called
		/// non-virtually, so a base call from an override reaches Java instead of looping back into
		/// the override.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.Runtime.CompilerServices.MethodImpl (global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
			get { return _members; }
		}

		/// <summary>
		/// The class and type thresholds tell the base Object where this binding's own Java class
		/// and managed type end; both point at the values held in _members.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			[global::System.Runtime.CompilerServices.MethodImpl (global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
#pragma warning restore CS0414, CS0169, CS1998

		/// <summary>
		/// Wraps an existing Java instance; transfer says whether the wrapper takes over the
		/// reference and later frees it or leaves it with the caller. No constructor in this class
		/// creates a new Java object.
		/// </summary>
		protected OccludeComposable (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Delegate for Java-to-managed calls of getBottom, created on the first request and reused
		/// after that.
		/// </summary>
		static Delegate? cb_getBottom;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on Bottom; the runtime asks for it when a managed
		/// subclass is registered with Java, so Java calls to getBottom reach n_GetBottom.
		/// </summary>
		static Delegate GetGetBottomHandler ()
		{
			if (cb_getBottom is null)
				cb_getBottom = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetBottom);
			return cb_getBottom;
		}

		static float n_GetBottom (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the handle belongs to the calling Java frame; the lookup finds
			// or wraps the managed peer without taking ownership of that reference.
			global::Com.Uxcam.Datamodel.OccludeComposable __this = global::Java.Lang.Object.GetObject<global::Com.Uxcam.Datamodel.OccludeComposable> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// Goes through the virtual property, so Java gets the value from a managed override of
			// Bottom if there is one.
			return __this.Bottom;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='OccludeComposable']/method[@name='getBottom' and count(parameter)=0]"
		public virtual unsafe float Bottom {
			// Signature "()F" means no parameters and a float result; the __id string must equal
			// the Java name plus signature or the method ID lookup fails.
			[Register ("getBottom", "()F", "GetGetBottomHandler")]
			get {
				const string __id = "getBottom.()F";
				try {
					// Calls Java getBottom through the cached method ID; each read is a fresh JNI
					// call.
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate? cb_getIdentifier;
#pragma warning disable 0169
		static Delegate GetGetIdentifierHandler ()
		{
			if (cb_getIdentifier is null)
				cb_getIdentifier = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetIdentifier);
			return cb_getIdentifier;
		}

		static IntPtr n_GetIdentifier (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Uxcam.Datamodel.OccludeComposable __this = global::Java.Lang.Object.GetObject<global::Com.Uxcam.Datamodel.OccludeComposable> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// Hands Java a new local reference to the managed result, which Java owns once the
			// thunk returns.
			return JNIEnv.ToLocalJniHandle (__this.Identifier);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='OccludeComposable']/method[@name='getIdentifier' and count(parameter)=0]"
		public virtual unsafe global::Java.Lang.Object? Identifier {
			[Register ("getIdentifier", "()Ljava/lang/Object;", "GetGetIdentifierHandler")]
			get {
				const string __id = "getIdentifier.()Ljava/lang/Object;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef gives the JNI local reference to the wrapper, which
					// releases it, so repeated reads do not pile up local references.
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate? cb_getParentX;
#pragma warning disable 0169
		static Delegate GetGetParentXHandler ()
		{
			if (cb_getParentX is null)
				cb_getParentX = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetParentX);
			return cb_getParentX;
		}

		static float n_GetParentX (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Uxcam.Datamodel.OccludeComposable __this = global::Java.Lang.Object.GetObject<global::Com.Uxcam.Datamodel.OccludeComposable> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.ParentX;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='OccludeComposable']/method[@name='getParentX' and count(parameter)=0]"
		public virtual unsafe float ParentX {
			// Same getter pattern as Bottom, backed by Java getParentX; like every getter here it
			// asks Java on each read.
			[Register ("getParentX", "()F", "GetGetParentXHandler")]
			get {
				const string __id = "getParentX.()F";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate? cb_getParentY;
#pragma warning disable 0169
		static Delegate GetGetParentYHandler ()
		{
			if (cb_getParentY is null)
				cb_getParentY = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetParentY);
			return cb_getParentY;
		}

		static float n_GetParentY (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Uxcam.Datamodel.OccludeComposable __this = global::Java.Lang.Object.GetObject<global::Com.Uxcam.Datamodel.OccludeComposable> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.ParentY;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='OccludeComposable']/method[@name='getParentY' and count(parameter)=0]"
		public virtual unsafe float ParentY {
			[Register ("getParentY", "()F", "GetGetParentYHandler")]
			get {
				const string __id = "getParentY.()F";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate? cb_getRight;
#pragma warning disable 0169
		static Delegate GetGetRightHandler ()
		{
			if (cb_getRight is null)
				cb_getRight = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetRight);
			return cb_getRight;
		}

		static float n_GetRight (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Uxcam.Datamodel.OccludeComposable __this = global::Java.Lang.Object.GetObject<global::Com.Uxcam.Datamodel.OccludeComposable> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.Right;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='OccludeComposable']/method[@name='getRight' and count(parameter)=0]"
		public virtual unsafe float Right {
			// Backed by Java getRight; Right, Bottom, Top, ParentX and ParentY all follow the
			// Bottom pattern and differ only in the Java method they call.
			[Register ("getRight", "()F", "GetGetRightHandler")]
			get {
				const string __id = "getRight.()F";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate? cb_getTop;
#pragma warning disable 0169
		static Delegate GetGetTopHandler ()
		{
			if (cb_getTop is null)
				cb_getTop = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetTop);
			return cb_getTop;
		}

		static float n_GetTop (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Uxcam.Datamodel.OccludeComposable __this = global::Java.Lang.Object.GetObject<global::Com.Uxcam.Datamodel.OccludeComposable> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.Top;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='OccludeComposable']/method[@name='getTop' and count(parameter)=0]"
		public virtual unsafe float Top {
			[Register ("getTop", "()F", "GetGetTopHandler")]
			get {
				const string __id = "getTop.()F";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate? cb_getView;
#pragma warning disable 0169
		static Delegate GetGetViewHandler ()
		{
			if (cb_getView is null)
				cb_getView = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetView);
			return cb_getView;
		}

		static IntPtr n_GetView (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Uxcam.Datamodel.OccludeComposable __this = global::Java.Lang.Object.GetObject<global::Com.Uxcam.Datamodel.OccludeComposable> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// Gives Java a local reference to the WeakReference object itself, not to the object
			// it refers to.
			return JNIEnv.ToLocalJniHandle (__this.View);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='OccludeComposable']/method[@name='getView' and count(parameter)=0]"
		public virtual unsafe global::Java.Lang.Ref.WeakReference? View {
			// Returns the reference holder, not the view; a caller still has to fetch its
			// referent, which is null once Java has cleared the reference.
			[Register ("getView", "()Ljava/lang/ref/WeakReference;", "GetGetViewHandler")]
			get {
				const string __id = "getView.()Ljava/lang/ref/WeakReference;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Ref.WeakReference> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate? cb_getX;
#pragma warning disable 0169
		static Delegate GetGetXHandler ()
		{
			if (cb_getX is null)
				cb_getX = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetX);
			return cb_getX;
		}

		static float n_GetX (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Uxcam.Datamodel.OccludeComposable __this = global::Java.Lang.Object.GetObject<global::Com.Uxcam.Datamodel.OccludeComposable> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// Calls the method GetX, not the property X, so Java callers of getX reach a managed
			// override of GetX.
			return __this.GetX ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='OccludeComposable']/method[@name='getX' and count(parameter)=0]"
		[Register ("getX", "()F", "GetGetXHandler")]
		public virtual unsafe float GetX ()
		{
			// Unlike X, which reads field x directly, this invokes Java getX, so a Java or managed
			// override of getX decides the result; if getX computes its value, X and GetX can
			// return different numbers.
			const string __id = "getX.()F";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate? cb_getY;
#pragma warning disable 0169
		static Delegate GetGetYHandler ()
		{
			if (cb_getY is null)
				cb_getY = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetY);
			return cb_getY;
		}

		static float n_GetY (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Uxcam.Datamodel.OccludeComposable __this = global::Java.Lang.Object.GetObject<global::Com.Uxcam.Datamodel.OccludeComposable> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.GetY ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.uxcam.datamodel']/class[@name='OccludeComposable']/method[@name='getY' and count(parameter)=0]"
		[Register ("getY", "()F", "GetGetYHandler")]
		public virtual unsafe float GetY ()
		{
			// Counterpart of GetX for getY, while Y reads field y directly.
			const string __id = "getY.()F";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}
	}

}

#pragma warning restore 1591
