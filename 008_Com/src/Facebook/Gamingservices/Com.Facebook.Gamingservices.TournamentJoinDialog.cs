/*
 * Wraps the Java class com/facebook/gamingservices/TournamentJoinDialog as a managed peer whose
 * members forward each call over JNI. Every constructor creates the Java object in three steps:
 * StartCreateInstance, SetHandle, FinishCreateInstance. Every method turns strings into JNI local
 * references and frees them in a finally block, passes other objects as raw handles (null becomes
 * IntPtr.Zero), and keeps them alive until the call returns. All calls are resolved through a
 * static _members table by "name.signature" strings. The nested Companion and Result classes wrap
 * the inner Java classes the same way, and Result exposes three string properties backed by Java
 * getters and setters.
 */
#pragma warning disable 1591

using System;
using System.Linq;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Gamingservices {
	
	
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='TournamentJoinDialog']"
	[global::Android.Runtime.Register("com/facebook/gamingservices/TournamentJoinDialog", DoNotGenerateAcw=true)]
	public sealed class TournamentJoinDialog : global::Com.Facebook.Internal.FacebookDialogBase {
		
		/// <summary>
		/// Calls Java getOrderedModeHandlers on every read and wraps the returned java.util.List in
		/// a JavaList. TransferLocalRef hands the returned local reference to the wrapper, which
		/// releases it, so the caller must not delete it again.
		/// </summary>
		protected unsafe global::System.Collections.Generic.IList<global::Com.Facebook.Internal.FacebookDialogBase> OrderedModeHandlersX {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='TournamentJoinDialog']/method[@name='getOrderedModeHandlers' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getOrderedModeHandlers", "()Ljava/util/List;", "")]
			get {
				global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (
						"getOrderedModeHandlers.()Ljava/util/List;", this, null);
				// Reads of the wrapped list go to the Java list itself, not to a managed copy.
				return global::Android.Runtime.JavaList<global::Com.Facebook.Internal.FacebookDialogBase>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		/// <summary>
		/// The base class expects a non-generic IList, so this override bridges the typed Java list
		/// to that shape.
		/// </summary>
		protected override global::System.Collections.IList OrderedModeHandlers {
			get {
				// ToArray copies the elements present at this moment. Later changes to the Java
				// list are not seen in the returned array, and each read of this property calls
				// Java again.
				return OrderedModeHandlersX.ToArray<global::Com.Facebook.Internal.FacebookDialogBase> ();
			}
		}
		/// <summary>
		/// Reads the Java static field Companion on every access and wraps the result. The new
		/// modifier hides any member of the same name in the base class.
		/// </summary>
		[global::Android.Runtime.Register ("Companion")]
		public static new global::Com.Facebook.Gamingservices.TournamentJoinDialog.Companion CompanionField {
			get {
				// The field id is the field name, then a dot, then the field's JNI type
				// descriptor. The descriptor must match the Java field exactly, or the lookup
				// fails.
				const string __id = "Companion.Lcom/facebook/gamingservices/TournamentJoinDialog$Companion;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Gamingservices.TournamentJoinDialog.Companion> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		/// <summary>
		/// Returns the JNI class reference held by _members. The new modifier hides the base
		/// class's class_ref, so code in this class gets the TournamentJoinDialog class and not
		/// FacebookDialogBase.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		
		/// <summary>
		/// Gives the base Java.Lang.Object this class's member table, so inherited plumbing
		/// resolves against TournamentJoinDialog instead of the parent binding.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
		
		/// <summary>
		/// Reports the JNI class this wrapper stands for. The runtime compares it with the object's
		/// actual Java class when it picks how to dispatch.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
		
		/// <summary>
		/// Reports the managed type that pairs with ThresholdClass above.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
		
		/// <summary>
		/// Used when a Java object already exists and only needs a managed wrapper. The transfer
		/// value says whether this wrapper takes ownership of the javaReference it is given.
		/// </summary>
		internal TournamentJoinDialog (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='TournamentJoinDialog']/constructor[@name='TournamentJoinDialog' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/app/Activity;)V", "")]
		public unsafe TournamentJoinDialog (global::Android.App.Activity activity) : base (global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor is passed IntPtr.Zero. A nonzero Handle here means a Java peer
			// is already bound, so the method returns early instead of creating a second Java
			// object.
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;
			
			try {
				// Allocates one JNI argument slot on the stack. It exists only for this
				// constructor call and needs no freeing.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null activity is passed to Java as a null reference, not rejected here.
				__args [0] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				// Allocates the Java object for GetType() using the constructor that matches the
				// "(Landroid/app/Activity;)V" signature, but does not run that constructor yet.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/app/Activity;)V", GetType (), __args);
				// Binds the new local reference as this wrapper's handle and takes ownership of
				// it. Because this happens before FinishCreateInstance, the managed object is
				// already the registered peer while the Java constructor runs.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor with the same signature and arguments. Changing either
				// one breaks the pairing with StartCreateInstance.
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/app/Activity;)V", this, __args);
			} finally {
				// Only the raw handle went to Java, so this keeps activity from being collected
				// before the JNI call has finished with it.
				global::System.GC.KeepAlive (activity);
			}
		}
		
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='TournamentJoinDialog']/constructor[@name='TournamentJoinDialog' and count(parameter)=1 and parameter[1][@type='android.app.Fragment']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/app/Fragment;)V", "")]
		public unsafe TournamentJoinDialog (global::Android.App.Fragment fragment) : base (global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same guard as the Activity constructor. It prevents a second Java object when a peer
			// is already bound.
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;
			
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((fragment == null) ? IntPtr.Zero : ((global::Java.Lang.Object) fragment).Handle);
				// The android.app.Fragment signature selects this Java constructor overload. The
				// same steps as the Activity path follow.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/app/Fragment;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/app/Fragment;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (fragment);
			}
		}
		
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='TournamentJoinDialog']/constructor[@name='TournamentJoinDialog' and count(parameter)=1 and parameter[1][@type='androidx.fragment.app.Fragment']]"
		[global::Android.Runtime.Register (".ctor", "(Landroidx/fragment/app/Fragment;)V", "")]
		public unsafe TournamentJoinDialog (global::AndroidX.Fragment.App.Fragment fragment) : base (global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same guard again, here for the AndroidX Fragment overload.
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;
			
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((fragment == null) ? IntPtr.Zero : ((global::Java.Lang.Object) fragment).Handle);
				// The androidx.fragment.app.Fragment signature must differ from the
				// android.app.Fragment one, because JNI picks the overload by descriptor alone.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroidx/fragment/app/Fragment;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroidx/fragment/app/Fragment;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (fragment);
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='TournamentJoinDialog']/method[@name='canShow' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("canShow", "(Ljava/lang/String;)Z", "")]
		public unsafe bool CanShow (string content)
		{
			// Copies content into a new Java string held as a JNI local reference, which the
			// finally block below releases.
			IntPtr native_content = global::Android.Runtime.JNIEnv.NewString (content);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_content);
				// Virtual dispatch: the Java object's runtime class decides which canShow runs.
				// The Java boolean comes back as a C# bool.
				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod ("canShow.(Ljava/lang/String;)Z", this, __args);
				return __rm;
			} finally {
				// Frees the local reference even if the call throws. Repeated calls would
				// otherwise use up the thread's local reference table.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_content);
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='TournamentJoinDialog']/method[@name='createBaseAppCall' and count(parameter)=0]"
		[global::Android.Runtime.Register ("createBaseAppCall", "()Lcom/facebook/internal/AppCall;", "")]
		protected override unsafe global::Com.Facebook.Internal.AppCall CreateBaseAppCall ()
		{
			// Virtual call with no arguments, hence null for the argument pointer.
			global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("createBaseAppCall.()Lcom/facebook/internal/AppCall;", this, null);
			// Maps the returned local reference to a managed AppCall and takes ownership of that
			// reference, which means the caller must not free it.
			return global::Java.Lang.Object.GetObject<global::Com.Facebook.Internal.AppCall> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='TournamentJoinDialog']/method[@name='registerCallbackImpl' and count(parameter)=2 and parameter[1][@type='com.facebook.internal.CallbackManagerImpl'] and parameter[2][@type='com.facebook.FacebookCallback']]"
		[global::Android.Runtime.Register ("registerCallbackImpl", "(Lcom/facebook/internal/CallbackManagerImpl;Lcom/facebook/FacebookCallback;)V", "")]
		protected override unsafe void RegisterCallbackImpl (global::Com.Facebook.Internal.CallbackManagerImpl callbackManager, global::Com.Facebook.IFacebookCallback callback)
		{
			// Both arguments are plain object handles, so no local references are created and none
			// need deleting.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null callbackManager or callback is sent to Java as a null reference.
				__args [0] = new JniArgumentValue ((callbackManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callbackManager).Handle);
				__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("registerCallbackImpl.(Lcom/facebook/internal/CallbackManagerImpl;Lcom/facebook/FacebookCallback;)V", this, __args);
			} finally {
				// Both objects are kept reachable until Java has returned, because Java received
				// only their handles.
				global::System.GC.KeepAlive (callbackManager);
				global::System.GC.KeepAlive (callback);
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='TournamentJoinDialog']/method[@name='show' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("show", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe void Show (string tournamentID, string payload)
		{
			// Both strings are converted before the try block. Each becomes its own local
			// reference, and both are released together in finally.
			IntPtr native_tournamentID = global::Android.Runtime.JNIEnv.NewString (tournamentID);
			IntPtr native_payload = global::Android.Runtime.JNIEnv.NewString (payload);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_tournamentID);
				__args [1] = new JniArgumentValue (native_payload);
				// Nonvirtual call: it runs the show declared on TournamentJoinDialog even if the
				// Java object's class overrides it. This differs from the virtual calls used
				// elsewhere in this class.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("show.(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				// Frees both string references in the same order they were created.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_tournamentID);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_payload);
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='TournamentJoinDialog']/method[@name='showImpl' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("showImpl", "(Ljava/lang/String;Ljava/lang/Object;)V", "")]
		unsafe void ShowImpl (string content, global::Java.Lang.Object mode)
		{
			// Only content needs conversion; mode is already a Java object and goes through by
			// handle.
			IntPtr native_content = global::Android.Runtime.JNIEnv.NewString (content);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_content);
				// A null mode becomes a null Java reference.
				__args [1] = new JniArgumentValue ((mode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("showImpl.(Ljava/lang/String;Ljava/lang/Object;)V", this, __args);
			} finally {
				// The two arguments are cleaned up differently: the string's local reference is
				// deleted, while mode is only kept alive, since this method does not own its
				// handle.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_content);
				global::System.GC.KeepAlive (mode);
			}
		}
		
		/// <summary>
		/// Holds the Java class name and managed type that every call in this class looks up
		/// through. Members are found by their "name.signature" strings, so those strings must
		/// match the Java class exactly.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/facebook/gamingservices/TournamentJoinDialog", typeof (TournamentJoinDialog));
		
		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='TournamentJoinDialog']/class[@name='Companion']"
		[global::Android.Runtime.Register ("com/facebook/gamingservices/TournamentJoinDialog$Companion", DoNotGenerateAcw=true)]
		public sealed class Companion : global::Java.Lang.Object {
			
			
			
			/// <summary>
			/// Inside Companion, _members means Companion's own table, so this returns the
			/// TournamentJoinDialog$Companion class and not the outer dialog class.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}
			
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Hands the base object Companion's member table.
				get { return _members; }
			}
			
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				// Reports the JNI class for TournamentJoinDialog$Companion.
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
			
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				// Managed counterpart of the class reported above.
				get { return _members.ManagedPeerType; }
			}
			
			/// <summary>
			/// Wraps an existing Java Companion, such as the one returned by CompanionField.
			/// </summary>
			internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='TournamentJoinDialog']/class[@name='Companion']/constructor[@name='TournamentJoinDialog.Companion' and count(parameter)=1 and parameter[1][@type='kotlin.jvm.internal.DefaultConstructorMarker']]"
			[global::Android.Runtime.Register (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
			public unsafe Companion (global::Kotlin.Jvm.Internal.DefaultConstructorMarker _constructor_marker) : base (global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Same early return as the outer constructors, so at most one Java object is
				// created per wrapper.
				if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
					return;
				
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The DefaultConstructorMarker argument is passed by handle, and null becomes
					// IntPtr.Zero.
					__args [0] = new JniArgumentValue ((_constructor_marker == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
					// Allocation, handle binding and constructor run happen in the same order as
					// in the outer constructors.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
				} finally {
					// Keeps the marker object alive until the Java constructor has returned.
					global::System.GC.KeepAlive (_constructor_marker);
				}
			}
			
			/// <summary>
			/// Declared inside Companion, this field hides the outer _members for every member of
			/// Companion, so they resolve against the inner Java class.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/facebook/gamingservices/TournamentJoinDialog$Companion", typeof (global::Com.Facebook.Gamingservices.TournamentJoinDialog.Companion));
		}
		
		
		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='TournamentJoinDialog']/class[@name='Result']"
		[global::Android.Runtime.Register ("com/facebook/gamingservices/TournamentJoinDialog$Result", DoNotGenerateAcw=true)]
		public sealed class Result : global::Java.Lang.Object {
			
			/// <summary>
			/// Returns the JNI class for TournamentJoinDialog$Result through Result's own _members.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}
			
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Gives the base object Result's member table.
				get { return _members; }
			}
			
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				// Reports the TournamentJoinDialog$Result class.
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
			
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				// Managed counterpart of the class reported above.
				get { return _members.ManagedPeerType; }
			}
			
			/// <summary>
			/// Wraps an existing Java Result object.
			/// </summary>
			internal Result (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='TournamentJoinDialog']/class[@name='Result']/constructor[@name='TournamentJoinDialog.Result' and count(parameter)=1 and parameter[1][@type='android.os.Bundle']]"
			[global::Android.Runtime.Register (".ctor", "(Landroid/os/Bundle;)V", "")]
			public unsafe Result (global::Android.OS.Bundle results) : base (global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when a Java peer is already bound.
				if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
					return;
				
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The Bundle is passed by handle, and a null results becomes a null Java
					// reference.
					__args [0] = new JniArgumentValue ((results == null) ? IntPtr.Zero : ((global::Java.Lang.Object) results).Handle);
					// Selects the Java Result constructor that takes a Bundle.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/os/Bundle;)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Landroid/os/Bundle;)V", this, __args);
				} finally {
					// Keeps the Bundle alive until the Java constructor has used its handle.
					global::System.GC.KeepAlive (results);
				}
			}
			
			/// <summary>
			/// Each get and set goes to Java; nothing is cached on the managed side.
			/// </summary>
			public unsafe string Payload {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='TournamentJoinDialog']/class[@name='Result']/method[@name='getPayload' and count(parameter)=0]"
				[global::Android.Runtime.Register ("getPayload", "()Ljava/lang/String;", "")]
				get {
					// Nonvirtual call to Result's own getPayload.
					global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("getPayload.()Ljava/lang/String;", this, null);
					// Converts the returned Java string to a managed string and frees the local
					// reference. A null Java reference comes back as null.
					return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
				// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='TournamentJoinDialog']/class[@name='Result']/method[@name='setPayload' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
				[global::Android.Runtime.Register ("setPayload", "(Ljava/lang/String;)V", "")]
				set {
					// Converts the new value into a local reference that the finally block below
					// releases.
					IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						__args [0] = new JniArgumentValue (native_value);
						// Nonvirtual call to setPayload with the converted string.
						_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setPayload.(Ljava/lang/String;)V", this, __args);
					} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}
			
			/// <summary>
			/// Works like Payload, but goes through getRequestID and setRequestID.
			/// </summary>
			public unsafe string RequestID {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='TournamentJoinDialog']/class[@name='Result']/method[@name='getRequestID' and count(parameter)=0]"
				[global::Android.Runtime.Register ("getRequestID", "()Ljava/lang/String;", "")]
				get {
					// Fetches the request id over JNI on every read.
					global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("getRequestID.()Ljava/lang/String;", this, null);
					return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
				// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='TournamentJoinDialog']/class[@name='Result']/method[@name='setRequestID' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
				[global::Android.Runtime.Register ("setRequestID", "(Ljava/lang/String;)V", "")]
				set {
					// Converts the value, calls setRequestID, then frees the reference.
					IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						__args [0] = new JniArgumentValue (native_value);
						_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setRequestID.(Ljava/lang/String;)V", this, __args);
					} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}
			
			/// <summary>
			/// Works like Payload, but goes through getTournamentID and setTournamentID.
			/// </summary>
			public unsafe string TournamentID {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='TournamentJoinDialog']/class[@name='Result']/method[@name='getTournamentID' and count(parameter)=0]"
				[global::Android.Runtime.Register ("getTournamentID", "()Ljava/lang/String;", "")]
				get {
					// Fetches the tournament id over JNI on every read.
					global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("getTournamentID.()Ljava/lang/String;", this, null);
					return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
				// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.gamingservices']/class[@name='TournamentJoinDialog']/class[@name='Result']/method[@name='setTournamentID' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
				[global::Android.Runtime.Register ("setTournamentID", "(Ljava/lang/String;)V", "")]
				set {
					// Converts the value, calls setTournamentID, then frees the reference.
					IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						__args [0] = new JniArgumentValue (native_value);
						_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setTournamentID.(Ljava/lang/String;)V", this, __args);
					} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}
			
			/// <summary>
			/// Result's own member table, keyed on the TournamentJoinDialog$Result class. It hides
			/// the outer _members inside Result.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/facebook/gamingservices/TournamentJoinDialog$Result", typeof (global::Com.Facebook.Gamingservices.TournamentJoinDialog.Result));
		}
	}
}
