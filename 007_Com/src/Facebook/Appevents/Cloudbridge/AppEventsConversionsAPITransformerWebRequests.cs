/*
 * Binds a Java class that exposes one shared instance and static entry points, plus a nested class
 * that holds three strings: a dataset ID, a URL and an access key. Configure passes those three
 * strings to Java, Credentials reads a string back from Java, and
 * TransformGraphRequestAndSendToCAPIGEndPoint hands a GraphRequest object to Java to process.
 * CloudBridgeCredentials wraps a Java object built from the same three strings and reads them back
 * through getters. Every member forwards over JNI through a per-class _members lookup, and no
 * values are stored on the managed side.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents.Cloudbridge {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventsConversionsAPITransformerWebRequests']"
	[global::Android.Runtime.Register ("com/facebook/appevents/cloudbridge/AppEventsConversionsAPITransformerWebRequests", DoNotGenerateAcw=true)]
	public sealed partial class AppEventsConversionsAPITransformerWebRequests : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventsConversionsAPITransformerWebRequests']/field[@name='INSTANCE']"
		[Register ("INSTANCE")]
		public static global::Com.Facebook.Appevents.Cloudbridge.AppEventsConversionsAPITransformerWebRequests INSTANCE {
			get {
				// Reads the Java static INSTANCE field through JNI on each access; the wrapper
				// takes ownership of the returned local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.AppEventsConversionsAPITransformerWebRequests> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/facebook/appevents/cloudbridge/AppEventsConversionsAPITransformerWebRequests;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Shared lookup for the outer Java class. The nested class keeps its own lookup, because
		/// its JNI name ends in $CloudBridgeCredentials.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/appevents/cloudbridge/AppEventsConversionsAPITransformerWebRequests", typeof (AppEventsConversionsAPITransformerWebRequests));

		/// <summary>
		/// Hides the base class_ref with this class's own Java class handle.
		/// </summary>
		internal static new IntPtr class_ref {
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

		/// <summary>
		/// Together with ThresholdType, this names the Java class and managed type this wrapper
		/// maps, which the base class uses when dispatching calls.
		/// </summary>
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
		/// Only the runtime wraps existing Java references with this constructor. There is no
		/// public constructor, so managed code reaches the Java object through INSTANCE or the
		/// static members.
		/// </summary>
		internal AppEventsConversionsAPITransformerWebRequests (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventsConversionsAPITransformerWebRequests']/method[@name='getCredentials' and count(parameter)=0]"
		public static unsafe string? Credentials {
			// Maps the static property to Java's static getCredentials.
			[Register ("getCredentials", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getCredentials.()Ljava/lang/String;";
				// Static call with no arguments; GetString converts the nullable result and
				// releases the local reference.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventsConversionsAPITransformerWebRequests']/method[@name='configure' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register ("configure", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static unsafe void Configure (string? datasetID, string? url, string? accessKey)
		{
			const string __id = "configure.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V";
			// Each argument becomes a Java string local reference before the call, and all three
			// are deleted in the finally block whether configure returns or throws.
			var native_datasetID = JNIEnv.NewString (datasetID);
			var native_url = JNIEnv.NewString (url);
			var native_accessKey = JNIEnv.NewString (accessKey);
			try {
				// Argument order must follow the JNI signature: dataset ID, then URL, then access
				// key. Because all three are strings, swapping entries would pass the wrong value
				// to each Java parameter without any type error.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_datasetID);
				__args [1] = new JniArgumentValue (native_url);
				__args [2] = new JniArgumentValue (native_accessKey);
				// configure returns nothing; any Java exception it throws reaches the caller after
				// the finally block runs.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_datasetID);
				JNIEnv.DeleteLocalRef (native_url);
				JNIEnv.DeleteLocalRef (native_accessKey);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventsConversionsAPITransformerWebRequests']/method[@name='transformGraphRequestAndSendToCAPIGEndPoint' and count(parameter)=1 and parameter[1][@type='com.facebook.GraphRequest']]"
		[Register ("transformGraphRequestAndSendToCAPIGEndPoint", "(Lcom/facebook/GraphRequest;)V", "")]
		public static unsafe void TransformGraphRequestAndSendToCAPIGEndPoint (global::Com.Facebook.GraphRequest? request)
		{
			const string __id = "transformGraphRequestAndSendToCAPIGEndPoint.(Lcom/facebook/GraphRequest;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null request is passed as a null JNI reference. Otherwise the wrapper's
				// existing handle is used directly, so no local reference is created and none has
				// to be deleted.
				__args [0] = new JniArgumentValue ((request == null) ? IntPtr.Zero : request.Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Keeps the managed wrapper reachable until the Java call has finished, so the
				// garbage collector cannot finalize it and release its handle while Java is still
				// using it.
				global::System.GC.KeepAlive (request);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventsConversionsAPITransformerWebRequests.CloudBridgeCredentials']"
		[global::Android.Runtime.Register ("com/facebook/appevents/cloudbridge/AppEventsConversionsAPITransformerWebRequests$CloudBridgeCredentials", DoNotGenerateAcw=true)]
		public sealed partial class CloudBridgeCredentials : global::Java.Lang.Object {

			/// <summary>
			/// The nested class's own member lookup, keyed by the inner class's JNI name with the $
			/// separator.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/appevents/cloudbridge/AppEventsConversionsAPITransformerWebRequests$CloudBridgeCredentials", typeof (CloudBridgeCredentials));

			internal static new IntPtr class_ref {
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
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps a Java reference the runtime already holds, for example one returned by Copy.
			/// </summary>
			internal CloudBridgeCredentials (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventsConversionsAPITransformerWebRequests.CloudBridgeCredentials']/constructor[@name='AppEventsConversionsAPITransformerWebRequests.CloudBridgeCredentials' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
			[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
			public unsafe CloudBridgeCredentials (string? datasetID, string? cloudBridgeURL, string? accessKey)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Handle is already set when the runtime is activating this managed wrapper for a
				// Java object that exists; returning here avoids creating a second Java instance.
				if (Handle != IntPtr.Zero)
					return;

				// The strings are converted before the try. Deleting these local references
				// afterwards does not free the strings if the Java object keeps them, because that
				// object holds its own references.
				var native_datasetID = JNIEnv.NewString (datasetID);
				var native_cloudBridgeURL = JNIEnv.NewString (cloudBridgeURL);
				var native_accessKey = JNIEnv.NewString (accessKey);
				try {
					// The constructor ID is the JNI signature alone: three strings in, void out.
					const string __id = "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V";
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (native_datasetID);
					__args [1] = new JniArgumentValue (native_cloudBridgeURL);
					__args [2] = new JniArgumentValue (native_accessKey);
					// StartCreateInstance allocates the Java object for this runtime type, and
					// SetHandle makes this wrapper own its reference. This must happen before
					// FinishCreateInstance so that the constructor runs on the object this wrapper
					// holds.
					SetHandle (_members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args).Handle, JniHandleOwnership.TransferLocalRef);
					// Runs the Java constructor with the same three arguments, in datasetID,
					// cloudBridgeURL, accessKey order.
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Frees the argument references whether construction succeeds or a Java
					// exception escapes.
					JNIEnv.DeleteLocalRef (native_datasetID);
					JNIEnv.DeleteLocalRef (native_cloudBridgeURL);
					JNIEnv.DeleteLocalRef (native_accessKey);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventsConversionsAPITransformerWebRequests.CloudBridgeCredentials']/method[@name='getAccessKey' and count(parameter)=0]"
			public unsafe string? AccessKey {
				// Each of the three getters is registered under its Java method name, calls that
				// method nonvirtually on this object and converts the result with GetString.
				[Register ("getAccessKey", "()Ljava/lang/String;", "")]
				get {
					const string __id = "getAccessKey.()Ljava/lang/String;";
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventsConversionsAPITransformerWebRequests.CloudBridgeCredentials']/method[@name='getCloudBridgeURL' and count(parameter)=0]"
			public unsafe string? CloudBridgeURL {
				[Register ("getCloudBridgeURL", "()Ljava/lang/String;", "")]
				get {
					const string __id = "getCloudBridgeURL.()Ljava/lang/String;";
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventsConversionsAPITransformerWebRequests.CloudBridgeCredentials']/method[@name='getDatasetID' and count(parameter)=0]"
			public unsafe string? DatasetID {
				[Register ("getDatasetID", "()Ljava/lang/String;", "")]
				get {
					const string __id = "getDatasetID.()Ljava/lang/String;";
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}


			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventsConversionsAPITransformerWebRequests.CloudBridgeCredentials']/method[@name='component1' and count(parameter)=0]"
			[Register ("component1", "()Ljava/lang/String;", "")]
			public unsafe string? Component1 ()
			{
				// Calls Java component1 on this object; the three componentN methods differ only
				// in the method ID they pass.
				const string __id = "component1.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventsConversionsAPITransformerWebRequests.CloudBridgeCredentials']/method[@name='component2' and count(parameter)=0]"
			[Register ("component2", "()Ljava/lang/String;", "")]
			public unsafe string? Component2 ()
			{
				const string __id = "component2.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventsConversionsAPITransformerWebRequests.CloudBridgeCredentials']/method[@name='component3' and count(parameter)=0]"
			[Register ("component3", "()Ljava/lang/String;", "")]
			public unsafe string? Component3 ()
			{
				const string __id = "component3.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.cloudbridge']/class[@name='AppEventsConversionsAPITransformerWebRequests.CloudBridgeCredentials']/method[@name='copy' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
			[Register ("copy", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Lcom/facebook/appevents/cloudbridge/AppEventsConversionsAPITransformerWebRequests$CloudBridgeCredentials;", "")]
			public unsafe global::Com.Facebook.Appevents.Cloudbridge.AppEventsConversionsAPITransformerWebRequests.CloudBridgeCredentials? Copy (string? datasetID, string? cloudBridgeURL, string? accessKey)
			{
				// Invokes Java copy on this instance with three new strings and wraps whatever
				// object Java returns; the result is typed as nullable.
				const string __id = "copy.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Lcom/facebook/appevents/cloudbridge/AppEventsConversionsAPITransformerWebRequests$CloudBridgeCredentials;";
				var native_datasetID = JNIEnv.NewString (datasetID);
				var native_cloudBridgeURL = JNIEnv.NewString (cloudBridgeURL);
				var native_accessKey = JNIEnv.NewString (accessKey);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (native_datasetID);
					__args [1] = new JniArgumentValue (native_cloudBridgeURL);
					__args [2] = new JniArgumentValue (native_accessKey);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					// GetObject takes ownership of the returned local reference and yields it as a
					// CloudBridgeCredentials wrapper.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Cloudbridge.AppEventsConversionsAPITransformerWebRequests.CloudBridgeCredentials> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Frees the three argument references after the call, whether copy returns or
					// throws.
					JNIEnv.DeleteLocalRef (native_datasetID);
					JNIEnv.DeleteLocalRef (native_cloudBridgeURL);
					JNIEnv.DeleteLocalRef (native_accessKey);
				}
			}

		}

	}
}
