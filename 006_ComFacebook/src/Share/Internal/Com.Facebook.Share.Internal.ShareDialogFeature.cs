/*
 * Wraps a Java enum so managed code can use its constants through JNI. Each static property reads
 * one enum constant from a static field of the Java class. Action and MinVersion call Java getters
 * on the wrapped constant and implement IDialogFeature. ValueOf and Values call the enum's static
 * methods. Every call resolves fields and methods through the shared _members table, which is
 * created once for this type.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Share.Internal {

	/// <summary>
	/// DoNotGenerateAcw=true means no Android callable wrapper is generated. The managed class only
	/// binds to the Java class that already exists.
	/// </summary>
	[global::Android.Runtime.Register ("com/facebook/share/internal/ShareDialogFeature", DoNotGenerateAcw=true)]
	public sealed class ShareDialogFeature : global::Java.Lang.Enum, global::Com.Facebook.Internal.IDialogFeature {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.share.internal']/class[@name='ShareDialogFeature']/field[@name='HASHTAG']"
		[Register ("HASHTAG")]
		public static global::Com.Facebook.Share.Internal.ShareDialogFeature Hashtag {
			get {
				// The lookup string joins the field name with its JNI type descriptor.
				// TransferLocalRef hands the returned local reference to GetObject, which takes
				// ownership of it, so this getter never frees the handle itself.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Internal.ShareDialogFeature> (_members.StaticFields.GetObjectValue ("HASHTAG.Lcom/facebook/share/internal/ShareDialogFeature;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.share.internal']/class[@name='ShareDialogFeature']/field[@name='LINK_SHARE_QUOTES']"
		[Register ("LINK_SHARE_QUOTES")]
		public static global::Com.Facebook.Share.Internal.ShareDialogFeature LinkShareQuotes {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Internal.ShareDialogFeature> (_members.StaticFields.GetObjectValue ("LINK_SHARE_QUOTES.Lcom/facebook/share/internal/ShareDialogFeature;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.share.internal']/class[@name='ShareDialogFeature']/field[@name='MULTIMEDIA']"
		[Register ("MULTIMEDIA")]
		public static global::Com.Facebook.Share.Internal.ShareDialogFeature Multimedia {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Internal.ShareDialogFeature> (_members.StaticFields.GetObjectValue ("MULTIMEDIA.Lcom/facebook/share/internal/ShareDialogFeature;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.share.internal']/class[@name='ShareDialogFeature']/field[@name='PHOTOS']"
		[Register ("PHOTOS")]
		public static global::Com.Facebook.Share.Internal.ShareDialogFeature Photos {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Internal.ShareDialogFeature> (_members.StaticFields.GetObjectValue ("PHOTOS.Lcom/facebook/share/internal/ShareDialogFeature;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.share.internal']/class[@name='ShareDialogFeature']/field[@name='SHARE_DIALOG']"
		[Register ("SHARE_DIALOG")]
		public static global::Com.Facebook.Share.Internal.ShareDialogFeature ShareDialog {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Internal.ShareDialogFeature> (_members.StaticFields.GetObjectValue ("SHARE_DIALOG.Lcom/facebook/share/internal/ShareDialogFeature;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.share.internal']/class[@name='ShareDialogFeature']/field[@name='VIDEO']"
		[Register ("VIDEO")]
		public static global::Com.Facebook.Share.Internal.ShareDialogFeature Video {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Internal.ShareDialogFeature> (_members.StaticFields.GetObjectValue ("VIDEO.Lcom/facebook/share/internal/ShareDialogFeature;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Returns the JNI handle of the Java class, the same value ThresholdClass returns.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base Java.Lang.Object and Enum members the same member table, so their JNI
		/// calls resolve against this Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, tells the binding runtime which Java class and managed type
		/// this wrapper stands for.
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
		/// Only the runtime calls this, when it wraps a Java reference it already holds. The
		/// transfer argument decides whether the wrapper takes ownership of that handle. Managed
		/// code cannot create new enum constants.
		/// </summary>
		internal ShareDialogFeature (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share.internal']/class[@name='ShareDialogFeature']/method[@name='getAction' and count(parameter)=0]"
		public unsafe string Action {
			[Register ("getAction", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getAction.()Ljava/lang/String;";

				// The abstract-method invoke dispatches virtually on the Java object behind this
				// instance. Any constant-specific override of getAction is therefore honored.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// GetString copies the Java string into a .NET string and takes ownership of the
				// local reference, as TransferLocalRef asks.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share.internal']/class[@name='ShareDialogFeature']/method[@name='getMinVersion' and count(parameter)=0]"
		public unsafe int MinVersion {
			[Register ("getMinVersion", "()I", "")]
			get {
				const string __id = "getMinVersion.()I";

				// A primitive int comes back by value, so there is no JNI reference to release.
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share.internal']/class[@name='ShareDialogFeature']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/share/internal/ShareDialogFeature;", "")]
		public static unsafe global::Com.Facebook.Share.Internal.ShareDialogFeature? ValueOf (string? value)
		{
			// Creates a Java string local reference to pass as the single argument. The finally
			// block below must delete it.
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				// The single stack slot matches the one String parameter in the valueOf signature.
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/facebook/share/internal/ShareDialogFeature;", __args);
				// Java's valueOf matches constant names exactly, including case. ValueOf("VIDEO")
				// returns the same constant that Video returns. ValueOf("video") makes Java throw
				// IllegalArgumentException, which reaches the caller as an exception.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Internal.ShareDialogFeature> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs even when valueOf throws, so the argument's local reference is never
				// leaked.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share.internal']/class[@name='ShareDialogFeature']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/facebook/share/internal/ShareDialogFeature;", "")]
		public static unsafe global::Com.Facebook.Share.Internal.ShareDialogFeature[] Values ()
		{
			const string __id = "values.()[Lcom/facebook/share/internal/ShareDialogFeature;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// GetArray builds a managed array of wrappers from the Java array that values()
			// returns. The constants keep their Java declaration order, and ownership of the array
			// reference passes to GetArray.
			return (global::Com.Facebook.Share.Internal.ShareDialogFeature[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Facebook.Share.Internal.ShareDialogFeature))!;
		}

		/// <summary>
		/// Maps the JNI class name to this managed type. Every static and instance call in the
		/// class resolves its members through this one table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/share/internal/ShareDialogFeature", typeof (ShareDialogFeature));
	}
}
