/*
 * Binds two static Java methods for playable ads to C#. Each takes a Context, a JSONObject of
 * request parameters and a DaemonRequest.ICallback, and passes all three by their existing JNI
 * handles through the shared _members table. Both return nothing, so any answer reaches the caller
 * only through the callback. No strings are converted, so the finally blocks delete nothing and
 * only keep the managed objects alive until the call ends.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Gamingservices.Cloudgaming {

	/// <summary>
	/// DoNotGenerateAcw marks the Java class as already existing, so no wrapper class is produced
	/// for this type.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/facebook/gamingservices/cloudgaming/PlayableAdsLibrary", DoNotGenerateAcw=true)]
	public class PlayableAdsLibrary : global::Java.Lang.Object {
		/// <summary>
		/// Raw handle of the Java class, the same value ThresholdClass returns.
		/// </summary>
		internal static new nint class_ref {
			get => _members.JniPeerType.PeerReference.Handle;
		}

		/// <summary>
		/// Static table, built once, that resolves this Java class and its constructor and static
		/// methods. Both methods below call through it.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Unused via JNI reflection.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE1006:Naming Styles", Justification = "Trimming field name to member name.")]
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/gamingservices/cloudgaming/PlayableAdsLibrary", typeof (PlayableAdsLibrary));
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		/// <summary>
		/// ThresholdClass and ThresholdType expose this binding's own Java class and managed type,
		/// so the base object can tell this type apart from managed subclasses.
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
		/// Wraps an existing Java object. transfer says whether this peer takes the reference over.
		/// </summary>
		protected PlayableAdsLibrary (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming']/class[@name='PlayableAdsLibrary']/constructor[@name='PlayableAdsLibrary' and count(parameter)=0]"
		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public unsafe PlayableAdsLibrary () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a Java instance is already bound, so none is created twice.
			if (Handle != IntPtr.Zero)
				return;

			// Uses the runtime type so a subclass gets its own Java type. The handle must be set
			// before FinishCreateInstance runs the constructor on it.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming']/class[@name='PlayableAdsLibrary']/method[@name='markGameLoaded' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='org.json.JSONObject'] and parameter[3][@type='com.facebook.gamingservices.cloudgaming.DaemonRequest.Callback']]"
		[global::Android.Runtime.Register ("markGameLoaded", "(Landroid/content/Context;Lorg/json/JSONObject;Lcom/facebook/gamingservices/cloudgaming/DaemonRequest$Callback;)V", "")]
		public static unsafe void MarkGameLoaded (global::Android.Content.Context? context, global::Org.Json.JSONObject? parameters, global::Com.Facebook.Gamingservices.Cloudgaming.DaemonRequest.ICallback? callback)
		{
			// Key of Java method name plus JNI signature, used by _members to find the static
			// method. It must match the Java declaration character for character.
			const string __id = "markGameLoaded.(Landroid/content/Context;Lorg/json/JSONObject;Lcom/facebook/gamingservices/cloudgaming/DaemonRequest$Callback;)V";
			try {
				// Three slots in signature order: Context, parameters, callback. A null object is
				// sent as a zero handle, which Java receives as null.
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (parameters == null ? IntPtr.Zero : ((global::Java.Lang.Object) parameters).Handle);
				__args [2] = new JniArgumentValue (callback == null ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// Returns when the Java method returns. Any result goes to callback.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// All three managed objects, the JSONObject included, stay reachable until the
				// Java call ends, since Java holds only their raw handles.
				GC.KeepAlive (context);
				GC.KeepAlive (parameters);
				GC.KeepAlive (callback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming']/class[@name='PlayableAdsLibrary']/method[@name='openAppStore' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='org.json.JSONObject'] and parameter[3][@type='com.facebook.gamingservices.cloudgaming.DaemonRequest.Callback']]"
		[global::Android.Runtime.Register ("openAppStore", "(Landroid/content/Context;Lorg/json/JSONObject;Lcom/facebook/gamingservices/cloudgaming/DaemonRequest$Callback;)V", "")]
		public static unsafe void OpenAppStore (global::Android.Content.Context? context, global::Org.Json.JSONObject? parameters, global::Com.Facebook.Gamingservices.Cloudgaming.DaemonRequest.ICallback? callback)
		{
			// Same shape as MarkGameLoaded; only the Java method in the key differs.
			const string __id = "openAppStore.(Landroid/content/Context;Lorg/json/JSONObject;Lcom/facebook/gamingservices/cloudgaming/DaemonRequest$Callback;)V";
			try {
				// Same slot order: Context, parameters, callback.
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (parameters == null ? IntPtr.Zero : ((global::Java.Lang.Object) parameters).Handle);
				__args [2] = new JniArgumentValue (callback == null ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Keeps context, parameters and callback alive past the Java call. There are no
				// temporary strings to delete.
				GC.KeepAlive (context);
				GC.KeepAlive (parameters);
				GC.KeepAlive (callback);
			}
		}

	}
}
