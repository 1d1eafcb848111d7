/*
 * Makes a Java class callable from .NET over JNI, offering a static INSTANCE object read from a
 * Java static field and a static no-argument Start call. Every member goes through the one shared
 * _members table, which finds Java fields and methods by name plus JNI type signature. Managed
 * wrappers are made only from an existing Java reference, through the internal constructor.
 */
using System;
using System.ComponentModel;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsManager']"
	[global::Android.Runtime.Register ("com/facebook/appevents/AppEventsManager", DoNotGenerateAcw=true)]
	[global::System.Obsolete ("While this type is 'public', Google considers it internal API and reserves the right to modify or delete it in the future. Use at your own risk.", DiagnosticId="XAOBS001")]
	public sealed partial class AppEventsManager : global::Java.Lang.Object {
		/// <summary>
		/// The class name must match the Java class's JNI name exactly, and typeof ties each lookup
		/// to this managed type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/appevents/AppEventsManager", typeof (AppEventsManager));

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsManager']/field[@name='INSTANCE']"
		[Register ("INSTANCE")]
		public static global::Com.Facebook.Appevents.AppEventsManager INSTANCE {
			get {
				// Each read asks Java for the field again, and nothing is cached here;
				// TransferLocalRef hands the returned local reference to GetObject, which takes
				// ownership of it.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.AppEventsManager> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/facebook/appevents/AppEventsManager;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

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
		/// Used when wrapping a Java object that already exists; transfer says whether this wrapper
		/// takes ownership of javaReference.
		/// </summary>
		internal AppEventsManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsManager']/method[@name='start' and count(parameter)=0]"
		[Register ("start", "()V", "")]
		public static unsafe void Start ()
		{
			// The key gives the name and signature: no arguments and a void return, so null is
			// passed for the argument list.
			_members.StaticMethods.InvokeVoidMethod ("start.()V", null);
		}

	}
}
