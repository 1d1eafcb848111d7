/*
 * Wraps the Java enum that GetParameterClassification on OperationalData's companion returns. It
 * exposes three constants: CustomAndOperationalData, CustomData and OperationalData. Each
 * constant's getter reads the matching Java static field every time and wraps the reference.
 * Value, ValueOf and Values forward to the enum's Java methods through the _members cache,
 * converting strings and arrays at the JNI boundary.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.appevents']/class[@name='ParameterClassification']"
	[global::Android.Runtime.Register ("com/facebook/appevents/ParameterClassification", DoNotGenerateAcw=true)]
	public sealed class ParameterClassification : global::Java.Lang.Enum {
		/// <summary>
		/// Reads the Java static field CustomAndOperationalData on every access. The ! asserts
		/// non-null without checking it.
		/// </summary>
		[global::Android.Runtime.Register ("CustomAndOperationalData")]
		public static global::Com.Facebook.Appevents.ParameterClassification CustomAndOperationalData {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.ParameterClassification> (_members.StaticFields.GetObjectValue ("CustomAndOperationalData.Lcom/facebook/appevents/ParameterClassification;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Reads the Java static field CustomData on every access and wraps the returned local
		/// reference.
		/// </summary>
		[global::Android.Runtime.Register ("CustomData")]
		public static global::Com.Facebook.Appevents.ParameterClassification CustomData {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.ParameterClassification> (_members.StaticFields.GetObjectValue ("CustomData.Lcom/facebook/appevents/ParameterClassification;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// This property shares its name with the OperationalData class. Inside this class, the
		/// unqualified name OperationalData means this property, which is why the class is always
		/// written fully qualified in this namespace's code.
		/// </summary>
		[global::Android.Runtime.Register ("OperationalData")]
		public static global::Com.Facebook.Appevents.ParameterClassification OperationalData {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.ParameterClassification> (_members.StaticFields.GetObjectValue ("OperationalData.Lcom/facebook/appevents/ParameterClassification;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// JNI class reference of the Java enum class, resolved by _members.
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
		/// Wraps an existing constant reference, such as one returned by a static field read or by
		/// valueOf.
		/// </summary>
		internal ParameterClassification (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='ParameterClassification']/method[@name='getValue' and count(parameter)=0]"
		public unsafe string? Value {
			// Calls the Java getValue on this constant. The returned string reference is converted
			// to a managed string and released by GetString.
			[global::Android.Runtime.Register ("getValue", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getValue.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='ParameterClassification']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/appevents/ParameterClassification;", "")]
		public static unsafe global::Com.Facebook.Appevents.ParameterClassification? ValueOf (string value)
		{
			// The name is passed to the static Java valueOf as a local string reference. It is
			// deleted in finally once the result has been wrapped.
			IntPtr native_value = JNIEnv.NewString (value);
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_value);
			try {
				// Static invocation with a single argument. The returned constant reference is
				// taken over by GetObject.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/facebook/appevents/ParameterClassification;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.ParameterClassification> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='ParameterClassification']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lcom/facebook/appevents/ParameterClassification;", "")]
		public static unsafe global::Com.Facebook.Appevents.ParameterClassification[]? Values ()
		{
			// Calls values() and receives a Java array of all this enum's constants.
			const string __id = "values.()[Lcom/facebook/appevents/ParameterClassification;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// GetArray builds a managed array of ParameterClassification wrappers from the Java
			// array and frees the array's local reference.
			return (global::Com.Facebook.Appevents.ParameterClassification[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Facebook.Appevents.ParameterClassification));
		}

		/// <summary>
		/// Member cache for the Java enum class. Every "name.signature" string used above is
		/// resolved against it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/appevents/ParameterClassification", typeof (ParameterClassification));
	}
}
