using System;
using Android.Runtime;
using Java.Interop;

namespace DK.Taltenex.Fodbold.Gemius;

[global::Android.Runtime.Register("dk/taltenex/Fodbold/gemius/GemiusSdk", DoNotGenerateAcw = true)]
public class GemiusSdk : global::Java.Lang.Object {
	internal new static nint class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	static readonly JniPeerMembers _members = new XAPeerMembers ("dk/taltenex/Fodbold/gemius/GemiusSdk", typeof (GemiusSdk));

	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		get { return _members; }
	}

	protected override nint ThresholdClass {
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	protected override global::System.Type ThresholdType {
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		get { return _members.ManagedPeerType; }
	}

	protected GemiusSdk (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
	{
	}

	[global::Android.Runtime.Register (".ctor", "()V", "")]
	public unsafe GemiusSdk ()
		: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		if (Handle != IntPtr.Zero)
			return;

		var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
		SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
		_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
	}

	[global::Android.Runtime.Register ("BindingVersion", "()Ljava/lang/String;", "")]
	public static unsafe string BindingVersion ()
	{
		return JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod ("BindingVersion.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef);
	}

	[global::Android.Runtime.Register ("SayHi", "()Ljava/lang/String;", "")]
	public static unsafe string SayHi ()
	{
		return JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod ("SayHi.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef);
	}

	[global::Android.Runtime.Register ("SdkVersion", "()Ljava/lang/String;", "")]
	public static unsafe string SdkVersion ()
	{
		return JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod ("SdkVersion.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef);
	}

	[global::Android.Runtime.Register ("initializeApp", "(Ljava/lang/Object;)Ljava/lang/String;", "")]
	public static unsafe string InitializeApp (global::Java.Lang.Object? context)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod ("initializeApp.(Ljava/lang/Object;)Ljava/lang/String;", __args);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			global::System.GC.KeepAlive (context);
		}
	}

	[global::Android.Runtime.Register ("initializeContext", "(Landroid/content/Context;)Ljava/lang/String;", "")]
	public static unsafe string InitializeContext (global::Android.Content.Context? context)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod ("initializeContext.(Landroid/content/Context;)Ljava/lang/String;", __args);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			global::System.GC.KeepAlive (context);
		}
	}

	[global::Android.Runtime.Register ("sendAudienceFullPageViewEvent", "(Landroid/content/Context;)V", "")]
	public static unsafe void SendAudienceFullPageViewEvent (global::Android.Content.Context? context)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			_members.StaticMethods.InvokeVoidMethod ("sendAudienceFullPageViewEvent.(Landroid/content/Context;)V", __args);
		} finally {
			global::System.GC.KeepAlive (context);
		}
	}

	[global::Android.Runtime.Register ("sendAudienceFullPageViewEvent", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)V", "")]
	public static unsafe void SendAudienceFullPageViewEvent (global::Android.Content.Context? context, string? accountId, string? pageId)
	{
		var native_accountId = JNIEnv.NewString (accountId);
		var native_pageId = JNIEnv.NewString (pageId);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			__args [1] = new JniArgumentValue (native_accountId);
			__args [2] = new JniArgumentValue (native_pageId);
			_members.StaticMethods.InvokeVoidMethod ("sendAudienceFullPageViewEvent.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)V", __args);
		} finally {
			if (accountId != null) {
				JNIEnv.DeleteLocalRef (native_accountId);
			}
			if (pageId != null) {
				JNIEnv.DeleteLocalRef (native_pageId);
			}
			global::System.GC.KeepAlive (context);
		}
	}

	[global::Android.Runtime.Register ("sendAudienceFullPageViewEvent", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
	public static unsafe void SendAudienceFullPageViewEvent (global::Android.Content.Context? context, string? accountId, string? pageId, string? categoryId, string? deviceType)
	{
		var native_accountId = JNIEnv.NewString (accountId);
		var native_pageId = JNIEnv.NewString (pageId);
		var native_categoryId = JNIEnv.NewString (categoryId);
		var native_deviceType = JNIEnv.NewString (deviceType);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [5];
			__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			__args [1] = new JniArgumentValue (native_accountId);
			__args [2] = new JniArgumentValue (native_pageId);
			__args [3] = new JniArgumentValue (native_categoryId);
			__args [4] = new JniArgumentValue (native_deviceType);
			_members.StaticMethods.InvokeVoidMethod ("sendAudienceFullPageViewEvent.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", __args);
		} finally {
			if (accountId != null) {
				JNIEnv.DeleteLocalRef (native_accountId);
			}
			if (pageId != null) {
				JNIEnv.DeleteLocalRef (native_pageId);
			}
			if (categoryId != null) {
				JNIEnv.DeleteLocalRef (native_categoryId);
			}
			if (deviceType != null) {
				JNIEnv.DeleteLocalRef (native_deviceType);
			}
			global::System.GC.KeepAlive (context);
		}
	}

	[global::Android.Runtime.Register ("sendAudienceFullPageViewEvent", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
	public static unsafe void SendAudienceFullPageViewEvent (global::Android.Content.Context? context, string? accountId, string? pageId, string? categoryId, string? deviceType, string? recommendationSystem, string? recommendationSchema)
	{
		var native_accountId = JNIEnv.NewString (accountId);
		var native_pageId = JNIEnv.NewString (pageId);
		var native_categoryId = JNIEnv.NewString (categoryId);
		var native_deviceType = JNIEnv.NewString (deviceType);
		var native_recommendationSystem = JNIEnv.NewString (recommendationSystem);
		var native_recommendationSchema = JNIEnv.NewString (recommendationSchema);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [7];
			__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			__args [1] = new JniArgumentValue (native_accountId);
			__args [2] = new JniArgumentValue (native_pageId);
			__args [3] = new JniArgumentValue (native_categoryId);
			__args [4] = new JniArgumentValue (native_deviceType);
			__args [5] = new JniArgumentValue (native_recommendationSystem);
			__args [6] = new JniArgumentValue (native_recommendationSchema);
			_members.StaticMethods.InvokeVoidMethod ("sendAudienceFullPageViewEvent.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", __args);
		} finally {
			if (accountId != null) {
				JNIEnv.DeleteLocalRef (native_accountId);
			}
			if (pageId != null) {
				JNIEnv.DeleteLocalRef (native_pageId);
			}
			if (categoryId != null) {
				JNIEnv.DeleteLocalRef (native_categoryId);
			}
			if (deviceType != null) {
				JNIEnv.DeleteLocalRef (native_deviceType);
			}
			if (recommendationSystem != null) {
				JNIEnv.DeleteLocalRef (native_recommendationSystem);
			}
			if (recommendationSchema != null) {
				JNIEnv.DeleteLocalRef (native_recommendationSchema);
			}
			global::System.GC.KeepAlive (context);
		}
	}

	[global::Android.Runtime.Register ("sendAudienceFullPageViewEvent", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
	public static unsafe void SendAudienceFullPageViewEvent (global::Android.Content.Context? context, string? accountId, string? pageId, string? categoryId, string? deviceType, string? recommendationSystem, string? recommendationSchema, string? linksJson, string? customVars)
	{
		var native_accountId = JNIEnv.NewString (accountId);
		var native_pageId = JNIEnv.NewString (pageId);
		var native_categoryId = JNIEnv.NewString (categoryId);
		var native_deviceType = JNIEnv.NewString (deviceType);
		var native_recommendationSystem = JNIEnv.NewString (recommendationSystem);
		var native_recommendationSchema = JNIEnv.NewString (recommendationSchema);
		var native_linksJson = JNIEnv.NewString (linksJson);
		var native_customVars = JNIEnv.NewString (customVars);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [9];
			__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			__args [1] = new JniArgumentValue (native_accountId);
			__args [2] = new JniArgumentValue (native_pageId);
			__args [3] = new JniArgumentValue (native_categoryId);
			__args [4] = new JniArgumentValue (native_deviceType);
			__args [5] = new JniArgumentValue (native_recommendationSystem);
			__args [6] = new JniArgumentValue (native_recommendationSchema);
			__args [7] = new JniArgumentValue (native_linksJson);
			__args [8] = new JniArgumentValue (native_customVars);
			_members.StaticMethods.InvokeVoidMethod ("sendAudienceFullPageViewEvent.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", __args);
		} finally {
			if (accountId != null) {
				JNIEnv.DeleteLocalRef (native_accountId);
			}
			if (pageId != null) {
				JNIEnv.DeleteLocalRef (native_pageId);
			}
			if (categoryId != null) {
				JNIEnv.DeleteLocalRef (native_categoryId);
			}
			if (deviceType != null) {
				JNIEnv.DeleteLocalRef (native_deviceType);
			}
			if (recommendationSystem != null) {
				JNIEnv.DeleteLocalRef (native_recommendationSystem);
			}
			if (recommendationSchema != null) {
				JNIEnv.DeleteLocalRef (native_recommendationSchema);
			}
			if (linksJson != null) {
				JNIEnv.DeleteLocalRef (native_linksJson);
			}
			if (customVars != null) {
				JNIEnv.DeleteLocalRef (native_customVars);
			}
			global::System.GC.KeepAlive (context);
		}
	}

	[global::Android.Runtime.Register ("setAppInfo", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
	public static unsafe void SetAppInfo (string? appName, string? appId)
	{
		var native_appName = JNIEnv.NewString (appName);
		var native_appId = JNIEnv.NewString (appId);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_appName);
			__args [1] = new JniArgumentValue (native_appId);
			_members.StaticMethods.InvokeVoidMethod ("setAppInfo.(Ljava/lang/String;Ljava/lang/String;)V", __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_appName);
			JNIEnv.DeleteLocalRef (native_appId);
		}
	}

	[global::Android.Runtime.Register ("setAudienceHitCollectorHost", "(Ljava/lang/String;)V", "")]
	public static unsafe void SetAudienceHitCollectorHost (string? host)
	{
		var native_host = JNIEnv.NewString (host);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_host);
			_members.StaticMethods.InvokeVoidMethod ("setAudienceHitCollectorHost.(Ljava/lang/String;)V", __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_host);
		}
	}

	[global::Android.Runtime.Register ("setAudienceScriptIdentifier", "(Ljava/lang/String;)V", "")]
	public static unsafe void SetAudienceScriptIdentifier (string? script)
	{
		var native_script = JNIEnv.NewString (script);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_script);
			_members.StaticMethods.InvokeVoidMethod ("setAudienceScriptIdentifier.(Ljava/lang/String;)V", __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_script);
		}
	}

	[global::Android.Runtime.Register ("setLoggingEnabled", "(Ljava/lang/Boolean;)V", "")]
	public static unsafe void SetLoggingEnabled (global::Java.Lang.Boolean? enabled)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((enabled == null) ? IntPtr.Zero : ((global::Java.Lang.Object) enabled).Handle);
			_members.StaticMethods.InvokeVoidMethod ("setLoggingEnabled.(Ljava/lang/Boolean;)V", __args);
		} finally {
			global::System.GC.KeepAlive (enabled);
		}
	}
}
