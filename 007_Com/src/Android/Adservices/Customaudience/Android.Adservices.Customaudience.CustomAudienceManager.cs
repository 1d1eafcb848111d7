/*
 * Exposes the Java CustomAudienceManager to .NET code. The static Get passes a Context to Java and
 * wraps the manager it returns. JoinCustomAudience passes a request, an executor and an outcome
 * receiver to the Java method and returns nothing, so any outcome reaches the caller through the
 * receiver. Both calls go through the static _members table by name and signature, and
 * JoinCustomAudience also has a cached delegate and an n_ callback so Java can reach a managed
 * override.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Android.Adservices.Customaudience {
	/// <summary>
	/// Bound to the existing Java class; no Java callable wrapper is emitted for it.
	/// </summary>
	[global::Android.Runtime.Register ("android/adservices/customaudience/CustomAudienceManager", DoNotGenerateAcw=true)]
	public class CustomAudienceManager : global::Java.Lang.Object {
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "CA1510:Use ArgumentNullException throw helper", Justification = "Targeting .NET Standard. API is not available.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "CA1513:Use ObjectDisposedException throw helper", Justification = "Targeting .NET Standard. API is not available.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "CA1510:Use ArgumentNullException throw helper", Justification = "Targeting .NET Standard. API is not available.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "CA1513:Use ObjectDisposedException throw helper", Justification = "Targeting .NET Standard. API is not available.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "CA1510:Use ArgumentNullException throw helper", Justification = "Targeting .NET Standard. API is not available.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "CA1513:Use ObjectDisposedException throw helper", Justification = "Targeting .NET Standard. API is not available.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer says whether the wrapper takes it over.
		/// </summary>
		protected CustomAudienceManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Every call below, static or instance, looks up its Java member through this table.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("android/adservices/customaudience/CustomAudienceManager", typeof (global::Android.Adservices.Customaudience.CustomAudienceManager));

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe CustomAudienceManager ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// An existing handle means the Java object is already there, so no second one is
			// created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// No connector is named, since a static method cannot be overridden and reached from Java.
		/// </summary>
		[global::Android.Runtime.Register ("get", "(Landroid/content/Context;)Landroid/adservices/customaudience/CustomAudienceManager;", "")]
		public static unsafe global::Android.Adservices.Customaudience.CustomAudienceManager? Get (global::Android.Content.Context? context)
		{
			const string __id = "get.(Landroid/content/Context;)Landroid/adservices/customaudience/CustomAudienceManager;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is passed as a Java null; otherwise the wrapper's handle goes
				// through without creating a new reference.
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// StaticMethods calls the method on the class itself, so no instance is needed.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Wraps the returned manager and takes over the local reference Java handed back.
				return global::Java.Lang.Object.GetObject<global::Android.Adservices.Customaudience.CustomAudienceManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the context alive until the Java call returns.
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Cached delegate for the join callback; it stays null until first requested.
		/// </summary>
		static Delegate? cb_joinCustomAudience_Landroid_adservices_customaudience_JoinCustomAudienceRequest_Ljava_util_concurrent_Executor_Landroid_os_OutcomeReceiver_;
		/// <summary>
		/// Connector named in JoinCustomAudience's Register attribute; it creates the delegate once
		/// and reuses it afterwards.
		/// </summary>
		static Delegate GetJoinCustomAudience_Landroid_adservices_customaudience_JoinCustomAudienceRequest_Ljava_util_concurrent_Executor_Landroid_os_OutcomeReceiver_Handler ()
		{
			if (cb_joinCustomAudience_Landroid_adservices_customaudience_JoinCustomAudienceRequest_Ljava_util_concurrent_Executor_Landroid_os_OutcomeReceiver_ == null)
				cb_joinCustomAudience_Landroid_adservices_customaudience_JoinCustomAudienceRequest_Ljava_util_concurrent_Executor_Landroid_os_OutcomeReceiver_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_JoinCustomAudience_Landroid_adservices_customaudience_JoinCustomAudienceRequest_Ljava_util_concurrent_Executor_Landroid_os_OutcomeReceiver_);
			return cb_joinCustomAudience_Landroid_adservices_customaudience_JoinCustomAudienceRequest_Ljava_util_concurrent_Executor_Landroid_os_OutcomeReceiver_;
		}

		/// <summary>
		/// Java entry point for a managed override. Each of the three arguments is wrapped without
		/// taking over the caller's reference, then the virtual method is called; nothing is
		/// returned to Java.
		/// </summary>
		static void n_JoinCustomAudience_Landroid_adservices_customaudience_JoinCustomAudienceRequest_Ljava_util_concurrent_Executor_Landroid_os_OutcomeReceiver_ (IntPtr jnienv, IntPtr native__this, IntPtr native_joinCustomAudienceRequest, IntPtr native_executor, IntPtr native_receiver)
		{
			global::Android.Adservices.Customaudience.CustomAudienceManager __this = global::Java.Lang.Object.GetObject<global::Android.Adservices.Customaudience.CustomAudienceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Adservices.Customaudience.JoinCustomAudienceRequest? joinCustomAudienceRequest = global::Java.Lang.Object.GetObject<global::Android.Adservices.Customaudience.JoinCustomAudienceRequest> (native_joinCustomAudienceRequest, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.Concurrent.IExecutor? executor = global::Java.Lang.Object.GetObject<global::Java.Util.Concurrent.IExecutor> (native_executor, JniHandleOwnership.DoNotTransfer);
			global::Android.OS.IOutcomeReceiver? receiver = global::Java.Lang.Object.GetObject<global::Android.OS.IOutcomeReceiver> (native_receiver, JniHandleOwnership.DoNotTransfer);
			__this.JoinCustomAudience (joinCustomAudienceRequest, executor, receiver);
		}

		[global::Android.Runtime.Register ("joinCustomAudience", "(Landroid/adservices/customaudience/JoinCustomAudienceRequest;Ljava/util/concurrent/Executor;Landroid/os/OutcomeReceiver;)V", "GetJoinCustomAudience_Landroid_adservices_customaudience_JoinCustomAudienceRequest_Ljava_util_concurrent_Executor_Landroid_os_OutcomeReceiver_Handler")]
		public virtual unsafe void JoinCustomAudience (global::Android.Adservices.Customaudience.JoinCustomAudienceRequest? joinCustomAudienceRequest, global::Java.Util.Concurrent.IExecutor? executor, global::Android.OS.IOutcomeReceiver? receiver)
		{
			const string __id = "joinCustomAudience.(Landroid/adservices/customaudience/JoinCustomAudienceRequest;Ljava/util/concurrent/Executor;Landroid/os/OutcomeReceiver;)V";
			try {
				// Three slots, filled in the order of the Java parameters in the signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (joinCustomAudienceRequest == null ? IntPtr.Zero : ((global::Java.Lang.Object) joinCustomAudienceRequest).Handle);
				// Executor and receiver are interfaces, so the cast to Java.Lang.Object needs the
				// passed object to derive from it; any other implementation makes the cast throw
				// InvalidCastException.
				__args [1] = new JniArgumentValue ((executor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) executor).Handle);
				__args [2] = new JniArgumentValue ((receiver == null) ? IntPtr.Zero : ((global::Java.Lang.Object) receiver).Handle);
				// A void call that returns when the Java method returns; any outcome comes through
				// receiver.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// All three wrappers stay alive until the Java call has returned.
				global::System.GC.KeepAlive (joinCustomAudienceRequest);
				global::System.GC.KeepAlive (executor);
				global::System.GC.KeepAlive (receiver);
			}
		}

	}
}
