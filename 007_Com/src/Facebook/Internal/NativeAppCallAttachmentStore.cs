/*
 * Exposes a Java attachment-store class and its nested Attachment class to C# by forwarding every
 * property and method through JNI. Each member that takes arguments packs them into a
 * stack-allocated JniArgumentValue array and turns null objects into a zero handle. It then calls
 * the Java member through the static _members table using a name-plus-signature key, and wraps any
 * returned local reference into a managed object that takes ownership of it. Arguments are kept
 * reachable with GC.KeepAlive until the call returns, and temporary Java strings or collections
 * are deleted afterwards. The static members act on the Java class itself, while Attachment
 * instances wrap Java objects built by its constructor or returned by CreateAttachment.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Internal;

/// <java-name>com/facebook/internal/NativeAppCallAttachmentStore</java-name>
[global::Android.Runtime.Register("com/facebook/internal/NativeAppCallAttachmentStore", DoNotGenerateAcw=true)]
public sealed class NativeAppCallAttachmentStore : global::Java.Lang.Object {
	/// <summary>
	/// Hides the base class_ref so lookups made through this type resolve to this Java class's
	/// handle, taken from _members.
	/// </summary>
	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	/// <summary>
	/// Ties every instance to this class's member table, so method lookups use this Java class's
	/// IDs.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get {
			return _members;
		}
	}

	/// <summary>
	/// Reports this class's Java handle to the base Java.Lang.Object; it comes from the same
	/// _members table as class_ref.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	/// <summary>
	/// Reports the managed type registered in _members to the base Java.Lang.Object.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get {
			return _members.ManagedPeerType;
		}
	}

	/// <summary>
	/// Wraps an existing Java reference without creating a new Java object; transfer states whether
	/// this wrapper takes over releasing that reference.
	/// </summary>
	internal NativeAppCallAttachmentStore (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
	{
	}

	/// <java-name>com/facebook/internal/NativeAppCallAttachmentStore$Attachment</java-name>
	[global::Android.Runtime.Register ("com/facebook/internal/NativeAppCallAttachmentStore$Attachment", DoNotGenerateAcw=true)]
	public sealed class Attachment : global::Java.Lang.Object {
		/// <summary>
		/// Same role as the outer class_ref, but resolved through the nested class's own _members
		/// table.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Wraps an existing Java Attachment reference; transfer decides who owns the handle.
		/// </summary>
		internal Attachment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.internal']/class[@name='NativeAppCallAttachmentStore.Attachment']/constructor[@name='NativeAppCallAttachmentStore.Attachment' and count(parameter)=3 and parameter[1][@type='java.util.UUID'] and parameter[2][@type='android.graphics.Bitmap'] and parameter[3][@type='android.net.Uri']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/util/UUID;Landroid/graphics/Bitmap;Landroid/net/Uri;)V", "")]
		public unsafe Attachment (global::Java.Util.UUID? callId, global::Android.Graphics.Bitmap? bitmap, global::Android.Net.Uri? originalUri) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means this wrapper is already bound to a Java object, so a second
			// Java instance must not be created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

			try {
				// The three slots follow the signature order UUID, Bitmap, Uri; a null managed
				// argument becomes a zero handle, which Java receives as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((callId == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callId).Handle);
				__args [1] = new JniArgumentValue ((bitmap == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bitmap).Handle);
				__args [2] = new JniArgumentValue ((originalUri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) originalUri).Handle);
				// StartCreateInstance allocates the Java object for this signature; SetHandle must
				// take ownership of that local reference before FinishCreateInstance runs, because
				// FinishCreateInstance is handed this and works on its handle.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/UUID;Landroid/graphics/Bitmap;Landroid/net/Uri;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/UUID;Landroid/graphics/Bitmap;Landroid/net/Uri;)V", this, __args);
			} finally {
				// Keeps the managed wrappers reachable until the Java call is done, so their
				// handles stay valid while Java reads them.
				global::System.GC.KeepAlive (callId);
				global::System.GC.KeepAlive (bitmap);
				global::System.GC.KeepAlive (originalUri);
			}
		}

		/// <java-name>getAttachmentName</java-name>
		public unsafe string AttachmentName {
			[global::Android.Runtime.Register ("getAttachmentName", "()Ljava/lang/String;", "")]
			get {
				// The key joins the Java method name and its JNI signature; _members uses it to
				// find the method ID.
				const string __id = "getAttachmentName.()Ljava/lang/String;";
				// A nonvirtual call is used; the class is sealed, so no managed override could be
				// skipped by it.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// GetString copies the Java string into a .NET string and releases the local
				// reference; the ! only silences the nullable warning and checks nothing.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <java-name>getAttachmentUrl</java-name>
		public unsafe string AttachmentUrl {
			[global::Android.Runtime.Register ("getAttachmentUrl", "()Ljava/lang/String;", "")]
			get {
				// Same lookup-and-convert pattern as AttachmentName, with a different Java getter.
				const string __id = "getAttachmentUrl.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <java-name>getBitmap</java-name>
		public unsafe global::Android.Graphics.Bitmap? Bitmap {
			[global::Android.Runtime.Register ("getBitmap", "()Landroid/graphics/Bitmap;", "")]
			get {
				const string __id = "getBitmap.()Landroid/graphics/Bitmap;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// GetObject reuses or creates a managed Bitmap wrapper and takes over the local
				// reference; a Java null comes back as null.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <java-name>getCallId</java-name>
		public unsafe global::Java.Util.UUID? CallId {
			[global::Android.Runtime.Register ("getCallId", "()Ljava/util/UUID;", "")]
			get {
				const string __id = "getCallId.()Ljava/util/UUID;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Same wrapping as Bitmap; a missing call ID on the Java side yields null here.
				return global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <java-name>isContentUri</java-name>
		public unsafe bool ContentUri {
			// The Java getter isContentUri and setter setContentUri are joined into one C#
			// property.
			[global::Android.Runtime.Register ("isContentUri", "()Z", "")]
			get {
				const string __id = "isContentUri.()Z";
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
			}
			[global::Android.Runtime.Register ("setContentUri", "(Z)V", "")] set {
				const string __id = "setContentUri.(Z)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The bool is passed as a JNI boolean through the JniArgumentValue bool
				// constructor.
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}

		/// <java-name>getOriginalUri</java-name>
		public unsafe global::Android.Net.Uri? OriginalUri {
			[global::Android.Runtime.Register ("getOriginalUri", "()Landroid/net/Uri;", "")]
			get {
				const string __id = "getOriginalUri.()Landroid/net/Uri;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <java-name>getShouldCreateFile</java-name>
		public unsafe bool ShouldCreateFile {
			// Like ContentUri, the Java getter and setter pair is joined into a single read-write
			// property.
			[global::Android.Runtime.Register ("getShouldCreateFile", "()Z", "")]
			get {
				const string __id = "getShouldCreateFile.()Z";
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
			}
			[global::Android.Runtime.Register ("setShouldCreateFile", "(Z)V", "")] set {
				const string __id = "setShouldCreateFile.(Z)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The new flag is passed as the only argument to setShouldCreateFile.
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			}
		}
#pragma warning disable 0649
		/// <summary>
		/// The '$' in the JNI name marks the nested Java class; every Attachment member resolves
		/// its Java IDs through this table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/internal/NativeAppCallAttachmentStore$Attachment", typeof (NativeAppCallAttachmentStore.Attachment));
#pragma warning restore 0649
	}

	/// <java-name>INSTANCE</java-name>
	[global::Android.Runtime.Register ("INSTANCE")]
	public static global::Com.Facebook.Internal.NativeAppCallAttachmentStore INSTANCE {
		get {
			// For a field, the key is the field name followed by its type descriptor rather than a
			// method signature.
			const string __id = "INSTANCE.Lcom/facebook/internal/NativeAppCallAttachmentStore;";

			// Reads the Java static field on each access; nothing is stored on the managed side.
			var __rm = _members.StaticFields.GetObjectValue (__id);
			// Wraps the field value, reusing an existing wrapper when one is already bound to that
			// Java object.
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.NativeAppCallAttachmentStore> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	/// <java-name>getAttachmentsDirectory</java-name>
	public static unsafe global::Java.IO.File? AttachmentsDirectory {
		[global::Android.Runtime.Register ("getAttachmentsDirectory", "()Ljava/io/File;", "")]
		get {
			const string __id = "getAttachmentsDirectory.()Ljava/io/File;";
			// Static call with no arguments, so the argument pointer is null; a null Java result
			// returns null.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			return global::Java.Lang.Object.GetObject<global::Java.IO.File> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <java-name>addAttachments</java-name>
	[global::Android.Runtime.Register ("addAttachments", "(Ljava/util/Collection;)V", "")]
	public static unsafe void AddAttachments (global::System.Collections.Generic.ICollection<global::Com.Facebook.Internal.NativeAppCallAttachmentStore.Attachment> attachments)
	{
		const string __id = "addAttachments.(Ljava/util/Collection;)V";
		// Builds a Java collection from the managed one as a local reference owned by this method,
		// so it must be released below.
		IntPtr native_attachments = global::Android.Runtime.JavaCollection<global::Com.Facebook.Internal.NativeAppCallAttachmentStore.Attachment>.ToLocalJniHandle (attachments);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_attachments);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			global::System.GC.KeepAlive (attachments);
			// Deletes the converted collection even when the Java call throws, so a local
			// reference is not left behind for each call.
			JNIEnv.DeleteLocalRef (native_attachments);
		}
	}

	/// <java-name>cleanupAllAttachments</java-name>
	[global::Android.Runtime.Register ("cleanupAllAttachments", "()V", "")]
	public static unsafe void CleanupAllAttachments ()
	{
		const string __id = "cleanupAllAttachments.()V";
		// No arguments are needed, so a null argument pointer is passed.
		_members.StaticMethods.InvokeVoidMethod (__id, null);
	}

	/// <java-name>cleanupAttachmentsForCall</java-name>
	[global::Android.Runtime.Register ("cleanupAttachmentsForCall", "(Ljava/util/UUID;)V", "")]
	public static unsafe void CleanupAttachmentsForCall (global::Java.Util.UUID? callId)
	{
		const string __id = "cleanupAttachmentsForCall.(Ljava/util/UUID;)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null callId reaches Java as null; this wrapper does not check it.
			__args [0] = new JniArgumentValue ((callId == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callId).Handle);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			global::System.GC.KeepAlive (callId);
		}
	}

	/// <java-name>createAttachment</java-name>
	[global::Android.Runtime.Register ("createAttachment", "(Ljava/util/UUID;Landroid/graphics/Bitmap;)Lcom/facebook/internal/NativeAppCallAttachmentStore$Attachment;", "")]
	public static unsafe global::Com.Facebook.Internal.NativeAppCallAttachmentStore.Attachment? CreateAttachment (global::Java.Util.UUID? callId, global::Android.Graphics.Bitmap? attachmentBitmap)
	{
		// The two CreateAttachment overloads differ only in the second parameter type; this
		// signature selects the Java overload that takes a Bitmap.
		const string __id = "createAttachment.(Ljava/util/UUID;Landroid/graphics/Bitmap;)Lcom/facebook/internal/NativeAppCallAttachmentStore$Attachment;";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((callId == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callId).Handle);
			__args [1] = new JniArgumentValue ((attachmentBitmap == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attachmentBitmap).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// The returned Java Attachment is wrapped with ownership of its local reference; a
			// Java null yields null.
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.NativeAppCallAttachmentStore.Attachment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			global::System.GC.KeepAlive (callId);
			global::System.GC.KeepAlive (attachmentBitmap);
		}
	}

	/// <java-name>createAttachment</java-name>
	[global::Android.Runtime.Register ("createAttachment", "(Ljava/util/UUID;Landroid/net/Uri;)Lcom/facebook/internal/NativeAppCallAttachmentStore$Attachment;", "")]
	public static unsafe global::Com.Facebook.Internal.NativeAppCallAttachmentStore.Attachment? CreateAttachment (global::Java.Util.UUID? callId, global::Android.Net.Uri? attachmentUri)
	{
		// This signature selects the Java overload that takes a Uri instead of a Bitmap.
		const string __id = "createAttachment.(Ljava/util/UUID;Landroid/net/Uri;)Lcom/facebook/internal/NativeAppCallAttachmentStore$Attachment;";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((callId == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callId).Handle);
			__args [1] = new JniArgumentValue ((attachmentUri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attachmentUri).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// Wrapped the same way as the Bitmap overload's result.
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.NativeAppCallAttachmentStore.Attachment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			// Both managed arguments stay alive until Java has returned.
			global::System.GC.KeepAlive (callId);
			global::System.GC.KeepAlive (attachmentUri);
		}
	}

	/// <java-name>ensureAttachmentsDirectoryExists</java-name>
	[global::Android.Runtime.Register ("ensureAttachmentsDirectoryExists", "()Ljava/io/File;", "")]
	public static unsafe global::Java.IO.File EnsureAttachmentsDirectoryExists ()
	{
		const string __id = "ensureAttachmentsDirectoryExists.()Ljava/io/File;";
		// Static call with no arguments that returns a File.
		var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
		// The ! only removes the nullable warning; a Java null would still come back as null.
		return global::Java.Lang.Object.GetObject<global::Java.IO.File> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
	}

	/// <java-name>getAttachmentFile</java-name>
	[global::Android.Runtime.Register ("getAttachmentFile", "(Ljava/util/UUID;Ljava/lang/String;Z)Ljava/io/File;", "")]
	public static unsafe global::Java.IO.File? GetAttachmentFile (global::Java.Util.UUID? callId, string attachmentName, bool createDirs)
	{
		const string __id = "getAttachmentFile.(Ljava/util/UUID;Ljava/lang/String;Z)Ljava/io/File;";
		// NewString makes a Java copy of the name as a local reference; it is deleted in the
		// finally block below.
		IntPtr native_attachmentName = JNIEnv.NewString (attachmentName);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue ((callId == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callId).Handle);
			__args [1] = new JniArgumentValue (native_attachmentName);
			// createDirs is passed as a JNI boolean in the third slot, matching the Z in the
			// signature.
			__args [2] = new JniArgumentValue (createDirs);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return global::Java.Lang.Object.GetObject<global::Java.IO.File> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			global::System.GC.KeepAlive (callId);
			// Deletes the temporary Java string whether or not the call succeeded.
			JNIEnv.DeleteLocalRef (native_attachmentName);
		}
	}

	/// <java-name>getAttachmentsDirectoryForCall</java-name>
	[global::Android.Runtime.Register ("getAttachmentsDirectoryForCall", "(Ljava/util/UUID;Z)Ljava/io/File;", "")]
	public static unsafe global::Java.IO.File? GetAttachmentsDirectoryForCall (global::Java.Util.UUID? callId, bool create)
	{
		// The key holds a UUID and a boolean parameter and a File return type.
		const string __id = "getAttachmentsDirectoryForCall.(Ljava/util/UUID;Z)Ljava/io/File;";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((callId == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callId).Handle);
			// The create flag goes as a JNI boolean in the second slot.
			__args [1] = new JniArgumentValue (create);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// A Java null result comes back as null.
			return global::Java.Lang.Object.GetObject<global::Java.IO.File> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			global::System.GC.KeepAlive (callId);
		}
	}

	/// <java-name>openAttachment</java-name>
	[global::Android.Runtime.Register ("openAttachment", "(Ljava/util/UUID;Ljava/lang/String;)Ljava/io/File;", "")]
	public static unsafe global::Java.IO.File? OpenAttachment (global::Java.Util.UUID? callId, string attachmentName)
	{
		const string __id = "openAttachment.(Ljava/util/UUID;Ljava/lang/String;)Ljava/io/File;";
		// The name is copied to a Java string that this method owns and frees in finally.
		IntPtr native_attachmentName = JNIEnv.NewString (attachmentName);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((callId == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callId).Handle);
			__args [1] = new JniArgumentValue (native_attachmentName);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// The returned File is wrapped with ownership of its local reference; a Java null
			// becomes null.
			return global::Java.Lang.Object.GetObject<global::Java.IO.File> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			global::System.GC.KeepAlive (callId);
			JNIEnv.DeleteLocalRef (native_attachmentName);
		}
	}

#pragma warning disable 0649
	/// <summary>
	/// Member table for the outer Java class; every static member and the outer instance members
	/// above find their Java IDs through it.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/internal/NativeAppCallAttachmentStore", typeof (NativeAppCallAttachmentStore));
#pragma warning restore 0649

	/// <java-name>ATTACHMENTS_DIR_NAME</java-name>
	[global::Android.Runtime.Register ("ATTACHMENTS_DIR_NAME")]
	public const string AttachmentsDirName = (string) "com.facebook.NativeAppCallAttachmentStore.files";
}
