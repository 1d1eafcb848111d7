/*
 * Wraps a Java measurement manager object so that .NET code can call its two registerTrigger
 * overloads and its static get factory through JNI, and so that calls from Java reach .NET
 * overrides. Outbound calls go through the shared _members table. It finds each Java method by a
 * name-plus-descriptor string and invokes it on the Java peer. Inbound calls arrive at the static
 * n_ methods, which turn raw JNI handles back into managed wrappers and pass them to the virtual
 * RegisterTrigger. The Get...Handler methods named in the Register attributes build and cache the
 * delegate that the runtime binds for each inbound path.
 */
using System;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Android.Adservices.Measurement {
	// Metadata.xml XPath class reference: path="/api/package[@name='android.adservices.measurement']/class[@name='MeasurementManager']"
	[global::Android.Runtime.Register ("android/adservices/measurement/MeasurementManager", DoNotGenerateAcw=true)]
	public class MeasurementManager : global::Java.Lang.Object {
		/// <summary>
		/// Holds the JNI class and member lookups for the Java type, and ties the Java class name
		/// to this managed type; every property and every invoke below reads from this one
		/// instance.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("android/adservices/measurement/MeasurementManager", typeof (MeasurementManager));

		/// <summary>
		/// Gives the raw JNI class handle from the peer type; `new` hides the base class's member
		/// of the same name.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns this class's own _members, so base-class code resolves methods against this Java
		/// class and not against java.lang.Object's.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage ("Trimming", "IL2111", Justification = "https://github.com/dotnet/android/issues/7085")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage ("Trimming", "IL2111", Justification = "https://github.com/dotnet/android/issues/7085")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage ("Trimming", "IL2111", Justification = "https://github.com/dotnet/android/issues/7085")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap an existing Java reference; transfer says
		/// whether the new wrapper takes ownership of that handle.
		/// </summary>
		protected MeasurementManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Stays null until the handler getter below first runs, then holds the delegate for reuse.
		/// </summary>
		static Delegate? cb_registerTrigger_Landroid_net_Uri_Ljava_util_concurrent_Executor_Landroid_adservices_common_AdServicesOutcomeReceiver_;
#pragma warning disable 0169
		/// <summary>
		/// Found by name through the connector string in RegisterTrigger's Register attribute; the
		/// null check creates the delegate on first use only.
		/// </summary>
		static Delegate GetRegisterTrigger_Landroid_net_Uri_Ljava_util_concurrent_Executor_Landroid_adservices_common_AdServicesOutcomeReceiver_Handler ()
		{
			if (cb_registerTrigger_Landroid_net_Uri_Ljava_util_concurrent_Executor_Landroid_adservices_common_AdServicesOutcomeReceiver_ == null)
				cb_registerTrigger_Landroid_net_Uri_Ljava_util_concurrent_Executor_Landroid_adservices_common_AdServicesOutcomeReceiver_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_RegisterTrigger_Landroid_net_Uri_Ljava_util_concurrent_Executor_Landroid_adservices_common_AdServicesOutcomeReceiver_);
			return cb_registerTrigger_Landroid_net_Uri_Ljava_util_concurrent_Executor_Landroid_adservices_common_AdServicesOutcomeReceiver_;
		}

		/// <summary>
		/// Entry point for Java calls to registerTrigger with the adservices receiver. Every handle
		/// is borrowed (DoNotTransfer), so the wrappers do not take over references that JNI owns.
		/// </summary>
		static void n_RegisterTrigger_Landroid_net_Uri_Ljava_util_concurrent_Executor_Landroid_adservices_common_AdServicesOutcomeReceiver_ (IntPtr jnienv, IntPtr native__this, IntPtr native_trigger, IntPtr native_executor, IntPtr native__callback)
		{
			global::Android.Adservices.Measurement.MeasurementManager? __this = global::Java.Lang.Object.GetObject<global::Android.Adservices.Measurement.MeasurementManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Net.Uri? trigger = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_trigger, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Util.Concurrent.IExecutor? executor = global::Java.Lang.Object.GetObject<global::Java.Util.Concurrent.IExecutor> (native_executor, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Adservices.Common.IAdServicesOutcomeReceiver? _callback = global::Java.Lang.Object.GetObject<global::Android.Adservices.Common.IAdServicesOutcomeReceiver> (native__callback, JniHandleOwnership.DoNotTransfer)!;
			// A virtual call, so an override in a managed subclass runs here.
			__this.RegisterTrigger (trigger, executor, _callback);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='android.adservices.measurement']/class[@name='MeasurementManager']/method[@name='registerTrigger' and count(parameter)=3 and parameter[1][@type='android.net.Uri'] and parameter[2][@type='java.util.concurrent.Executor'] and parameter[3][@type='android.adservices.common.AdServicesOutcomeReceiver']]"
		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage ("Trimming", "IL2026", Justification = "https://github.com/dotnet/android/issues/7008")]
		[global::Android.Runtime.Register ("registerTrigger", "(Landroid/net/Uri;Ljava/util/concurrent/Executor;Landroid/adservices/common/AdServicesOutcomeReceiver;)V", "GetRegisterTrigger_Landroid_net_Uri_Ljava_util_concurrent_Executor_Landroid_adservices_common_AdServicesOutcomeReceiver_Handler")]
		public unsafe virtual void RegisterTrigger (global::Android.Net.Uri? trigger, global::Java.Util.Concurrent.IExecutor? executor, global::Android.Adservices.Common.IAdServicesOutcomeReceiver? callback)
		{
			// JNI method key made of the name, a dot and the descriptor; the descriptor picks this
			// overload, because both overloads share the name registerTrigger.
			const string __id = "registerTrigger.(Landroid/net/Uri;Ljava/util/concurrent/Executor;Landroid/adservices/common/AdServicesOutcomeReceiver;)V";
			try {
				// Three argument slots on the stack, with no heap allocation; their order must
				// match the parameter order in the descriptor.
				var __args = stackalloc JniArgumentValue [3];
				// A null managed argument is sent as a null JNI reference (IntPtr.Zero); any other
				// argument is cast to Java.Lang.Object to read its Handle.
				__args [0] = new JniArgumentValue ((trigger == null) ? IntPtr.Zero : ((global::Java.Lang.Object) trigger).Handle);
				__args [1] = new JniArgumentValue ((executor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) executor).Handle);
				__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// Virtual invocation, so an override of registerTrigger in a Java subclass is the
				// one that runs.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps each wrapper reachable until the call returns, so the handles copied into
				// __args are not released by collection during the JNI call.
				global::System.GC.KeepAlive (trigger);
				global::System.GC.KeepAlive (executor);
				global::System.GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// Same lazy cache as above, for the overload that takes the android.os receiver.
		/// </summary>
		static Delegate? cb_registerTrigger_Landroid_net_Uri_Ljava_util_concurrent_Executor_Landroid_os_OutcomeReceiver_;
#pragma warning disable 0169
		static Delegate GetRegisterTrigger_Landroid_net_Uri_Ljava_util_concurrent_Executor_Landroid_os_OutcomeReceiver_Handler ()
		{
			if (cb_registerTrigger_Landroid_net_Uri_Ljava_util_concurrent_Executor_Landroid_os_OutcomeReceiver_ == null)
				cb_registerTrigger_Landroid_net_Uri_Ljava_util_concurrent_Executor_Landroid_os_OutcomeReceiver_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_RegisterTrigger_Landroid_net_Uri_Ljava_util_concurrent_Executor_Landroid_os_OutcomeReceiver_);
			return cb_registerTrigger_Landroid_net_Uri_Ljava_util_concurrent_Executor_Landroid_os_OutcomeReceiver_;
		}

		/// <summary>
		/// Matches the other n_ method, except that the callback is unwrapped as IOutcomeReceiver,
		/// so overload resolution on __this picks the android.os RegisterTrigger.
		/// </summary>
		static void n_RegisterTrigger_Landroid_net_Uri_Ljava_util_concurrent_Executor_Landroid_os_OutcomeReceiver_ (IntPtr jnienv, IntPtr native__this, IntPtr native_trigger, IntPtr native_executor, IntPtr native__callback)
		{
			global::Android.Adservices.Measurement.MeasurementManager? __this = global::Java.Lang.Object.GetObject<global::Android.Adservices.Measurement.MeasurementManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Net.Uri? trigger = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_trigger, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Util.Concurrent.IExecutor? executor = global::Java.Lang.Object.GetObject<global::Java.Util.Concurrent.IExecutor> (native_executor, JniHandleOwnership.DoNotTransfer)!;
			global::Android.OS.IOutcomeReceiver? _callback = global::Java.Lang.Object.GetObject<global::Android.OS.IOutcomeReceiver> (native__callback, JniHandleOwnership.DoNotTransfer)!;
			__this.RegisterTrigger (trigger, executor, _callback);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='android.adservices.measurement']/class[@name='MeasurementManager']/method[@name='registerTrigger' and count(parameter)=3 and parameter[1][@type='android.net.Uri'] and parameter[2][@type='java.util.concurrent.Executor'] and parameter[3][@type='android.os.OutcomeReceiver']]"
		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage ("Trimming", "IL2026", Justification = "https://github.com/dotnet/android/issues/7008")]
		[global::Android.Runtime.Register ("registerTrigger", "(Landroid/net/Uri;Ljava/util/concurrent/Executor;Landroid/os/OutcomeReceiver;)V", "GetRegisterTrigger_Landroid_net_Uri_Ljava_util_concurrent_Executor_Landroid_os_OutcomeReceiver_Handler")]
		public unsafe virtual void RegisterTrigger (global::Android.Net.Uri? trigger, global::Java.Util.Concurrent.IExecutor? executor, global::Android.OS.IOutcomeReceiver? callback)
		{
			// The descriptor ends in android/os/OutcomeReceiver, which separates this overload
			// from the adservices one.
			const string __id = "registerTrigger.(Landroid/net/Uri;Ljava/util/concurrent/Executor;Landroid/os/OutcomeReceiver;)V";
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((trigger == null) ? IntPtr.Zero : ((global::Java.Lang.Object) trigger).Handle);
				__args [1] = new JniArgumentValue ((executor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) executor).Handle);
				__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (trigger);
				global::System.GC.KeepAlive (executor);
				global::System.GC.KeepAlive (callback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='android.adservices.measurement']/class[@name='MeasurementManager']/method[@name='get' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage ("Trimming", "IL2026", Justification = "https://github.com/dotnet/android/issues/7008")]
		[global::Android.Runtime.Register ("get", "(Landroid/content/Context;)Landroid/adservices/measurement/MeasurementManager;", "")]
		public unsafe static global::Android.Adservices.Measurement.MeasurementManager? Get (global::Android.Content.Context? context)
		{
			// Static method key; the return part of the descriptor names the manager type.
			const string __id = "get.(Landroid/content/Context;)Landroid/adservices/measurement/MeasurementManager;";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Calls the static Java get method on the class itself; no instance is needed.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// TransferLocalRef hands the returned local reference to the wrapper, which then
				// owns it and releases it.
				return global::Java.Lang.Object.GetObject<global::Android.Adservices.Measurement.MeasurementManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps context alive until the call ends, so its handle stays valid while Java
				// uses it.
				global::System.GC.KeepAlive (context);
			}
		}
	}
}
