/*
 * Lets managed code reach a Java class that stores, reads, copies and serializes parameters, plus
 * its Kotlin companion object, with all state kept on the Java side and reached through JNI. Each
 * method packs its arguments into a stack-allocated JniArgumentValue array. Strings become new JNI
 * local references, and other wrappers pass their Handle, or IntPtr.Zero for null. The named Java
 * method is then invoked nonvirtually, and the string references are freed in finally while
 * wrapper arguments are kept alive until the call returns. Returned Java references go to
 * GetObject, which takes over the local reference. The companion's helpers receive an
 * OperationalData as an argument rather than running on one, and are reached through
 * CompanionField.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.appevents']/class[@name='OperationalData']"
	[global::Android.Runtime.Register ("com/facebook/appevents/OperationalData", DoNotGenerateAcw=true)]
	public sealed class OperationalData : global::Java.Lang.Object {
		/// <summary>
		/// Reads the Java static field Companion on every access and wraps the returned local
		/// reference. The trailing ! only silences the nullable warning and adds no runtime check.
		/// </summary>
		[global::Android.Runtime.Register ("Companion")]
		public static global::Com.Facebook.Appevents.OperationalData.Companion CompanionField {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.OperationalData.Companion> (_members.StaticFields.GetObjectValue ("Companion.Lcom/facebook/appevents/OperationalData$Companion;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// JNI class reference of the Java peer class, resolved once by _members from the JNI class
		/// name. It is the same value ThresholdClass returns.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object this class's cached member table, so field and method
		/// lookups made through the base resolve against this Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Tells the base class which Java class this wrapper level corresponds to. It shares the
		/// reference exposed by class_ref.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type paired with the Java class in _members.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference. The transfer value decides whether this wrapper takes
		/// over the reference or leaves the caller owning it.
		/// </summary>
		internal OperationalData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.appevents']/class[@name='OperationalData']/constructor[@name='OperationalData' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe OperationalData () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A peer handle may already be bound at this point. Returning here keeps a second Java
			// instance from being created for the same managed object.
			if (Handle != IntPtr.Zero)
				return;

			// Creation is split in three steps. StartCreateInstance allocates the Java object for
			// "()V" using this.GetType(), SetHandle binds and takes over the returned local
			// reference, and FinishCreateInstance runs the constructor on the now-bound object.
			// FinishCreateInstance needs the handle, so SetHandle must come between the two calls.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='OperationalData']/method[@name='addParameter' and count(parameter)=3 and parameter[1][@type='com.facebook.appevents.OperationalDataEnum'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("addParameter", "(Lcom/facebook/appevents/OperationalDataEnum;Ljava/lang/String;Ljava/lang/Object;)V", "")]
		public unsafe void AddParameter (global::Com.Facebook.Appevents.OperationalDataEnum type, string key, global::Java.Lang.Object value) {
			// The key becomes a JNI local reference that this method owns. It is released in the
			// finally block whether or not the Java call throws.
			IntPtr native_key = JNIEnv.NewString (key);
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			// A null type or value is sent as IntPtr.Zero, which Java receives as null. For
			// example, AddParameter(t, "k", null) passes a Java null as the third argument. The
			// cast only selects the base Handle property.
			__args [0] = new JniArgumentValue ((type == null) ? IntPtr.Zero : ((global::Java.Lang.Object) type).Handle);
			__args [1] = new JniArgumentValue (native_key);
			__args [2] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
			try {
				// The name-plus-signature string is the lookup key in _members. It must match the
				// Java declaration exactly, or the method ID cannot be resolved.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("addParameter.(Lcom/facebook/appevents/OperationalDataEnum;Ljava/lang/String;Ljava/lang/Object;)V", this, __args);
			} finally {
				// Once the handles are copied into __args, nothing else refers to type and value.
				// KeepAlive stops the GC from collecting them, and releasing their handles, while
				// Java may still be reading them.
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (type);
				GC.KeepAlive (value);
			}
		}
		/// <summary>
		/// Asks Java for a copy and wraps the returned reference, taking it over. A null Java
		/// result yields a null wrapper, hence the nullable return type.
		/// </summary>
		[global::Android.Runtime.Register ("copy", "()Lcom/facebook/appevents/OperationalData;", "")]
		public unsafe global::Com.Facebook.Appevents.OperationalData? Copy ()
		{
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("copy.()Lcom/facebook/appevents/OperationalData;", this, null);
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.OperationalData> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='OperationalData']/method[@name='getParameter' and count(parameter)=2 and parameter[1][@type='com.facebook.appevents.OperationalDataEnum'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getParameter", "(Lcom/facebook/appevents/OperationalDataEnum;Ljava/lang/String;)Ljava/lang/Object;", "")]
		public unsafe global::Java.Lang.Object? GetParameter (global::Com.Facebook.Appevents.OperationalDataEnum type, string key)
		{
			// Marshals the same way as AddParameter but with only the type and the key. The value
			// is not passed, so there is nothing to keep alive for it.
			IntPtr native_key = JNIEnv.NewString (key);
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((type == null) ? IntPtr.Zero : ((global::Java.Lang.Object) type).Handle);
			__args [1] = new JniArgumentValue (native_key);
			try {
				// The return statement sits inside try, so the key's local reference is deleted
				// only after the result has been wrapped.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("getParameter.(Lcom/facebook/appevents/OperationalDataEnum;Ljava/lang/String;)Ljava/lang/Object;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				GC.KeepAlive (type);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='OperationalData']/method[@name='toJSON' and count(parameter)=0]"
		[global::Android.Runtime.Register ("toJSON", "()Lorg/json/JSONObject;", "")]
		public unsafe global::Org.Json.JSONObject? ToJSON ()
		{
			// Calls the Java toJSON with no arguments and wraps the JSONObject it returns. No
			// arguments means no try/finally is needed.
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("toJSON.()Lorg/json/JSONObject;", this, null);
			return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cache of the Java class and its field and method IDs, keyed by the "name.signature"
		/// strings used throughout this class. The static initializer runs before any static member
		/// of the class is first used.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/appevents/OperationalData", typeof (OperationalData));

		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.appevents']/class[@name='OperationalData.Companion']"
		[global::Android.Runtime.Register ("com/facebook/appevents/OperationalData$Companion", DoNotGenerateAcw=true)]
		public sealed class Companion : global::Java.Lang.Object {

			/// <summary>
			/// JNI class reference of the nested Companion class, resolved by its JNI name
			/// OperationalData$Companion. Companion's members run on a companion instance, such as
			/// the one from CompanionField, and act on the Bundle and OperationalData passed to
			/// them.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Gives the base class Companion's own member table instead of the outer class's
			/// table, so lookups resolve against the companion class.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Java class reference for the Companion level of the wrapper hierarchy.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// The managed type paired with the companion's Java class.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing companion reference, such as the one CompanionField reads.
			/// </summary>
			internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.appevents']/class[@name='OperationalData.Companion']/constructor[@name='OperationalData.Companion' and count(parameter)=1 and parameter[1][@type='kotlin.jvm.internal.DefaultConstructorMarker']]"
			[global::Android.Runtime.Register (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
			public unsafe Companion (global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when a peer handle is already bound.
				if (Handle != IntPtr.Zero)
					return;

				// The argument array is built inside try so that the finally block's KeepAlive
				// covers the marker during both creation calls.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null marker is passed to Java as null.
					__args [0] = new JniArgumentValue ((_constructor_marker == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
					// The same argument array and signature go to both the start and finish calls.
					// This keeps the allocated object and the constructor that runs on it in
					// agreement.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
				} finally {
					GC.KeepAlive (_constructor_marker);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='OperationalData.Companion']/method[@name='addParameter' and count(parameter)=5 and parameter[1][@type='com.facebook.appevents.OperationalDataEnum'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='android.os.Bundle'] and parameter[5][@type='com.facebook.appevents.OperationalData']]"
			[global::Android.Runtime.Register ("addParameter", "(Lcom/facebook/appevents/OperationalDataEnum;Ljava/lang/String;Ljava/lang/String;Landroid/os/Bundle;Lcom/facebook/appevents/OperationalData;)V", "")]
			public unsafe void AddParameter (global::Com.Facebook.Appevents.OperationalDataEnum typeOfParameter, string key, string value, global::Android.OS.Bundle? customEventsParams, global::Com.Facebook.Appevents.OperationalData? operationalData) {
				// Both strings are converted before any Java call is made, and each is deleted
				// separately in finally.
				IntPtr native_key = JNIEnv.NewString (key);
				IntPtr native_value = JNIEnv.NewString (value);
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				// Arguments go in the Java declaration order: type, key, value, Bundle,
				// OperationalData. The two nullable wrappers become Java null when absent.
				__args [0] = new JniArgumentValue ((typeOfParameter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) typeOfParameter).Handle);
				__args [1] = new JniArgumentValue (native_key);
				__args [2] = new JniArgumentValue (native_value);
				__args [3] = new JniArgumentValue ((customEventsParams == null) ? IntPtr.Zero : ((global::Java.Lang.Object) customEventsParams).Handle);
				__args [4] = new JniArgumentValue ((operationalData == null) ? IntPtr.Zero : ((global::Java.Lang.Object) operationalData).Handle);
				try {
					// Nonvirtual dispatch targets exactly this companion's addParameter. The
					// result is void, so nothing comes back to wrap.
					_members.InstanceMethods.InvokeNonvirtualVoidMethod ("addParameter.(Lcom/facebook/appevents/OperationalDataEnum;Ljava/lang/String;Ljava/lang/String;Landroid/os/Bundle;Lcom/facebook/appevents/OperationalData;)V", this, __args);
				} finally {
					// Frees both string references and keeps every wrapper argument alive until
					// the Java call has finished.
					JNIEnv.DeleteLocalRef (native_key);
					JNIEnv.DeleteLocalRef (native_value);
					GC.KeepAlive (typeOfParameter);
					GC.KeepAlive (customEventsParams);
					GC.KeepAlive (operationalData);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='OperationalData.Companion']/method[@name='addParameterAndReturn' and count(parameter)=5 and parameter[1][@type='com.facebook.appevents.OperationalDataEnum'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='android.os.Bundle'] and parameter[5][@type='com.facebook.appevents.OperationalData']]"
			[global::Android.Runtime.Register ("addParameterAndReturn", "(Lcom/facebook/appevents/OperationalDataEnum;Ljava/lang/String;Ljava/lang/String;Landroid/os/Bundle;Lcom/facebook/appevents/OperationalData;)Lkotlin/Pair;", "")]
			public unsafe global::Kotlin.Pair? AddParameterAndReturn (global::Com.Facebook.Appevents.OperationalDataEnum typeOfParameter, string key, string value, global::Android.OS.Bundle? customEventsParams, global::Com.Facebook.Appevents.OperationalData? operationalData)
			{
				// Takes the same five arguments as AddParameter, marshalled the same way, but
				// returns the Java result.
				IntPtr native_key = JNIEnv.NewString (key);
				IntPtr native_value = JNIEnv.NewString (value);
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue ((typeOfParameter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) typeOfParameter).Handle);
				__args [1] = new JniArgumentValue (native_key);
				__args [2] = new JniArgumentValue (native_value);
				__args [3] = new JniArgumentValue ((customEventsParams == null) ? IntPtr.Zero : ((global::Java.Lang.Object) customEventsParams).Handle);
				__args [4] = new JniArgumentValue ((operationalData == null) ? IntPtr.Zero : ((global::Java.Lang.Object) operationalData).Handle);
				try {
					// The Java method returns a kotlin.Pair, which is wrapped here and taken over
					// by GetObject. Its element types are not visible from this signature.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("addParameterAndReturn.(Lcom/facebook/appevents/OperationalDataEnum;Ljava/lang/String;Ljava/lang/String;Landroid/os/Bundle;Lcom/facebook/appevents/OperationalData;)Lkotlin/Pair;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Kotlin.Pair> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Runs after the Pair has been wrapped, so the string references stay valid
					// for the whole Java call.
					JNIEnv.DeleteLocalRef (native_key);
					JNIEnv.DeleteLocalRef (native_value);
					GC.KeepAlive (typeOfParameter);
					GC.KeepAlive (customEventsParams);
					GC.KeepAlive (operationalData);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='OperationalData.Companion']/method[@name='getParameter' and count(parameter)=4 and parameter[1][@type='com.facebook.appevents.OperationalDataEnum'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='android.os.Bundle'] and parameter[4][@type='com.facebook.appevents.OperationalData']]"
			[global::Android.Runtime.Register ("getParameter", "(Lcom/facebook/appevents/OperationalDataEnum;Ljava/lang/String;Landroid/os/Bundle;Lcom/facebook/appevents/OperationalData;)Ljava/lang/Object;", "")]
			public unsafe global::Java.Lang.Object? GetParameter (global::Com.Facebook.Appevents.OperationalDataEnum typeOfParameter, string key, global::Android.OS.Bundle? @params, global::Com.Facebook.Appevents.OperationalData? operationalData)
			{
				// @params escapes the C# keyword params. Unlike the add methods, only the key is
				// converted to a Java string here.
				IntPtr native_key = JNIEnv.NewString (key);
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((typeOfParameter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) typeOfParameter).Handle);
				__args [1] = new JniArgumentValue (native_key);
				// The Bundle and OperationalData can each be null and are sent as Java null.
				__args [2] = new JniArgumentValue ((@params == null) ? IntPtr.Zero : ((global::Java.Lang.Object) @params).Handle);
				__args [3] = new JniArgumentValue ((operationalData == null) ? IntPtr.Zero : ((global::Java.Lang.Object) operationalData).Handle);
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("getParameter.(Lcom/facebook/appevents/OperationalDataEnum;Ljava/lang/String;Landroid/os/Bundle;Lcom/facebook/appevents/OperationalData;)Ljava/lang/Object;", this, __args);
					// Wraps whatever Java object the lookup returns, or yields null when Java
					// returns null.
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the enum, the Bundle and the OperationalData alive until after the
					// call, and frees the key string.
					JNIEnv.DeleteLocalRef (native_key);
					GC.KeepAlive (typeOfParameter);
					GC.KeepAlive (@params);
					GC.KeepAlive (operationalData);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='OperationalData.Companion']/method[@name='getParameterClassification' and count(parameter)=2 and parameter[1][@type='com.facebook.appevents.OperationalDataEnum'] and parameter[2][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("getParameterClassification", "(Lcom/facebook/appevents/OperationalDataEnum;Ljava/lang/String;)Lcom/facebook/appevents/ParameterClassification;", "")]
			public unsafe global::Com.Facebook.Appevents.ParameterClassification? GetParameterClassification (global::Com.Facebook.Appevents.OperationalDataEnum typeOfParameter, string parameter)
			{
				// The parameter name becomes a Java string local reference, freed in finally.
				IntPtr native_parameter = JNIEnv.NewString (parameter);
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((typeOfParameter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) typeOfParameter).Handle);
				__args [1] = new JniArgumentValue (native_parameter);
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("getParameterClassification.(Lcom/facebook/appevents/OperationalDataEnum;Ljava/lang/String;)Lcom/facebook/appevents/ParameterClassification;", this, __args);
					// Wraps the returned ParameterClassification enum constant, or yields null if
					// Java returns null.
					return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.ParameterClassification> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_parameter);
					GC.KeepAlive (typeOfParameter);
				}
			}

			/// <summary>
			/// Member cache for the companion's Java class. It is separate from the outer class's
			/// _members, so the two signature namespaces do not mix.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/appevents/OperationalData$Companion", typeof (Companion));

			// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.appevents']/class[@name='OperationalData.Companion.WhenMappings']"
			[global::Android.Runtime.Register ("com/facebook/appevents/OperationalData$Companion$WhenMappings", DoNotGenerateAcw=true)]
			public sealed class WhenMappings : global::Java.Lang.Object {

				/// <summary>
				/// JNI class reference for OperationalData$Companion$WhenMappings. This wrapper has
				/// no callable members of its own beyond the peer plumbing below.
				/// </summary>
				internal static IntPtr class_ref {
					get {
						return _members.JniPeerType.PeerReference.Handle;
					}
				}

				/// <summary>
				/// Exposes this nested class's own member table to the base class.
				/// </summary>
				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
				public override global::Java.Interop.JniPeerMembers JniPeerMembers {
					get { return _members; }
				}

				/// <summary>
				/// Java class reference for this level of the wrapper hierarchy.
				/// </summary>
				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
				protected override IntPtr ThresholdClass {
					get { return _members.JniPeerType.PeerReference.Handle; }
				}

				/// <summary>
				/// The managed type paired with this Java class.
				/// </summary>
				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
				protected override global::System.Type ThresholdType {
					get { return _members.ManagedPeerType; }
				}

				/// <summary>
				/// The only constructor, which wraps an existing reference. Managed code cannot
				/// create a new instance through this class.
				/// </summary>
				internal WhenMappings (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
				/// <summary>
				/// Resolves the Java class by its JNI name, with both levels of nesting joined by
				/// $.
				/// </summary>
				static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/appevents/OperationalData$Companion$WhenMappings", typeof (WhenMappings));
			}
		}
	}
}
