/*
 * Gives .NET code typed access to a Java enum of custom-event field keys by wrapping it as a
 * sealed subclass of Java.Lang.Enum. Every member goes through the one static _members table,
 * which binds to the Java class by its JNI name. The static properties read the enum's static
 * fields, RawValue calls an instance getter, and ValueOf and Values call the enum's static
 * methods. Instances are never built in managed code: each one wraps a Java reference through the
 * internal handle constructor. Each JNI result arrives as a local reference that the conversion
 * helper takes over and releases.
 */
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents.Cloudbridge {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPICustomEventField']"
	[global::Android.Runtime.Register ("com/facebook/appevents/cloudbridge/ConversionsAPICustomEventField", DoNotGenerateAcw=true)]
	public sealed class ConversionsAPICustomEventField : global::Java.Lang.Enum {
		/// <summary>
		/// Raw JNI handle of the Java class, read from _members, for other code in the assembly
		/// that needs the class object. The handle belongs to _members, so callers borrow it and do
		/// not own it.
		/// </summary>
		internal static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the Java.Lang.Object base this class's member table, so lookups made through the
		/// base resolve against this Java class and not against java.lang.Enum. The two attributes
		/// keep it out of debugger views and editor completion.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType below, this reports the Java class handle and the managed
		/// type of this binding to the base class. Both are read from _members, so they always
		/// describe the same pair.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The only constructor. The runtime calls it with an existing Java reference, and transfer
		/// says whether the wrapper takes over that reference or makes its own. Because it is
		/// internal, managed callers cannot make new enum values, so every instance mirrors a
		/// constant that already exists in Java.
		/// </summary>
		internal ConversionsAPICustomEventField (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}


		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPICustomEventField']/field[@name='AD_TYPE']"
		[Register ("AD_TYPE")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField AdType {
			// Each constant property takes the same path on every read: it fetches the Java static
			// field through JNI and then wraps the reference it gets back. Nothing is cached here,
			// so repeated reads repeat the JNI lookup.
			get {
				// The key is the Java field name, a dot, and the field's JNI type descriptor,
				// where L...; names this enum class. A typo in either half shows up only at run
				// time, when the lookup fails. TransferLocalRef hands the local reference to
				// GetObject, which releases it after wrapping.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField>(_members.StaticFields.GetObjectValue ("AD_TYPE.Lcom/facebook/appevents/cloudbridge/ConversionsAPICustomEventField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPICustomEventField']/field[@name='CONTENTS']"
		[Register ("CONTENTS")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField Contents {
			// The pattern is the same as AdType. The managed name is PascalCase while the key
			// keeps the Java constant name, so the property can be renamed but the key string must
			// stay exactly as the Java field is spelled.
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField>(_members.StaticFields.GetObjectValue ("CONTENTS.Lcom/facebook/appevents/cloudbridge/ConversionsAPICustomEventField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPICustomEventField']/field[@name='CONTENT_IDS']"
		[Register ("CONTENT_IDS")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField ContentIds {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField>(_members.StaticFields.GetObjectValue ("CONTENT_IDS.Lcom/facebook/appevents/cloudbridge/ConversionsAPICustomEventField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPICustomEventField']/field[@name='CONTENT_TYPE']"
		[Register ("CONTENT_TYPE")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField ContentType {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField>(_members.StaticFields.GetObjectValue ("CONTENT_TYPE.Lcom/facebook/appevents/cloudbridge/ConversionsAPICustomEventField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPICustomEventField']/field[@name='CURRENCY']"
		[Register ("CURRENCY")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField Currency {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField>(_members.StaticFields.GetObjectValue ("CURRENCY.Lcom/facebook/appevents/cloudbridge/ConversionsAPICustomEventField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPICustomEventField']/field[@name='DESCRIPTION']"
		[Register ("DESCRIPTION")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField Description {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField>(_members.StaticFields.GetObjectValue ("DESCRIPTION.Lcom/facebook/appevents/cloudbridge/ConversionsAPICustomEventField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPICustomEventField']/field[@name='EVENT_NAME']"
		[Register ("EVENT_NAME")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField EventName {
			// This EventName is a field key of this enum, not a value of the separate
			// ConversionsAPIEventName enum. The two types are distinct and cannot be used in place
			// of each other.
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField>(_members.StaticFields.GetObjectValue ("EVENT_NAME.Lcom/facebook/appevents/cloudbridge/ConversionsAPICustomEventField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPICustomEventField']/field[@name='EVENT_TIME']"
		[Register ("EVENT_TIME")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField EventTime {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField>(_members.StaticFields.GetObjectValue ("EVENT_TIME.Lcom/facebook/appevents/cloudbridge/ConversionsAPICustomEventField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPICustomEventField']/field[@name='LEVEL']"
		[Register ("LEVEL")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField Level {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField>(_members.StaticFields.GetObjectValue ("LEVEL.Lcom/facebook/appevents/cloudbridge/ConversionsAPICustomEventField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPICustomEventField']/field[@name='MAX_RATING_VALUE']"
		[Register ("MAX_RATING_VALUE")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField MaxRatingValue {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField>(_members.StaticFields.GetObjectValue ("MAX_RATING_VALUE.Lcom/facebook/appevents/cloudbridge/ConversionsAPICustomEventField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPICustomEventField']/field[@name='NUM_ITEMS']"
		[Register ("NUM_ITEMS")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField NumItems {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField>(_members.StaticFields.GetObjectValue ("NUM_ITEMS.Lcom/facebook/appevents/cloudbridge/ConversionsAPICustomEventField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPICustomEventField']/field[@name='ORDER_ID']"
		[Register ("ORDER_ID")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField OrderId {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField>(_members.StaticFields.GetObjectValue ("ORDER_ID.Lcom/facebook/appevents/cloudbridge/ConversionsAPICustomEventField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPICustomEventField']/field[@name='PAYMENT_INFO_AVAILABLE']"
		[Register ("PAYMENT_INFO_AVAILABLE")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField PaymentInfoAvailable {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField>(_members.StaticFields.GetObjectValue ("PAYMENT_INFO_AVAILABLE.Lcom/facebook/appevents/cloudbridge/ConversionsAPICustomEventField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPICustomEventField']/field[@name='REGISTRATION_METHOD']"
		[Register ("REGISTRATION_METHOD")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField RegistrationMethod {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField>(_members.StaticFields.GetObjectValue ("REGISTRATION_METHOD.Lcom/facebook/appevents/cloudbridge/ConversionsAPICustomEventField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPICustomEventField']/field[@name='SEARCH_STRING']"
		[Register ("SEARCH_STRING")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField SearchString {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField>(_members.StaticFields.GetObjectValue ("SEARCH_STRING.Lcom/facebook/appevents/cloudbridge/ConversionsAPICustomEventField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPICustomEventField']/field[@name='SUCCESS']"
		[Register ("SUCCESS")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField SUCCESS {
			// Unlike its neighbours, this constant keeps its upper-case Java spelling as its
			// managed name, so callers write ConversionsAPICustomEventField.SUCCESS.
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField>(_members.StaticFields.GetObjectValue ("SUCCESS.Lcom/facebook/appevents/cloudbridge/ConversionsAPICustomEventField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPICustomEventField']/field[@name='VALUE_TO_SUM']"
		[Register ("VALUE_TO_SUM")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField ValueToSum {
			// This is the last property listed. A Java constant with no matching property here
			// still appears in Values() and can still be reached by name through ValueOf.
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField>(_members.StaticFields.GetObjectValue ("VALUE_TO_SUM.Lcom/facebook/appevents/cloudbridge/ConversionsAPICustomEventField;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The single lookup table for this class. It holds the Java class reference and resolves
		/// fields and methods from the key strings used throughout. It is the only static field, so
		/// its initializer has run before any member reads it, even though it is declared below the
		/// properties.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members =  new global::Android.Runtime.XAPeerMembers ("com/facebook/appevents/cloudbridge/ConversionsAPICustomEventField", typeof (ConversionsAPICustomEventField));
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPICustomEventField']/method[@name='getRawValue' and count(parameter)=0]"
		public unsafe string RawValue {
			// Calls the Java getter on this instance's own reference. The call is non-virtual, so
			// it binds directly to this class's getRawValue.
			[Register ("getRawValue", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getRawValue.()Ljava/lang/String;";
				// __id pairs the method name with the signature ()Ljava/lang/String;, meaning no
				// arguments and a String result. The null argument list matches that empty
				// parameter list.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Copies the Java string into a .NET string, and TransferLocalRef releases the
				// local reference the call returned. The value comes from the Java getter and is
				// separate from the constant name that ValueOf matches.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPICustomEventField']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/appevents/cloudbridge/ConversionsAPICustomEventField;", "")]
		public static unsafe global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField ValueOf (string value)
		{
			// ValueOf matches the Java constant name. For example, ValueOf("CURRENCY") gives the
			// same Java constant the Currency property reads, while "currency" matches nothing,
			// because Java enum lookup is case-sensitive and throws for an unknown name. The
			// argument is first copied into a new Java local reference.
			nint native_value = JNIEnv.NewString (value);
			try {
				// A single argument slot allocated on the stack, so the call needs no heap
				// allocation. It holds only the string handle and lasts until the method returns.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				// Static call on the enum class. The key spells out both the parameter type and
				// the return type, so it must change whenever the Java signature does.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/facebook/appevents/cloudbridge/ConversionsAPICustomEventField;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs whether valueOf returns or throws, so the Java copy of the argument is
				// always released. The returned constant is not affected, because GetObject has
				// already taken its reference.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPICustomEventField']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/facebook/appevents/cloudbridge/ConversionsAPICustomEventField;", "")]
		public static unsafe global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField[] Values ()
		{
			// Asks Java for all constants. Java's values() returns a fresh array on each call, and
			// GetArray builds a new managed array of wrappers from it, so changing the result
			// leaves the enum as it was.
			const string __id = "values.()[Lcom/facebook/appevents/cloudbridge/ConversionsAPICustomEventField;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// The element type tells GetArray to wrap each item as this class. TransferLocalRef
			// releases the Java array reference once its elements have been converted.
			return (global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPICustomEventField));
		}

	}
}
