/*
 * Mirrors two Java classes of constants as sealed .NET for Android peers, so managed code can read
 * their string and integer values and reach the Java objects behind them. Each const value is a C#
 * compile-time constant: it is copied into calling assemblies when they are built and read with no
 * JNI call. So it must equal the Java field registered under the same name, and callers see a
 * change only once rebuilt. Only INSTANCE and DefaultAppEventsSessionTimeoutInSeconds fetch values
 * from Java at run time, both through a per-class _members cache that resolves the Java class and
 * member IDs once and reuses them.
 */
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents.Internal {

	/// <summary>
	///  <summary>Static final constants.</summary>
	/// </summary>
	/// <java-name>
	/// com/facebook/appevents/internal/Constants
	/// </java-name>
	[global::Android.Runtime.Register ("com/facebook/appevents/internal/Constants", DoNotGenerateAcw=true)]
	public sealed class Constants : global::Java.Lang.Object {
		/// <java-name>
		/// AA_TIME_SPENT_EVENT_NAME
		/// </java-name>
		[global::Android.Runtime.Register ("AA_TIME_SPENT_EVENT_NAME")]
		public const string AaTimeSpentEventName = (string) "fb_aa_time_spent_on_view";

		/// <java-name>
		/// AA_TIME_SPENT_SCREEN_PARAMETER_NAME
		/// </java-name>
		[global::Android.Runtime.Register ("AA_TIME_SPENT_SCREEN_PARAMETER_NAME")]
		public const string AaTimeSpentScreenParameterName = (string) "fb_aa_time_spent_view_name";

		/// <java-name>
		/// EVENT_NAME_EVENT_KEY
		/// </java-name>
		[global::Android.Runtime.Register ("EVENT_NAME_EVENT_KEY")]
		public const string EventNameEventKey = (string) "_eventName";

		/// <java-name>
		/// EVENT_NAME_PURCHASE_RESTORED
		/// </java-name>
		[global::Android.Runtime.Register ("EVENT_NAME_PURCHASE_RESTORED")]
		public const string EventNamePurchaseRestored = (string) "fb_mobile_purchase_restored";

		/// <java-name>
		/// EVENT_NAME_SUBSCRIPTION_RESTORED
		/// </java-name>
		[global::Android.Runtime.Register ("EVENT_NAME_SUBSCRIPTION_RESTORED")]
		public const string EventNameSubscriptionRestored = (string) "SubscriptionRestore";

		/// <java-name>
		/// EVENT_PARAM_IS_AUTOLOG_APP_EVENTS_ENABLED
		/// </java-name>
		[global::Android.Runtime.Register ("EVENT_PARAM_IS_AUTOLOG_APP_EVENTS_ENABLED")]
		public const string EventParamIsAutologAppEventsEnabled = (string) "is_autolog_app_events_enabled";

		/// <java-name>
		/// EVENT_PARAM_IS_IMPLICIT_PURCHASE_LOGGING_ENABLED
		/// </java-name>
		[global::Android.Runtime.Register ("EVENT_PARAM_IS_IMPLICIT_PURCHASE_LOGGING_ENABLED")]
		public const string EventParamIsImplicitPurchaseLoggingEnabled = (string) "is_implicit_purchase_logging_enabled";

		/// <java-name>
		/// EVENT_PARAM_PRODUCT_AVAILABILITY
		/// </java-name>
		[global::Android.Runtime.Register ("EVENT_PARAM_PRODUCT_AVAILABILITY")]
		public const string EventParamProductAvailability = (string) "fb_product_availability";

		/// <java-name>
		/// EVENT_PARAM_PRODUCT_BRAND
		/// </java-name>
		[global::Android.Runtime.Register ("EVENT_PARAM_PRODUCT_BRAND")]
		public const string EventParamProductBrand = (string) "fb_product_brand";

		/// <java-name>
		/// EVENT_PARAM_PRODUCT_CONDITION
		/// </java-name>
		[global::Android.Runtime.Register ("EVENT_PARAM_PRODUCT_CONDITION")]
		public const string EventParamProductCondition = (string) "fb_product_condition";

		/// <java-name>
		/// EVENT_PARAM_PRODUCT_DESCRIPTION
		/// </java-name>
		[global::Android.Runtime.Register ("EVENT_PARAM_PRODUCT_DESCRIPTION")]
		public const string EventParamProductDescription = (string) "fb_product_description";

		/// <java-name>
		/// EVENT_PARAM_PRODUCT_GTIN
		/// </java-name>
		[global::Android.Runtime.Register ("EVENT_PARAM_PRODUCT_GTIN")]
		public const string EventParamProductGtin = (string) "fb_product_gtin";

		/// <java-name>
		/// EVENT_PARAM_PRODUCT_IMAGE_LINK
		/// </java-name>
		[global::Android.Runtime.Register ("EVENT_PARAM_PRODUCT_IMAGE_LINK")]
		public const string EventParamProductImageLink = (string) "fb_product_image_link";

		/// <java-name>
		/// EVENT_PARAM_PRODUCT_ITEM_ID
		/// </java-name>
		[global::Android.Runtime.Register ("EVENT_PARAM_PRODUCT_ITEM_ID")]
		public const string EventParamProductItemId = (string) "fb_product_item_id";

		/// <java-name>
		/// EVENT_PARAM_PRODUCT_LINK
		/// </java-name>
		[global::Android.Runtime.Register ("EVENT_PARAM_PRODUCT_LINK")]
		public const string EventParamProductLink = (string) "fb_product_link";

		/// <java-name>
		/// EVENT_PARAM_PRODUCT_MPN
		/// </java-name>
		[global::Android.Runtime.Register ("EVENT_PARAM_PRODUCT_MPN")]
		public const string EventParamProductMpn = (string) "fb_product_mpn";

		/// <java-name>
		/// EVENT_PARAM_PRODUCT_PRICE_AMOUNT
		/// </java-name>
		[global::Android.Runtime.Register ("EVENT_PARAM_PRODUCT_PRICE_AMOUNT")]
		public const string EventParamProductPriceAmount = (string) "fb_product_price_amount";

		/// <java-name>
		/// EVENT_PARAM_PRODUCT_PRICE_CURRENCY
		/// </java-name>
		[global::Android.Runtime.Register ("EVENT_PARAM_PRODUCT_PRICE_CURRENCY")]
		public const string EventParamProductPriceCurrency = (string) "fb_product_price_currency";

		/// <java-name>
		/// EVENT_PARAM_PRODUCT_TITLE
		/// </java-name>
		[global::Android.Runtime.Register ("EVENT_PARAM_PRODUCT_TITLE")]
		public const string EventParamProductTitle = (string) "fb_product_title";

		/// <java-name>
		/// GP_IAP_AUTORENEWING
		/// </java-name>
		[global::Android.Runtime.Register ("GP_IAP_AUTORENEWING")]
		public const string GpIapAutorenewing = (string) "autoRenewing";

		/// <java-name>
		/// GP_IAP_BASE_PLAN_ID
		/// </java-name>
		[global::Android.Runtime.Register ("GP_IAP_BASE_PLAN_ID")]
		public const string GpIapBasePlanId = (string) "basePlanId";

		/// <java-name>
		/// GP_IAP_BILLING_PERIOD
		/// </java-name>
		[global::Android.Runtime.Register ("GP_IAP_BILLING_PERIOD")]
		public const string GpIapBillingPeriod = (string) "billingPeriod";

		/// <java-name>
		/// GP_IAP_DESCRIPTION
		/// </java-name>
		[global::Android.Runtime.Register ("GP_IAP_DESCRIPTION")]
		public const string GpIapDescription = (string) "description";

		/// <java-name>
		/// GP_IAP_FREE_TRIAL_PERIOD
		/// </java-name>
		[global::Android.Runtime.Register ("GP_IAP_FREE_TRIAL_PERIOD")]
		public const string GpIapFreeTrialPeriod = (string) "freeTrialPeriod";

		/// <java-name>
		/// GP_IAP_INTRODUCTORY_PRICE_AMOUNT_MICROS
		/// </java-name>
		[global::Android.Runtime.Register ("GP_IAP_INTRODUCTORY_PRICE_AMOUNT_MICROS")]
		public const string GpIapIntroductoryPriceAmountMicros = (string) "introductoryPriceAmountMicros";

		/// <java-name>
		/// GP_IAP_INTRODUCTORY_PRICE_CYCLES
		/// </java-name>
		[global::Android.Runtime.Register ("GP_IAP_INTRODUCTORY_PRICE_CYCLES")]
		public const string GpIapIntroductoryPriceCycles = (string) "introductoryPriceCycles";

		/// <java-name>
		/// GP_IAP_INTRODUCTORY_PRICE_PERIOD
		/// </java-name>
		[global::Android.Runtime.Register ("GP_IAP_INTRODUCTORY_PRICE_PERIOD")]
		public const string GpIapIntroductoryPricePeriod = (string) "introductoryPricePeriod";

		/// <java-name>
		/// GP_IAP_OFFER_ID
		/// </java-name>
		[global::Android.Runtime.Register ("GP_IAP_OFFER_ID")]
		public const string GpIapOfferId = (string) "offerId";

		/// <java-name>
		/// GP_IAP_ONE_TIME_PURCHASE_OFFER_DETAILS
		/// </java-name>
		[global::Android.Runtime.Register ("GP_IAP_ONE_TIME_PURCHASE_OFFER_DETAILS")]
		public const string GpIapOneTimePurchaseOfferDetails = (string) "oneTimePurchaseOfferDetails";

		/// <java-name>
		/// GP_IAP_PACKAGE_NAME
		/// </java-name>
		[global::Android.Runtime.Register ("GP_IAP_PACKAGE_NAME")]
		public const string GpIapPackageName = (string) "packageName";

		/// <java-name>
		/// GP_IAP_PRICE_AMOUNT_MICROS_V2V4
		/// </java-name>
		[global::Android.Runtime.Register ("GP_IAP_PRICE_AMOUNT_MICROS_V2V4")]
		public const string GpIapPriceAmountMicrosV2v4 = (string) "price_amount_micros";

		/// <java-name>
		/// GP_IAP_PRICE_AMOUNT_MICROS_V5V7
		/// </java-name>
		[global::Android.Runtime.Register ("GP_IAP_PRICE_AMOUNT_MICROS_V5V7")]
		public const string GpIapPriceAmountMicrosV5v7 = (string) "priceAmountMicros";

		/// <java-name>
		/// GP_IAP_PRICE_CURRENCY_CODE_V2V4
		/// </java-name>
		[global::Android.Runtime.Register ("GP_IAP_PRICE_CURRENCY_CODE_V2V4")]
		public const string GpIapPriceCurrencyCodeV2v4 = (string) "price_currency_code";

		/// <java-name>
		/// GP_IAP_PRICE_CURRENCY_CODE_V5V7
		/// </java-name>
		[global::Android.Runtime.Register ("GP_IAP_PRICE_CURRENCY_CODE_V5V7")]
		public const string GpIapPriceCurrencyCodeV5v7 = (string) "priceCurrencyCode";

		/// <java-name>
		/// GP_IAP_PRODUCT_ID
		/// </java-name>
		[global::Android.Runtime.Register ("GP_IAP_PRODUCT_ID")]
		public const string GpIapProductId = (string) "productId";

		/// <java-name>
		/// GP_IAP_PURCHASE_TIME
		/// </java-name>
		[global::Android.Runtime.Register ("GP_IAP_PURCHASE_TIME")]
		public const string GpIapPurchaseTime = (string) "purchaseTime";

		/// <java-name>
		/// GP_IAP_PURCHASE_TOKEN
		/// </java-name>
		[global::Android.Runtime.Register ("GP_IAP_PURCHASE_TOKEN")]
		public const string GpIapPurchaseToken = (string) "purchaseToken";

		/// <java-name>
		/// GP_IAP_RECURRENCE_MODE
		/// </java-name>
		[global::Android.Runtime.Register ("GP_IAP_RECURRENCE_MODE")]
		public const string GpIapRecurrenceMode = (string) "recurrenceMode";

		/// <java-name>
		/// GP_IAP_SUBSCRIPTION_OFFER_DETAILS
		/// </java-name>
		[global::Android.Runtime.Register ("GP_IAP_SUBSCRIPTION_OFFER_DETAILS")]
		public const string GpIapSubscriptionOfferDetails = (string) "subscriptionOfferDetails";

		/// <java-name>
		/// GP_IAP_SUBSCRIPTION_PERIOD
		/// </java-name>
		[global::Android.Runtime.Register ("GP_IAP_SUBSCRIPTION_PERIOD")]
		public const string GpIapSubscriptionPeriod = (string) "subscriptionPeriod";

		/// <java-name>
		/// GP_IAP_SUBSCRIPTION_PRICING_PHASES
		/// </java-name>
		[global::Android.Runtime.Register ("GP_IAP_SUBSCRIPTION_PRICING_PHASES")]
		public const string GpIapSubscriptionPricingPhases = (string) "pricingPhases";

		/// <java-name>
		/// GP_IAP_TITLE
		/// </java-name>
		[global::Android.Runtime.Register ("GP_IAP_TITLE")]
		public const string GpIapTitle = (string) "title";

		/// <java-name>
		/// GP_IAP_TYPE
		/// </java-name>
		[global::Android.Runtime.Register ("GP_IAP_TYPE")]
		public const string GpIapType = (string) "type";

		/// <java-name>
		/// IAP_ACTUAL_DEDUP_KEY_USED
		/// </java-name>
		[global::Android.Runtime.Register ("IAP_ACTUAL_DEDUP_KEY_USED")]
		public const string IapActualDedupKeyUsed = (string) "fb_iap_actual_dedup_key_used";

		/// <java-name>
		/// IAP_ACTUAL_DEDUP_RESULT
		/// </java-name>
		[global::Android.Runtime.Register ("IAP_ACTUAL_DEDUP_RESULT")]
		public const string IapActualDedupResult = (string) "fb_iap_actual_dedup_result";

		/// <java-name>
		/// IAP_AUTOLOG_IMPLEMENTATION
		/// </java-name>
		[global::Android.Runtime.Register ("IAP_AUTOLOG_IMPLEMENTATION")]
		public const string IapAutologImplementation = (string) "fb_iap_sdk_supported_library_versions";

		/// <java-name>
		/// IAP_BASE_PLAN
		/// </java-name>
		[global::Android.Runtime.Register ("IAP_BASE_PLAN")]
		public const string IapBasePlan = (string) "fb_iap_base_plan";

		/// <java-name>
		/// IAP_BILLING_LIBRARY_VERSION
		/// </java-name>
		[global::Android.Runtime.Register ("IAP_BILLING_LIBRARY_VERSION")]
		public const string IapBillingLibraryVersion = (string) "fb_iap_client_library_version";

		/// <java-name>
		/// IAP_FREE_TRIAL_PERIOD
		/// </java-name>
		[global::Android.Runtime.Register ("IAP_FREE_TRIAL_PERIOD")]
		public const string IapFreeTrialPeriod = (string) "fb_free_trial_period";

		/// <java-name>
		/// IAP_INTRO_PERIOD
		/// </java-name>
		[global::Android.Runtime.Register ("IAP_INTRO_PERIOD")]
		public const string IapIntroPeriod = (string) "fb_intro_period";

		/// <java-name>
		/// IAP_INTRO_PRICE_AMOUNT_MICROS
		/// </java-name>
		[global::Android.Runtime.Register ("IAP_INTRO_PRICE_AMOUNT_MICROS")]
		public const string IapIntroPriceAmountMicros = (string) "fb_intro_price_amount_micros";

		/// <java-name>
		/// IAP_INTRO_PRICE_CYCLES
		/// </java-name>
		[global::Android.Runtime.Register ("IAP_INTRO_PRICE_CYCLES")]
		public const string IapIntroPriceCycles = (string) "fb_intro_price_cycles";

		/// <java-name>
		/// IAP_NON_DEDUPED_EVENT_TIME
		/// </java-name>
		[global::Android.Runtime.Register ("IAP_NON_DEDUPED_EVENT_TIME")]
		public const string IapNonDedupedEventTime = (string) "fb_iap_non_deduped_event_time";

		/// <java-name>
		/// IAP_PACKAGE_NAME
		/// </java-name>
		[global::Android.Runtime.Register ("IAP_PACKAGE_NAME")]
		public const string IapPackageName = (string) "fb_iap_package_name";

		/// <java-name>
		/// IAP_PRODUCT_DESCRIPTION
		/// </java-name>
		[global::Android.Runtime.Register ("IAP_PRODUCT_DESCRIPTION")]
		public const string IapProductDescription = (string) "fb_iap_product_description";

		/// <java-name>
		/// IAP_PRODUCT_ID
		/// </java-name>
		[global::Android.Runtime.Register ("IAP_PRODUCT_ID")]
		public const string IapProductId = (string) "fb_iap_product_id";

		/// <java-name>
		/// IAP_PRODUCT_TITLE
		/// </java-name>
		[global::Android.Runtime.Register ("IAP_PRODUCT_TITLE")]
		public const string IapProductTitle = (string) "fb_iap_product_title";

		/// <java-name>
		/// IAP_PRODUCT_TYPE
		/// </java-name>
		[global::Android.Runtime.Register ("IAP_PRODUCT_TYPE")]
		public const string IapProductType = (string) "fb_iap_product_type";

		/// <java-name>
		/// IAP_PURCHASE_TIME
		/// </java-name>
		[global::Android.Runtime.Register ("IAP_PURCHASE_TIME")]
		public const string IapPurchaseTime = (string) "fb_iap_purchase_time";

		/// <java-name>
		/// IAP_PURCHASE_TOKEN
		/// </java-name>
		[global::Android.Runtime.Register ("IAP_PURCHASE_TOKEN")]
		public const string IapPurchaseToken = (string) "fb_iap_purchase_token";

		/// <java-name>
		/// IAP_SUBSCRIPTION_AUTORENEWING
		/// </java-name>
		[global::Android.Runtime.Register ("IAP_SUBSCRIPTION_AUTORENEWING")]
		public const string IapSubscriptionAutorenewing = (string) "fb_iap_subs_auto_renewing";

		/// <java-name>
		/// IAP_SUBSCRIPTION_PERIOD
		/// </java-name>
		[global::Android.Runtime.Register ("IAP_SUBSCRIPTION_PERIOD")]
		public const string IapSubscriptionPeriod = (string) "fb_iap_subs_period";

		/// <java-name>
		/// IAP_TEST_DEDUP_KEY_USED
		/// </java-name>
		[global::Android.Runtime.Register ("IAP_TEST_DEDUP_KEY_USED")]
		public const string IapTestDedupKeyUsed = (string) "fb_iap_test_dedup_key_used";

		/// <java-name>
		/// IAP_TEST_DEDUP_RESULT
		/// </java-name>
		[global::Android.Runtime.Register ("IAP_TEST_DEDUP_RESULT")]
		public const string IapTestDedupResult = (string) "fb_iap_test_dedup_result";

		/// <java-name>
		/// LOG_TIME_APP_EVENT_KEY
		/// </java-name>
		[global::Android.Runtime.Register ("LOG_TIME_APP_EVENT_KEY")]
		public const string LogTimeAppEventKey = (string) "_logTime";

		/// <java-name>
		/// INSTANCE
		/// </java-name>
		[global::Android.Runtime.Register ("INSTANCE")]
		public static global::Com.Facebook.Appevents.Internal.Constants INSTANCE {

			// Unlike the const members above, this getter crosses JNI on every read: it reads the
			// Java static field INSTANCE and wraps the reference in a managed peer. Callers that
			// need the object often can keep the result rather than reading the property in a
			// loop.
			get {
				// The key is the Java field name, a dot, then the field's JNI type signature (L,
				// the slash-separated class name, and a closing semicolon). The signature must
				// match the Java field's declared type exactly, or the field lookup fails the
				// first time the property is read.
				const string __id = "INSTANCE.Lcom/facebook/appevents/internal/Constants;";
				// GetObjectValue resolves the static field ID on first use, caches it in _members
				// under the key above, and returns a fresh JNI local reference on each call. Local
				// references are a limited per-thread resource, so this one must be handed on or
				// released before the getter returns.
				var __v = _members.StaticFields.GetObjectValue (__id);
				// TransferLocalRef gives ownership of the local reference to GetObject, which
				// releases it once it has found or built the managed wrapper, so __v must not be
				// used after this call. If a peer for that Java object is already registered it is
				// returned; otherwise one is built through the internal (nint, JniHandleOwnership)
				// constructor. A zero handle, which a null Java field gives, yields null.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Internal.Constants> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The new modifier hides the inherited class_ref so that code in this type resolves to the
		/// Constants Java class rather than to java.lang.Object. It returns the class handle held
		/// by _members, so no new JNI reference is created per read and the caller must not delete
		/// it.
		/// </summary>
		internal static new nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Single per-class cache binding the JNI class name to the managed type. INSTANCE,
		/// class_ref, the Threshold members and the static method all go through it, so its class
		/// name must match the Register attribute on the class; a mismatch would make every
		/// run-time member fail to find the Java class. As a static readonly field it is set before
		/// its first use and never replaced.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/appevents/internal/Constants", typeof (global::Com.Facebook.Appevents.Internal.Constants));

		/// <summary>
		/// These two attributes only hide the member from debugger variable windows and editor
		/// completion; they do not change how the runtime calls it.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Handing the base Java.Lang.Object this class's own cache lets inherited instance
			// machinery resolve members against the Constants Java class instead of the base
			// class.
			get { return _members; }
		}

		/// <summary>
		/// The Java class handle this peer binds, taken from the same _members cache as class_ref,
		/// so both always name one class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			// Reading it costs no JNI call after the class has been resolved once, because the
			// handle is held by the cache.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type paired with the Java class in _members; it equals typeof(Constants),
		/// and since the class is sealed no managed subclass can differ from it.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The only constructor, and it is internal, so code outside this assembly cannot create a
		/// Constants peer directly and obtains one through INSTANCE. It wraps an existing Java
		/// reference; transfer tells the base class whether to take over, copy or leave that
		/// reference, which decides who must release it. No Java object is created here.
		/// </summary>
		internal Constants (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Unlike the const fields, this value is not known to managed code: each read calls the
		/// Java static method named in the Register attribute. The value is computed entirely on
		/// the Java side and is not stored here, so two reads may cost two JNI calls.
		/// </summary>
		public static unsafe int DefaultAppEventsSessionTimeoutInSeconds {
			/// <java-name>
			/// getDefaultAppEventsSessionTimeoutInSeconds
			/// </java-name>
			[global::Android.Runtime.Register ("getDefaultAppEventsSessionTimeoutInSeconds", "()I", "")]
			get {
				// The key is the Java method name, a dot, then its JNI signature: "()I" means no
				// parameters and a Java int result, which is why the property type is int and the
				// invoke call below is the Int32 variant. Changing the Java method's signature
				// without updating this string makes the method lookup fail on first read.
				const string __id = "getDefaultAppEventsSessionTimeoutInSeconds.()I";
				// Passing null for the argument list matches the empty parameter list in the
				// signature. The method ID is looked up once and cached in _members; an exception
				// thrown by the Java method surfaces to the managed caller of the getter.
				return _members.StaticMethods.InvokeInt32Method (__id, null);
			}
		}
	}
}
namespace Com.Facebook.Appevents.Internal {

	/// <summary>
	///  <summary>Static final constants.</summary>
	/// </summary>
	/// <java-name>
	/// com/facebook/appevents/internal/ViewHierarchyConstants
	/// </java-name>
	[global::System.Obsolete ("While this type is 'public', Google considers it internal API and reserves the right to modify or delete it in the future. Use at your own risk.", DiagnosticId = "XAOBS001")]
	[global::Android.Runtime.Register ("com/facebook/appevents/internal/ViewHierarchyConstants", DoNotGenerateAcw=true)]
	public sealed class ViewHierarchyConstants : global::Java.Lang.Object {
		/// <java-name>
		/// ADAPTER_VIEW_ITEM_BITMASK
		/// </java-name>
		[global::Android.Runtime.Register ("ADAPTER_VIEW_ITEM_BITMASK")]
		public const int AdapterViewItemBitmask = 9;

		/// <java-name>
		/// ADD_PAYMENT_INFO
		/// </java-name>
		[global::Android.Runtime.Register ("ADD_PAYMENT_INFO")]
		public const string AddPaymentInfo = (string) "ADD_PAYMENT_INFO";

		/// <java-name>
		/// ADD_TO_CART
		/// </java-name>
		[global::Android.Runtime.Register ("ADD_TO_CART")]
		public const string AddToCart = (string) "ADD_TO_CART";

		/// <java-name>
		/// ADD_TO_WISHLIST
		/// </java-name>
		[global::Android.Runtime.Register ("ADD_TO_WISHLIST")]
		public const string AddToWishlist = (string) "ADD_TO_WISHLIST";

		/// <java-name>
		/// BUTTON_BITMASK
		/// </java-name>
		[global::Android.Runtime.Register ("BUTTON_BITMASK")]
		public const int ButtonBitmask = 2;

		/// <java-name>
		/// BUTTON_ID
		/// </java-name>
		[global::Android.Runtime.Register ("BUTTON_ID")]
		public const string ButtonId = (string) "BUTTON_ID";

		/// <java-name>
		/// BUTTON_TEXT
		/// </java-name>
		[global::Android.Runtime.Register ("BUTTON_TEXT")]
		public const string ButtonText = (string) "BUTTON_TEXT";

		/// <java-name>
		/// CHECKBOX_BITMASK
		/// </java-name>
		[global::Android.Runtime.Register ("CHECKBOX_BITMASK")]
		public const int CheckboxBitmask = 15;

		/// <java-name>
		/// CHILDREN_VIEW_KEY
		/// </java-name>
		[global::Android.Runtime.Register ("CHILDREN_VIEW_KEY")]
		public const string ChildrenViewKey = (string) "childviews";

		/// <java-name>
		/// CLASS_NAME_KEY
		/// </java-name>
		[global::Android.Runtime.Register ("CLASS_NAME_KEY")]
		public const string ClassNameKey = (string) "classname";

		/// <java-name>
		/// CLASS_TYPE_BITMASK_KEY
		/// </java-name>
		[global::Android.Runtime.Register ("CLASS_TYPE_BITMASK_KEY")]
		public const string ClassTypeBitmaskKey = (string) "classtypebitmask";

		/// <java-name>
		/// CLICKABLE_VIEW_BITMASK
		/// </java-name>
		[global::Android.Runtime.Register ("CLICKABLE_VIEW_BITMASK")]
		public const int ClickableViewBitmask = 5;

		/// <java-name>
		/// COMPLETE_REGISTRATION
		/// </java-name>
		[global::Android.Runtime.Register ("COMPLETE_REGISTRATION")]
		public const string CompleteRegistration = (string) "COMPLETE_REGISTRATION";

		/// <java-name>
		/// DESC_KEY
		/// </java-name>
		[global::Android.Runtime.Register ("DESC_KEY")]
		public const string DescKey = (string) "description";

		/// <java-name>
		/// DIMENSION_HEIGHT_KEY
		/// </java-name>
		[global::Android.Runtime.Register ("DIMENSION_HEIGHT_KEY")]
		public const string DimensionHeightKey = (string) "height";

		/// <java-name>
		/// DIMENSION_KEY
		/// </java-name>
		[global::Android.Runtime.Register ("DIMENSION_KEY")]
		public const string DimensionKey = (string) "dimension";

		/// <java-name>
		/// DIMENSION_LEFT_KEY
		/// </java-name>
		[global::Android.Runtime.Register ("DIMENSION_LEFT_KEY")]
		public const string DimensionLeftKey = (string) "left";

		/// <java-name>
		/// DIMENSION_SCROLL_X_KEY
		/// </java-name>
		[global::Android.Runtime.Register ("DIMENSION_SCROLL_X_KEY")]
		public const string DimensionScrollXKey = (string) "scrollx";

		/// <java-name>
		/// DIMENSION_SCROLL_Y_KEY
		/// </java-name>
		[global::Android.Runtime.Register ("DIMENSION_SCROLL_Y_KEY")]
		public const string DimensionScrollYKey = (string) "scrolly";

		/// <java-name>
		/// DIMENSION_TOP_KEY
		/// </java-name>
		[global::Android.Runtime.Register ("DIMENSION_TOP_KEY")]
		public const string DimensionTopKey = (string) "top";

		/// <java-name>
		/// DIMENSION_VISIBILITY_KEY
		/// </java-name>
		[global::Android.Runtime.Register ("DIMENSION_VISIBILITY_KEY")]
		public const string DimensionVisibilityKey = (string) "visibility";

		/// <java-name>
		/// DIMENSION_WIDTH_KEY
		/// </java-name>
		[global::Android.Runtime.Register ("DIMENSION_WIDTH_KEY")]
		public const string DimensionWidthKey = (string) "width";

		/// <java-name>
		/// ENGLISH
		/// </java-name>
		[global::Android.Runtime.Register ("ENGLISH")]
		public const string English = (string) "ENGLISH";

		/// <java-name>
		/// GERMAN
		/// </java-name>
		[global::Android.Runtime.Register ("GERMAN")]
		public const string German = (string) "GERMAN";

		/// <java-name>
		/// HINT_KEY
		/// </java-name>
		[global::Android.Runtime.Register ("HINT_KEY")]
		public const string HintKey = (string) "hint";

		/// <java-name>
		/// ICON_BITMAP
		/// </java-name>
		[global::Android.Runtime.Register ("ICON_BITMAP")]
		public const string IconBitmap = (string) "icon_image";

		/// <java-name>
		/// ID_KEY
		/// </java-name>
		[global::Android.Runtime.Register ("ID_KEY")]
		public const string IdKey = (string) "id";

		/// <java-name>
		/// IMAGEVIEW_BITMASK
		/// </java-name>
		[global::Android.Runtime.Register ("IMAGEVIEW_BITMASK")]
		public const int ImageviewBitmask = 1;

		/// <java-name>
		/// INITIATE_CHECKOUT
		/// </java-name>
		[global::Android.Runtime.Register ("INITIATE_CHECKOUT")]
		public const string InitiateCheckout = (string) "INITIATE_CHECKOUT";

		/// <java-name>
		/// INPUT_BITMASK
		/// </java-name>
		[global::Android.Runtime.Register ("INPUT_BITMASK")]
		public const int InputBitmask = 11;

		/// <java-name>
		/// INPUT_TYPE_KEY
		/// </java-name>
		[global::Android.Runtime.Register ("INPUT_TYPE_KEY")]
		public const string InputTypeKey = (string) "inputtype";

		/// <java-name>
		/// IS_INTERACTED_KEY
		/// </java-name>
		[global::Android.Runtime.Register ("IS_INTERACTED_KEY")]
		public const string IsInteractedKey = (string) "is_interacted";

		/// <java-name>
		/// IS_USER_INPUT_KEY
		/// </java-name>
		[global::Android.Runtime.Register ("IS_USER_INPUT_KEY")]
		public const string IsUserInputKey = (string) "is_user_input";

		/// <java-name>
		/// JAPANESE
		/// </java-name>
		[global::Android.Runtime.Register ("JAPANESE")]
		public const string Japanese = (string) "JAPANESE";

		/// <java-name>
		/// LABEL_BITMASK
		/// </java-name>
		[global::Android.Runtime.Register ("LABEL_BITMASK")]
		public const int LabelBitmask = 10;

		/// <java-name>
		/// LEAD
		/// </java-name>
		[global::Android.Runtime.Register ("LEAD")]
		public const string Lead = (string) "LEAD";

		/// <java-name>
		/// PAGE_TITLE
		/// </java-name>
		[global::Android.Runtime.Register ("PAGE_TITLE")]
		public const string PageTitle = (string) "PAGE_TITLE";

		/// <java-name>
		/// PICKER_BITMASK
		/// </java-name>
		[global::Android.Runtime.Register ("PICKER_BITMASK")]
		public const int PickerBitmask = 12;

		/// <java-name>
		/// PURCHASE
		/// </java-name>
		[global::Android.Runtime.Register ("PURCHASE")]
		public const string Purchase = (string) "PURCHASE";

		/// <java-name>
		/// RADIO_GROUP_BITMASK
		/// </java-name>
		[global::Android.Runtime.Register ("RADIO_GROUP_BITMASK")]
		public const int RadioGroupBitmask = 14;

		/// <java-name>
		/// RATINGBAR_BITMASK
		/// </java-name>
		[global::Android.Runtime.Register ("RATINGBAR_BITMASK")]
		public const int RatingbarBitmask = 16;

		/// <java-name>
		/// REACT_NATIVE_BUTTON_BITMASK
		/// </java-name>
		[global::Android.Runtime.Register ("REACT_NATIVE_BUTTON_BITMASK")]
		public const int ReactNativeButtonBitmask = 6;

		/// <java-name>
		/// RESOLVED_DOCUMENT_LINK
		/// </java-name>
		[global::Android.Runtime.Register ("RESOLVED_DOCUMENT_LINK")]
		public const string ResolvedDocumentLink = (string) "RESOLVED_DOCUMENT_LINK";

		/// <java-name>
		/// SCREEN_NAME_KEY
		/// </java-name>
		[global::Android.Runtime.Register ("SCREEN_NAME_KEY")]
		public const string ScreenNameKey = (string) "screenname";

		/// <java-name>
		/// SEARCH
		/// </java-name>
		[global::Android.Runtime.Register ("SEARCH")]
		public const string Search = (string) "SEARCH";

		/// <java-name>
		/// SPANISH
		/// </java-name>
		[global::Android.Runtime.Register ("SPANISH")]
		public const string Spanish = (string) "SPANISH";

		/// <java-name>
		/// SWITCH_BITMASK
		/// </java-name>
		[global::Android.Runtime.Register ("SWITCH_BITMASK")]
		public const int SwitchBitmask = 13;

		/// <java-name>
		/// TAG_KEY
		/// </java-name>
		[global::Android.Runtime.Register ("TAG_KEY")]
		public const string TagKey = (string) "tag";

		/// <java-name>
		/// TEXTVIEW_BITMASK
		/// </java-name>
		[global::Android.Runtime.Register ("TEXTVIEW_BITMASK")]
		public const int TextviewBitmask = 0;

		/// <java-name>
		/// TEXT_IS_BOLD
		/// </java-name>
		[global::Android.Runtime.Register ("TEXT_IS_BOLD")]
		public const string TextIsBold = (string) "is_bold";

		/// <java-name>
		/// TEXT_IS_ITALIC
		/// </java-name>
		[global::Android.Runtime.Register ("TEXT_IS_ITALIC")]
		public const string TextIsItalic = (string) "is_italic";

		/// <java-name>
		/// TEXT_KEY
		/// </java-name>
		[global::Android.Runtime.Register ("TEXT_KEY")]
		public const string TextKey = (string) "text";

		/// <java-name>
		/// TEXT_SIZE
		/// </java-name>
		[global::Android.Runtime.Register ("TEXT_SIZE")]
		public const string TextSize = (string) "font_size";

		/// <java-name>
		/// TEXT_STYLE
		/// </java-name>
		[global::Android.Runtime.Register ("TEXT_STYLE")]
		public const string TextStyle = (string) "text_style";

		/// <java-name>
		/// VIEW_CONTENT
		/// </java-name>
		[global::Android.Runtime.Register ("VIEW_CONTENT")]
		public const string ViewContent = (string) "VIEW_CONTENT";

		/// <java-name>
		/// VIEW_KEY
		/// </java-name>
		[global::Android.Runtime.Register ("VIEW_KEY")]
		public const string ViewKey = (string) "view";

		/// <java-name>
		/// INSTANCE
		/// </java-name>
		[global::Android.Runtime.Register ("INSTANCE")]
		public static global::Com.Facebook.Appevents.Internal.ViewHierarchyConstants INSTANCE {

			// Same pattern as Constants.INSTANCE, but because the class carries the Obsolete
			// attribute with diagnostic id XAOBS001, any code reading this property gets a
			// compiler warning at the call site unless that id is suppressed. The getter reads the
			// Java static field on each access.
			get {
				// The type part of this key names ViewHierarchyConstants, so it stays valid only
				// while the Java field is declared as that exact class; copying the key from
				// another class would fail the lookup.
				const string __id = "INSTANCE.Lcom/facebook/appevents/internal/ViewHierarchyConstants;";
				// Returns a new local reference per call; the field ID behind it is resolved
				// through this class's own _members, separate from the one in Constants.
				var __v = _members.StaticFields.GetObjectValue (__id);
				// Ownership of the local reference moves into GetObject here, so __v is dead after
				// this line. An already registered peer for the same Java object is reused, so
				// repeated reads can return the same managed wrapper; a missing peer is built with
				// the internal constructor, and a zero handle gives null.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Internal.ViewHierarchyConstants> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Hides the inherited class_ref so code in this type sees the ViewHierarchyConstants Java
		/// class handle rather than the base class one; the handle belongs to _members and must not
		/// be released by callers.
		/// </summary>
		internal static new nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Cache for this class alone, keyed by the JNI name that also appears in its Register
		/// attribute; the two names must stay identical for INSTANCE and the Threshold members to
		/// find the Java class. The integer and string const members never touch it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/appevents/internal/ViewHierarchyConstants", typeof (global::Com.Facebook.Appevents.Internal.ViewHierarchyConstants));

		/// <summary>
		/// Hidden from debugger displays and editor completion only; the base class still reads it
		/// at run time.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Gives inherited Java.Lang.Object code this class's member cache, so instance calls
			// made through the base resolve against ViewHierarchyConstants.
			get { return _members; }
		}

		/// <summary>
		/// Shares its handle with class_ref through _members, so both report the same Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			// No JNI call per read once the class has been resolved, since the cache keeps the
			// handle.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Always typeof(ViewHierarchyConstants), as registered in _members; the sealed modifier
		/// rules out any managed subclass reporting a different type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Read straight from the cache, with no lookup per call.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal wrapping constructor used when an existing Java reference must become a managed
		/// peer, as in the INSTANCE getter; it creates no Java object. The transfer value decides
		/// whether the base class takes over, copies or leaves the incoming reference. With no
		/// public constructor, INSTANCE is the only way shown here to obtain an instance.
		/// </summary>
		internal ViewHierarchyConstants (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
