/*
 * Exposes a Java in-app purchase class to C# through JNI. Each public static method turns its
 * managed arguments into JNI values and calls the Java static method of the same name through the
 * shared _members table. None of them returns anything, so any result can reach the caller only
 * through the DaemonRequest.ICallback passed as the last argument. Every call takes a Context
 * first. String arguments become temporary Java strings that are released once the call ends,
 * while objects are passed by the handles they already hold. The public constructor makes a Java
 * instance, but no shown operation needs one.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Gamingservices.Cloudgaming {

	/// <summary>
	/// The attribute ties this type to the Java class path used below. DoNotGenerateAcw says the
	/// Java class already exists, so no Java callable wrapper is produced for this type itself.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/facebook/gamingservices/cloudgaming/InAppPurchaseLibrary", DoNotGenerateAcw=true)]
	public class InAppPurchaseLibrary : global::Java.Lang.Object {
		/// <summary>
		/// Raw JNI handle of the Java class, read from the class reference held by _members. It is
		/// the same value that ThresholdClass returns.
		/// </summary>
		internal static new nint class_ref {
			get => _members.JniPeerType.PeerReference.Handle;
		}

		/// <summary>
		/// Per-class table that resolves the Java class by its JNI name and finds and invokes its
		/// constructor and static methods. Every member below goes through it. Being static
		/// readonly, it is built once, when the type is initialized, and shared by all calls.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Unused via JNI reflection.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE1006:Naming Styles", Justification = "Trimming field name to member name.")]
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/gamingservices/cloudgaming/InAppPurchaseLibrary", typeof (InAppPurchaseLibrary));
		/// <summary>
		/// Hands the shared table to the base object, so instance-level JNI work on this peer uses
		/// this class's lookups.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		/// <summary>
		/// ThresholdClass and ThresholdType report this binding's own Java class and managed type
		/// to the base object, which uses them to tell this exact type apart from managed
		/// subclasses.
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
		/// Wraps an existing Java object. transfer decides whether this peer takes over the given
		/// reference or leaves it with the caller.
		/// </summary>
		protected InAppPurchaseLibrary (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming']/class[@name='InAppPurchaseLibrary']/constructor[@name='InAppPurchaseLibrary' and count(parameter)=0]"
		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public unsafe InAppPurchaseLibrary () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java instance is already bound to this peer, so no second
			// Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			// Passing the runtime type rather than this class lets a managed subclass be created
			// as its own Java type.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The peer takes ownership of the returned local reference. This has to happen before
			// FinishCreateInstance, which runs the no-argument Java constructor on the object
			// bound here.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming']/class[@name='InAppPurchaseLibrary']/method[@name='cancelSubscription' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.facebook.gamingservices.cloudgaming.DaemonRequest.Callback']]"
		[global::Android.Runtime.Register ("cancelSubscription", "(Landroid/content/Context;Ljava/lang/String;Lcom/facebook/gamingservices/cloudgaming/DaemonRequest$Callback;)V", "")]
		public static unsafe void CancelSubscription (global::Android.Content.Context? context, string? purchaseToken, global::Com.Facebook.Gamingservices.Cloudgaming.DaemonRequest.ICallback? callback)
		{
			// The token is copied into a new Java string before the try. The finally deletes that
			// local reference whether or not the Java call throws, so repeated calls do not
			// accumulate local references.
			IntPtr native_purchaseToken = JNIEnv.NewString (purchaseToken);
			// Key made of the Java method name and its JNI signature. _members finds the static
			// method by it, so the text must match the Java declaration exactly or the lookup
			// fails.
			const string __id = "cancelSubscription.(Landroid/content/Context;Ljava/lang/String;Lcom/facebook/gamingservices/cloudgaming/DaemonRequest$Callback;)V";
			try {
				// Slots follow the signature order: Context, token, callback. A null managed
				// object is sent as a zero handle, which Java receives as null.
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_purchaseToken);
				__args [2] = new JniArgumentValue (callback == null ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// Nothing comes back from this call. Any outcome must arrive through callback.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_purchaseToken);
				// Only raw handles went to Java, so context and callback are kept reachable until
				// the call has finished. Otherwise a collected peer could release its Java object
				// mid-call.
				GC.KeepAlive (context);
				GC.KeepAlive (callback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming']/class[@name='InAppPurchaseLibrary']/method[@name='consumePurchase' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.facebook.gamingservices.cloudgaming.DaemonRequest.Callback']]"
		[global::Android.Runtime.Register ("consumePurchase", "(Landroid/content/Context;Ljava/lang/String;Lcom/facebook/gamingservices/cloudgaming/DaemonRequest$Callback;)V", "")]
		public static unsafe void ConsumePurchase (global::Android.Content.Context? context, string? purchaseToken, global::Com.Facebook.Gamingservices.Cloudgaming.DaemonRequest.ICallback? callback)
		{
			// Same marshalling as CancelSubscription; only the target Java method differs. The
			// token becomes a temporary Java string that the finally releases.
			IntPtr native_purchaseToken = JNIEnv.NewString (purchaseToken);
			const string __id = "consumePurchase.(Landroid/content/Context;Ljava/lang/String;Lcom/facebook/gamingservices/cloudgaming/DaemonRequest$Callback;)V";
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_purchaseToken);
				__args [2] = new JniArgumentValue (callback == null ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// The consume result, if any, is reported through callback, not returned.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_purchaseToken);
				GC.KeepAlive (context);
				GC.KeepAlive (callback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming']/class[@name='InAppPurchaseLibrary']/method[@name='getCatalog' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.facebook.gamingservices.cloudgaming.DaemonRequest.Callback']]"
		[global::Android.Runtime.Register ("getCatalog", "(Landroid/content/Context;Lcom/facebook/gamingservices/cloudgaming/DaemonRequest$Callback;)V", "")]
		public static unsafe void GetCatalog (global::Android.Content.Context? context, global::Com.Facebook.Gamingservices.Cloudgaming.DaemonRequest.ICallback? callback)
		{
			// No strings are passed, so there is nothing to delete. The finally only keeps the two
			// managed peers alive across the call.
			const string __id = "getCatalog.(Landroid/content/Context;Lcom/facebook/gamingservices/cloudgaming/DaemonRequest$Callback;)V";
			try {
				// Two slots, Context then callback, matching the signature.
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (callback == null ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				GC.KeepAlive (context);
				GC.KeepAlive (callback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming']/class[@name='InAppPurchaseLibrary']/method[@name='getPurchases' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.facebook.gamingservices.cloudgaming.DaemonRequest.Callback']]"
		[global::Android.Runtime.Register ("getPurchases", "(Landroid/content/Context;Lcom/facebook/gamingservices/cloudgaming/DaemonRequest$Callback;)V", "")]
		public static unsafe void GetPurchases (global::Android.Content.Context? context, global::Com.Facebook.Gamingservices.Cloudgaming.DaemonRequest.ICallback? callback)
		{
			// Same two-argument shape as GetCatalog. Only the Java method named in the key
			// differs.
			const string __id = "getPurchases.(Landroid/content/Context;Lcom/facebook/gamingservices/cloudgaming/DaemonRequest$Callback;)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (callback == null ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// Purchases are not returned here; whatever the Java side produces goes to
				// callback.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				GC.KeepAlive (context);
				GC.KeepAlive (callback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming']/class[@name='InAppPurchaseLibrary']/method[@name='getSubscribableCatalog' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.facebook.gamingservices.cloudgaming.DaemonRequest.Callback']]"
		[global::Android.Runtime.Register ("getSubscribableCatalog", "(Landroid/content/Context;Lcom/facebook/gamingservices/cloudgaming/DaemonRequest$Callback;)V", "")]
		public static unsafe void GetSubscribableCatalog (global::Android.Content.Context? context, global::Com.Facebook.Gamingservices.Cloudgaming.DaemonRequest.ICallback? callback)
		{
			// Two-argument call like GetCatalog, aimed at getSubscribableCatalog. The key must
			// keep the exact Java spelling.
			const string __id = "getSubscribableCatalog.(Landroid/content/Context;Lcom/facebook/gamingservices/cloudgaming/DaemonRequest$Callback;)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (callback == null ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				GC.KeepAlive (context);
				GC.KeepAlive (callback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming']/class[@name='InAppPurchaseLibrary']/method[@name='getSubscriptions' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.facebook.gamingservices.cloudgaming.DaemonRequest.Callback']]"
		[global::Android.Runtime.Register ("getSubscriptions", "(Landroid/content/Context;Lcom/facebook/gamingservices/cloudgaming/DaemonRequest$Callback;)V", "")]
		public static unsafe void GetSubscriptions (global::Android.Content.Context? context, global::Com.Facebook.Gamingservices.Cloudgaming.DaemonRequest.ICallback? callback)
		{
			// Same pattern again. Context and callback are passed by handle, and null becomes a
			// zero handle.
			const string __id = "getSubscriptions.(Landroid/content/Context;Lcom/facebook/gamingservices/cloudgaming/DaemonRequest$Callback;)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (callback == null ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				GC.KeepAlive (context);
				GC.KeepAlive (callback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming']/class[@name='InAppPurchaseLibrary']/method[@name='onReady' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.facebook.gamingservices.cloudgaming.DaemonRequest.Callback']]"
		[global::Android.Runtime.Register ("onReady", "(Landroid/content/Context;Lcom/facebook/gamingservices/cloudgaming/DaemonRequest$Callback;)V", "")]
		public static unsafe void OnReady (global::Android.Content.Context? context, global::Com.Facebook.Gamingservices.Cloudgaming.DaemonRequest.ICallback? callback)
		{
			// Shares the Context-plus-callback shape of the catalog calls. Any readiness answer is
			// delivered through callback.
			const string __id = "onReady.(Landroid/content/Context;Lcom/facebook/gamingservices/cloudgaming/DaemonRequest$Callback;)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (callback == null ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// The call blocks only for the Java method itself; nothing in this wrapper waits
				// for the callback.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				GC.KeepAlive (context);
				GC.KeepAlive (callback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming']/class[@name='InAppPurchaseLibrary']/method[@name='purchase' and count(parameter)=4 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='com.facebook.gamingservices.cloudgaming.DaemonRequest.Callback']]"
		[global::Android.Runtime.Register ("purchase", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Lcom/facebook/gamingservices/cloudgaming/DaemonRequest$Callback;)V", "")]
		public static unsafe void Purchase (global::Android.Content.Context? context, string? productID, string? developerPayload, global::Com.Facebook.Gamingservices.Cloudgaming.DaemonRequest.ICallback? callback)
		{
			// Both strings are converted up front, and each gets its own DeleteLocalRef in the
			// finally.
			IntPtr native_productID = JNIEnv.NewString (productID);
			IntPtr native_developerPayload = JNIEnv.NewString (developerPayload);
			const string __id = "purchase.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Lcom/facebook/gamingservices/cloudgaming/DaemonRequest$Callback;)V";
			try {
				// Four slots in signature order: Context, productID, developerPayload, callback.
				// Both strings are java.lang.String, so swapping them would still match the
				// signature; keeping the order right is up to this code.
				var __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_productID);
				__args [2] = new JniArgumentValue (native_developerPayload);
				__args [3] = new JniArgumentValue (callback == null ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Both temporary strings are released here, after the Java method has returned or
				// thrown.
				JNIEnv.DeleteLocalRef (native_productID);
				JNIEnv.DeleteLocalRef (native_developerPayload);
				GC.KeepAlive (context);
				GC.KeepAlive (callback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices.cloudgaming']/class[@name='InAppPurchaseLibrary']/method[@name='purchaseSubscription' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.facebook.gamingservices.cloudgaming.DaemonRequest.Callback']]"
		[global::Android.Runtime.Register ("purchaseSubscription", "(Landroid/content/Context;Ljava/lang/String;Lcom/facebook/gamingservices/cloudgaming/DaemonRequest$Callback;)V", "")]
		public static unsafe void PurchaseSubscription (global::Android.Content.Context? context, string? productID, global::Com.Facebook.Gamingservices.Cloudgaming.DaemonRequest.ICallback? callback)
		{
			// Like Purchase but with no developer payload: one temporary string, freed in the
			// finally.
			IntPtr native_productID = JNIEnv.NewString (productID);
			const string __id = "purchaseSubscription.(Landroid/content/Context;Ljava/lang/String;Lcom/facebook/gamingservices/cloudgaming/DaemonRequest$Callback;)V";
			try {
				// Three slots: Context, productID, callback.
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_productID);
				__args [2] = new JniArgumentValue (callback == null ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_productID);
				GC.KeepAlive (context);
				GC.KeepAlive (callback);
			}
		}

	}
}
