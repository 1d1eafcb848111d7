/*
 * Wraps a Java enum with four named constants, each property reading its Java static field on
 * every access, plus the enum's valueOf and values methods. All members go through the shared
 * _members table, which finds fields and methods by name and JNI signature. ValueOf turns a .NET
 * string into a temporary Java string, calls Java, and frees that string afterwards. Values copies
 * the Java array it gets back into a managed FlushResult array.
 */
using System;
using System.ComponentModel;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.appevents']/class[@name='FlushResult']"
	[global::Android.Runtime.Register ("com/facebook/appevents/FlushResult", DoNotGenerateAcw=true)]
	public sealed partial class FlushResult : global::Java.Lang.Enum {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/appevents/FlushResult", typeof (FlushResult));

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='FlushResult']/field[@name='NO_CONNECTIVITY']"
		[Register ("NO_CONNECTIVITY")]
		public static global::Com.Facebook.Appevents.FlushResult NO_CONNECTIVITY {
			get {
				// The field key pairs the constant's name with its JNI type descriptor;
				// TransferLocalRef lets GetObject take ownership of the local reference that the
				// read returns.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.FlushResult> (_members.StaticFields.GetObjectValue ("NO_CONNECTIVITY.Lcom/facebook/appevents/FlushResult;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='FlushResult']/field[@name='SERVER_ERROR']"
		[Register ("SERVER_ERROR")]
		public static global::Com.Facebook.Appevents.FlushResult SERVER_ERROR {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.FlushResult> (_members.StaticFields.GetObjectValue ("SERVER_ERROR.Lcom/facebook/appevents/FlushResult;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='FlushResult']/field[@name='SUCCESS']"
		[Register ("SUCCESS")]
		public static global::Com.Facebook.Appevents.FlushResult SUCCESS {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.FlushResult> (_members.StaticFields.GetObjectValue ("SUCCESS.Lcom/facebook/appevents/FlushResult;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='FlushResult']/field[@name='UNKNOWN_ERROR']"
		[Register ("UNKNOWN_ERROR")]
		public static global::Com.Facebook.Appevents.FlushResult UNKNOWN_ERROR {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.FlushResult> (_members.StaticFields.GetObjectValue ("UNKNOWN_ERROR.Lcom/facebook/appevents/FlushResult;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr class_ref {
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
		/// Used when wrapping an existing Java enum constant; transfer decides who owns
		/// javaReference.
		/// </summary>
		internal FlushResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='FlushResult']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/appevents/FlushResult;", "")]
		public static unsafe global::Com.Facebook.Appevents.FlushResult ValueOf (string value)
		{
			// NewString makes a local JNI reference to a java.lang.String copy of value, and that
			// reference has to be freed by hand.
			global::System.IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
			// The finally block deletes the temporary string even when the Java call throws, so no
			// local reference is left behind on any path.
			try {
				// A one-slot argument buffer on the stack, matching valueOf's single String
				// parameter; it is only valid during this call.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
				// Java's Enum.valueOf needs an exact constant name; for example "SUCCESS" gives
				// the SUCCESS constant, while a name that matches no constant makes Java throw
				// IllegalArgumentException.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/facebook/appevents/FlushResult;", __args);
				// Ownership of the returned local reference passes to GetObject, so it is not
				// deleted again here.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.FlushResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='FlushResult']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/facebook/appevents/FlushResult;", "")]
		public static unsafe global::Com.Facebook.Appevents.FlushResult[] Values ()
		{
			// Java's values() returns a new array with one element per enum constant; GetArray
			// takes ownership of that reference and builds a managed FlushResult[] from it.
			return (global::Com.Facebook.Appevents.FlushResult[]) global::Android.Runtime.JNIEnv.GetArray (_members.   StaticMethods.InvokeObjectMethod ("values.()[Lcom/facebook/appevents/FlushResult;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Facebook.Appevents.FlushResult));
		}

	}
}
