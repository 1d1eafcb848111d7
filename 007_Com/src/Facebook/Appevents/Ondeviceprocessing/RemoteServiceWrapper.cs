/*
 * Binds two Java classes and their nested types to .NET through JNI so managed code can call them.
 * Each type keeps a static peer-members table keyed by its JNI class name, and every member finds
 * its Java method or field in that table by a name-plus-signature string. Every call follows one
 * path: convert managed arguments to JNI local references, invoke the Java member, wrap the
 * returned reference as a managed peer with TransferLocalRef, then delete the argument references
 * in a finally block. RemoteServiceWrapper members are all static, while a Model comes from its
 * public constructor or from calling Build on CompanionField.
 */
#pragma warning disable CS0192, CS0169, CS8632, CS8618, CA1010, CS1734

namespace Com.Facebook.Appevents.Ondeviceprocessing {
	
	
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.appevents.ondeviceprocessing']/class[@name='RemoteServiceWrapper']"
	[global::Android.Runtime.Register("com/facebook/appevents/ondeviceprocessing/RemoteServiceWrapper", DoNotGenerateAcw=true)]
	[global::System.Obsolete("While this type is 'public', Google considers it internal API and reserves the right to modify or delete it in the future. Use at your own risk.", DiagnosticId="XAOBS001")]
	public sealed class RemoteServiceWrapper : global::Java.Lang.Object {
		/// <summary>
		/// Gives the raw handle of the Java class that _members resolved; the new modifier hides
		/// the base member of the same name so this type reports its own class, not the base class.
		/// </summary>
		internal static new nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The string must match the Java class's JNI name exactly, with slashes for package dots,
		/// or every lookup below fails at run time. Being static readonly, the table is built once
		/// per type and shared by all calls and instances.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/facebook/appevents/ondeviceprocessing/RemoteServiceWrapper", typeof (RemoteServiceWrapper));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Hands the base Java.Lang.Object machinery this type's table, so instance-level
			// lookups resolve against this Java class and not a parent class.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			// Together with ThresholdType, tells the base class which Java class and managed type
			// this wrapper binds; both come from the same _members table, so they stay consistent.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// The managed type recorded in _members, here RemoteServiceWrapper itself, paired with
			// the class handle above.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when an existing Java object must be wrapped; transfer decides whether the wrapper
		/// takes over javaReference or only borrows it. Being internal, it is the only constructor,
		/// so managed code cannot create new instances from outside this assembly.
		/// </summary>
		internal RemoteServiceWrapper (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.ondeviceprocessing']/class[@name='RemoteServiceWrapper']/method[@name='isServiceAvailable' and count(parameter)=0]"
		public static unsafe bool IsServiceAvailable {
			// Maps the getter to the Java static method isServiceAvailable; the signature ()Z
			// means no arguments and a boolean result.
			[global::Android.Runtime.Register ("isServiceAvailable", "()Z", "")]
			get {
				// Passes null for the argument list because the Java method takes none; the JNI
				// boolean comes back as a C# bool, and each read makes a new Java call.
				return _members.StaticMethods.InvokeBooleanMethod ("isServiceAvailable.()Z", null);
			}
		}
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.ondeviceprocessing']/class[@name='RemoteServiceWrapper']/field[@name='INSTANCE']"
		public static global::Com.Facebook.Appevents.Ondeviceprocessing.RemoteServiceWrapper INSTANCE {
			// Binds the getter to the Java static field INSTANCE, not a method, so nothing is
			// invoked on the Java side apart from the field read.
			[global::Android.Runtime.Register ("INSTANCE")]
			get {
				// The lookup key is the field name, a dot, then the field's JNI type descriptor;
				// both halves must match the Java declaration.
				const string __id = "INSTANCE.Lcom/facebook/appevents/ondeviceprocessing/RemoteServiceWrapper;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				// Each read fetches the field again and wraps its local reference;
				// TransferLocalRef lets the wrapper take over and release that reference.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Ondeviceprocessing.RemoteServiceWrapper> (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.ondeviceprocessing']/class[@name='RemoteServiceWrapper']/method[@name='sendCustomEvents' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.List&lt;com.facebook.appevents.AppEvent&gt;']"
		[global::Android.Runtime.Register ("sendCustomEvents", "(Ljava/lang/String;Ljava/util/List;)Lcom/facebook/appevents/ondeviceprocessing/RemoteServiceWrapper$ServiceResult;", "")]
		public static unsafe global::Com.Facebook.Appevents.Ondeviceprocessing.RemoteServiceWrapper.ServiceResult SendCustomEvents (string? applicationId, global::System.Collections.Generic.IList<global::Com.Facebook.Appevents.AppEvent>? appEvents)
		{
			// Copies applicationId into a new Java string held as a local reference; the managed
			// string needs no KeepAlive later because Java works on its own copy.
			nint native_applicationId = global::Android.Runtime.JNIEnv.NewString (applicationId);
			// Converts the managed list into a java.util.List local reference to match the second
			// parameter of the Java signature.
			nint native_appEvents = global::Android.Runtime.JavaList<global::Com.Facebook.Appevents.AppEvent>.ToLocalJniHandle (appEvents);
			try {
				// Two slots because the Java method takes two parameters; slot order must follow
				// the signature, string first, then list.
				var __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_applicationId);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_appEvents);
				// Resolves the static method by name and full signature and calls it; the result
				// is a local reference to a ServiceResult enum constant.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("sendCustomEvents.(Ljava/lang/String;Ljava/util/List;)Lcom/facebook/appevents/ondeviceprocessing/RemoteServiceWrapper$ServiceResult;", __args);
				// Wraps the result as a ServiceResult and takes over its local reference; the
				// trailing ! only silences the nullable warning and adds no run-time check.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Ondeviceprocessing.RemoteServiceWrapper.ServiceResult> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Runs even when the Java call throws, so the string reference is freed on every
				// path; local references are a limited per-thread resource.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_applicationId);
				// Frees the list reference made by ToLocalJniHandle for the same reason.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_appEvents);
				// Keeps appEvents reachable until after the Java call and the cleanup, so it
				// cannot be collected while the handle derived from it is still in use.
				global::System.GC.KeepAlive (appEvents);
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.ondeviceprocessing']/class[@name='RemoteServiceWrapper']/method[@name='sendInstallEvent' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("sendInstallEvent", "(Ljava/lang/String;)Lcom/facebook/appevents/ondeviceprocessing/RemoteServiceWrapper$ServiceResult;", "")]
		public static unsafe global::Com.Facebook.Appevents.Ondeviceprocessing.RemoteServiceWrapper.ServiceResult SendInstallEvent (string? applicationId)
		{
			// Same conversion as in SendCustomEvents; this method takes only the application id,
			// so only one reference is made.
			nint native_applicationId = global::Android.Runtime.JNIEnv.NewString (applicationId);
			try {
				// One slot for the single string parameter in the signature below.
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_applicationId);
				// Calls the static Java method and gets back a local reference to a ServiceResult
				// constant.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("sendInstallEvent.(Ljava/lang/String;)Lcom/facebook/appevents/ondeviceprocessing/RemoteServiceWrapper$ServiceResult;", __args);
				// Wraps and takes over the returned reference; the ! suppresses only the nullable
				// warning.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Ondeviceprocessing.RemoteServiceWrapper.ServiceResult> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Frees the string reference on every path. No KeepAlive is needed because the
				// only argument is a string that was copied into Java.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_applicationId);
			}
		}
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.ondeviceprocessing']/class[@name='RemoteServiceWrapper']/field[@name='RECEIVER_SERVICE_ACTION']"
		[global::Android.Runtime.Register ("RECEIVER_SERVICE_ACTION")]
		public const string ReceiverServiceAction = (string) "ReceiverService";
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.ondeviceprocessing']/class[@name='RemoteServiceWrapper']/field[@name='RECEIVER_SERVICE_PACKAGE']"
		[global::Android.Runtime.Register ("RECEIVER_SERVICE_PACKAGE")]
		public const string ReceiverServicePackage = (string) "com.facebook.katana";
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.ondeviceprocessing']/class[@name='RemoteServiceWrapper']/field[@name='RECEIVER_SERVICE_PACKAGE_WAKIZASHI']"
		[global::Android.Runtime.Register ("RECEIVER_SERVICE_PACKAGE_WAKIZASHI")]
		public const string ReceiverServicePackageWakizashi = (string) "com.facebook.wakizashi";
		
		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.appevents.ondeviceprocessing']/class[@name='RemoteServiceWrapper$EventType']"
		[global::Android.Runtime.Register("com/facebook/appevents/ondeviceprocessing/RemoteServiceWrapper$EventType", DoNotGenerateAcw=true)]
		public sealed class EventType : global::Java.Lang.Enum {
			/// <summary>
			/// Class handle for the nested Java enum, resolved through this nested type's own
			/// _members, not the outer one.
			/// </summary>
			internal static new nint class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Inside EventType this field hides the outer class's _members, so every lookup in
			/// this type resolves against the nested Java class, whose JNI name uses $ to join
			/// outer and inner class names.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/facebook/appevents/ondeviceprocessing/RemoteServiceWrapper$EventType", typeof (EventType));

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Gives the base enum machinery this nested type's table.
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override nint ThresholdClass {
				// Class handle paired with ThresholdType below, both taken from the nested table.
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				// Reports EventType as the managed type bound to this Java enum.
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal, so managed code only obtains existing Java constants through the
			/// properties and methods below and never creates new values.
			/// </summary>
			internal EventType (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.ondeviceprocessing']/class[@name='RemoteServiceWrapper$EventType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/appevents/ondeviceprocessing/RemoteServiceWrapper$EventType;", "")]
			public static unsafe global::Com.Facebook.Appevents.Ondeviceprocessing.RemoteServiceWrapper.EventType? ValueOf (string? value)
			{
				// Copies the constant name into a Java string for the static valueOf call.
				nint native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
					// Java enum valueOf matches the name exactly and case-sensitively, so
					// "CUSTOM_APP_EVENTS" finds the constant but "CustomAppEvents" does not, and
					// an unknown name makes the Java call throw.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/facebook/appevents/ondeviceprocessing/RemoteServiceWrapper$EventType;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Ondeviceprocessing.RemoteServiceWrapper.EventType> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
					// Frees the name reference even when valueOf throws for an unknown name.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
			
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.ondeviceprocessing']/class[@name='RemoteServiceWrapper$EventType']/method[@name='values' and count(parameter)=0]"
			[global::Android.Runtime.Register ("values", "()[Lcom/facebook/appevents/ondeviceprocessing/RemoteServiceWrapper$EventType;", "")]
			public static unsafe global::Com.Facebook.Appevents.Ondeviceprocessing.RemoteServiceWrapper.EventType?[]? Values ()
			{
				// Calls the Java static values(), which returns the constants in declaration order
				// in a new Java array; GetArray takes over that array reference and copies its
				// elements into a managed array, and the cast is needed because GetArray returns
				// an untyped Array.
				return (global::Com.Facebook.Appevents.Ondeviceprocessing.RemoteServiceWrapper.EventType?[]?) global::Android.Runtime.JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/facebook/appevents/ondeviceprocessing/RemoteServiceWrapper$EventType;", null).Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (global::Com.Facebook.Appevents.Ondeviceprocessing.RemoteServiceWrapper.EventType));
			}
			
			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.ondeviceprocessing']/class[@name='RemoteServiceWrapper$EventType']/field[@name='CUSTOM_APP_EVENTS']"
			[global::Android.Runtime.Register ("CUSTOM_APP_EVENTS")]
			public static global::Com.Facebook.Appevents.Ondeviceprocessing.RemoteServiceWrapper.EventType CustomAppEvents {
				get {
					// Key for the CUSTOM_APP_EVENTS static field: name, a dot, then the enum's JNI
					// type descriptor.
					const string __id = "CUSTOM_APP_EVENTS.Lcom/facebook/appevents/ondeviceprocessing/RemoteServiceWrapper$EventType;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					// Each read fetches the constant again and wraps it, taking over the local
					// reference.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Ondeviceprocessing.RemoteServiceWrapper.EventType> (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}
			
			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.ondeviceprocessing']/class[@name='RemoteServiceWrapper$EventType']/field[@name='MOBILE_APP_INSTALL']"
			[global::Android.Runtime.Register ("MOBILE_APP_INSTALL")]
			public static global::Com.Facebook.Appevents.Ondeviceprocessing.RemoteServiceWrapper.EventType MOBILE_APP_INSTALL {
				get {
					// Same pattern for MOBILE_APP_INSTALL; this property keeps the Java spelling
					// as its C# name, unlike CustomAppEvents.
					const string __id = "MOBILE_APP_INSTALL.Lcom/facebook/appevents/ondeviceprocessing/RemoteServiceWrapper$EventType;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					// Wraps the constant and takes over the field's local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Ondeviceprocessing.RemoteServiceWrapper.EventType> (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}
		}
		
		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.appevents.ondeviceprocessing']/class[@name='RemoteServiceWrapper$ServiceResult']"
		[global::Android.Runtime.Register("com/facebook/appevents/ondeviceprocessing/RemoteServiceWrapper$ServiceResult", DoNotGenerateAcw=true)]
		public sealed class ServiceResult : global::Java.Lang.Enum {
			/// <summary>
			/// Class handle for the ServiceResult enum, the type that SendCustomEvents and
			/// SendInstallEvent return.
			/// </summary>
			internal static new nint class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Hides the outer _members inside ServiceResult, so valueOf, values and the constants
			/// below resolve against the nested Java class.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/facebook/appevents/ondeviceprocessing/RemoteServiceWrapper$ServiceResult", typeof (ServiceResult));

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Gives the base enum machinery this nested type's table.
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override nint ThresholdClass {
				// Class handle paired with ThresholdType, both from the nested table.
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				// Reports ServiceResult as the managed type bound to this Java enum.
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal, so results only come from the Java side or from the lookups below.
			/// </summary>
			internal ServiceResult (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.ondeviceprocessing']/class[@name='RemoteServiceWrapper$ServiceResult']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/appevents/ondeviceprocessing/RemoteServiceWrapper$ServiceResult;", "")]
			public static unsafe global::Com.Facebook.Appevents.Ondeviceprocessing.RemoteServiceWrapper.ServiceResult? ValueOf (string? value)
			{
				// Copies the constant name into a Java string for the static valueOf call.
				nint native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
					// Exact, case-sensitive name match on the Java side; for example
					// "SERVICE_ERROR" resolves while "ServiceError" makes the call throw.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/facebook/appevents/ondeviceprocessing/RemoteServiceWrapper$ServiceResult;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Ondeviceprocessing.RemoteServiceWrapper.ServiceResult> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
					// Frees the name reference on every path, including when valueOf throws.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
			
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.ondeviceprocessing']/class[@name='RemoteServiceWrapper$ServiceResult']/method[@name='values' and count(parameter)=0]"
			[global::Android.Runtime.Register ("values", "()[Lcom/facebook/appevents/ondeviceprocessing/RemoteServiceWrapper$ServiceResult;", "")]
			public static unsafe global::Com.Facebook.Appevents.Ondeviceprocessing.RemoteServiceWrapper.ServiceResult?[]? Values ()
			{
				// Same as EventType.Values: Java returns a new array in declaration order,
				// GetArray takes it over and copies it, and the cast turns the untyped Array into
				// ServiceResult elements.
				return (global::Com.Facebook.Appevents.Ondeviceprocessing.RemoteServiceWrapper.ServiceResult?[]?) global::Android.Runtime.JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/facebook/appevents/ondeviceprocessing/RemoteServiceWrapper$ServiceResult;", null).Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (global::Com.Facebook.Appevents.Ondeviceprocessing.RemoteServiceWrapper.ServiceResult));
			}
			
			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.ondeviceprocessing']/class[@name='RemoteServiceWrapper$ServiceResult']/field[@name='OPERATION_SUCCESS']"
			[global::Android.Runtime.Register ("OPERATION_SUCCESS")]
			public static global::Com.Facebook.Appevents.Ondeviceprocessing.RemoteServiceWrapper.ServiceResult OperationSuccess {
				get {
					// Key for the OPERATION_SUCCESS static field, built from its name and the
					// enum's JNI descriptor.
					const string __id = "OPERATION_SUCCESS.Lcom/facebook/appevents/ondeviceprocessing/RemoteServiceWrapper$ServiceResult;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					// Wraps the constant and takes over the local reference from the field read.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Ondeviceprocessing.RemoteServiceWrapper.ServiceResult> (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}
			
			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.ondeviceprocessing']/class[@name='RemoteServiceWrapper$ServiceResult']/field[@name='SERVICE_ERROR']"
			[global::Android.Runtime.Register ("SERVICE_ERROR")]
			public static global::Com.Facebook.Appevents.Ondeviceprocessing.RemoteServiceWrapper.ServiceResult ServiceError {
				get {
					// Key for the SERVICE_ERROR static field.
					const string __id = "SERVICE_ERROR.Lcom/facebook/appevents/ondeviceprocessing/RemoteServiceWrapper$ServiceResult;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					// Wraps the constant and takes over the field's local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Ondeviceprocessing.RemoteServiceWrapper.ServiceResult> (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}
			
			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.ondeviceprocessing']/class[@name='RemoteServiceWrapper$ServiceResult']/field[@name='SERVICE_NOT_AVAILABLE']"
			[global::Android.Runtime.Register ("SERVICE_NOT_AVAILABLE")]
			public static global::Com.Facebook.Appevents.Ondeviceprocessing.RemoteServiceWrapper.ServiceResult ServiceNotAvailable {
				get {
					// Key for the SERVICE_NOT_AVAILABLE static field.
					const string __id = "SERVICE_NOT_AVAILABLE.Lcom/facebook/appevents/ondeviceprocessing/RemoteServiceWrapper$ServiceResult;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					// Wraps the constant and takes over the field's local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.Ondeviceprocessing.RemoteServiceWrapper.ServiceResult> (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}
		}
	}
}

namespace Com.Facebook.Appevents.ML {
	
	
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.appevents.ml']/class[@name='Model']"
	[global::Android.Runtime.Register("com/facebook/appevents/ml/Model", DoNotGenerateAcw=true)]
	[global::System.Obsolete("While this type is 'public', Google considers it internal API and reserves the right to modify or delete it in the future. Use at your own risk.", DiagnosticId="XAOBS001")]
	public sealed class Model : global::Java.Lang.Object {
		/// <summary>
		/// Class handle for the Java Model class, from this type's own _members.
		/// </summary>
		internal static new nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Lookup table for com/facebook/appevents/ml/Model, shared by the constructor,
		/// PredictOnMTML and CompanionField.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/facebook/appevents/ml/Model", typeof (Model));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Gives the base machinery this type's table for instance calls.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			// Class handle paired with ThresholdType, both from the same table.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Reports Model as the managed type bound to the Java class.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java Model, such as the one Build returns; transfer decides whether
		/// this wrapper takes over the reference.
		/// </summary>
		internal Model (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.appevents.ml']/class[@name='Model']/constructor[@name='Model' and count(parameter)=2 and parameter[1][@type='java.util.Map&lt;java.lang.String, com.facebook.appevents.ml.MTensor&gt;'] and parameter[2][@type='kotlin.jvm.internal.DefaultConstructorMarker']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/util/Map;Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
		public unsafe Model (global::System.Collections.IDictionary? weights, global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker) : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already set when the Java object existed before this managed constructor
			// ran; returning then avoids creating a second Java instance for the same wrapper.
			if (Handle != global::System.IntPtr.Zero)
				return;

			// Converts the managed dictionary into a java.util.Map local reference; per the Java
			// signature, its keys should be strings and its values MTensor objects.
			nint native_weights = global::Android.Runtime.JavaDictionary.ToLocalJniHandle (weights);

			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_weights);
				// A null marker is passed as a null Java reference; otherwise the marker's
				// existing handle is borrowed, not copied.
				__args [1] = new global::Java.Interop.JniArgumentValue (_constructor_marker == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
				// Starts creating the Java object for the two-argument constructor signature;
				// GetType() tells the runtime which managed type the new Java object belongs to.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Map;Lkotlin/jvm/internal/DefaultConstructorMarker;)V", GetType (), __args);
				// Binds the new Java reference to this wrapper and takes it over; this must happen
				// between Start and Finish so the wrapper holds its handle before construction
				// completes.
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				// Completes the Java construction with the same arguments and signature used in
				// StartCreateInstance.
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Map;Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
			} finally {
				// Frees the map reference on every path, including when construction throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_weights);
				// Keeps both arguments reachable until the Java constructor has finished using the
				// handles derived from them.
				global::System.GC.KeepAlive (weights);
				global::System.GC.KeepAlive (_constructor_marker);
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.ml']/class[@name='Model']/method[@name='predictOnMTML' and count(parameter)=3 and parameter[1][@type='com.facebook.appevents.ml.MTensor'] and parameter[2][@type='java.lang.String[]'] and parameter[3][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("predictOnMTML", "(Lcom/facebook/appevents/ml/MTensor;[Ljava/lang/String;Ljava/lang/String;)Lcom/facebook/appevents/ml/MTensor;", "")]
		public unsafe global::Com.Facebook.Appevents.ML.MTensor? PredictOnMTML (global::Com.Facebook.Appevents.ML.MTensor? dense, string[]? texts, string? task)
		{
			// Copies texts into a new Java String[] local reference; element order is kept, so
			// texts[0] becomes index 0 on the Java side.
			nint native_texts = global::Android.Runtime.JNIEnv.NewArray (texts);
			// Copies task into a new Java string local reference.
			nint native_task = global::Android.Runtime.JNIEnv.NewString (task);
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				// Passes dense by its existing handle, or a null reference when dense is null; no
				// copy is made, so the Java side sees the same tensor object.
				__args [0] = new global::Java.Interop.JniArgumentValue (dense == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) dense).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_texts);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_task);
				// Calls this class's own predictOnMTML directly, without virtual dispatch; this is
				// sound because Model is sealed.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("predictOnMTML.(Lcom/facebook/appevents/ml/MTensor;[Ljava/lang/String;Ljava/lang/String;)Lcom/facebook/appevents/ml/MTensor;", this, __args);
				// Wraps the returned tensor and takes over its local reference; the result is
				// nullable here, unlike the service results above.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.ML.MTensor> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				if (texts != null) {
					// Copies the Java array's contents back into texts, so any element the Java
					// method replaced shows up in the caller's array.
					global::Android.Runtime.JNIEnv.CopyArray (native_texts, texts);
					// Frees the array reference; this sits inside the same non-null check as the
					// copy-back.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_texts);
				}
				// Frees the task string reference on every path.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_task);
				// Keeps dense and texts reachable until the Java call and the copy-back are done.
				global::System.GC.KeepAlive (dense);
				global::System.GC.KeepAlive (texts);
			}
		}
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents.ml']/class[@name='Model']/field[@name='Companion']"
		[global::Android.Runtime.Register ("Companion")]
		public static global::Com.Facebook.Appevents.ML.Model.Companion CompanionField {
			// Named CompanionField because C# forbids a member with the same name as the nested
			// Companion type; it reads the Java static field Companion.
			get {
				// Key for the Companion static field, whose JNI type is the nested Model$Companion
				// class.
				const string __id = "Companion.Lcom/facebook/appevents/ml/Model$Companion;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				// Wraps the companion and takes over the local reference; each read wraps the
				// field value again.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.ML.Model.Companion> (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			}
		}
		
		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.appevents.ml']/class[@name='Model$Companion']"
		[global::Android.Runtime.Register("com/facebook/appevents/ml/Model$Companion", DoNotGenerateAcw=true)]
		public sealed class Companion : global::Java.Lang.Object {
			/// <summary>
			/// Class handle for Model$Companion, from the nested type's own table.
			/// </summary>
			internal static new nint class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Hides Model's _members inside Companion, so Build and the constructor resolve
			/// against the nested Java class.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/facebook/appevents/ml/Model$Companion", typeof (Companion));

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Gives the base machinery this nested table for instance calls.
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override nint ThresholdClass {
				// Class handle paired with ThresholdType below.
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				// Reports Companion as the managed type bound to the Java class.
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java companion, such as the one read through CompanionField.
			/// </summary>
			internal Companion (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.appevents.ml']/class[@name='Model$Companion']/constructor[@name='Model.Companion' and count(parameter)=1 and parameter[1][@type='kotlin.jvm.internal.DefaultConstructorMarker']]"
			[global::Android.Runtime.Register (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
			public unsafe Companion (global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker) : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when a Java object is already bound, the same guard as in the
				// Model constructor.
				if (Handle != global::System.IntPtr.Zero)
					return;

				try {
					var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					// Passes the marker's handle, or a null reference when the marker is null.
					__args [0] = new global::Java.Interop.JniArgumentValue (_constructor_marker == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
					// Starts creating the Java companion with the one-argument constructor
					// signature.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", GetType (), __args);
					// Binds and takes over the new reference before construction is finished,
					// keeping the Start, SetHandle, Finish order.
					SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
					// Completes the Java construction with the same signature and arguments.
					_members.InstanceMethods.FinishCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
				} finally {
					// Keeps the marker reachable until construction has used its handle; no local
					// reference was made here, so nothing needs deleting.
					global::System.GC.KeepAlive (_constructor_marker);
				}
			}
			
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents.ml']/class[@name='Model$Companion']/method[@name='build' and count(parameter)=1 and parameter[1][@type='java.io.File']]"
			[global::Android.Runtime.Register ("build", "(Ljava/io/File;)Lcom/facebook/appevents/ml/Model;", "")]
			public unsafe global::Com.Facebook.Appevents.ML.Model Build (global::Java.IO.File? file)
			{
				// No local reference is made for file because its existing handle is borrowed, so
				// the finally block only has to keep it alive.
				try {
					var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					// Passes the file's handle, or a null reference when file is null.
					__args [0] = new global::Java.Interop.JniArgumentValue (file == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
					// Calls build directly on this companion instance; typical use is
					// CompanionField.Build(file) to get a Model.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("build.(Ljava/io/File;)Lcom/facebook/appevents/ml/Model;", this, __args);
					// Wraps the returned Model and takes over its local reference; the return type
					// is non-nullable, but unlike SendCustomEvents no ! is used here.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.ML.Model> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps file reachable until the Java build call has finished with its handle.
					global::System.GC.KeepAlive (file);
				}
			}
			
		}
	}
}
#pragma warning restore CS0192, CS0169, CS8632, CS8618, CA1010, CS1734
