/*
 * Gives managed code the same literal keys, Graph path, preference name and intent action names
 * that a Java constants class declares, plus the peer plumbing that lets the class be created or
 * wrapped like any other Java object. Each constant is a C# const, so its value is copied into
 * every caller when that caller is built, and its Register attribute only ties it to the matching
 * Java field name. Several constants share one value ("id", "title", "data", "image", "text",
 * "score"), so a key read back from a payload cannot be mapped to a single constant. Also,
 * ParamA2uPayload carries a trailing colon that ParamPayload lacks. One static JniPeerMembers
 * table, built from the Java class path, backs the class handle, both threshold properties and the
 * public constructor, which binds this peer to a new Java object in a start step, a handle step
 * and a finish step.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Gamingservices.Cloudgaming.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']"
	[global::Android.Runtime.Register ("com/facebook/gamingservices/cloudgaming/internal/SDKConstants", DoNotGenerateAcw=true)]
	public class SDKConstants : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_A2U_BODY']"
		[Register ("PARAM_A2U_BODY")]
		public const string ParamA2uBody = (string) "body";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_A2U_CAPTION']"
		[Register ("PARAM_A2U_CAPTION")]
		public const string ParamA2uCaption = (string) "A2U Image";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_A2U_GRAPH_PATH']"
		[Register ("PARAM_A2U_GRAPH_PATH")]
		public const string ParamA2uGraphPath = (string) "me/schedule_gaming_app_to_user_update";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_A2U_MEDIA_ID']"
		[Register ("PARAM_A2U_MEDIA_ID")]
		public const string ParamA2uMediaId = (string) "media_id";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_A2U_PAYLOAD']"
		[Register ("PARAM_A2U_PAYLOAD")]
		public const string ParamA2uPayload = (string) "payload:";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_A2U_RESPONSE_ID']"
		[Register ("PARAM_A2U_RESPONSE_ID")]
		public const string ParamA2uResponseId = (string) "id";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_A2U_TIME_INTERVAL']"
		[Register ("PARAM_A2U_TIME_INTERVAL")]
		public const string ParamA2uTimeInterval = (string) "time_interval";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_A2U_TITLE']"
		[Register ("PARAM_A2U_TITLE")]
		public const string ParamA2uTitle = (string) "title";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_ACCESS_TOKEN']"
		[Register ("PARAM_ACCESS_TOKEN")]
		public const string ParamAccessToken = (string) "accessToken";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_ACCESS_TOKEN_SOURCE']"
		[Register ("PARAM_ACCESS_TOKEN_SOURCE")]
		public const string ParamAccessTokenSource = (string) "accessTokenSource";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_APP_ID']"
		[Register ("PARAM_APP_ID")]
		public const string ParamAppId = (string) "appID";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_CONTEXT_CONTEXT_ID']"
		[Register ("PARAM_CONTEXT_CONTEXT_ID")]
		public const string ParamContextContextId = (string) "context_id";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_CONTEXT_FILTERS']"
		[Register ("PARAM_CONTEXT_FILTERS")]
		public const string ParamContextFilters = (string) "filters";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_CONTEXT_ID']"
		[Register ("PARAM_CONTEXT_ID")]
		public const string ParamContextId = (string) "id";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_CONTEXT_MAX_SIZE']"
		[Register ("PARAM_CONTEXT_MAX_SIZE")]
		public const string ParamContextMaxSize = (string) "maxSize";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_CONTEXT_MIN_SIZE']"
		[Register ("PARAM_CONTEXT_MIN_SIZE")]
		public const string ParamContextMinSize = (string) "minSize";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_CONTEXT_TOKEN']"
		[Register ("PARAM_CONTEXT_TOKEN")]
		public const string ParamContextToken = (string) "contextToken";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_DAEMON_PACKAGE_NAME']"
		[Register ("PARAM_DAEMON_PACKAGE_NAME")]
		public const string ParamDaemonPackageName = (string) "daemonPackageName";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_DATA']"
		[Register ("PARAM_DATA")]
		public const string ParamData = (string) "data";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_DATA_ACCESS_EXPIRATION_TIME']"
		[Register ("PARAM_DATA_ACCESS_EXPIRATION_TIME")]
		public const string ParamDataAccessExpirationTime = (string) "dataAccessExpirationTime";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_DEBUG_MESSAGE']"
		[Register ("PARAM_DEBUG_MESSAGE")]
		public const string ParamDebugMessage = (string) "msg";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_DEBUG_MESSAGE_SEVERITY']"
		[Register ("PARAM_DEBUG_MESSAGE_SEVERITY")]
		public const string ParamDebugMessageSeverity = (string) "severity";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_DEBUG_MESSAGE_TAG']"
		[Register ("PARAM_DEBUG_MESSAGE_TAG")]
		public const string ParamDebugMessageTag = (string) "tag";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_DEBUG_MESSAGE_TIMESTAMP']"
		[Register ("PARAM_DEBUG_MESSAGE_TIMESTAMP")]
		public const string ParamDebugMessageTimestamp = (string) "timestamp";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_DECLINED_PERMISSIONS']"
		[Register ("PARAM_DECLINED_PERMISSIONS")]
		public const string ParamDeclinedPermissions = (string) "declinedPermissions";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_DEEP_LINK']"
		[Register ("PARAM_DEEP_LINK")]
		public const string ParamDeepLink = (string) "deepLink";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_DEEP_LINK_ID']"
		[Register ("PARAM_DEEP_LINK_ID")]
		public const string ParamDeepLinkId = (string) "id";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_DEVELOPER_PAYLOAD']"
		[Register ("PARAM_DEVELOPER_PAYLOAD")]
		public const string ParamDeveloperPayload = (string) "developerPayload";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_END_TIME']"
		[Register ("PARAM_END_TIME")]
		public const string ParamEndTime = (string) "endTime";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_EXPIRATION_TIME']"
		[Register ("PARAM_EXPIRATION_TIME")]
		public const string ParamExpirationTime = (string) "expirationTime";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_EXPIRED_PERMISSIONS']"
		[Register ("PARAM_EXPIRED_PERMISSIONS")]
		public const string ParamExpiredPermissions = (string) "expiredPermissions";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_GAME_PACKAGE_NAME']"
		[Register ("PARAM_GAME_PACKAGE_NAME")]
		public const string ParamGamePackageName = (string) "gamePackageName";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_GAME_REQUESTS_ACTION_TYPE']"
		[Register ("PARAM_GAME_REQUESTS_ACTION_TYPE")]
		public const string ParamGameRequestsActionType = (string) "actionType";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_GAME_REQUESTS_CTA']"
		[Register ("PARAM_GAME_REQUESTS_CTA")]
		public const string ParamGameRequestsCta = (string) "cta";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_GAME_REQUESTS_DATA']"
		[Register ("PARAM_GAME_REQUESTS_DATA")]
		public const string ParamGameRequestsData = (string) "data";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_GAME_REQUESTS_MESSAGE']"
		[Register ("PARAM_GAME_REQUESTS_MESSAGE")]
		public const string ParamGameRequestsMessage = (string) "message";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_GAME_REQUESTS_OPTIONS']"
		[Register ("PARAM_GAME_REQUESTS_OPTIONS")]
		public const string ParamGameRequestsOptions = (string) "options";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_GAME_REQUESTS_TITLE']"
		[Register ("PARAM_GAME_REQUESTS_TITLE")]
		public const string ParamGameRequestsTitle = (string) "title";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_GAME_REQUESTS_TO']"
		[Register ("PARAM_GAME_REQUESTS_TO")]
		public const string ParamGameRequestsTo = (string) "to";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_GRAPH_DOMAIN']"
		[Register ("PARAM_GRAPH_DOMAIN")]
		public const string ParamGraphDomain = (string) "graphDomain";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_IMAGE']"
		[Register ("PARAM_IMAGE")]
		public const string ParamImage = (string) "image";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_INITIAL_SCORE']"
		[Register ("PARAM_INITIAL_SCORE")]
		public const string ParamInitialScore = (string) "initialScore";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_INTENT']"
		[Register ("PARAM_INTENT")]
		public const string ParamIntent = (string) "intent";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_KEY']"
		[Register ("PARAM_KEY")]
		public const string ParamKey = (string) "key";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_LAST_REFRESH_TIME']"
		[Register ("PARAM_LAST_REFRESH_TIME")]
		public const string ParamLastRefreshTime = (string) "lastRefreshTime";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_PAYLOAD']"
		[Register ("PARAM_PAYLOAD")]
		public const string ParamPayload = (string) "payload";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_PERMISSIONS']"
		[Register ("PARAM_PERMISSIONS")]
		public const string ParamPermissions = (string) "permissions";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_PLACEMENT_ID']"
		[Register ("PARAM_PLACEMENT_ID")]
		public const string ParamPlacementId = (string) "placementID";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_PRODUCT_ID']"
		[Register ("PARAM_PRODUCT_ID")]
		public const string ParamProductId = (string) "productID";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_PURCHASE_TOKEN']"
		[Register ("PARAM_PURCHASE_TOKEN")]
		public const string ParamPurchaseToken = (string) "purchaseToken";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_SCORE']"
		[Register ("PARAM_SCORE")]
		public const string ParamScore = (string) "score";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_SCORE_FORMAT']"
		[Register ("PARAM_SCORE_FORMAT")]
		public const string ParamScoreFormat = (string) "scoreFormat";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_SESSION_ID']"
		[Register ("PARAM_SESSION_ID")]
		public const string ParamSessionId = (string) "sessionID";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_SORT_ORDER']"
		[Register ("PARAM_SORT_ORDER")]
		public const string ParamSortOrder = (string) "sortOrder";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_TEXT']"
		[Register ("PARAM_TEXT")]
		public const string ParamText = (string) "text";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_TITLE']"
		[Register ("PARAM_TITLE")]
		public const string ParamTitle = (string) "title";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_TOURNAMENTS']"
		[Register ("PARAM_TOURNAMENTS")]
		public const string ParamTournaments = (string) "INSTANT_TOURNAMENT";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_TOURNAMENTS_APP_ID']"
		[Register ("PARAM_TOURNAMENTS_APP_ID")]
		public const string ParamTournamentsAppId = (string) "app_id";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_TOURNAMENTS_DEEPLINK']"
		[Register ("PARAM_TOURNAMENTS_DEEPLINK")]
		public const string ParamTournamentsDeeplink = (string) "deeplink";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_TOURNAMENTS_END_TIME']"
		[Register ("PARAM_TOURNAMENTS_END_TIME")]
		public const string ParamTournamentsEndTime = (string) "end_time";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_TOURNAMENTS_ID']"
		[Register ("PARAM_TOURNAMENTS_ID")]
		public const string ParamTournamentsId = (string) "tournament_id";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_TOURNAMENTS_PAYLOAD']"
		[Register ("PARAM_TOURNAMENTS_PAYLOAD")]
		public const string ParamTournamentsPayload = (string) "tournament_payload";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_TOURNAMENTS_SCORE']"
		[Register ("PARAM_TOURNAMENTS_SCORE")]
		public const string ParamTournamentsScore = (string) "score";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_TOURNAMENTS_SCORE_FORMAT']"
		[Register ("PARAM_TOURNAMENTS_SCORE_FORMAT")]
		public const string ParamTournamentsScoreFormat = (string) "score_format";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_TOURNAMENTS_SORT_ORDER']"
		[Register ("PARAM_TOURNAMENTS_SORT_ORDER")]
		public const string ParamTournamentsSortOrder = (string) "sort_order";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_TOURNAMENTS_TITLE']"
		[Register ("PARAM_TOURNAMENTS_TITLE")]
		public const string ParamTournamentsTitle = (string) "tournament_title";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_TOURNAMENT_ID']"
		[Register ("PARAM_TOURNAMENT_ID")]
		public const string ParamTournamentId = (string) "tournamentId";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_TYPE']"
		[Register ("PARAM_TYPE")]
		public const string ParamType = (string) "type";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_UPDATE_ACTION']"
		[Register ("PARAM_UPDATE_ACTION")]
		public const string ParamUpdateAction = (string) "action";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_UPDATE_IMAGE']"
		[Register ("PARAM_UPDATE_IMAGE")]
		public const string ParamUpdateImage = (string) "image";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_UPDATE_TEMPLATE']"
		[Register ("PARAM_UPDATE_TEMPLATE")]
		public const string ParamUpdateTemplate = (string) "template";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_UPDATE_TEXT']"
		[Register ("PARAM_UPDATE_TEXT")]
		public const string ParamUpdateText = (string) "text";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_URL']"
		[Register ("PARAM_URL")]
		public const string ParamUrl = (string) "url";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_USER_ID']"
		[Register ("PARAM_USER_ID")]
		public const string ParamUserId = (string) "userID";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PARAM_VALUE']"
		[Register ("PARAM_VALUE")]
		public const string ParamValue = (string) "value";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='PREF_DAEMON_PACKAGE_NAME']"
		[Register ("PREF_DAEMON_PACKAGE_NAME")]
		public const string PrefDaemonPackageName = (string) "com.facebook.gamingservices.cloudgaming:preferences";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='RECEIVER_HANDLER']"
		[Register ("RECEIVER_HANDLER")]
		public const string ReceiverHandler = (string) "com.facebook.gamingservices.DAEMON_RESPONSE_HANDLER";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='RECEIVER_INTENT']"
		[Register ("RECEIVER_INTENT")]
		public const string ReceiverIntent = (string) "com.facebook.gamingservices.DAEMON_RESPONSE";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='RECEIVER_PAYLOAD']"
		[Register ("RECEIVER_PAYLOAD")]
		public const string ReceiverPayload = (string) "returnPayload";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='REQUEST_ACTION']"
		[Register ("REQUEST_ACTION")]
		public const string RequestAction = (string) "com.facebook.gamingservices.DAEMON_REQUEST";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/field[@name='REQUEST_ID']"
		[Register ("REQUEST_ID")]
		public const string RequestId = (string) "requestID";
		/// <summary>
		/// Raw JNI handle of the Java class, taken from the shared peer-member table rather than
		/// looked up again on each call. The handle belongs to that table, so code reading this
		/// property only borrows it and should not delete the reference. It is the value to hand to
		/// JNI functions that need the class itself rather than an instance of it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hidden from the debugger and from editor completion because it is runtime plumbing
		/// rather than API. Returning the one static table means each instance, and any subclass
		/// that does not override this property, resolves its Java members through the same cached
		/// class lookup instead of building its own.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returns the same class handle as class_ref. The Java.Lang.Object base pairs it with
		/// ThresholdType to decide how calls on this instance are made. If the runtime object is
		/// exactly this binding type, a call can go directly to this class's Java implementation.
		/// If the object is a managed subclass, the call must dispatch virtually so that overrides
		/// are honoured.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode",
			Justification = "jnienv can only manipulate FieldInfo/PropertyInfo values for backing members.")]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Returns the managed type the peer-member table was created with, SDKConstants itself.
		/// When GetType() of an instance differs from this value, the instance is a subclass, and
		/// the base class then treats calls on it as virtual rather than bound to this class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2057:UnrecognizedReflectionPattern",
			Justification = "jnienv can only manipulate FieldInfo/PropertyInfo values for backing members.")]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists instead of creating one. The runtime uses this
		/// signature when it surfaces an existing Java reference as a managed peer. The transfer
		/// argument says whether this peer takes over javaReference, for example TransferLocalRef
		/// consuming a local reference, or leaves the caller's reference alone with DoNotTransfer.
		/// </summary>
		protected SDKConstants (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		/// <summary>
		/// Shared by every member above and by the constructor below. The JNI class path must match
		/// the Register attribute on the class exactly, or resolving the Java class fails the first
		/// time a member needs it. Being a static field initializer, it runs before any static or
		/// instance member of the class can read it, even though it is declared after the
		/// properties that use it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/gamingservices/cloudgaming/internal/SDKConstants", typeof (SDKConstants));
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKConstants']/constructor[@name='SDKConstants' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe SDKConstants () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call passed IntPtr.Zero, so normally no handle exists at this point. A
			// nonzero handle means this peer was already bound to an existing Java object before
			// this body ran. Going on to create a second object would replace that binding with an
			// unrelated Java instance, so the constructor stops here.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Starts creation for the runtime type rather than for SDKConstants, so a managed
			// subclass gets an object of its own Java class. "()V" is the JNI signature of the
			// no-argument constructor, and null means there are no arguments to pass. The returned
			// value carries a local reference that is valid only until it is handed over on the
			// next line.
			var __o = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			// TransferLocalRef makes this peer take ownership of the local reference from the
			// start step, so the peer keeps it as its handle and the caller does not release it.
			// The handle is set before the finish step so the Java object is already bound to this
			// managed peer by the time its constructor runs.
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			// Completes creation by running the Java constructor that matches "()V" for this peer.
			// The signature and the null argument list must match those given to the start call,
			// or the two steps would disagree about which constructor is meant. After this
			// returns, the object is fully constructed and reachable through Handle.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

	}
}
