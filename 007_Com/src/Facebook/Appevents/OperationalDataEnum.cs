/*
 * Wraps a Java enum whose constants classify parameters, used as the first argument of the
 * OperationalData methods. No values are stored in managed code. IAPParameters reads the Java
 * static field on every access, Value calls the Java getValue, and ValueOf and Values call the
 * enum's static lookup methods. Each call resolves its Java member through the shared _members
 * table by its name and signature.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.appevents']/class[@name='OperationalDataEnum']"
	[global::Android.Runtime.Register ("com/facebook/appevents/OperationalDataEnum", DoNotGenerateAcw=true)]
	public sealed class OperationalDataEnum : global::Java.Lang.Enum {
		/// <summary>
		/// Reads the Java static field IAPParameters on every access and wraps it. Whether two
		/// reads return the same wrapper object depends on GetObject, not on this code.
		/// </summary>
		[global::Android.Runtime.Register ("IAPParameters")]
		public static global::Com.Facebook.Appevents.OperationalDataEnum IAPParameters {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.OperationalDataEnum> (_members.StaticFields.GetObjectValue ("IAPParameters.Lcom/facebook/appevents/OperationalDataEnum;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// JNI class reference of the Java enum class, cached by _members.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Directs the base class's lookups to this enum's member table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class reference for this wrapper level.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type paired with the Java enum class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java enum reference. Managed code cannot create new constants through
		/// this class.
		/// </summary>
		internal OperationalDataEnum (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='OperationalDataEnum']/method[@name='getValue' and count(parameter)=0]"
		public unsafe string? Value {
			// getValue returns a java.lang.String. JNIEnv.GetString converts it to a managed
			// string and frees the local reference because ownership is transferred.
			[global::Android.Runtime.Register ("getValue", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getValue.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='OperationalDataEnum']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/appevents/OperationalDataEnum;", "")]
		public static unsafe global::Com.Facebook.Appevents.OperationalDataEnum? ValueOf (string value)
		{
			// Converts the name to a Java string and calls the static valueOf. The local reference
			// is freed in finally even if the Java call throws.
			IntPtr native_value = JNIEnv.NewString (value);
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_value);
			try {
				// This is a static call, so there is no instance argument. The returned constant
				// is wrapped and the local reference taken over.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/facebook/appevents/OperationalDataEnum;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.OperationalDataEnum> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='OperationalDataEnum']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lcom/facebook/appevents/OperationalDataEnum;", "")]
		public static unsafe global::Com.Facebook.Appevents.OperationalDataEnum?[]? Values ()
		{
			// Calls the static values() method, which returns a Java array of the constants.
			const string __id = "values.()[Lcom/facebook/appevents/OperationalDataEnum;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// GetArray turns the Java array into a managed array of OperationalDataEnum wrappers
			// and takes over the array's local reference. The cast only restates that element
			// type.
			return (global::Com.Facebook.Appevents.OperationalDataEnum?[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Facebook.Appevents.OperationalDataEnum));
		}

		/// <summary>
		/// Member cache for the Java enum class, keyed by the name-and-signature strings above.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/appevents/OperationalDataEnum", typeof (OperationalDataEnum));
	}
}
