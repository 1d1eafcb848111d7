/*
 * Wraps a Java class so managed code can create it from an Android Context and call its six
 * uploadToMediaLibrary overloads. Each overload takes a caption string, an image as a Bitmap, Uri
 * or File, and a boolean, and optionally a GraphRequest callback. Calls made from C# go through
 * the public virtual methods, which pack the arguments into JNI values and invoke the Java method
 * through the shared _members table. Calls that Java makes into a managed subclass's override come
 * back through the static n_ methods. Java finds those through the handler getters named in each
 * Register attribute.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Gamingservices {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='GamingImageUploader']"
	[global::Android.Runtime.Register ("com/facebook/gamingservices/GamingImageUploader", DoNotGenerateAcw=true)]
	public class GamingImageUploader : global::Java.Lang.Object {
		/// <summary>
		/// Binds this managed type to its JNI class name. It caches the class reference and the
		/// method IDs looked up from each __id string, and every property and method below goes
		/// through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/gamingservices/GamingImageUploader", typeof (GamingImageUploader));

		/// <summary>
		/// JNI class handle for other bindings in the assembly that need this Java class. It is
		/// resolved through _members and not stored separately.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// These three overrides hand the Java.Lang.Object base the shared member table, the JNI
		/// class handle and the managed type of this class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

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
		/// Used when wrapping a Java object that already exists. The transfer value tells the base
		/// whether to take over the passed reference or leave it to the caller.
		/// </summary>
		protected GamingImageUploader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='GamingImageUploader']/constructor[@name='GamingImageUploader' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe GamingImageUploader (global::Android.Content.Context? context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// JNI constructor signature: one Context argument and the void return that JNI
			// requires of constructors.
			const string __id = "(Landroid/content/Context;)V";

			// A handle that is already set means a Java object is attached to this wrapper, so
			// returning keeps that object instead of creating a second one.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// A one-slot argument array on the stack avoids a heap allocation. A null context
				// is passed as IntPtr.Zero, which Java receives as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Passing GetType() instead of this class lets a managed subclass be constructed
				// through its own Java type.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				// The new object arrives as a local reference, and TransferLocalRef makes this
				// wrapper take it over. SetHandle must run before FinishCreateInstance, which
				// works on this wrapper's handle.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Only the raw handle of context was copied into the argument array, so its
				// wrapper is kept reachable until the Java constructor has run.
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed callback. It is created once on first request
		/// and reused after that.
		/// </summary>
		static Delegate cb_uploadToMediaLibrary_Ljava_lang_String_Landroid_graphics_Bitmap_Z;
#pragma warning disable 0169
		/// <summary>
		/// Nothing calls this getter directly. It is reached by the name given in the Register
		/// attribute on the matching overload, which is why warning 0169 is switched off around it.
		/// </summary>
		static Delegate GetUploadToMediaLibrary_Ljava_lang_String_Landroid_graphics_Bitmap_ZHandler ()
		{
			if (cb_uploadToMediaLibrary_Ljava_lang_String_Landroid_graphics_Bitmap_Z is null)
				cb_uploadToMediaLibrary_Ljava_lang_String_Landroid_graphics_Bitmap_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZ_V) n_UploadToMediaLibrary_Ljava_lang_String_Landroid_graphics_Bitmap_Z);
			return cb_uploadToMediaLibrary_Ljava_lang_String_Landroid_graphics_Bitmap_Z;
		}

		/// <summary>
		/// Runs when Java calls this method on an object whose managed type overrides it. It looks
		/// up the managed peer and converts each argument with DoNotTransfer, because the
		/// references belong to the Java caller. It then calls the virtual method so the override
		/// runs.
		/// </summary>
		static void n_UploadToMediaLibrary_Ljava_lang_String_Landroid_graphics_Bitmap_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_caption, IntPtr native_imageBitmap, bool shouldLaunchMediaDialog)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Gamingservices.GamingImageUploader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var caption = global::Android.Runtime.JNIEnv.GetString (native_caption, JniHandleOwnership.DoNotTransfer)!;
			var imageBitmap = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_imageBitmap, JniHandleOwnership.DoNotTransfer);
			__this.UploadToMediaLibrary (caption, imageBitmap, shouldLaunchMediaDialog);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='GamingImageUploader']/method[@name='uploadToMediaLibrary' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.Bitmap'] and parameter[3][@type='boolean']]"
		[Register ("uploadToMediaLibrary", "(Ljava/lang/String;Landroid/graphics/Bitmap;Z)V", "GetUploadToMediaLibrary_Ljava_lang_String_Landroid_graphics_Bitmap_ZHandler")]
		public virtual unsafe void UploadToMediaLibrary (string? caption, global::Android.Graphics.Bitmap? imageBitmap, bool shouldLaunchMediaDialog)
		{
			// The id is the Java method name and its JNI signature joined by a dot. For example,
			// String, Bitmap and boolean map to Ljava/lang/String;, Landroid/graphics/Bitmap; and
			// Z, and the trailing V means void.
			const string __id = "uploadToMediaLibrary.(Ljava/lang/String;Landroid/graphics/Bitmap;Z)V";
			// The caption is copied into a new Java string held as a local reference. The finally
			// block deletes it whether or not the call throws.
			IntPtr native_caption = JNIEnv.NewString (caption);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_caption);
				// A null object argument is passed as IntPtr.Zero, which Java receives as null.
				__args [1] = new JniArgumentValue ((imageBitmap == null) ? IntPtr.Zero : ((global::Java.Lang.Object) imageBitmap).Handle);
				__args [2] = new JniArgumentValue (shouldLaunchMediaDialog);
				// For an instance of exactly this type this is a normal virtual Java call. For a
				// managed subclass it calls this class's Java method non-virtually, so an override
				// that calls base does not loop back into itself.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_caption);
				// Only the bitmap's handle was copied, so its wrapper is kept alive until the Java
				// call returns. The caption needs no such step because its reference is owned and
				// deleted here.
				global::System.GC.KeepAlive (imageBitmap);
			}
		}

		/// <summary>
		/// Same lazy caching as the first overload, for the variant that also takes a callback.
		/// </summary>
		static Delegate cb_uploadToMediaLibrary_Ljava_lang_String_Landroid_graphics_Bitmap_ZLcom_facebook_GraphRequest_Callback_;
#pragma warning disable 0169
		static Delegate GetUploadToMediaLibrary_Ljava_lang_String_Landroid_graphics_Bitmap_ZLcom_facebook_GraphRequest_Callback_Handler ()
		{
			if (cb_uploadToMediaLibrary_Ljava_lang_String_Landroid_graphics_Bitmap_ZLcom_facebook_GraphRequest_Callback_ is null)
				cb_uploadToMediaLibrary_Ljava_lang_String_Landroid_graphics_Bitmap_ZLcom_facebook_GraphRequest_Callback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZL_V) n_UploadToMediaLibrary_Ljava_lang_String_Landroid_graphics_Bitmap_ZLcom_facebook_GraphRequest_Callback_);
			return cb_uploadToMediaLibrary_Ljava_lang_String_Landroid_graphics_Bitmap_ZLcom_facebook_GraphRequest_Callback_;
		}

		static void n_UploadToMediaLibrary_Ljava_lang_String_Landroid_graphics_Bitmap_ZLcom_facebook_GraphRequest_Callback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_caption, IntPtr native_imageBitmap, bool shouldLaunchMediaDialog, IntPtr native__callback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Gamingservices.GamingImageUploader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var caption = global::Android.Runtime.JNIEnv.GetString (native_caption, JniHandleOwnership.DoNotTransfer)!;
			var imageBitmap = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_imageBitmap, JniHandleOwnership.DoNotTransfer);
			// The callback is converted to its interface type, so Java and managed implementations
			// both reach the override as ICallback.
			var _callback = global::Java.Lang.Object.GetObject<global::Com.Facebook.GraphRequest.ICallback> (native__callback, JniHandleOwnership.DoNotTransfer)!;
			__this.UploadToMediaLibrary (caption, imageBitmap, shouldLaunchMediaDialog, _callback);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='GamingImageUploader']/method[@name='uploadToMediaLibrary' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.Bitmap'] and parameter[3][@type='boolean'] and parameter[4][@type='com.facebook.GraphRequest.Callback']]"
		[Register ("uploadToMediaLibrary", "(Ljava/lang/String;Landroid/graphics/Bitmap;ZLcom/facebook/GraphRequest$Callback;)V", "GetUploadToMediaLibrary_Ljava_lang_String_Landroid_graphics_Bitmap_ZLcom_facebook_GraphRequest_Callback_Handler")]
		public virtual unsafe void UploadToMediaLibrary (string? caption, global::Android.Graphics.Bitmap? imageBitmap, bool shouldLaunchMediaDialog, global::Com.Facebook.GraphRequest.ICallback? callback)
		{
			// This id differs from the three-argument one only by the trailing
			// GraphRequest$Callback type. The dollar sign is JNI's form for a nested Java type.
			const string __id = "uploadToMediaLibrary.(Ljava/lang/String;Landroid/graphics/Bitmap;ZLcom/facebook/GraphRequest$Callback;)V";
			IntPtr native_caption = JNIEnv.NewString (caption);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_caption);
				__args [1] = new JniArgumentValue ((imageBitmap == null) ? IntPtr.Zero : ((global::Java.Lang.Object) imageBitmap).Handle);
				__args [2] = new JniArgumentValue (shouldLaunchMediaDialog);
				// A null callback goes to Java as null, the same way a missing image does.
				__args [3] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_caption);
				global::System.GC.KeepAlive (imageBitmap);
				// Both object arguments were passed as raw handles, so both wrappers are kept
				// alive until the call returns.
				global::System.GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// The Uri overloads follow the same pattern as the Bitmap ones. Only the second argument's
		/// type and its part of the signature differ.
		/// </summary>
		static Delegate cb_uploadToMediaLibrary_Ljava_lang_String_Landroid_net_Uri_Z;
#pragma warning disable 0169
		static Delegate GetUploadToMediaLibrary_Ljava_lang_String_Landroid_net_Uri_ZHandler ()
		{
			if (cb_uploadToMediaLibrary_Ljava_lang_String_Landroid_net_Uri_Z is null)
				cb_uploadToMediaLibrary_Ljava_lang_String_Landroid_net_Uri_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZ_V) n_UploadToMediaLibrary_Ljava_lang_String_Landroid_net_Uri_Z);
			return cb_uploadToMediaLibrary_Ljava_lang_String_Landroid_net_Uri_Z;
		}

		static void n_UploadToMediaLibrary_Ljava_lang_String_Landroid_net_Uri_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_caption, IntPtr native_imageUri, bool shouldLaunchMediaDialog)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Gamingservices.GamingImageUploader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var caption = global::Android.Runtime.JNIEnv.GetString (native_caption, JniHandleOwnership.DoNotTransfer)!;
			// A null image reference from Java reaches the override as a null Uri.
			var imageUri = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_imageUri, JniHandleOwnership.DoNotTransfer);
			__this.UploadToMediaLibrary (caption, imageUri, shouldLaunchMediaDialog);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='GamingImageUploader']/method[@name='uploadToMediaLibrary' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.net.Uri'] and parameter[3][@type='boolean']]"
		[Register ("uploadToMediaLibrary", "(Ljava/lang/String;Landroid/net/Uri;Z)V", "GetUploadToMediaLibrary_Ljava_lang_String_Landroid_net_Uri_ZHandler")]
		public virtual unsafe void UploadToMediaLibrary (string? caption, global::Android.Net.Uri? imageUri, bool shouldLaunchMediaDialog)
		{
			// Landroid/net/Uri; in the signature selects the Uri overload on the Java side. The
			// method ID is looked up from this string, so it must match the Java declaration
			// exactly.
			const string __id = "uploadToMediaLibrary.(Ljava/lang/String;Landroid/net/Uri;Z)V";
			IntPtr native_caption = JNIEnv.NewString (caption);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_caption);
				__args [1] = new JniArgumentValue ((imageUri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) imageUri).Handle);
				__args [2] = new JniArgumentValue (shouldLaunchMediaDialog);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_caption);
				// Keeps the Uri wrapper alive across the call, as with the bitmap.
				global::System.GC.KeepAlive (imageUri);
			}
		}

		static Delegate cb_uploadToMediaLibrary_Ljava_lang_String_Landroid_net_Uri_ZLcom_facebook_GraphRequest_Callback_;
#pragma warning disable 0169
		static Delegate GetUploadToMediaLibrary_Ljava_lang_String_Landroid_net_Uri_ZLcom_facebook_GraphRequest_Callback_Handler ()
		{
			if (cb_uploadToMediaLibrary_Ljava_lang_String_Landroid_net_Uri_ZLcom_facebook_GraphRequest_Callback_ is null)
				cb_uploadToMediaLibrary_Ljava_lang_String_Landroid_net_Uri_ZLcom_facebook_GraphRequest_Callback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZL_V) n_UploadToMediaLibrary_Ljava_lang_String_Landroid_net_Uri_ZLcom_facebook_GraphRequest_Callback_);
			return cb_uploadToMediaLibrary_Ljava_lang_String_Landroid_net_Uri_ZLcom_facebook_GraphRequest_Callback_;
		}

		static void n_UploadToMediaLibrary_Ljava_lang_String_Landroid_net_Uri_ZLcom_facebook_GraphRequest_Callback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_caption, IntPtr native_imageUri, bool shouldLaunchMediaDialog, IntPtr native__callback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Gamingservices.GamingImageUploader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var caption = global::Android.Runtime.JNIEnv.GetString (native_caption, JniHandleOwnership.DoNotTransfer)!;
			var imageUri = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_imageUri, JniHandleOwnership.DoNotTransfer);
			var _callback = global::Java.Lang.Object.GetObject<global::Com.Facebook.GraphRequest.ICallback> (native__callback, JniHandleOwnership.DoNotTransfer)!;
			__this.UploadToMediaLibrary (caption, imageUri, shouldLaunchMediaDialog, _callback);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='GamingImageUploader']/method[@name='uploadToMediaLibrary' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.net.Uri'] and parameter[3][@type='boolean'] and parameter[4][@type='com.facebook.GraphRequest.Callback']]"
		[Register ("uploadToMediaLibrary", "(Ljava/lang/String;Landroid/net/Uri;ZLcom/facebook/GraphRequest$Callback;)V", "GetUploadToMediaLibrary_Ljava_lang_String_Landroid_net_Uri_ZLcom_facebook_GraphRequest_Callback_Handler")]
		public virtual unsafe void UploadToMediaLibrary (string? caption, global::Android.Net.Uri? imageUri, bool shouldLaunchMediaDialog, global::Com.Facebook.GraphRequest.ICallback? callback)
		{
			// Four-argument Uri variant, with the callback handle in the fourth slot.
			const string __id = "uploadToMediaLibrary.(Ljava/lang/String;Landroid/net/Uri;ZLcom/facebook/GraphRequest$Callback;)V";
			IntPtr native_caption = JNIEnv.NewString (caption);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_caption);
				__args [1] = new JniArgumentValue ((imageUri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) imageUri).Handle);
				__args [2] = new JniArgumentValue (shouldLaunchMediaDialog);
				__args [3] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_caption);
				global::System.GC.KeepAlive (imageUri);
				global::System.GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// The File overloads repeat the same pattern with java.io.File as the image argument.
		/// </summary>
		static Delegate cb_uploadToMediaLibrary_Ljava_lang_String_Ljava_io_File_Z;
#pragma warning disable 0169
		static Delegate GetUploadToMediaLibrary_Ljava_lang_String_Ljava_io_File_ZHandler ()
		{
			if (cb_uploadToMediaLibrary_Ljava_lang_String_Ljava_io_File_Z is null)
				cb_uploadToMediaLibrary_Ljava_lang_String_Ljava_io_File_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZ_V) n_UploadToMediaLibrary_Ljava_lang_String_Ljava_io_File_Z);
			return cb_uploadToMediaLibrary_Ljava_lang_String_Ljava_io_File_Z;
		}

		static void n_UploadToMediaLibrary_Ljava_lang_String_Ljava_io_File_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_caption, IntPtr native_imageFile, bool shouldLaunchMediaDialog)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Gamingservices.GamingImageUploader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var caption = global::Android.Runtime.JNIEnv.GetString (native_caption, JniHandleOwnership.DoNotTransfer)!;
			var imageFile = global::Java.Lang.Object.GetObject<global::Java.IO.File> (native_imageFile, JniHandleOwnership.DoNotTransfer);
			__this.UploadToMediaLibrary (caption, imageFile, shouldLaunchMediaDialog);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='GamingImageUploader']/method[@name='uploadToMediaLibrary' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.io.File'] and parameter[3][@type='boolean']]"
		[Register ("uploadToMediaLibrary", "(Ljava/lang/String;Ljava/io/File;Z)V", "GetUploadToMediaLibrary_Ljava_lang_String_Ljava_io_File_ZHandler")]
		public virtual unsafe void UploadToMediaLibrary (string? caption, global::Java.IO.File? imageFile, bool shouldLaunchMediaDialog)
		{
			// Ljava/io/File; picks the File overload. Java reads the argument slots by position,
			// so their order must follow this signature.
			const string __id = "uploadToMediaLibrary.(Ljava/lang/String;Ljava/io/File;Z)V";
			IntPtr native_caption = JNIEnv.NewString (caption);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_caption);
				__args [1] = new JniArgumentValue ((imageFile == null) ? IntPtr.Zero : ((global::Java.Lang.Object) imageFile).Handle);
				__args [2] = new JniArgumentValue (shouldLaunchMediaDialog);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_caption);
				// Keeps the File wrapper reachable until Java has finished with its handle.
				global::System.GC.KeepAlive (imageFile);
			}
		}

		static Delegate cb_uploadToMediaLibrary_Ljava_lang_String_Ljava_io_File_ZLcom_facebook_GraphRequest_Callback_;
#pragma warning disable 0169
		static Delegate GetUploadToMediaLibrary_Ljava_lang_String_Ljava_io_File_ZLcom_facebook_GraphRequest_Callback_Handler ()
		{
			if (cb_uploadToMediaLibrary_Ljava_lang_String_Ljava_io_File_ZLcom_facebook_GraphRequest_Callback_ is null)
				cb_uploadToMediaLibrary_Ljava_lang_String_Ljava_io_File_ZLcom_facebook_GraphRequest_Callback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZL_V) n_UploadToMediaLibrary_Ljava_lang_String_Ljava_io_File_ZLcom_facebook_GraphRequest_Callback_);
			return cb_uploadToMediaLibrary_Ljava_lang_String_Ljava_io_File_ZLcom_facebook_GraphRequest_Callback_;
		}

		static void n_UploadToMediaLibrary_Ljava_lang_String_Ljava_io_File_ZLcom_facebook_GraphRequest_Callback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_caption, IntPtr native_imageFile, bool shouldLaunchMediaDialog, IntPtr native__callback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Facebook.Gamingservices.GamingImageUploader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var caption = global::Android.Runtime.JNIEnv.GetString (native_caption, JniHandleOwnership.DoNotTransfer)!;
			var imageFile = global::Java.Lang.Object.GetObject<global::Java.IO.File> (native_imageFile, JniHandleOwnership.DoNotTransfer);
			var _callback = global::Java.Lang.Object.GetObject<global::Com.Facebook.GraphRequest.ICallback> (native__callback, JniHandleOwnership.DoNotTransfer)!;
			__this.UploadToMediaLibrary (caption, imageFile, shouldLaunchMediaDialog, _callback);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='GamingImageUploader']/method[@name='uploadToMediaLibrary' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.io.File'] and parameter[3][@type='boolean'] and parameter[4][@type='com.facebook.GraphRequest.Callback']]"
		[Register ("uploadToMediaLibrary", "(Ljava/lang/String;Ljava/io/File;ZLcom/facebook/GraphRequest$Callback;)V", "GetUploadToMediaLibrary_Ljava_lang_String_Ljava_io_File_ZLcom_facebook_GraphRequest_Callback_Handler")]
		public virtual unsafe void UploadToMediaLibrary (string? caption, global::Java.IO.File? imageFile, bool shouldLaunchMediaDialog, global::Com.Facebook.GraphRequest.ICallback? callback)
		{
			// Four-argument File variant, with the callback added after the boolean to match the
			// signature.
			const string __id = "uploadToMediaLibrary.(Ljava/lang/String;Ljava/io/File;ZLcom/facebook/GraphRequest$Callback;)V";
			IntPtr native_caption = JNIEnv.NewString (caption);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_caption);
				__args [1] = new JniArgumentValue ((imageFile == null) ? IntPtr.Zero : ((global::Java.Lang.Object) imageFile).Handle);
				__args [2] = new JniArgumentValue (shouldLaunchMediaDialog);
				__args [3] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_caption);
				global::System.GC.KeepAlive (imageFile);
				global::System.GC.KeepAlive (callback);
			}
		}
	}
}
