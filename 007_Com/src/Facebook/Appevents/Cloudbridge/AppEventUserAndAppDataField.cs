/*
 * Exposes a Java enum whose constants name user and app data fields. Each static property reads
 * one constant's static field through JNI, RawValue asks the Java constant for its own string
 * value, and ValueOf and Values look constants up by Java name or list them. The managed property
 * names are Pascal-cased, while the Register attributes, field keys and ValueOf keep the Java
 * upper-case names. Code that builds names for ValueOf must therefore use the Java form. All calls
 * share the _members lookup, which holds the Java class and reuses member IDs.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents.Cloudbridge {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventUserAndAppDataField']"
	[global::Android.Runtime.Register ("com/facebook/appevents/cloudbridge/AppEventUserAndAppDataField", DoNotGenerateAcw=true)]
	public sealed partial class AppEventUserAndAppDataField : global::Java.Lang.Enum {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventUserAndAppDataField']/field[@name='ADVERTISER_ID']"
		[Register ("ADVERTISER_ID")]
		public static global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField AdvertiserId {
			get {
				// ADVERTISER_ID is the Java name behind AdvertiserId. ValueOf("ADVERTISER_ID")
				// returns this same constant, whereas ValueOf("AdvertiserId") throws because Java
				// enum lookup is exact and case-sensitive.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField> (_members.StaticFields.GetObjectValue ("ADVERTISER_ID.Lcom/facebook/appevents/cloudbridge/AppEventUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventUserAndAppDataField']/field[@name='ADV_TE']"
		[Register ("ADV_TE")]
		public static global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField AdvTe {
			get {
				// Each getter reads the Java static field again on every access, and nothing is
				// cached in managed code, so a caller in a tight loop can hold on to the returned
				// constant instead.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField> (_members.StaticFields.GetObjectValue ("ADV_TE.Lcom/facebook/appevents/cloudbridge/AppEventUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventUserAndAppDataField']/field[@name='ANON_ID']"
		[Register ("ANON_ID")]
		public static global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField AnonId {
			get {
				// The text after the dot in the key is the field's JNI type signature. A key whose
				// signature does not match the Java field's declared type makes the field lookup
				// fail at run time.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField> (_members.StaticFields.GetObjectValue ("ANON_ID.Lcom/facebook/appevents/cloudbridge/AppEventUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventUserAndAppDataField']/field[@name='APP_TE']"
		[Register ("APP_TE")]
		public static global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField AppTe {
			get {
				// TransferLocalRef gives the returned wrapper ownership of the local reference
				// from GetObjectValue, so no separate DeleteLocalRef is needed here.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField> (_members.StaticFields.GetObjectValue ("APP_TE.Lcom/facebook/appevents/cloudbridge/AppEventUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventUserAndAppDataField']/field[@name='APP_USER_ID']"
		[Register ("APP_USER_ID")]
		public static global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField AppUserId {
			get {
				// Java enum constants are singletons, so every read of this property refers to the
				// same Java object, and comparing two reads with Equals holds.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField> (_members.StaticFields.GetObjectValue ("APP_USER_ID.Lcom/facebook/appevents/cloudbridge/AppEventUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventUserAndAppDataField']/field[@name='CONSIDER_VIEWS']"
		[Register ("CONSIDER_VIEWS")]
		public static global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField ConsiderViews {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField> (_members.StaticFields.GetObjectValue ("CONSIDER_VIEWS.Lcom/facebook/appevents/cloudbridge/AppEventUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventUserAndAppDataField']/field[@name='DEVICE_TOKEN']"
		[Register ("DEVICE_TOKEN")]
		public static global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField DeviceToken {
			get {
				// A new constant follows this same pattern, with the Java name in both the
				// Register attribute and the field key; the two must agree with each other and
				// with the Java enum.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField> (_members.StaticFields.GetObjectValue ("DEVICE_TOKEN.Lcom/facebook/appevents/cloudbridge/AppEventUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventUserAndAppDataField']/field[@name='EXT_INFO']"
		[Register ("EXT_INFO")]
		public static global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField ExtInfo {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField> (_members.StaticFields.GetObjectValue ("EXT_INFO.Lcom/facebook/appevents/cloudbridge/AppEventUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventUserAndAppDataField']/field[@name='INCLUDE_DWELL_DATA']"
		[Register ("INCLUDE_DWELL_DATA")]
		public static global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField IncludeDwellData {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField> (_members.StaticFields.GetObjectValue ("INCLUDE_DWELL_DATA.Lcom/facebook/appevents/cloudbridge/AppEventUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventUserAndAppDataField']/field[@name='INCLUDE_VIDEO_DATA']"
		[Register ("INCLUDE_VIDEO_DATA")]
		public static global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField IncludeVideoData {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField> (_members.StaticFields.GetObjectValue ("INCLUDE_VIDEO_DATA.Lcom/facebook/appevents/cloudbridge/AppEventUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventUserAndAppDataField']/field[@name='INSTALLER_PACKAGE']"
		[Register ("INSTALLER_PACKAGE")]
		public static global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField InstallerPackage {
			get {
				// The field key and Register name keep the Java spelling INSTALLER_PACKAGE even
				// though the managed name is InstallerPackage.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField> (_members.StaticFields.GetObjectValue ("INSTALLER_PACKAGE.Lcom/facebook/appevents/cloudbridge/AppEventUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventUserAndAppDataField']/field[@name='INSTALL_REFERRER']"
		[Register ("INSTALL_REFERRER")]
		public static global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField InstallReferrer {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField> (_members.StaticFields.GetObjectValue ("INSTALL_REFERRER.Lcom/facebook/appevents/cloudbridge/AppEventUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventUserAndAppDataField']/field[@name='PAGE_ID']"
		[Register ("PAGE_ID")]
		public static global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField PageId {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField> (_members.StaticFields.GetObjectValue ("PAGE_ID.Lcom/facebook/appevents/cloudbridge/AppEventUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventUserAndAppDataField']/field[@name='PAGE_SCOPED_USER_ID']"
		[Register ("PAGE_SCOPED_USER_ID")]
		public static global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField PageScopedUserId {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField> (_members.StaticFields.GetObjectValue ("PAGE_SCOPED_USER_ID.Lcom/facebook/appevents/cloudbridge/AppEventUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventUserAndAppDataField']/field[@name='RECEIPT_DATA']"
		[Register ("RECEIPT_DATA")]
		public static global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField ReceiptData {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField> (_members.StaticFields.GetObjectValue ("RECEIPT_DATA.Lcom/facebook/appevents/cloudbridge/AppEventUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventUserAndAppDataField']/field[@name='URL_SCHEMES']"
		[Register ("URL_SCHEMES")]
		public static global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField UrlSchemes {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField> (_members.StaticFields.GetObjectValue ("URL_SCHEMES.Lcom/facebook/appevents/cloudbridge/AppEventUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventUserAndAppDataField']/field[@name='USER_DATA']"
		[Register ("USER_DATA")]
		public static global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField UserData {
			get {
				// Values() reads the Java enum itself, so it reflects the constants the Java class
				// declares rather than the properties listed here.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField> (_members.StaticFields.GetObjectValue ("USER_DATA.Lcom/facebook/appevents/cloudbridge/AppEventUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Shared by every member below; it reuses the field and method IDs keyed by the strings
		/// those members pass, so repeated calls skip the lookup.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/appevents/cloudbridge/AppEventUserAndAppDataField", typeof (AppEventUserAndAppDataField));

		/// <summary>
		/// new hides the base class_ref so that code asking this type for its Java class gets this
		/// enum's class handle rather than the base enum class's.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Lets the Java.Lang.Object base route its own JNI calls through this class's member
		/// lookup.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name the Java class and managed type this wrapper maps,
		/// which the base class uses when deciding how to dispatch calls. The class is sealed, so
		/// both always describe this exact type.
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
		/// Called by the runtime to wrap a Java reference it already holds; transfer says whether
		/// the wrapper takes over that reference. No public constructor exists, so instances come
		/// only from the Java enum.
		/// </summary>
		internal AppEventUserAndAppDataField (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventUserAndAppDataField']/method[@name='getRawValue' and count(parameter)=0]"
		public unsafe string? RawValue {
			// Registered under the Java getter name so that the property maps to getRawValue.
			[Register ("getRawValue", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getRawValue.()Ljava/lang/String;";
				// The nonvirtual invocation calls this class's own getRawValue on the Java object
				// held by this wrapper; the class is sealed, so no override could be skipped.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// GetString copies the Java string into a managed string and releases the local
				// reference; the result is declared nullable.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventUserAndAppDataField']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/appevents/cloudbridge/AppEventUserAndAppDataField;", "")]
		public static unsafe global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField ValueOf (string? value)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/facebook/appevents/cloudbridge/AppEventUserAndAppDataField;";
			// Creates a Java string local reference for the argument. It is freed in the finally
			// block below because local references are limited and would otherwise stay held until
			// the JNI frame ends.
			var native_value = JNIEnv.NewString (value);
			try {
				// The argument array lives on the stack and is valid only during this call, which
				// is why it is built inside the try and passed straight to InvokeObjectMethod.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				// Java's valueOf throws IllegalArgumentException for an unknown name, and this
				// surfaces in managed code as a Java exception; the finally block still deletes
				// native_value.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventUserAndAppDataField']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/facebook/appevents/cloudbridge/AppEventUserAndAppDataField;", "")]
		public static unsafe global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField[] Values ()
		{
			const string __id = "values.()[Lcom/facebook/appevents/cloudbridge/AppEventUserAndAppDataField;";
			// Calls the static values() with no arguments. Java returns a newly allocated array
			// each time, so changing the result does not affect later calls.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// GetArray builds a managed array of wrappers in the Java declaration order and
			// releases the Java array's local reference.
			return (global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Facebook.Appevents.Cloudbridge.AppEventUserAndAppDataField));
		}

	}
}
