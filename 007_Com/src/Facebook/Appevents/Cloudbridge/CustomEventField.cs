/*
 * Binds the Java enum CustomEventField so that .NET code can fetch its constants, read each
 * constant's raw string and convert names back to constants. The static getters, RawValue, ValueOf
 * and Values all resolve their JNI field and method IDs through the one static _members table
 * created for this class. Managed instances exist only as wrappers that GetObject builds around
 * Java references these calls return. No state is kept between calls apart from that table.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents.Cloudbridge;

[global::Android.Runtime.Register ("com/facebook/appevents/cloudbridge/CustomEventField", DoNotGenerateAcw = true)]
public sealed partial class CustomEventField : global::Java.Lang.Enum {

	/// <summary>
	/// "AD_TYPE" in the attribute is the Java constant name that ValueOf expects; "AdType" is only
	/// how C# callers spell the property.
	/// </summary>
	[Register ("AD_TYPE")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.CustomEventField AdType {
		get {
			// The field is looked up by name plus JNI type signature on each read. Ownership of
			// the returned local reference passes to the managed wrapper through TransferLocalRef.
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.CustomEventField> (_members.StaticFields.GetObjectValue ("AD_TYPE.Lcom/facebook/appevents/cloudbridge/CustomEventField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("CONTENTS")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.CustomEventField Contents {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.CustomEventField> (_members.StaticFields.GetObjectValue ("CONTENTS.Lcom/facebook/appevents/cloudbridge/CustomEventField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("CONTENT_IDS")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.CustomEventField ContentIds {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.CustomEventField> (_members.StaticFields.GetObjectValue ("CONTENT_IDS.Lcom/facebook/appevents/cloudbridge/CustomEventField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("CONTENT_TYPE")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.CustomEventField ContentType {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.CustomEventField> (_members.StaticFields.GetObjectValue ("CONTENT_TYPE.Lcom/facebook/appevents/cloudbridge/CustomEventField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("CURRENCY")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.CustomEventField Currency {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.CustomEventField> (_members.StaticFields.GetObjectValue ("CURRENCY.Lcom/facebook/appevents/cloudbridge/CustomEventField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("DESCRIPTION")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.CustomEventField Description {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.CustomEventField> (_members.StaticFields.GetObjectValue ("DESCRIPTION.Lcom/facebook/appevents/cloudbridge/CustomEventField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("EVENT_NAME")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.CustomEventField EventName {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.CustomEventField> (_members.StaticFields.GetObjectValue ("EVENT_NAME.Lcom/facebook/appevents/cloudbridge/CustomEventField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("EVENT_TIME")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.CustomEventField EventTime {
		get {
			// Each getter is independent: reading EventTime does not load or touch any other
			// constant, and each read crosses into Java again.
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.CustomEventField> (_members.StaticFields.GetObjectValue ("EVENT_TIME.Lcom/facebook/appevents/cloudbridge/CustomEventField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("LEVEL")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.CustomEventField Level {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.CustomEventField> (_members.StaticFields.GetObjectValue ("LEVEL.Lcom/facebook/appevents/cloudbridge/CustomEventField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("MAX_RATING_VALUE")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.CustomEventField MaxRatingValue {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.CustomEventField> (_members.StaticFields.GetObjectValue ("MAX_RATING_VALUE.Lcom/facebook/appevents/cloudbridge/CustomEventField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("NUM_ITEMS")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.CustomEventField NumItems {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.CustomEventField> (_members.StaticFields.GetObjectValue ("NUM_ITEMS.Lcom/facebook/appevents/cloudbridge/CustomEventField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("ORDER_ID")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.CustomEventField OrderId {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.CustomEventField> (_members.StaticFields.GetObjectValue ("ORDER_ID.Lcom/facebook/appevents/cloudbridge/CustomEventField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("PAYMENT_INFO_AVAILABLE")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.CustomEventField PaymentInfoAvailable {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.CustomEventField> (_members.StaticFields.GetObjectValue ("PAYMENT_INFO_AVAILABLE.Lcom/facebook/appevents/cloudbridge/CustomEventField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("REGISTRATION_METHOD")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.CustomEventField RegistrationMethod {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.CustomEventField> (_members.StaticFields.GetObjectValue ("REGISTRATION_METHOD.Lcom/facebook/appevents/cloudbridge/CustomEventField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("SEARCH_STRING")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.CustomEventField SearchString {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.CustomEventField> (_members.StaticFields.GetObjectValue ("SEARCH_STRING.Lcom/facebook/appevents/cloudbridge/CustomEventField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	/// <summary>
	/// Unlike its siblings, this property keeps the Java spelling SUCCESS as its C# name. Its
	/// lookup key and Register name still match the Java field exactly.
	/// </summary>
	[Register ("SUCCESS")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.CustomEventField SUCCESS {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.CustomEventField> (_members.StaticFields.GetObjectValue ("SUCCESS.Lcom/facebook/appevents/cloudbridge/CustomEventField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	[Register ("VALUE_TO_SUM")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.CustomEventField ValueToSum {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.CustomEventField> (_members.StaticFields.GetObjectValue ("VALUE_TO_SUM.Lcom/facebook/appevents/cloudbridge/CustomEventField;").Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	/// <summary>
	/// Same JNI class handle as ThresholdClass, offered to other code in the assembly as a static
	/// member.
	/// </summary>
	internal static nint class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	/// <summary>
	/// Keyed by the JNI class name "com/facebook/appevents/cloudbridge/CustomEventField" together
	/// with the managed type. If that string stopped matching the Java class, every property and
	/// method below would fail at lookup time.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/appevents/cloudbridge/CustomEventField", typeof (CustomEventField));

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override nint ThresholdClass {
		// Both threshold members come straight from _members, so they always name this class and
		// its managed peer type.
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}
	
	/// <summary>
	/// Invoked when a Java reference to a CustomEventField has to become a managed object, for
	/// example inside GetObject. It is internal because the only valid constants are those the Java
	/// enum already holds.
	/// </summary>
	internal CustomEventField (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
	{
	}

	public unsafe string RawValue {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='CustomEventField']/method[@name='getRawValue' and count(parameter)=0]"
		[Register ("getRawValue", "()Ljava/lang/String;", "")]
		get {
			// Calls the Java getRawValue without virtual dispatch and copies the resulting Java
			// string into managed memory. The local reference to that string is released by
			// GetString because of TransferLocalRef.
			return JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getRawValue.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}
	
	[Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/appevents/cloudbridge/CustomEventField;", "")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.CustomEventField ValueOf (string value)
	{
		// The Java string made here is owned by this method until the finally block deletes its
		// local reference.
		IntPtr native_value = JNIEnv.NewString (value);
		try {
			// A single stack-allocated argument slot carries the string handle into the static
			// call. It only needs to live for this synchronous call.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_value);
			// Lookup uses the Java constant name exactly: ValueOf("CURRENCY") returns the same
			// constant as the Currency property, whereas ValueOf("Currency") matches no constant
			// and the Java side throws.
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.CustomEventField> (_members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/facebook/appevents/cloudbridge/CustomEventField;", __args).Handle, JniHandleOwnership.TransferLocalRef)!;
		} finally {
			// Frees the argument's local reference even when valueOf throws, so repeated failed
			// lookups do not pile up JNI local references.
			JNIEnv.DeleteLocalRef (native_value);
		}
	}
	
	[Register ("values", "()[Lcom/facebook/appevents/cloudbridge/CustomEventField;", "")]
	public static unsafe global::Com.Facebook.Appevents.Cloudbridge.CustomEventField[] Values ()
	{
		// values() on the Java side creates a new array of every constant in declaration order.
		// GetArray copies it into a managed CustomEventField[] and releases the Java array
		// reference. Callers may change the returned array without affecting later calls.
		return (global::Com.Facebook.Appevents.Cloudbridge.CustomEventField[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/facebook/appevents/cloudbridge/CustomEventField;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Facebook.Appevents.Cloudbridge.CustomEventField));
	}
}
