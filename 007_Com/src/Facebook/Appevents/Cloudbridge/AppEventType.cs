/*
 * Exposes a Java enum to .NET: each static property reads one Java enum constant, ValueOf looks a
 * constant up by its Java name, and Values lists every constant. Every call crosses JNI through
 * the shared _members lookup, which resolves the Java class and reuses its field and method IDs.
 * No enum state is kept on the managed side, so each access asks Java again.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents.Cloudbridge {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventType']"
	[global::Android.Runtime.Register ("com/facebook/appevents/cloudbridge/AppEventType", DoNotGenerateAcw=true)]
	public sealed partial class AppEventType : global::Java.Lang.Enum {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventType']/field[@name='CUSTOM']"
		[Register ("CUSTOM")]
		public static global::Com.Facebook.Appevents.Cloudbridge.AppEventType CUSTOM {
			get {
				// The field key is the Java field name, a dot, then its JNI type signature, and
				// the signature must match the Java field exactly for the lookup to succeed.
				// TransferLocalRef hands the local reference to the returned wrapper, which then
				// owns releasing it.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.AppEventType> (_members.StaticFields.GetObjectValue ("CUSTOM.Lcom/facebook/appevents/cloudbridge/AppEventType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventType']/field[@name='MOBILE_APP_INSTALL']"
		[Register ("MOBILE_APP_INSTALL")]
		public static global::Com.Facebook.Appevents.Cloudbridge.AppEventType MOBILE_APP_INSTALL {
			get {
				// Java enum constants are single instances, so repeated reads refer to the same
				// Java object even though each read goes through JNI again.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.AppEventType> (_members.StaticFields.GetObjectValue ("MOBILE_APP_INSTALL.Lcom/facebook/appevents/cloudbridge/AppEventType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventType']/field[@name='OTHER']"
		[Register ("OTHER")]
		public static global::Com.Facebook.Appevents.Cloudbridge.AppEventType OTHER {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.AppEventType> (_members.StaticFields.GetObjectValue ("OTHER.Lcom/facebook/appevents/cloudbridge/AppEventType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Built once when the type initializes; every member below resolves its JNI IDs through
		/// this instance, keyed by the strings it passes.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/appevents/cloudbridge/AppEventType", typeof (AppEventType));

		/// <summary>
		/// Hides the base class_ref so callers get this enum's Java class handle rather than that
		/// of the base enum class.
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

		/// <summary>
		/// Together with ThresholdType, this names the Java class and managed type this wrapper
		/// maps, which the Java.Lang.Object base uses when dispatching calls.
		/// </summary>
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
		/// Used by the runtime to wrap an existing Java reference; since it is internal on a sealed
		/// class, managed code cannot create new enum values and can only obtain the Java ones.
		/// </summary>
		internal AppEventType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/appevents/cloudbridge/AppEventType;", "")]
		public static unsafe global::Com.Facebook.Appevents.Cloudbridge.AppEventType ValueOf (string? value)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/facebook/appevents/cloudbridge/AppEventType;";
			// Converts the managed name into a Java string local reference, which the finally
			// block deletes even if valueOf throws.
			var native_value = JNIEnv.NewString (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				// Java's valueOf matches the constant name exactly: ValueOf("OTHER") yields the
				// same constant as OTHER, while ValueOf("Other") raises a Java
				// IllegalArgumentException through JNI.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.AppEventType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventType']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/facebook/appevents/cloudbridge/AppEventType;", "")]
		public static unsafe global::Com.Facebook.Appevents.Cloudbridge.AppEventType[] Values ()
		{
			const string __id = "values.()[Lcom/facebook/appevents/cloudbridge/AppEventType;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// Java's values() returns the constants in declaration order as a new array on each
			// call; GetArray turns it into a managed array of wrappers and releases the Java
			// array's local reference.
			return (global::Com.Facebook.Appevents.Cloudbridge.AppEventType[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Facebook.Appevents.Cloudbridge.AppEventType));
		}

	}
}
