/*
 * Gives .NET code typed access to a Java enum of event names by wrapping Java.Lang.Enum in a
 * sealed class that is bound to the Java type through one static _members table. Each static
 * property reads one Java constant through JNI on every access. RawValue calls the Java getter on
 * an instance, and ValueOf and Values call the enum's static lookup methods. The only constructor
 * is internal and takes an existing Java reference, so every instance stands for a constant
 * created on the Java side.
 */
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents.Cloudbridge {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPIEventName']"
	[global::Android.Runtime.Register ("com/facebook/appevents/cloudbridge/ConversionsAPIEventName", DoNotGenerateAcw=true)]
	public sealed class ConversionsAPIEventName : global::Java.Lang.Enum {
		/// <summary>
		/// Borrowed handle to the Java class, held by _members, for code in this assembly that
		/// needs the class itself. Callers do not own it.
		/// </summary>
		internal static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Points the Java.Lang.Object base at this class's own member table, so lookups made
		/// through the base use this Java class. The attributes hide it from debuggers and editor
		/// completion.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// This property and ThresholdType report the Java class and the managed type of this
		/// binding. Both read _members, so they cannot drift apart.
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
		/// Used by the runtime to wrap a Java reference it already has, with transfer saying who
		/// owns that reference afterwards. Being internal and the only constructor, it stops
		/// managed code from creating enum values that Java does not know.
		/// </summary>
		internal ConversionsAPIEventName (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}


		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPIEventName']/field[@name='ACHIEVED_LEVEL']"
		[Register ("ACHIEVED_LEVEL")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName AchievedLevel {
			// Every constant property repeats this sequence on each read: read the Java static
			// field named in the key, then wrap the reference. No managed copy is kept between
			// reads.
			get {
				// The key joins the Java field name and its descriptor with a dot. The descriptor
				// Lcom/facebook/appevents/cloudbridge/ConversionsAPIEventName; marks the field as
				// holding this enum type. A mismatch surfaces only when the property is first read
				// at run time.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName>(_members.StaticFields.GetObjectValue ("ACHIEVED_LEVEL.Lcom/facebook/appevents/cloudbridge/ConversionsAPIEventName;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPIEventName']/field[@name='ACTIVATED_APP']"
		[Register ("ACTIVATED_APP")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName ActivatedApp {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName>(_members.StaticFields.GetObjectValue ("ACTIVATED_APP.Lcom/facebook/appevents/cloudbridge/ConversionsAPIEventName;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPIEventName']/field[@name='ADDED_PAYMENT_INFO']"
		[Register ("ADDED_PAYMENT_INFO")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName AddedPaymentInfo {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName>(_members.StaticFields.GetObjectValue ("ADDED_PAYMENT_INFO.Lcom/facebook/appevents/cloudbridge/ConversionsAPIEventName;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPIEventName']/field[@name='ADDED_TO_CART']"
		[Register ("ADDED_TO_CART")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName AddedToCart {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName>(_members.StaticFields.GetObjectValue ("ADDED_TO_CART.Lcom/facebook/appevents/cloudbridge/ConversionsAPIEventName;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPIEventName']/field[@name='ADDED_TO_WISHLIST']"
		[Register ("ADDED_TO_WISHLIST")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName AddedToWishlist {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName>(_members.StaticFields.GetObjectValue ("ADDED_TO_WISHLIST.Lcom/facebook/appevents/cloudbridge/ConversionsAPIEventName;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPIEventName']/field[@name='COMPLETED_REGISTRATION']"
		[Register ("COMPLETED_REGISTRATION")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName CompletedRegistration {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName>(_members.StaticFields.GetObjectValue ("COMPLETED_REGISTRATION.Lcom/facebook/appevents/cloudbridge/ConversionsAPIEventName;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPIEventName']/field[@name='COMPLETED_TUTORIAL']"
		[Register ("COMPLETED_TUTORIAL")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName CompletedTutorial {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName>(_members.StaticFields.GetObjectValue ("COMPLETED_TUTORIAL.Lcom/facebook/appevents/cloudbridge/ConversionsAPIEventName;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPIEventName']/field[@name='INITIATED_CHECKOUT']"
		[Register ("INITIATED_CHECKOUT")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName InitiatedCheckout {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName>(_members.StaticFields.GetObjectValue ("INITIATED_CHECKOUT.Lcom/facebook/appevents/cloudbridge/ConversionsAPIEventName;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPIEventName']/field[@name='PURCHASED']"
		[Register ("PURCHASED")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName Purchased {
			// Same sequence as the other constants. Only the key string ties this property to the
			// Java field PURCHASED, so a wrong key would fail at run time and not at compile time.
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName>(_members.StaticFields.GetObjectValue ("PURCHASED.Lcom/facebook/appevents/cloudbridge/ConversionsAPIEventName;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPIEventName']/field[@name='RATED']"
		[Register ("RATED")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName Rated {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName>(_members.StaticFields.GetObjectValue ("RATED.Lcom/facebook/appevents/cloudbridge/ConversionsAPIEventName;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPIEventName']/field[@name='SEARCHED']"
		[Register ("SEARCHED")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName Searched {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName>(_members.StaticFields.GetObjectValue ("SEARCHED.Lcom/facebook/appevents/cloudbridge/ConversionsAPIEventName;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPIEventName']/field[@name='SPENT_CREDITS']"
		[Register ("SPENT_CREDITS")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName SpentCredits {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName>(_members.StaticFields.GetObjectValue ("SPENT_CREDITS.Lcom/facebook/appevents/cloudbridge/ConversionsAPIEventName;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPIEventName']/field[@name='UNLOCKED_ACHIEVEMENT']"
		[Register ("UNLOCKED_ACHIEVEMENT")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName UnlockedAchievement {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName>(_members.StaticFields.GetObjectValue ("UNLOCKED_ACHIEVEMENT.Lcom/facebook/appevents/cloudbridge/ConversionsAPIEventName;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPIEventName']/field[@name='VIEWED_CONTENT']"
		[Register ("VIEWED_CONTENT")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName ViewedContent {
			// This is the last constant property here. A Java constant without a property is still
			// returned by Values() and found by ValueOf.
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName>(_members.StaticFields.GetObjectValue ("VIEWED_CONTENT.Lcom/facebook/appevents/cloudbridge/ConversionsAPIEventName;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The member table through which every field read and method call in this class is
		/// resolved. Its initializer runs before any member uses it, since it is the class's only
		/// static field, even though it is declared below the properties.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/facebook/appevents/cloudbridge/ConversionsAPIEventName", typeof (ConversionsAPIEventName));
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPIEventName']/method[@name='getRawValue' and count(parameter)=0]"
		public unsafe string RawValue {
			// Non-virtual instance call to the Java getter, made on this wrapper's own reference.
			[Register ("getRawValue", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getRawValue.()Ljava/lang/String;";
				// The signature ()Ljava/lang/String; means no parameters and a String result,
				// which is why null is passed as the argument list.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Turns the Java string into a .NET string, and TransferLocalRef frees the local
				// reference afterwards. The value is whatever getRawValue returns, which is
				// distinct from the constant name used by ValueOf.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPIEventName']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/appevents/cloudbridge/ConversionsAPIEventName;", "")]
		public static unsafe global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName ValueOf (string value)
		{
			// Matching is by Java constant name and is case-sensitive. ValueOf("RATED") returns
			// the same constant the Rated property reads, and a name with no constant makes Java
			// throw. The argument is first copied into a Java local reference.
			nint native_value = JNIEnv.NewString (value);
			try {
				// A one-element argument array on the stack holding that string handle, valid only
				// for the duration of this call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/facebook/appevents/cloudbridge/ConversionsAPIEventName;", __args);
				// GetObject wraps the returned constant and, through TransferLocalRef, takes
				// ownership of its local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Always frees the Java copy of the argument, including when valueOf throws.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPIEventName']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/facebook/appevents/cloudbridge/ConversionsAPIEventName;", "")]
		public static unsafe global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName[] Values ()
		{
			// Fetches every constant in the order Java returns them. Java hands back a new array
			// on each call.
			const string __id = "values.()[Lcom/facebook/appevents/cloudbridge/ConversionsAPIEventName;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// GetArray builds a fresh managed array, wraps each element as this class, and
			// releases the Java array reference, so callers may change the result freely.
			return (global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPIEventName));
		}

	}
}
