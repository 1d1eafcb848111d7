/*
 * Exposes the static members of the Java class
 * com.facebook.appevents.iap.InAppPurchaseLoggerManager to C# through JNI. Every property and
 * method resolves its Java counterpart by a "name.signature" key through the shared _members
 * table. It then invokes that counterpart, so all state these calls read or change lives on the
 * Java side. Only FilterPurchaseLogging marshals arguments: it converts managed dictionaries and a
 * string into JNI local references and releases them after the call.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using Org.Json;

namespace Com.Facebook.Appevents.Iap {

	[Register ("com/facebook/appevents/iap/InAppPurchaseLoggerManager", DoNotGenerateAcw=true)]
	[global::System.Obsolete ("While this type is 'public', Google considers it internal API and reserves the right to modify or delete it in the future. Use at your own risk.", DiagnosticId="XAOBS001")]
	public sealed class InAppPurchaseLoggerManager : global::Java.Lang.Object
	{

		/// <summary>
		/// Shared peer table that ties the Java class name to this managed type; every field read
		/// and static call below is looked up through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/appevents/iap/InAppPurchaseLoggerManager", typeof (InAppPurchaseLoggerManager));

		[Register ("INSTANCE")]
		public static global::Com.Facebook.Appevents.Iap.InAppPurchaseLoggerManager INSTANCE {
			get {
				// Reads the static INSTANCE field and wraps the returned local reference in a
				// managed peer; TransferLocalRef hands ownership of that reference to GetObject,
				// so it is not deleted here.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Iap.InAppPurchaseLoggerManager> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/facebook/appevents/iap/InAppPurchaseLoggerManager;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Raw JNI handle of the Java class, taken from the same peer table.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// These overrides point the Java.Lang.Object base at this class's peer table, Java class
		/// handle and managed type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used to wrap an existing Java object; transfer states whether this wrapper takes over
		/// the handle or only borrows it.
		/// </summary>
		internal InAppPurchaseLoggerManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public static unsafe bool IsFirstAppLaunchWithNewIAP {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.iap']/class[@name='InAppPurchaseLoggerManager']/method[@name='getIsFirstAppLaunchWithNewIAP' and count(parameter)=0]"
			[Register ("getIsFirstAppLaunchWithNewIAP", "()Z", "")]
			get {
				// The key is the Java method name followed by its JNI signature; "()Z" means no
				// parameters and a boolean result.
				const string __id = "getIsFirstAppLaunchWithNewIAP.()Z";
				try {
					// Passing null as the argument pointer matches the empty parameter list in the
					// signature.
					var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.iap']/class[@name='InAppPurchaseLoggerManager']/method[@name='deleteOldCacheHistory' and count(parameter)=0]"
		[Register ("deleteOldCacheHistory", "()V", "")]
		public static unsafe void DeleteOldCacheHistory ()
		{
			// "()V" means no parameters and no return value, so the call is made for its effect on
			// Java-side state.
			const string __id = "deleteOldCacheHistory.()V";
			try {
				_members.StaticMethods.InvokeVoidMethod (__id, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.iap']/class[@name='InAppPurchaseLoggerManager']/method[@name='filterPurchaseLogging' and count(parameter)=6 and parameter[1][@type='java.util.Map'] and parameter[2][@type='java.util.Map'] and parameter[3][@type='boolean'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='com.facebook.appevents.iap.InAppPurchaseUtils.BillingClientVersion'] and parameter[6][@type='boolean']]"
		[Register ("filterPurchaseLogging", "(Ljava/util/Map;Ljava/util/Map;ZLjava/lang/String;Lcom/facebook/appevents/iap/InAppPurchaseUtils$BillingClientVersion;Z)V", "")]
		public static unsafe void FilterPurchaseLogging (global::System.Collections.Generic.IDictionary<string, global::Org.Json.JSONObject>? purchaseDetailsMap, global::System.Collections.Generic.IDictionary<string, global::Org.Json.JSONObject>? skuDetailsMap, bool isSubscription, string? packageName, global::Com.Facebook.Appevents.Iap.InAppPurchaseUtils.BillingClientVersion? billingClientVersion, bool isFirstAppLaunch)
		{
			// The key and signature must match the Java method exactly: two Maps, a boolean, a
			// String, the nested BillingClientVersion type, and a boolean.
			const string __id = "filterPurchaseLogging.(Ljava/util/Map;Ljava/util/Map;ZLjava/lang/String;Lcom/facebook/appevents/iap/InAppPurchaseUtils$BillingClientVersion;Z)V";
			// Both dictionaries are converted into Java Map objects held as local references,
			// which this method owns and must free.
			IntPtr native_purchaseDetailsMap = global::Android.Runtime.JavaDictionary<string, Org.Json.JSONObject>.ToLocalJniHandle (purchaseDetailsMap);
			IntPtr native_skuDetailsMap = global::Android.Runtime.JavaDictionary<string, Org.Json.JSONObject>.ToLocalJniHandle (skuDetailsMap);
			// Creates a Java string from packageName as another local reference owned by this
			// method.
			IntPtr native_packageName = JNIEnv.NewString (packageName);
			try {
				// The six slots must follow the signature's parameter order; reordering them would
				// pass values to the wrong Java parameters.
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (native_purchaseDetailsMap);
				__args [1] = new JniArgumentValue (native_skuDetailsMap);
				__args [2] = new JniArgumentValue (isSubscription);
				__args [3] = new JniArgumentValue (native_packageName);
				// A null billingClientVersion is sent as a Java null; otherwise the wrapper's
				// existing handle is passed, so no new reference is created and none is freed
				// below.
				__args [4] = new JniArgumentValue ((billingClientVersion == null) ? IntPtr.Zero : ((global::Java.Lang.Object) billingClientVersion).Handle);
				__args [5] = new JniArgumentValue (isFirstAppLaunch);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Frees the local references created above even if the Java call throws, so
				// repeated calls do not fill the JNI local reference table.
				JNIEnv.DeleteLocalRef (native_purchaseDetailsMap);
				JNIEnv.DeleteLocalRef (native_skuDetailsMap);
				JNIEnv.DeleteLocalRef (native_packageName);
				// Keeps the managed objects reachable until the Java call has returned, so the
				// handles passed for them stay valid throughout it.
				GC.KeepAlive (purchaseDetailsMap);
				GC.KeepAlive (skuDetailsMap);
				GC.KeepAlive (billingClientVersion);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.iap']/class[@name='InAppPurchaseLoggerManager']/method[@name='migrateOldCacheHistory' and count(parameter)=0]"
		[Register ("migrateOldCacheHistory", "()V", "")]
		public static unsafe void MigrateOldCacheHistory ()
		{
			// Static void call with no arguments, resolved through the same key scheme as the
			// other methods.
			const string __id = "migrateOldCacheHistory.()V";
			try {
				_members.StaticMethods.InvokeVoidMethod (__id, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.iap']/class[@name='InAppPurchaseLoggerManager']/method[@name='setAppHasBeenLaunchedWithNewIAP' and count(parameter)=0]"
		[Register ("setAppHasBeenLaunchedWithNewIAP", "()V", "")]
		public static unsafe void SetAppHasBeenLaunchedWithNewIAP ()
		{
			// Static void call with no arguments; the flag it sets is kept by the Java class.
			const string __id = "setAppHasBeenLaunchedWithNewIAP.()V";
			try {
				_members.StaticMethods.InvokeVoidMethod (__id, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.iap']/class[@name='InAppPurchaseLoggerManager']/method[@name='updateLatestPossiblePurchaseTime' and count(parameter)=0]"
		[Register ("updateLatestPossiblePurchaseTime", "()V", "")]
		public static unsafe void UpdateLatestPossiblePurchaseTime ()
		{
			// Static void call with no arguments; the value it updates is kept and read on the
			// Java side.
			const string __id = "updateLatestPossiblePurchaseTime.()V";
			try {
				_members.StaticMethods.InvokeVoidMethod (__id, null);
			} finally {
			}
		}
	}
}
