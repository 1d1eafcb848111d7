/*
 * Wraps a Java enum of section names as a sealed Java.Lang.Enum subclass, with every member
 * resolved through the static _members table bound to the Java class. The static properties read
 * the Java constants through JNI on each access, RawValue calls the Java getter on an instance,
 * and ValueOf and Values call the enum's static methods. Instances come only from Java references
 * passed to the internal constructor.
 */
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents.Cloudbridge {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPISection']"
	[global::Android.Runtime.Register ("com/facebook/appevents/cloudbridge/ConversionsAPISection", DoNotGenerateAcw=true)]
	public sealed class ConversionsAPISection : global::Java.Lang.Enum {
		/// <summary>
		/// Handle to the Java class held by _members. Callers borrow it and do not own it.
		/// </summary>
		internal static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base class this type's member table, and below it the class handle and managed
		/// type. All three come from _members, so they stay consistent and are hidden from debugger
		/// and editor views.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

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
		/// Internal and the only constructor, so each instance wraps an existing Java constant.
		/// Transfer decides who owns the reference afterwards.
		/// </summary>
		internal ConversionsAPISection (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}


		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPISection']/field[@name='APP_DATA']"
		[Register ("APP_DATA")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPISection AppData {
			// Reads the Java static field APP_DATA on every access and wraps the result.
			// TransferLocalRef lets GetObject release the local reference.
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPISection>(_members.StaticFields.GetObjectValue ("APP_DATA.Lcom/facebook/appevents/cloudbridge/ConversionsAPISection;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPISection']/field[@name='CUSTOM_DATA']"
		[Register ("CUSTOM_DATA")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPISection CustomData {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPISection>(_members.StaticFields.GetObjectValue ("CUSTOM_DATA.Lcom/facebook/appevents/cloudbridge/ConversionsAPISection;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPISection']/field[@name='CUSTOM_EVENTS']"
		[Register ("CUSTOM_EVENTS")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPISection CustomEvents {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPISection>(_members.StaticFields.GetObjectValue ("CUSTOM_EVENTS.Lcom/facebook/appevents/cloudbridge/ConversionsAPISection;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPISection']/field[@name='USER_DATA']"
		[Register ("USER_DATA")]
		public static global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPISection UserData {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPISection>(_members.StaticFields.GetObjectValue ("USER_DATA.Lcom/facebook/appevents/cloudbridge/ConversionsAPISection;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The member table that resolves the field and method keys used in this class. It is the
		/// only static field, so it is ready before any member reads it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/facebook/appevents/cloudbridge/ConversionsAPISection", typeof (ConversionsAPISection));
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPISection']/method[@name='getRawValue' and count(parameter)=0]"
		public unsafe string RawValue {
			[Register ("getRawValue", "()Ljava/lang/String;", "")]
			get {
				// Non-virtual call to getRawValue on this instance. The String result is copied
				// into .NET, and its local reference is released.
				const string __id = "getRawValue.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPISection']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/appevents/cloudbridge/ConversionsAPISection;", "")]
		public static unsafe global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPISection ValueOf (string value)
		{
			// Looks up a constant by its Java name, case-sensitively. ValueOf("USER_DATA") matches
			// the UserData property, and an unknown name makes Java throw. The argument is copied
			// to a Java string first.
			nint native_value = JNIEnv.NewString (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/facebook/appevents/cloudbridge/ConversionsAPISection;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPISection> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees that Java string whether or not valueOf succeeded.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='ConversionsAPISection']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/facebook/appevents/cloudbridge/ConversionsAPISection;", "")]
		public static unsafe global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPISection[] Values ()
		{
			// Returns a new managed array of wrappers built from a fresh Java array, so changes to
			// it do not reach the enum.
			const string __id = "values.()[Lcom/facebook/appevents/cloudbridge/ConversionsAPISection;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			return (global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPISection[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Facebook.Appevents.Cloudbridge.ConversionsAPISection));
		}

	}
}
