/*
 * Exposes a Java enum to .NET code. Each static property reads one Java enum constant over JNI and
 * wraps it in a managed ConversionsAPIUserAndAppDataField. RawValue asks that Java constant for
 * its string, and ValueOf and Values call the Java enum's own static lookup methods. Every Java
 * access goes through the one shared _members table, which is keyed by the Java class name; its
 * static initializer runs before any member can read it. Instances never come from C# code
 * directly: they arrive only as wrappers around Java references that these calls return.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents.Cloudbridge;

[global::Android.Runtime.Register ("com/facebook/appevents/cloudbridge/ConversionsAPIUserAndAppDataField", DoNotGenerateAcw = true)]
public sealed partial class ConversionsAPIUserAndAppDataField : global::Java.Lang.Enum {

	/// <summary>
	/// The Register name is the Java constant's name, and the C# property name is only its managed
	/// spelling. Name lookups therefore need "ADV_TE", not "AdTe".
	/// </summary>
	[Register ("ADV_TE")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField AdvTe {
		get {
			// The lookup key joins the Java field name to its JNI type signature. GetObject wraps
			// the returned handle, and TransferLocalRef hands the local JNI reference to the
			// wrapper, so the caller must not delete it. The trailing ! only silences the nullable
			// warning and does no check.
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField> (_members.StaticFields.GetObjectValue ("ADV_TE.Lcom/facebook/appevents/cloudbridge/ConversionsAPIUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("ANON_ID")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField AnonId {
		get {
			// Nothing is cached: every read of this or any sibling property makes a fresh JNI
			// static-field lookup. Code that uses a constant inside a loop can keep it in a local
			// variable.
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField> (_members.StaticFields.GetObjectValue ("ANON_ID.Lcom/facebook/appevents/cloudbridge/ConversionsAPIUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("APP_TE")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField AppTe {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField> (_members.StaticFields.GetObjectValue ("APP_TE.Lcom/facebook/appevents/cloudbridge/ConversionsAPIUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("CONSIDER_VIEWS")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField ConsiderViews {
		get {
			// The Register attribute and the key string name the same Java field twice, and
			// nothing here ties them together. Renaming one without the other breaks only that
			// property.
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField> (_members.StaticFields.GetObjectValue ("CONSIDER_VIEWS.Lcom/facebook/appevents/cloudbridge/ConversionsAPIUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("DEVICE_TOKEN")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField DeviceToken {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField> (_members.StaticFields.GetObjectValue ("DEVICE_TOKEN.Lcom/facebook/appevents/cloudbridge/ConversionsAPIUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("EXT_INFO")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField ExtInfo {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField> (_members.StaticFields.GetObjectValue ("EXT_INFO.Lcom/facebook/appevents/cloudbridge/ConversionsAPIUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("FB_LOGIN_ID")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField FbLoginId {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField> (_members.StaticFields.GetObjectValue ("FB_LOGIN_ID.Lcom/facebook/appevents/cloudbridge/ConversionsAPIUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("INCLUDE_DWELL_DATA")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField IncludeDwellData {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField> (_members.StaticFields.GetObjectValue ("INCLUDE_DWELL_DATA.Lcom/facebook/appevents/cloudbridge/ConversionsAPIUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("INCLUDE_VIDEO_DATA")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField IncludeVideoData {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField> (_members.StaticFields.GetObjectValue ("INCLUDE_VIDEO_DATA.Lcom/facebook/appevents/cloudbridge/ConversionsAPIUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("INSTALLER_PACKAGE")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField InstallerPackage {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField> (_members.StaticFields.GetObjectValue ("INSTALLER_PACKAGE.Lcom/facebook/appevents/cloudbridge/ConversionsAPIUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("INSTALL_REFERRER")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField InstallReferrer {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField> (_members.StaticFields.GetObjectValue ("INSTALL_REFERRER.Lcom/facebook/appevents/cloudbridge/ConversionsAPIUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("MAD_ID")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField MadId {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField> (_members.StaticFields.GetObjectValue ("MAD_ID.Lcom/facebook/appevents/cloudbridge/ConversionsAPIUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("PAGE_ID")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField PageId {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField> (_members.StaticFields.GetObjectValue ("PAGE_ID.Lcom/facebook/appevents/cloudbridge/ConversionsAPIUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("PAGE_SCOPED_USER_ID")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField PageScopedUserId {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField> (_members.StaticFields.GetObjectValue ("PAGE_SCOPED_USER_ID.Lcom/facebook/appevents/cloudbridge/ConversionsAPIUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("RECEIPT_DATA")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField ReceiptData {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField> (_members.StaticFields.GetObjectValue ("RECEIPT_DATA.Lcom/facebook/appevents/cloudbridge/ConversionsAPIUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("URL_SCHEMES")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField UrlSchemes {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField> (_members.StaticFields.GetObjectValue ("URL_SCHEMES.Lcom/facebook/appevents/cloudbridge/ConversionsAPIUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("USER_DATA")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField UserData {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField> (_members.StaticFields.GetObjectValue ("USER_DATA.Lcom/facebook/appevents/cloudbridge/ConversionsAPIUserAndAppDataField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	/// <summary>
	/// Gives code elsewhere in the assembly the JNI class handle without needing an instance. It is
	/// the same handle that ThresholdClass returns.
	/// </summary>
	internal static nint class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	/// <summary>
	/// Built once for this type from the slash-separated JNI class name and the managed type. Every
	/// field read, static call and instance call in the class resolves its JNI IDs through it, so a
	/// wrong name string makes every member fail.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/appevents/cloudbridge/ConversionsAPIUserAndAppDataField", typeof (ConversionsAPIUserAndAppDataField));

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override nint ThresholdClass {
		// ThresholdClass and ThresholdType report the Java class and managed type that this
		// binding stands for. Because the class is sealed, no subclass can report different
		// values.
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}
	
	/// <summary>
	/// Used when a Java reference to one of these constants has to be wrapped, as GetObject does in
	/// the getters above. The transfer value says how the wrapper treats the incoming reference.
	/// Being internal, it keeps C# code from making constants the Java side does not hold.
	/// </summary>
	internal ConversionsAPIUserAndAppDataField (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
	{
	}

	public unsafe string RawValue {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPIUserAndAppDataField']/method[@name='getRawValue' and count(parameter)=0]"
		[Register ("getRawValue", "()Ljava/lang/String;", "")]
		get {
			// getRawValue is invoked non-virtually on this instance's Java object.
			// JNIEnv.GetString copies the returned Java string into a .NET string, and
			// TransferLocalRef releases the local reference afterwards. The result is whatever the
			// constant stores, which need not match its constant name.
			return JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getRawValue.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}
	
	[Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/appevents/cloudbridge/ConversionsAPIUserAndAppDataField;", "")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField ValueOf (string value)
	{
		// NewString makes a Java copy of the argument and a local reference to it that this method
		// owns, which is why the finally block deletes it.
		IntPtr native_value = JNIEnv.NewString (value);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_value);
			// Java's enum valueOf matches the exact constant name, case included.
			// ValueOf("MAD_ID") yields the same constant as MadId, while "MadId" matches nothing;
			// the Java call then throws, and that surfaces here as an exception.
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField> (_members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/facebook/appevents/cloudbridge/ConversionsAPIUserAndAppDataField;", __args).Handle, JniHandleOwnership.TransferLocalRef)!;
		} finally {
			// Runs whether valueOf returned or threw, so the string reference is freed on both
			// paths. The JNI local-reference table is limited, so leaking one per call could
			// exhaust it under repeated lookups.
			JNIEnv.DeleteLocalRef (native_value);
		}
	}
	
	[Register ("values", "()[Lcom/facebook/appevents/cloudbridge/ConversionsAPIUserAndAppDataField;", "")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField[] Values ()
	{
		// Java's values() returns a fresh array of all the enum's constants in declaration order.
		// GetArray copies it into a managed array of this type, and TransferLocalRef releases the
		// Java array reference. Since each call builds a new array, editing the result cannot
		// affect later calls.
		return (global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/facebook/appevents/cloudbridge/ConversionsAPIUserAndAppDataField;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIUserAndAppDataField));
	}
}
