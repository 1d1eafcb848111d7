/*
 * Binds a Java class that holds string constants naming classes, nested types and methods of the
 * Android billing client library (com.android.billingclient.api), plus two plain identifiers. Each
 * constant is a C# const, so reading one involves no JNI call. The INSTANCE property is the only
 * member that reaches into the Java side at run time: it reads the class's static singleton field
 * through JNI and caches the field ID. class_ref, JniPeerMembers, ThresholdClass and ThresholdType
 * all resolve through the one static _members object, which binds the managed type to its Java
 * class path.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents.Iap {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.appevents.iap']/class[@name='InAppPurchaseConstants']"
	[global::Android.Runtime.Register ("com/facebook/appevents/iap/InAppPurchaseConstants", DoNotGenerateAcw = true)]
	public sealed partial class InAppPurchaseConstants : global::Java.Lang.Object {
		/// <summary>
		/// The Register attribute maps each constant to its Java field name. Because these are C#
		/// const fields, their values are copied into calling assemblies at compile time, so
		/// changing a value here does not update callers until they are rebuilt.
		/// </summary>
		[Register ("CLASSNAME_BILLING_CLIENT")]
		public const global::System.String ClassnameBillingClient = (global::System.String) "com.android.billingclient.api.BillingClient";

		[Register ("CLASSNAME_BILLING_CLIENT_BUILDER")]
		public const global::System.String ClassnameBillingClientBuilder = (global::System.String) "com.android.billingclient.api.BillingClient$Builder";

		[Register ("CLASSNAME_BILLING_CLIENT_STATE_LISTENER")]
		public const global::System.String ClassnameBillingClientStateListener = (global::System.String) "com.android.billingclient.api.BillingClientStateListener";

		[Register ("CLASSNAME_BILLING_RESULT")]
		public const global::System.String ClassnameBillingResult = (global::System.String) "com.android.billingclient.api.BillingResult";

		[Register ("CLASSNAME_PENDING_PURCHASES_PARAMS")]
		public const global::System.String ClassnamePendingPurchasesParams = (global::System.String) "com.android.billingclient.api.PendingPurchasesParams";

		[Register ("CLASSNAME_PENDING_PURCHASES_PARAMS_BUILDER")]
		public const global::System.String ClassnamePendingPurchasesParamsBuilder = (global::System.String) "com.android.billingclient.api.PendingPurchasesParams$Builder";

		[Register ("CLASSNAME_PRODUCT_DETAILS")]
		public const global::System.String ClassnameProductDetails = (global::System.String) "com.android.billingclient.api.ProductDetails";

		[Register ("CLASSNAME_PRODUCT_DETAILS_RESPONSE_LISTENER")]
		public const global::System.String ClassnameProductDetailsResponseListener = (global::System.String) "com.android.billingclient.api.ProductDetailsResponseListener";

		[Register ("CLASSNAME_PURCHASE")]
		public const global::System.String ClassnamePurchase = (global::System.String) "com.android.billingclient.api.Purchase";

		[Register ("CLASSNAME_PURCHASES_RESPONSE_LISTENER")]
		public const global::System.String ClassnamePurchasesResponseListener = (global::System.String) "com.android.billingclient.api.PurchasesResponseListener";

		/// <summary>
		/// PurchasesResult is nested inside Purchase, so the name carries a single '$' after the
		/// outer class.
		/// </summary>
		[Register ("CLASSNAME_PURCHASES_RESULT")]
		public const global::System.String ClassnamePurchasesResult = (global::System.String) "com.android.billingclient.api.Purchase$PurchasesResult";

		[Register ("CLASSNAME_PURCHASES_UPDATED_LISTENER")]
		public const global::System.String ClassnamePurchasesUpdatedListener = (global::System.String) "com.android.billingclient.api.PurchasesUpdatedListener";

		[Register ("CLASSNAME_PURCHASE_HISTORY_RECORD")]
		public const global::System.String ClassnamePurchaseHistoryRecord = (global::System.String) "com.android.billingclient.api.PurchaseHistoryRecord";

		[Register ("CLASSNAME_PURCHASE_HISTORY_RESPONSE_LISTENER")]
		public const global::System.String ClassnamePurchaseHistoryResponseListener = (global::System.String) "com.android.billingclient.api.PurchaseHistoryResponseListener";

		/// <summary>
		/// This holds exactly the same string as ClassnamePurchasesUpdatedListener above, so either
		/// constant matches the same Java class name.
		/// </summary>
		[Register ("CLASSNAME_PURCHASE_UPDATED_LISTENER")]
		public const global::System.String ClassnamePurchaseUpdatedListener = (global::System.String) "com.android.billingclient.api.PurchasesUpdatedListener";

		[Register ("CLASSNAME_QUERY_PRODUCT_DETAILS_PARAMS")]
		public const global::System.String ClassnameQueryProductDetailsParams = (global::System.String) "com.android.billingclient.api.QueryProductDetailsParams";

		[Register ("CLASSNAME_QUERY_PRODUCT_DETAILS_PARAMS_BUILDER")]
		public const global::System.String ClassnameQueryProductDetailsParamsBuilder = (global::System.String) "com.android.billingclient.api.QueryProductDetailsParams$Builder";

		[Register ("CLASSNAME_QUERY_PRODUCT_DETAILS_PARAMS_PRODUCT")]
		public const global::System.String ClassnameQueryProductDetailsParamsProduct = (global::System.String) "com.android.billingclient.api.QueryProductDetailsParams$Product";

		/// <summary>
		/// Two levels of nesting give two '$' separators: QueryProductDetailsParams, then Product,
		/// then Builder.
		/// </summary>
		[Register ("CLASSNAME_QUERY_PRODUCT_DETAILS_PARAMS_PRODUCT_BUILDER")]
		public const global::System.String ClassnameQueryProductDetailsParamsProductBuilder = (global::System.String) "com.android.billingclient.api.QueryProductDetailsParams$Product$Builder";

		[Register ("CLASSNAME_QUERY_PURCHASES_PARAMS")]
		public const global::System.String ClassnameQueryPurchasesParams = (global::System.String) "com.android.billingclient.api.QueryPurchasesParams";

		[Register ("CLASSNAME_QUERY_PURCHASES_PARAMS_BUILDER")]
		public const global::System.String ClassnameQueryPurchasesParamsBuilder = (global::System.String) "com.android.billingclient.api.QueryPurchasesParams$Builder";

		[Register ("CLASSNAME_QUERY_PURCHASE_HISTORY_PARAMS")]
		public const global::System.String ClassnameQueryPurchaseHistoryParams = (global::System.String) "com.android.billingclient.api.QueryPurchaseHistoryParams";

		[Register ("CLASSNAME_QUERY_PURCHASE_HISTORY_PARAMS_BUILDER")]
		public const global::System.String ClassnameQueryPurchaseHistoryParamsBuilder = (global::System.String) "com.android.billingclient.api.QueryPurchaseHistoryParams$Builder";

		[Register ("CLASSNAME_SKU_DETAILS")]
		public const global::System.String ClassnameSkuDetails = (global::System.String) "com.android.billingclient.api.SkuDetails";

		[Register ("CLASSNAME_SKU_DETAILS_RESPONSE_LISTENER")]
		public const global::System.String ClassnameSkuDetailsResponseListener = (global::System.String) "com.android.billingclient.api.SkuDetailsResponseListener";

		/// <summary>
		/// The METHOD_ constants hold bare Java method names with no JNI signature. A lookup by one
		/// of these names alone cannot tell overloads of the same name apart.
		/// </summary>
		[Register ("METHOD_BUILD")]
		public const global::System.String MethodBuild = (global::System.String) "build";

		[Register ("METHOD_ENABLE_PENDING_PURCHASES")]
		public const global::System.String MethodEnablePendingPurchases = (global::System.String) "enablePendingPurchases";

		[Register ("METHOD_GET_DEBUG_MESSAGE")]
		public const global::System.String MethodGetDebugMessage = (global::System.String) "getDebugMessage";

		[Register ("METHOD_GET_ORIGINAL_JSON")]
		public const global::System.String MethodGetOriginalJson = (global::System.String) "getOriginalJson";

		/// <summary>
		/// The value is "getPurchasesList", which differs in spelling from the constant's name. Any
		/// lookup through this constant uses the value.
		/// </summary>
		[Register ("METHOD_GET_PURCHASE_LIST")]
		public const global::System.String MethodGetPurchaseList = (global::System.String) "getPurchasesList";

		[Register ("METHOD_GET_RESPONSE_CODE")]
		public const global::System.String MethodGetResponseCode = (global::System.String) "getResponseCode";

		[Register ("METHOD_NEW_BUILDER")]
		public const global::System.String MethodNewBuilder = (global::System.String) "newBuilder";

		/// <summary>
		/// This name and the next are the two callback method names on the billing client state
		/// listener class named by ClassnameBillingClientStateListener.
		/// </summary>
		[Register ("METHOD_ON_BILLING_SERVICE_DISCONNECTED")]
		public const global::System.String MethodOnBillingServiceDisconnected = (global::System.String) "onBillingServiceDisconnected";

		[Register ("METHOD_ON_BILLING_SETUP_FINISHED")]
		public const global::System.String MethodOnBillingSetupFinished = (global::System.String) "onBillingSetupFinished";

		[Register ("METHOD_ON_PRODUCT_DETAILS_RESPONSE")]
		public const global::System.String MethodOnProductDetailsResponse = (global::System.String) "onProductDetailsResponse";

		[Register ("METHOD_ON_PURCHASE_HISTORY_RESPONSE")]
		public const global::System.String MethodOnPurchaseHistoryResponse = (global::System.String) "onPurchaseHistoryResponse";

		[Register ("METHOD_ON_QUERY_PURCHASES_RESPONSE")]
		public const global::System.String MethodOnQueryPurchasesResponse = (global::System.String) "onQueryPurchasesResponse";

		[Register ("METHOD_ON_SKU_DETAILS_RESPONSE")]
		public const global::System.String MethodOnSkuDetailsResponse = (global::System.String) "onSkuDetailsResponse";

		[Register ("METHOD_QUERY_PRODUCT_DETAILS_ASYNC")]
		public const global::System.String MethodQueryProductDetailsAsync = (global::System.String) "queryProductDetailsAsync";

		/// <summary>
		/// "queryPurchases" and "queryPurchasesAsync" are kept as separate constants with distinct
		/// values, so each resolves only its own method name.
		/// </summary>
		[Register ("METHOD_QUERY_PURCHASES")]
		public const global::System.String MethodQueryPurchases = (global::System.String) "queryPurchases";

		[Register ("METHOD_QUERY_PURCHASES_ASYNC")]
		public const global::System.String MethodQueryPurchasesAsync = (global::System.String) "queryPurchasesAsync";

		[Register ("METHOD_QUERY_PURCHASE_HISTORY_ASYNC")]
		public const global::System.String MethodQueryPurchaseHistoryAsync = (global::System.String) "queryPurchaseHistoryAsync";

		[Register ("METHOD_QUERY_SKU_DETAILS_ASYNC")]
		public const global::System.String MethodQuerySkuDetailsAsync = (global::System.String) "querySkuDetailsAsync";

		[Register ("METHOD_SET_LISTENER")]
		public const global::System.String MethodSetListener = (global::System.String) "setListener";

		[Register ("METHOD_SET_PRODUCT_ID")]
		public const global::System.String MethodSetProductId = (global::System.String) "setProductId";

		[Register ("METHOD_SET_PRODUCT_LIST")]
		public const global::System.String MethodSetProductList = (global::System.String) "setProductList";

		[Register ("METHOD_SET_PRODUCT_TYPE")]
		public const global::System.String MethodSetProductType = (global::System.String) "setProductType";

		[Register ("METHOD_START_CONNECTION")]
		public const global::System.String MethodStartConnection = (global::System.String) "startConnection";

		[Register ("METHOD_TO_STRING")]
		public const global::System.String MethodToString = (global::System.String) "toString";

		/// <summary>
		/// PackageName and ProductId are plain identifiers, not class or method names, unlike the
		/// rest of the constants.
		/// </summary>
		[Register ("PACKAGE_NAME")]
		public const global::System.String PackageName = (global::System.String) "packageName";

		[Register ("PRODUCT_ID")]
		public const global::System.String ProductId = (global::System.String) "productId";

		/// <summary>
		/// Holds the cached JNI field ID for the static INSTANCE field. It stays IntPtr.Zero until
		/// INSTANCE is first read.
		/// </summary>
		static IntPtr INSTANCE_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.iap']/class[@name='InAppPurchaseConstants']/field[@name='INSTANCE']"
		[Register ("INSTANCE")]
		public static global::Com.Facebook.Appevents.Iap.InAppPurchaseConstants INSTANCE {
			get {
				// The field ID is looked up lazily on first access. If two threads race here, they
				// only repeat the same lookup and store the same ID.
				if (INSTANCE_jfieldId == IntPtr.Zero)
					INSTANCE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INSTANCE", "Lcom/facebook/appevents/iap/InAppPurchaseConstants;");
				// This reads the current value of the Java static field on every access, so the
				// result always reflects the Java side rather than a managed copy.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, INSTANCE_jfieldId);
				// TransferLocalRef hands the JNI local reference to the returned wrapper, which
				// takes responsibility for releasing it. If the Java field holds null, the handle
				// is zero and null is returned.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Iap.InAppPurchaseConstants> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The class handle comes from the shared _members object on each call instead of a
		/// separately stored reference. The `new` modifier hides the inherited member of the same
		/// name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns the single static _members instance, so every instance of this class shares the
		/// same JNI member lookup and cache.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamically accessing members which may be trimmed.", Justification = "Trimming doesn't affect types generated by generator.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returns the shared _members object described above.
			get {
				return _members;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamically accessing members which may be trimmed.", Justification = "Trimming doesn't affect types generated by generator.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamically accessing members which may be trimmed.", Justification = "Trimming doesn't affect types generated by generator.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Gives the managed type recorded in _members, which is
			// typeof(InAppPurchaseConstants).
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// This is the only constructor, and it is internal. It wraps an existing Java reference,
		/// with transfer stating who owns that reference, so managed code never creates a new Java
		/// instance of this class.
		/// </summary>
		internal InAppPurchaseConstants (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The Java class path here must match the Register path on the class declaration.
		/// class_ref, INSTANCE, JniPeerMembers and the threshold properties all resolve through
		/// this object, which static initialization sets up before any of them are read.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/facebook/appevents/iap/InAppPurchaseConstants", typeof (InAppPurchaseConstants));
	}
}
