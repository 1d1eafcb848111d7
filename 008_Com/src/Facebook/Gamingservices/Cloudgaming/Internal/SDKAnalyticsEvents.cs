/*
 * Holds the string keys for cloud-gaming analytics: event names and the parameter names that go
 * with them. Each key mirrors a static field of the Java class, whose name is given in that
 * constant's RegisterAttribute. Apart from the constants, the class has only the usual JNI peer
 * plumbing and a constructor that makes a Java instance, which reading the constants does not
 * need.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Gamingservices.Cloudgaming.Internal {

	[global::Android.Runtime.RegisterAttribute ("com/facebook/gamingservices/cloudgaming/internal/SDKAnalyticsEvents", DoNotGenerateAcw=true)]
	public class SDKAnalyticsEvents : global::Java.Lang.Object {
		/// <summary>
		/// Each value is a C# const, so callers get the text compiled into their own code and never
		/// read the Java field at run time. If the Java value changes, the text here must be
		/// changed to match.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("EVENT_GAME_LOAD_COMPLETE")]
		public const string EventGameLoadComplete = "cloud_games_load_complete";

		/// <summary>
		/// Every event name begins with cloud_games_, while the parameter keys further down are
		/// bare snake_case words.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("EVENT_INTERNAL_ERROR")]
		public const string EventInternalError = "cloud_games_internal_error";

		[global::Android.Runtime.RegisterAttribute ("EVENT_LOGIN_SUCCESS")]
		public const string EventLoginSuccess = "cloud_games_login_success";

		[global::Android.Runtime.RegisterAttribute ("EVENT_PREPARING_REQUEST")]
		public const string EventPreparingRequest = "cloud_games_preparing_request";

		[global::Android.Runtime.RegisterAttribute ("EVENT_SENDING_ERROR_RESPONSE")]
		public const string EventSendingErrorResponse = "cloud_games_sending_error_response";

		[global::Android.Runtime.RegisterAttribute ("EVENT_SENDING_SUCCESS_RESPONSE")]
		public const string EventSendingSuccessResponse = "cloud_games_sending_success_response";

		[global::Android.Runtime.RegisterAttribute ("EVENT_SENT_REQUEST")]
		public const string EventSentRequest = "cloud_games_sent_request";

		/// <summary>
		/// Parameter keys name fields attached to an event. They cover identity (app, request,
		/// session, user), error details (code, message, type) and the function type and payload.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("PARAMETER_APP_ID")]
		public const string ParameterAppId = "app_id";

		[global::Android.Runtime.RegisterAttribute ("PARAMETER_ERROR_CODE")]
		public const string ParameterErrorCode = "error_code";

		[global::Android.Runtime.RegisterAttribute ("PARAMETER_ERROR_MESSAGE")]
		public const string ParameterErrorMessage = "error_message";

		[global::Android.Runtime.RegisterAttribute ("PARAMETER_ERROR_TYPE")]
		public const string ParameterErrorType = "error_type";

		[global::Android.Runtime.RegisterAttribute ("PARAMETER_FUNCTION_TYPE")]
		public const string ParameterFunctionType = "function_type";

		[global::Android.Runtime.RegisterAttribute ("PARAMETER_PAYLOAD")]
		public const string ParameterPayload = "payload";

		[global::Android.Runtime.RegisterAttribute ("PARAMETER_REQUEST_ID")]
		public const string ParameterRequestId = "request_id";

		[global::Android.Runtime.RegisterAttribute ("PARAMETER_SESSION_ID")]
		public const string ParameterSessionId = "session_id";

		[global::Android.Runtime.RegisterAttribute ("PARAMETER_USER_ID")]
		public const string ParameterUserId = "user_id";
		/// <summary>
		/// Raw JNI handle of the Java class, read from _members.
		/// </summary>
		internal static new nint class_ref {
			get => _members.JniPeerType.PeerReference.Handle;
		}

		/// <summary>
		/// Built when the type is initialized. No Java methods are bound here, so it serves only
		/// the constructor and the peer plumbing.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Unused via JNI reflection.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE1006:Naming Styles", Justification = "Trimming field name to member name.")]
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/gamingservices/cloudgaming/internal/SDKAnalyticsEvents", typeof (SDKAnalyticsEvents));
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		/// <summary>
		/// Reports this exact Java class and managed type to the base object, so it can tell them
		/// apart from subclasses.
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
		/// Wraps an existing Java object, taking over or leaving the reference as transfer says.
		/// </summary>
		protected SDKAnalyticsEvents (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming.internal']/class[@name='SDKAnalyticsEvents']/constructor[@name='SDKAnalyticsEvents' and count(parameter)=0]"
		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public unsafe SDKAnalyticsEvents () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// An already bound Java instance is kept as is; no new one is made.
			if (Handle != IntPtr.Zero)
				return;

			// Creates the Java object for the runtime type. SetHandle then binds it before
			// FinishCreateInstance runs the no-argument constructor.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
	}
}
