/*
 * Exposes a Java utility class to C# as static methods. Each wrapper packs its arguments into a
 * stack-allocated JNI argument array and calls a Java static method, looked up by a
 * name-plus-signature key through the shared _members table. It then wraps the returned local
 * reference as a managed object, list, string or primitive. Managed objects are passed as their
 * JNI handles, with null sent as a zero handle, and C# strings become temporary Java strings that
 * are freed in a finally block. GC.KeepAlive in each finally block holds managed arguments until
 * the Java call returns.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Share.Internal {

	/// <summary>
	/// Binds this sealed wrapper to the Java class at the given path. DoNotGenerateAcw=true means
	/// no Java callable wrapper is produced, so the type only fronts an existing Java class.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/facebook/share/internal/ShareInternalUtility", DoNotGenerateAcw=true)]
	public sealed class ShareInternalUtility : Java.Lang.Object {
		/// <summary>
		/// Caches field and method IDs for the Java class, keyed by the __id strings used below.
		/// Every static field read and method call in this type goes through this one table, and
		/// JniPeerMembers hands it to the runtime.
		/// </summary>
		static readonly global::Android.Runtime.XAPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/facebook/share/internal/ShareInternalUtility", typeof (global::Com.Facebook.Share.Internal.ShareInternalUtility));

		[global::Android.Runtime.Register ("INSTANCE")]
		public static global::Com.Facebook.Share.Internal.ShareInternalUtility INSTANCE {
			get {
				// The key is the Java field name, a dot, then its JNI type descriptor. The
				// descriptor must match the Java field exactly, or the lookup fails at run time.
				const string __id = "INSTANCE.Lcom/facebook/share/internal/ShareInternalUtility;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				// Each read fetches the field again and wraps the new local reference.
				// TransferLocalRef lets the wrapper take over and release that reference, so
				// callers must not delete it themselves.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Internal.ShareInternalUtility> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <summary>
		/// Because this is a C# const, its value is copied into calling assemblies at compile time,
		/// and changing it needs those assemblies rebuilt. The Register attribute names the Java
		/// field it mirrors.
		/// </summary>
		[global::Android.Runtime.Register ("MY_STAGING_RESOURCES")]
		public const string MyStagingResources = "me/staging_resources";

		/// <summary>
		/// Mirrors the Java field named in Register as a C# const, so C# code can read the value
		/// without a JNI call.
		/// </summary>
		[global::Android.Runtime.Register ("STAGING_PARAM")]
		public const string StagingParam = "file";

		/// <summary>
		/// JNI class handle for the bound Java class. It hides the base class's class_ref with new
		/// and is read from the cached _members table rather than looked up on each access.
		/// </summary>
		internal static new global::System.IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Lets the base Java.Lang.Object machinery use this type's member table for field access
		/// and method calls made on instances.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, reports the Java class and managed type this wrapper binds.
		/// The base class uses them to decide how calls made through an instance are dispatched.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime, for example by GetObject in INSTANCE, to wrap an existing Java
		/// object. transfer says whether the given reference is taken over. Being internal keeps
		/// outside code from building wrappers from raw handles.
		/// </summary>
		internal ShareInternalUtility (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Passes the story content and the app call id to the Java method of the same name and
		/// returns the Bundle that method builds. What the Bundle holds is decided entirely on the
		/// Java side.
		/// </summary>
		[global::Android.Runtime.Register ("getBackgroundAssetMediaInfo", "(Lcom/facebook/share/model/ShareStoryContent;Ljava/util/UUID;)Landroid/os/Bundle;", "")]
		public static unsafe global::Android.OS.Bundle GetBackgroundAssetMediaInfo (global::Com.Facebook.Share.Model.ShareStoryContent? storyContent, global::Java.Util.UUID? appCallId)
		{
			// The lookup key is the Java method name, a dot, and its JNI signature: here two
			// object parameters and a Bundle return. Every wrapper below uses this format, and the
			// signature must match the Java declaration or the method is not found.
			const string __id = "getBackgroundAssetMediaInfo.(Lcom/facebook/share/model/ShareStoryContent;Ljava/util/UUID;)Landroid/os/Bundle;";
			try {
				// stackalloc keeps the argument array on the stack, which is why the method is
				// unsafe. The array length must equal the parameter count in the signature, two
				// here.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null argument is sent as a zero handle, which the Java method receives as
				// null. The cast to Java.Lang.Object gives access to the Handle property.
				__args [0] = new JniArgumentValue ((storyContent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) storyContent).Handle);
				__args [1] = new JniArgumentValue ((appCallId == null) ? IntPtr.Zero : ((global::Java.Lang.Object) appCallId).Handle);
				// Invokes the static method through the cached method ID. If the Java method
				// throws, the exception surfaces here and the finally block still runs.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Wraps the returned local reference as a Bundle. TransferLocalRef makes the
				// wrapper responsible for releasing the reference, and a Java null comes back as a
				// C# null.
				return global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps both managed wrappers reachable until the Java call has returned. Without
				// this, a collection could finalize them and release their handles while Java is
				// still using them.
				global::System.GC.KeepAlive (storyContent);
				global::System.GC.KeepAlive (appCallId);
			}
		}

		/// <summary>
		/// Returns the android.util.Pair that the Java method builds from the full name. The only
		/// argument is a string, so cleanup here is deleting that Java string rather than calling
		/// GC.KeepAlive.
		/// </summary>
		[global::Android.Runtime.Register ("getFieldNameAndNamespaceFromFullName", "(Ljava/lang/String;)Landroid/util/Pair;", "")]
		public static unsafe global::Android.Util.Pair GetFieldNameAndNamespaceFromFullName (string? fullName)
		{
			const string __id = "getFieldNameAndNamespaceFromFullName.(Ljava/lang/String;)Landroid/util/Pair;";
			// Creates the Java string as a JNI local reference before the try block, so the
			// finally block only ever deletes a reference that was actually created.
			var native_fullName = global::Android.Runtime.JNIEnv.NewString (fullName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_fullName);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Android.Util.Pair> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the temporary Java string whether the call returns or throws. Without
				// this, local references would pile up on a thread that makes many calls without
				// returning to Java.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_fullName);
			}
		}

		/// <summary>
		/// Returns the Java method's list of Bundles for the media content, exposed as
		/// IList&lt;Bundle&gt; instead of a single object.
		/// </summary>
		[global::Android.Runtime.Register ("getMediaInfos", "(Lcom/facebook/share/model/ShareMediaContent;Ljava/util/UUID;)Ljava/util/List;", "")]
		public static unsafe global::System.Collections.Generic.IList<global::Android.OS.Bundle> GetMediaInfos (global::Com.Facebook.Share.Model.ShareMediaContent? mediaContent, global::Java.Util.UUID? appCallId)
		{
			const string __id = "getMediaInfos.(Lcom/facebook/share/model/ShareMediaContent;Ljava/util/UUID;)Ljava/util/List;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((mediaContent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mediaContent).Handle);
				__args [1] = new JniArgumentValue ((appCallId == null) ? IntPtr.Zero : ((global::Java.Lang.Object) appCallId).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// JavaList.FromJniHandle wraps the returned java.util.List so it can be used as an
				// IList. TransferLocalRef again gives ownership of the reference to the wrapper.
				return global::Android.Runtime.JavaList<global::Android.OS.Bundle>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (mediaContent);
				global::System.GC.KeepAlive (appCallId);
			}
		}

		/// <summary>
		/// Asks the Java method for a string taken from a result Bundle. The answer comes back as a
		/// Java string and is converted to a C# string.
		/// </summary>
		[global::Android.Runtime.Register ("getNativeDialogCompletionGesture", "(Landroid/os/Bundle;)Ljava/lang/String;", "")]
		public static unsafe string? GetNativeDialogCompletionGesture (global::Android.OS.Bundle? result)
		{
			const string __id = "getNativeDialogCompletionGesture.(Landroid/os/Bundle;)Ljava/lang/String;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((result == null) ? IntPtr.Zero : ((global::Java.Lang.Object) result).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// JNIEnv.GetString converts the returned Java string to a C# string. With
				// TransferLocalRef it also releases the local reference, and a zero handle becomes
				// null.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (result);
			}
		}

		/// <summary>
		/// Follows the same pattern as GetMediaInfos, except that the list elements are strings and
		/// the list itself is declared nullable.
		/// </summary>
		[global::Android.Runtime.Register ("getPhotoUrls", "(Lcom/facebook/share/model/SharePhotoContent;Ljava/util/UUID;)Ljava/util/List;", "")]
		public static unsafe global::System.Collections.Generic.IList<string?>? GetPhotoUrls (global::Com.Facebook.Share.Model.SharePhotoContent? photoContent, global::Java.Util.UUID? appCallId)
		{
			const string __id = "getPhotoUrls.(Lcom/facebook/share/model/SharePhotoContent;Ljava/util/UUID;)Ljava/util/List;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((photoContent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) photoContent).Handle);
				__args [1] = new JniArgumentValue ((appCallId == null) ? IntPtr.Zero : ((global::Java.Lang.Object) appCallId).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Elements are read as C# strings through JavaList<string?>, so individual entries
				// may be null, matching the element annotation.
				return global::Android.Runtime.JavaList<string?>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (photoContent);
				global::System.GC.KeepAlive (appCallId);
			}
		}

		/// <summary>
		/// Has the same shape as GetNativeDialogCompletionGesture, one Bundle in and one string
		/// out, but calls a different Java method.
		/// </summary>
		[global::Android.Runtime.Register ("getShareDialogPostId", "(Landroid/os/Bundle;)Ljava/lang/String;", "")]
		public static unsafe string? GetShareDialogPostId (global::Android.OS.Bundle? result)
		{
			const string __id = "getShareDialogPostId.(Landroid/os/Bundle;)Ljava/lang/String;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((result == null) ? IntPtr.Zero : ((global::Java.Lang.Object) result).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (result);
			}
		}

		/// <summary>
		/// Wraps the C# callback in a ResultProcessor built on the Java side. The returned object
		/// has the type that HandleActivityResult below expects as its last argument.
		/// </summary>
		[global::Android.Runtime.Register ("getShareResultProcessor", "(Lcom/facebook/FacebookCallback;)Lcom/facebook/share/internal/ResultProcessor;", "")]
		public static unsafe global::Com.Facebook.Share.Internal.ResultProcessor? GetShareResultProcessor (global::Com.Facebook.IFacebookCallback? callback)
		{
			const string __id = "getShareResultProcessor.(Lcom/facebook/FacebookCallback;)Lcom/facebook/share/internal/ResultProcessor;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The callback type is an interface, so the implementation is cast to
				// Java.Lang.Object to reach its handle. An implementation that does not derive
				// from Java.Lang.Object makes this cast throw InvalidCastException.
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Share.Internal.ResultProcessor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// Takes the same two arguments as GetBackgroundAssetMediaInfo and also returns a Bundle,
		/// but from a different Java method. The result is a Bundle, not a string.
		/// </summary>
		[global::Android.Runtime.Register ("getStickerUrl", "(Lcom/facebook/share/model/ShareStoryContent;Ljava/util/UUID;)Landroid/os/Bundle;", "")]
		public static unsafe global::Android.OS.Bundle GetStickerUrl (global::Com.Facebook.Share.Model.ShareStoryContent? storyContent, global::Java.Util.UUID? appCallId)
		{
			const string __id = "getStickerUrl.(Lcom/facebook/share/model/ShareStoryContent;Ljava/util/UUID;)Landroid/os/Bundle;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((storyContent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) storyContent).Handle);
				__args [1] = new JniArgumentValue ((appCallId == null) ? IntPtr.Zero : ((global::Java.Lang.Object) appCallId).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (storyContent);
				global::System.GC.KeepAlive (appCallId);
			}
		}

		/// <summary>
		/// Passes the camera effect content and the app call id. The returned Bundle is wrapped
		/// straight from the Java method's result.
		/// </summary>
		[global::Android.Runtime.Register ("getTextureUrlBundle", "(Lcom/facebook/share/model/ShareCameraEffectContent;Ljava/util/UUID;)Landroid/os/Bundle;", "")]
		public static unsafe global::Android.OS.Bundle GetTextureUrlBundle (global::Com.Facebook.Share.Model.ShareCameraEffectContent? cameraEffectContent, global::Java.Util.UUID? appCallId)
		{
			const string __id = "getTextureUrlBundle.(Lcom/facebook/share/model/ShareCameraEffectContent;Ljava/util/UUID;)Landroid/os/Bundle;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((cameraEffectContent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cameraEffectContent).Handle);
				__args [1] = new JniArgumentValue ((appCallId == null) ? IntPtr.Zero : ((global::Java.Lang.Object) appCallId).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (cameraEffectContent);
				global::System.GC.KeepAlive (appCallId);
			}
		}

		/// <summary>
		/// One Uri in, one string out, with the extension worked out by the Java method. A null
		/// Java result becomes a null C# string.
		/// </summary>
		[global::Android.Runtime.Register ("getUriExtension", "(Landroid/net/Uri;)Ljava/lang/String;", "")]
		public static unsafe string? GetUriExtension (global::Android.Net.Uri? uri)
		{
			const string __id = "getUriExtension.(Landroid/net/Uri;)Ljava/lang/String;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((uri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) uri).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (uri);
			}
		}

		/// <summary>
		/// Unlike the Bundle-returning methods above, returns a single string for the given video
		/// content and app call id.
		/// </summary>
		[global::Android.Runtime.Register ("getVideoUrl", "(Lcom/facebook/share/model/ShareVideoContent;Ljava/util/UUID;)Ljava/lang/String;", "")]
		public static unsafe string? GetVideoUrl (global::Com.Facebook.Share.Model.ShareVideoContent? videoContent, global::Java.Util.UUID? appCallId)
		{
			const string __id = "getVideoUrl.(Lcom/facebook/share/model/ShareVideoContent;Ljava/util/UUID;)Ljava/lang/String;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((videoContent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) videoContent).Handle);
				__args [1] = new JniArgumentValue ((appCallId == null) ? IntPtr.Zero : ((global::Java.Lang.Object) appCallId).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (videoContent);
				global::System.GC.KeepAlive (appCallId);
			}
		}

		/// <summary>
		/// Forwards an activity result to the Java method together with a ResultProcessor, such as
		/// one from GetShareResultProcessor, and returns the Java boolean unchanged.
		/// </summary>
		[global::Android.Runtime.Register ("handleActivityResult", "(IILandroid/content/Intent;Lcom/facebook/share/internal/ResultProcessor;)Z", "")]
		public static unsafe bool HandleActivityResult (int requestCode, int resultCode, global::Android.Content.Intent? data, global::Com.Facebook.Share.Internal.ResultProcessor? resultProcessor)
		{
			const string __id = "handleActivityResult.(IILandroid/content/Intent;Lcom/facebook/share/internal/ResultProcessor;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				// For the signature (IILandroid/content/Intent;...)Z, the four slots are
				// requestCode, resultCode, data and resultProcessor, in that order. The two ints
				// go in by value, so only the object arguments need KeepAlive in the finally
				// block.
				__args [0] = new JniArgumentValue (requestCode);
				__args [1] = new JniArgumentValue (resultCode);
				__args [2] = new JniArgumentValue ((data == null) ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
				__args [3] = new JniArgumentValue ((resultProcessor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) resultProcessor).Handle);
				// InvokeBooleanMethod returns the primitive value directly, so there is no
				// reference to wrap or release.
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (resultProcessor);
			}
		}

		/// <summary>
		/// Passes the callback and an error message to the Java method. The message travels as a
		/// temporary Java string.
		/// </summary>
		[global::Android.Runtime.Register ("invokeCallbackWithError", "(Lcom/facebook/FacebookCallback;Ljava/lang/String;)V", "")]
		public static unsafe void InvokeCallbackWithError (global::Com.Facebook.IFacebookCallback? callback, string? error)
		{
			const string __id = "invokeCallbackWithError.(Lcom/facebook/FacebookCallback;Ljava/lang/String;)V";
			var native_error = global::Android.Runtime.JNIEnv.NewString (error);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				__args [1] = new JniArgumentValue (native_error);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Deletes the string reference, then keeps the callback alive. Both steps run
				// after the Java call has returned or thrown.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_error);
				global::System.GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// Sends a Java exception object instead of a message text.
		/// </summary>
		[global::Android.Runtime.Register ("invokeCallbackWithException", "(Lcom/facebook/FacebookCallback;Ljava/lang/Exception;)V", "")]
		public static unsafe void InvokeCallbackWithException (global::Com.Facebook.IFacebookCallback? callback, global::Java.Lang.Exception? exception)
		{
			const string __id = "invokeCallbackWithException.(Lcom/facebook/FacebookCallback;Ljava/lang/Exception;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// The exception is cast to Java.Lang.Throwable to reach its handle. A null
				// exception is sent as a zero handle.
				__args [1] = new JniArgumentValue ((exception == null) ? IntPtr.Zero : ((global::Java.Lang.Throwable) exception).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (callback);
				global::System.GC.KeepAlive (exception);
			}
		}

		/// <summary>
		/// Takes three arguments: the callback, the post id as a temporary Java string, and a
		/// response object passed by handle. In the finally block the string reference is freed and
		/// the other two arguments are kept alive.
		/// </summary>
		[global::Android.Runtime.Register ("invokeCallbackWithResults", "(Lcom/facebook/FacebookCallback;Ljava/lang/String;Lcom/facebook/GraphResponse;)V", "")]
		public static unsafe void InvokeCallbackWithResults (global::Com.Facebook.IFacebookCallback? callback, string? postId, global::Com.Facebook.GraphResponse? graphResponse)
		{
			const string __id = "invokeCallbackWithResults.(Lcom/facebook/FacebookCallback;Ljava/lang/String;Lcom/facebook/GraphResponse;)V";
			var native_postId = global::Android.Runtime.JNIEnv.NewString (postId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				__args [1] = new JniArgumentValue (native_postId);
				__args [2] = new JniArgumentValue ((graphResponse == null) ? IntPtr.Zero : ((global::Java.Lang.Object) graphResponse).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_postId);
				global::System.GC.KeepAlive (callback);
				global::System.GC.KeepAlive (graphResponse);
			}
		}

		/// <summary>
		/// Passes only the callback. What cancel notification it receives is decided by the Java
		/// method.
		/// </summary>
		[global::Android.Runtime.Register ("invokeOnCancelCallback", "(Lcom/facebook/FacebookCallback;)V", "")]
		public static unsafe void InvokeOnCancelCallback (global::Com.Facebook.IFacebookCallback? callback)
		{
			const string __id = "invokeOnCancelCallback.(Lcom/facebook/FacebookCallback;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// This is the first of three InvokeOnErrorCallback overloads. C# picks one by argument
		/// types, and each overload carries its own __id, so the matching Java overload is called.
		/// This one sends an exception object.
		/// </summary>
		[global::Android.Runtime.Register ("invokeOnErrorCallback", "(Lcom/facebook/FacebookCallback;Lcom/facebook/FacebookException;)V", "")]
		public static unsafe void InvokeOnErrorCallback (global::Com.Facebook.IFacebookCallback? callback, global::Com.Facebook.FacebookException? ex)
		{
			const string __id = "invokeOnErrorCallback.(Lcom/facebook/FacebookCallback;Lcom/facebook/FacebookException;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				__args [1] = new JniArgumentValue ((ex == null) ? IntPtr.Zero : ((global::Java.Lang.Throwable) ex).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (callback);
				global::System.GC.KeepAlive (ex);
			}
		}

		/// <summary>
		/// This overload sends a response object and a message. The message is converted to a Java
		/// string and deleted in the finally block.
		/// </summary>
		[global::Android.Runtime.Register ("invokeOnErrorCallback", "(Lcom/facebook/FacebookCallback;Lcom/facebook/GraphResponse;Ljava/lang/String;)V", "")]
		public static unsafe void InvokeOnErrorCallback (global::Com.Facebook.IFacebookCallback? callback, global::Com.Facebook.GraphResponse? response, string? message)
		{
			const string __id = "invokeOnErrorCallback.(Lcom/facebook/FacebookCallback;Lcom/facebook/GraphResponse;Ljava/lang/String;)V";
			var native_message = global::Android.Runtime.JNIEnv.NewString (message);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				__args [1] = new JniArgumentValue ((response == null) ? IntPtr.Zero : ((global::Java.Lang.Object) response).Handle);
				__args [2] = new JniArgumentValue (native_message);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_message);
				global::System.GC.KeepAlive (callback);
				global::System.GC.KeepAlive (response);
			}
		}

		/// <summary>
		/// This overload sends only a message. A string argument selects it, but a bare null as the
		/// second argument is ambiguous with the exception overload at compile time, so it needs a
		/// cast such as (string?)null.
		/// </summary>
		[global::Android.Runtime.Register ("invokeOnErrorCallback", "(Lcom/facebook/FacebookCallback;Ljava/lang/String;)V", "")]
		public static unsafe void InvokeOnErrorCallback (global::Com.Facebook.IFacebookCallback? callback, string? message)
		{
			const string __id = "invokeOnErrorCallback.(Lcom/facebook/FacebookCallback;Ljava/lang/String;)V";
			var native_message = global::Android.Runtime.JNIEnv.NewString (message);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				__args [1] = new JniArgumentValue (native_message);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_message);
				global::System.GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// Sends the callback and a post id string only. Compare InvokeCallbackWithResults, which
		/// also sends a response object.
		/// </summary>
		[global::Android.Runtime.Register ("invokeOnSuccessCallback", "(Lcom/facebook/FacebookCallback;Ljava/lang/String;)V", "")]
		public static unsafe void InvokeOnSuccessCallback (global::Com.Facebook.IFacebookCallback? callback, string? postId)
		{
			const string __id = "invokeOnSuccessCallback.(Lcom/facebook/FacebookCallback;Ljava/lang/String;)V";
			var native_postId = global::Android.Runtime.JNIEnv.NewString (postId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				__args [1] = new JniArgumentValue (native_postId);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_postId);
				global::System.GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// Returns the request object that the Java method builds from an access token, an
		/// in-memory Bitmap and a completion callback.
		/// </summary>
		[global::Android.Runtime.Register ("newUploadStagingResourceWithImageRequest", "(Lcom/facebook/AccessToken;Landroid/graphics/Bitmap;Lcom/facebook/GraphRequest$Callback;)Lcom/facebook/GraphRequest;", "")]
		public static unsafe global::Com.Facebook.GraphRequest NewUploadStagingResourceWithImageRequest (global::Com.Facebook.AccessToken? accessToken, global::Android.Graphics.Bitmap? image, global::Com.Facebook.GraphRequest.ICallback? callback)
		{
			const string __id = "newUploadStagingResourceWithImageRequest.(Lcom/facebook/AccessToken;Landroid/graphics/Bitmap;Lcom/facebook/GraphRequest$Callback;)Lcom/facebook/GraphRequest;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((accessToken == null) ? IntPtr.Zero : ((global::Java.Lang.Object) accessToken).Handle);
				__args [1] = new JniArgumentValue ((image == null) ? IntPtr.Zero : ((global::Java.Lang.Object) image).Handle);
				__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.GraphRequest> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (accessToken);
				global::System.GC.KeepAlive (image);
				global::System.GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// Calls the same Java method name with a Uri for the image. The Uri in the __id signature
		/// selects the matching Java overload.
		/// </summary>
		[global::Android.Runtime.Register ("newUploadStagingResourceWithImageRequest", "(Lcom/facebook/AccessToken;Landroid/net/Uri;Lcom/facebook/GraphRequest$Callback;)Lcom/facebook/GraphRequest;", "")]
		public static unsafe global::Com.Facebook.GraphRequest NewUploadStagingResourceWithImageRequest (global::Com.Facebook.AccessToken? accessToken, global::Android.Net.Uri? imageUri, global::Com.Facebook.GraphRequest.ICallback? callback)
		{
			const string __id = "newUploadStagingResourceWithImageRequest.(Lcom/facebook/AccessToken;Landroid/net/Uri;Lcom/facebook/GraphRequest$Callback;)Lcom/facebook/GraphRequest;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((accessToken == null) ? IntPtr.Zero : ((global::Java.Lang.Object) accessToken).Handle);
				__args [1] = new JniArgumentValue ((imageUri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) imageUri).Handle);
				__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.GraphRequest> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (accessToken);
				global::System.GC.KeepAlive (imageUri);
				global::System.GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// This third overload takes a java.io.File. Passing a bare null as the second argument is
		/// ambiguous among the Bitmap, Uri and File overloads, so it needs a cast.
		/// </summary>
		[global::Android.Runtime.Register ("newUploadStagingResourceWithImageRequest", "(Lcom/facebook/AccessToken;Ljava/io/File;Lcom/facebook/GraphRequest$Callback;)Lcom/facebook/GraphRequest;", "")]
		public static unsafe global::Com.Facebook.GraphRequest NewUploadStagingResourceWithImageRequest (global::Com.Facebook.AccessToken? accessToken, global::Java.IO.File? file, global::Com.Facebook.GraphRequest.ICallback? callback)
		{
			const string __id = "newUploadStagingResourceWithImageRequest.(Lcom/facebook/AccessToken;Ljava/io/File;Lcom/facebook/GraphRequest$Callback;)Lcom/facebook/GraphRequest;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((accessToken == null) ? IntPtr.Zero : ((global::Java.Lang.Object) accessToken).Handle);
				__args [1] = new JniArgumentValue ((file == null) ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.GraphRequest> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (accessToken);
				global::System.GC.KeepAlive (file);
				global::System.GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// Hands the request code, the callback manager and the callback to the Java method. The
		/// request code is passed as a plain int.
		/// </summary>
		[global::Android.Runtime.Register ("registerSharerCallback", "(ILcom/facebook/CallbackManager;Lcom/facebook/FacebookCallback;)V", "")]
		public static unsafe void RegisterSharerCallback (int requestCode, global::Com.Facebook.ICallbackManager? callbackManager, global::Com.Facebook.IFacebookCallback? callback)
		{
			const string __id = "registerSharerCallback.(ILcom/facebook/CallbackManager;Lcom/facebook/FacebookCallback;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (requestCode);
				__args [1] = new JniArgumentValue ((callbackManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callbackManager).Handle);
				__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (callbackManager);
				global::System.GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// The only argument is an int, so there is no try/finally: no Java string to delete and no
		/// managed object to keep alive.
		/// </summary>
		[global::Android.Runtime.Register ("registerStaticShareCallback", "(I)V", "")]
		public static unsafe void RegisterStaticShareCallback (int requestCode)
		{
			const string __id = "registerStaticShareCallback.(I)V";
			// One slot holds the single int. The stack-allocated array needs no freeing when the
			// method returns.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (requestCode);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}

		/// <summary>
		/// Passes a JSONArray and the flag to the Java method and wraps the JSONArray it returns.
		/// </summary>
		[global::Android.Runtime.Register ("removeNamespacesFromOGJsonArray", "(Lorg/json/JSONArray;Z)Lorg/json/JSONArray;", "")]
		public static unsafe global::Org.Json.JSONArray RemoveNamespacesFromOGJsonArray (global::Org.Json.JSONArray jsonArray, bool requireNamespace)
		{
			const string __id = "removeNamespacesFromOGJsonArray.(Lorg/json/JSONArray;Z)Lorg/json/JSONArray;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((jsonArray == null) ? IntPtr.Zero : ((global::Java.Lang.Object) jsonArray).Handle);
				// The bool goes in by value as a JNI boolean, matching the Z in the signature.
				__args [1] = new JniArgumentValue (requireNamespace);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (jsonArray);
			}
		}

		/// <summary>
		/// Counterpart of the array method for objects: a JSONObject and the flag go in, and a
		/// JSONObject, possibly null, comes out.
		/// </summary>
		[global::Android.Runtime.Register ("removeNamespacesFromOGJsonObject", "(Lorg/json/JSONObject;Z)Lorg/json/JSONObject;", "")]
		public static unsafe global::Org.Json.JSONObject? RemoveNamespacesFromOGJsonObject (global::Org.Json.JSONObject? jsonObject, bool requireNamespace)
		{
			const string __id = "removeNamespacesFromOGJsonObject.(Lorg/json/JSONObject;Z)Lorg/json/JSONObject;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((jsonObject == null) ? IntPtr.Zero : ((global::Java.Lang.Object) jsonObject).Handle);
				__args [1] = new JniArgumentValue (requireNamespace);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (jsonObject);
			}
		}

	}
}
