/*
 * Wraps the Java class com/facebook/AuthenticationTokenClaims so that managed code can build one,
 * read its claim values and pass it through an Android Parcel. Every public constructor turns its
 * managed arguments into JNI local references and packs them into a stack array. The array follows
 * the exact order of a JNI signature string. Each constructor then creates the Java object in two
 * steps through the shared _members table and releases its references in a finally block. Every
 * getter calls one Java getter by a name-and-signature id and converts the result to a managed
 * string, long, collection or dictionary. The nested Companion type wraps the Kotlin companion
 * object that CompanionField reads.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Runtime;
using Java.Interop;
using Kotlin.Jvm.Internal;

namespace Com.Facebook {
	/// <summary>
	/// The Register name ties this managed type to the Java class with that JNI name.
	/// DoNotGenerateAcw stops the build from emitting a Java callable wrapper for it, because the
	/// Java class already exists and is only being wrapped.
	/// </summary>
	[Register ("com/facebook/AuthenticationTokenClaims", DoNotGenerateAcw=true)]
	public sealed class AuthenticationTokenClaims : global::Java.Lang.Object, global::Android.OS.IParcelable {
		/// <summary>
		/// _members caches the JNI class and member lookups for this type. Every constructor,
		/// getter and static-field read below goes through it, looked up by the id strings each one
		/// declares. Because it is static, all instances share one table, and renaming the Java
		/// class string here would break every lookup at once.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/AuthenticationTokenClaims", typeof (AuthenticationTokenClaims));

		/// <summary>
		/// Hides the inherited class_ref with the handle of the Java class this type wraps, taken
		/// from the same _members table as everything else.
		/// </summary>
		internal static new nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the shared table to the Java.Lang.Object base. Calls made through the base
		/// machinery then resolve against this Java class rather than against java.lang.Object.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report the Java class handle and the managed type this
		/// wrapper stands for. The base object machinery reads them, so they must stay consistent
		/// with the names given to _members.
		/// </summary>
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Returns the managed type recorded in _members, which is AuthenticationTokenClaims
		/// itself, as passed to the XAPeerMembers constructor above.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java reference that already exists instead of creating a new Java object. The
		/// transfer value tells the base class whether this wrapper takes over that reference or
		/// only borrows it. EditorBrowsable Advanced keeps this and the other advanced constructors
		/// out of ordinary code completion without changing what they do.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal AuthenticationTokenClaims (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Builds the Java object from two strings, which go to the Java two-string constructor
		/// exactly as given. The managed side does no parsing or checking of encodedClaims or
		/// expectedNonce; whatever the Java constructor does with them, including throwing, happens
		/// inside StartCreateInstance or FinishCreateInstance.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe AuthenticationTokenClaims (string encodedClaims, string expectedNonce) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call with IntPtr.Zero leaves Handle at zero. If a Java peer is already
			// attached before this body runs, returning here prevents a second Java object from
			// being created for the same wrapper. The same guard opens every public constructor in
			// this type.
			if (Handle != IntPtr.Zero)
				return;

			// NewString returns a JNI local reference to a new Java string built from the managed
			// string. Each such reference has to be released explicitly, and the finally block
			// below does that for both.
			var native_encodedClaims = JNIEnv.NewString (encodedClaims);
			var native_expectedNonce = JNIEnv.NewString (expectedNonce);
			// The descriptor lists two java.lang.String parameters and a void return (V), which is
			// the form JNI uses for constructors. It selects the Java overload to run, so its
			// parameter count, order and types must agree exactly with the contents of __args.
			const string __id = "(Ljava/lang/String;Ljava/lang/String;)V";
			try {
				// stackalloc puts the argument array on the stack, which is why the constructor is
				// marked unsafe. The size 2 is one slot per parameter in the descriptor.
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_encodedClaims);
				__args [1] = new JniArgumentValue (native_expectedNonce);
				// StartCreateInstance begins creating the Java instance for this descriptor and
				// for the runtime type from GetType, and it returns the new reference. Since the
				// class is sealed, GetType is always AuthenticationTokenClaims here.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				// SetHandle binds the new reference to this wrapper. TransferLocalRef means the
				// wrapper takes ownership of that local reference, so nothing else in this method
				// deletes it.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// FinishCreateInstance ends the two-step creation with the same descriptor and
				// arguments. It runs after SetHandle so that this wrapper is already bound to the
				// Java object when creation completes.
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// These deletes run whether creation succeeded or threw. JNI limits how many local
				// references can be alive at once on a thread, so skipping them would make
				// repeated construction pile up references.
				JNIEnv.DeleteLocalRef (native_encodedClaims);
				JNIEnv.DeleteLocalRef (native_expectedNonce);
			}
		}

		/// <summary>
		/// Seven-argument form: five strings plus exp and iat as Java longs. In the descriptor each
		/// Ljava/lang/String; is one string and JJ is two long parameters in a row. The order jti,
		/// iss, aud, nonce, exp, iat, sub must therefore match slots 0 to 6 of __args, with the
		/// longs at 4 and 5.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;)V", "")]
		public unsafe AuthenticationTokenClaims (string jti, string iss, string aud, string nonce, long exp, long iat, string sub) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same already-attached guard as the two-string constructor; it is checked before any
			// local reference is made, so an early return leaves nothing to clean up.
			if (Handle != IntPtr.Zero)
				return;

			// Only the five string parameters get local references. exp and iat are primitives
			// passed by value, so they need neither conversion nor cleanup.
			var native_jti = JNIEnv.NewString (jti);
			var native_iss = JNIEnv.NewString (iss);
			var native_aud = JNIEnv.NewString (aud);
			var native_nonce = JNIEnv.NewString (nonce);
			var native_sub = JNIEnv.NewString (sub);
			const string __id = "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;)V";
			try {
				// Seven slots: five strings plus the two longs.
				var __args = stackalloc JniArgumentValue [7];
				__args [0] = new JniArgumentValue (native_jti);
				__args [1] = new JniArgumentValue (native_iss);
				__args [2] = new JniArgumentValue (native_aud);
				__args [3] = new JniArgumentValue (native_nonce);
				// exp and iat sit in slots 4 and 5, matching JJ in the descriptor. Putting a long
				// into a string slot or the other way round would make the argument types disagree
				// with the Java constructor that the descriptor picked.
				__args [4] = new JniArgumentValue (exp);
				__args [5] = new JniArgumentValue (iat);
				__args [6] = new JniArgumentValue (native_sub);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Five deletes match the five NewString calls. The two longs have nothing to
				// release.
				JNIEnv.DeleteLocalRef (native_jti);
				JNIEnv.DeleteLocalRef (native_iss);
				JNIEnv.DeleteLocalRef (native_aud);
				JNIEnv.DeleteLocalRef (native_nonce);
				JNIEnv.DeleteLocalRef (native_sub);
			}
		}

		/// <summary>
		/// Adds name as an eighth argument after sub. Compared with the seven-argument form, the
		/// descriptor gains one Ljava/lang/String; at its end and __args grows from 7 to 8 slots.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe AuthenticationTokenClaims (string jti, string iss, string aud, string nonce, long exp, long iat, string sub, string name) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			var native_jti = JNIEnv.NewString (jti);
			var native_iss = JNIEnv.NewString (iss);
			var native_aud = JNIEnv.NewString (aud);
			var native_nonce = JNIEnv.NewString (nonce);
			var native_sub = JNIEnv.NewString (sub);
			// name is converted last, in the same place it takes in both the descriptor and
			// __args.
			var native_name = JNIEnv.NewString (name);
			const string __id = "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;Ljava/lang/String;)V";
			try {
				// Eight slots: six strings (jti, iss, aud, nonce, sub, name) plus the two longs.
				var __args = stackalloc JniArgumentValue [8];
				__args [0] = new JniArgumentValue (native_jti);
				__args [1] = new JniArgumentValue (native_iss);
				__args [2] = new JniArgumentValue (native_aud);
				__args [3] = new JniArgumentValue (native_nonce);
				__args [4] = new JniArgumentValue (exp);
				__args [5] = new JniArgumentValue (iat);
				__args [6] = new JniArgumentValue (native_sub);
				__args [7] = new JniArgumentValue (native_name);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Six local references are released, one for each string parameter; the longs at
				// slots 4 and 5 have none.
				JNIEnv.DeleteLocalRef (native_jti);
				JNIEnv.DeleteLocalRef (native_iss);
				JNIEnv.DeleteLocalRef (native_aud);
				JNIEnv.DeleteLocalRef (native_nonce);
				JNIEnv.DeleteLocalRef (native_sub);
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		/// <summary>
		/// Adds givenName after name. Each larger overload here keeps every earlier argument in the
		/// same slot and appends its new one, so the first eight slots line up with the previous
		/// constructor.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe AuthenticationTokenClaims (string jti, string iss, string aud, string nonce, long exp, long iat, string sub, string name, string givenName) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			var native_jti = JNIEnv.NewString (jti);
			var native_iss = JNIEnv.NewString (iss);
			var native_aud = JNIEnv.NewString (aud);
			var native_nonce = JNIEnv.NewString (nonce);
			var native_sub = JNIEnv.NewString (sub);
			var native_name = JNIEnv.NewString (name);
			// givenName gets its own local reference like the other strings, and it is deleted
			// with them in the finally block.
			var native_givenName = JNIEnv.NewString (givenName);
			const string __id = "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;)V";
			try {
				// Nine slots: seven strings plus the two longs.
				var __args = stackalloc JniArgumentValue [9];
				__args [0] = new JniArgumentValue (native_jti);
				__args [1] = new JniArgumentValue (native_iss);
				__args [2] = new JniArgumentValue (native_aud);
				__args [3] = new JniArgumentValue (native_nonce);
				__args [4] = new JniArgumentValue (exp);
				__args [5] = new JniArgumentValue (iat);
				__args [6] = new JniArgumentValue (native_sub);
				__args [7] = new JniArgumentValue (native_name);
				__args [8] = new JniArgumentValue (native_givenName);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Seven deletes, one for each NewString call above.
				JNIEnv.DeleteLocalRef (native_jti);
				JNIEnv.DeleteLocalRef (native_iss);
				JNIEnv.DeleteLocalRef (native_aud);
				JNIEnv.DeleteLocalRef (native_nonce);
				JNIEnv.DeleteLocalRef (native_sub);
				JNIEnv.DeleteLocalRef (native_name);
				JNIEnv.DeleteLocalRef (native_givenName);
			}
		}

		/// <summary>
		/// Adds middleName as the tenth argument. The descriptor's new trailing Ljava/lang/String;
		/// and slot 9 both correspond to it.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe AuthenticationTokenClaims (string jti, string iss, string aud, string nonce, long exp, long iat, string sub, string name, string givenName, string middleName) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			var native_jti = JNIEnv.NewString (jti);
			var native_iss = JNIEnv.NewString (iss);
			var native_aud = JNIEnv.NewString (aud);
			var native_nonce = JNIEnv.NewString (nonce);
			var native_sub = JNIEnv.NewString (sub);
			var native_name = JNIEnv.NewString (name);
			var native_givenName = JNIEnv.NewString (givenName);
			// middleName is the eighth string converted; its local reference is released in the
			// finally block with the rest.
			var native_middleName = JNIEnv.NewString (middleName);
			const string __id = "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V";
			try {
				// Ten slots: eight strings plus the two longs.
				var __args = stackalloc JniArgumentValue [10];
				__args [0] = new JniArgumentValue (native_jti);
				__args [1] = new JniArgumentValue (native_iss);
				__args [2] = new JniArgumentValue (native_aud);
				__args [3] = new JniArgumentValue (native_nonce);
				__args [4] = new JniArgumentValue (exp);
				__args [5] = new JniArgumentValue (iat);
				__args [6] = new JniArgumentValue (native_sub);
				__args [7] = new JniArgumentValue (native_name);
				__args [8] = new JniArgumentValue (native_givenName);
				__args [9] = new JniArgumentValue (native_middleName);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Eight deletes, one for each string; the order of deletion does not matter
				// because each reference is independent.
				JNIEnv.DeleteLocalRef (native_jti);
				JNIEnv.DeleteLocalRef (native_iss);
				JNIEnv.DeleteLocalRef (native_aud);
				JNIEnv.DeleteLocalRef (native_nonce);
				JNIEnv.DeleteLocalRef (native_sub);
				JNIEnv.DeleteLocalRef (native_name);
				JNIEnv.DeleteLocalRef (native_givenName);
				JNIEnv.DeleteLocalRef (native_middleName);
			}
		}

		/// <summary>
		/// Adds familyName as the eleventh argument, in slot 10 and as the last String in the
		/// descriptor.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe AuthenticationTokenClaims (string jti, string iss, string aud, string nonce, long exp, long iat, string sub, string name, string givenName, string middleName, string familyName) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			var native_jti = JNIEnv.NewString (jti);
			var native_iss = JNIEnv.NewString (iss);
			var native_aud = JNIEnv.NewString (aud);
			var native_nonce = JNIEnv.NewString (nonce);
			var native_sub = JNIEnv.NewString (sub);
			var native_name = JNIEnv.NewString (name);
			var native_givenName = JNIEnv.NewString (givenName);
			var native_middleName = JNIEnv.NewString (middleName);
			// familyName is converted after middleName, keeping the same order as the parameter
			// list.
			var native_familyName = JNIEnv.NewString (familyName);
			const string __id = "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V";
			try {
				// Eleven slots: nine strings plus the two longs.
				var __args = stackalloc JniArgumentValue [11];
				__args [0] = new JniArgumentValue (native_jti);
				__args [1] = new JniArgumentValue (native_iss);
				__args [2] = new JniArgumentValue (native_aud);
				__args [3] = new JniArgumentValue (native_nonce);
				__args [4] = new JniArgumentValue (exp);
				__args [5] = new JniArgumentValue (iat);
				__args [6] = new JniArgumentValue (native_sub);
				__args [7] = new JniArgumentValue (native_name);
				__args [8] = new JniArgumentValue (native_givenName);
				__args [9] = new JniArgumentValue (native_middleName);
				__args [10] = new JniArgumentValue (native_familyName);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Nine deletes match the nine string references created above.
				JNIEnv.DeleteLocalRef (native_jti);
				JNIEnv.DeleteLocalRef (native_iss);
				JNIEnv.DeleteLocalRef (native_aud);
				JNIEnv.DeleteLocalRef (native_nonce);
				JNIEnv.DeleteLocalRef (native_sub);
				JNIEnv.DeleteLocalRef (native_name);
				JNIEnv.DeleteLocalRef (native_givenName);
				JNIEnv.DeleteLocalRef (native_middleName);
				JNIEnv.DeleteLocalRef (native_familyName);
			}
		}

		/// <summary>
		/// Adds email as the twelfth argument, in slot 11.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe AuthenticationTokenClaims (string jti, string iss, string aud, string nonce, long exp, long iat, string sub, string name, string givenName, string middleName, string familyName, string email) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			var native_jti = JNIEnv.NewString (jti);
			var native_iss = JNIEnv.NewString (iss);
			var native_aud = JNIEnv.NewString (aud);
			var native_nonce = JNIEnv.NewString (nonce);
			var native_sub = JNIEnv.NewString (sub);
			var native_name = JNIEnv.NewString (name);
			var native_givenName = JNIEnv.NewString (givenName);
			var native_middleName = JNIEnv.NewString (middleName);
			var native_familyName = JNIEnv.NewString (familyName);
			// email gets a local reference like every other string argument.
			var native_email = JNIEnv.NewString (email);
			const string __id = "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V";
			try {
				// Twelve slots: ten strings plus the two longs.
				var __args = stackalloc JniArgumentValue [12];
				__args [0] = new JniArgumentValue (native_jti);
				__args [1] = new JniArgumentValue (native_iss);
				__args [2] = new JniArgumentValue (native_aud);
				__args [3] = new JniArgumentValue (native_nonce);
				__args [4] = new JniArgumentValue (exp);
				__args [5] = new JniArgumentValue (iat);
				__args [6] = new JniArgumentValue (native_sub);
				__args [7] = new JniArgumentValue (native_name);
				__args [8] = new JniArgumentValue (native_givenName);
				__args [9] = new JniArgumentValue (native_middleName);
				__args [10] = new JniArgumentValue (native_familyName);
				__args [11] = new JniArgumentValue (native_email);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Ten deletes, one for each NewString call; a string missing from this list would
				// leave its local reference alive after the constructor returns.
				JNIEnv.DeleteLocalRef (native_jti);
				JNIEnv.DeleteLocalRef (native_iss);
				JNIEnv.DeleteLocalRef (native_aud);
				JNIEnv.DeleteLocalRef (native_nonce);
				JNIEnv.DeleteLocalRef (native_sub);
				JNIEnv.DeleteLocalRef (native_name);
				JNIEnv.DeleteLocalRef (native_givenName);
				JNIEnv.DeleteLocalRef (native_middleName);
				JNIEnv.DeleteLocalRef (native_familyName);
				JNIEnv.DeleteLocalRef (native_email);
			}
		}

		/// <summary>
		/// Adds picture as the thirteenth argument, in slot 12. This is the last overload whose
		/// arguments are only strings and longs.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe AuthenticationTokenClaims (string jti, string iss, string aud, string nonce, long exp, long iat, string sub, string name, string givenName, string middleName, string familyName, string email, string picture) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			var native_jti = JNIEnv.NewString (jti);
			var native_iss = JNIEnv.NewString (iss);
			var native_aud = JNIEnv.NewString (aud);
			var native_nonce = JNIEnv.NewString (nonce);
			var native_sub = JNIEnv.NewString (sub);
			var native_name = JNIEnv.NewString (name);
			var native_givenName = JNIEnv.NewString (givenName);
			var native_middleName = JNIEnv.NewString (middleName);
			var native_familyName = JNIEnv.NewString (familyName);
			var native_email = JNIEnv.NewString (email);
			// picture is the eleventh string converted.
			var native_picture = JNIEnv.NewString (picture);
			const string __id = "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V";
			try {
				// Thirteen slots: eleven strings plus the two longs.
				var __args = stackalloc JniArgumentValue [13];
				__args [0] = new JniArgumentValue (native_jti);
				__args [1] = new JniArgumentValue (native_iss);
				__args [2] = new JniArgumentValue (native_aud);
				__args [3] = new JniArgumentValue (native_nonce);
				__args [4] = new JniArgumentValue (exp);
				__args [5] = new JniArgumentValue (iat);
				__args [6] = new JniArgumentValue (native_sub);
				__args [7] = new JniArgumentValue (native_name);
				__args [8] = new JniArgumentValue (native_givenName);
				__args [9] = new JniArgumentValue (native_middleName);
				__args [10] = new JniArgumentValue (native_familyName);
				__args [11] = new JniArgumentValue (native_email);
				__args [12] = new JniArgumentValue (native_picture);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Eleven deletes, one for each string reference.
				JNIEnv.DeleteLocalRef (native_jti);
				JNIEnv.DeleteLocalRef (native_iss);
				JNIEnv.DeleteLocalRef (native_aud);
				JNIEnv.DeleteLocalRef (native_nonce);
				JNIEnv.DeleteLocalRef (native_sub);
				JNIEnv.DeleteLocalRef (native_name);
				JNIEnv.DeleteLocalRef (native_givenName);
				JNIEnv.DeleteLocalRef (native_middleName);
				JNIEnv.DeleteLocalRef (native_familyName);
				JNIEnv.DeleteLocalRef (native_email);
				JNIEnv.DeleteLocalRef (native_picture);
			}
		}

		/// <summary>
		/// Adds userFriends, a nullable managed collection of strings, which the descriptor passes
		/// as java.util.Collection in slot 13. From here on the overloads mix strings, longs and
		/// collection types, so slot positions must be checked against the descriptor rather than
		/// assumed.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/Collection;)V", "")]
		public unsafe AuthenticationTokenClaims (string jti, string iss, string aud, string nonce, long exp, long iat, string sub, string name, string givenName, string middleName, string familyName, string email, string picture, global::System.Collections.Generic.ICollection<string>? userFriends) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			var native_jti = JNIEnv.NewString (jti);
			var native_iss = JNIEnv.NewString (iss);
			var native_aud = JNIEnv.NewString (aud);
			var native_nonce = JNIEnv.NewString (nonce);
			var native_sub = JNIEnv.NewString (sub);
			var native_name = JNIEnv.NewString (name);
			var native_givenName = JNIEnv.NewString (givenName);
			var native_middleName = JNIEnv.NewString (middleName);
			var native_familyName = JNIEnv.NewString (familyName);
			var native_email = JNIEnv.NewString (email);
			var native_picture = JNIEnv.NewString (picture);
			// ToLocalJniHandle turns the managed collection into a local reference to a
			// java.util.Collection. It is deleted in the finally block like the string references.
			var native_userFriends = global::Android.Runtime.JavaCollection<string>.ToLocalJniHandle (userFriends);
			const string __id = "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/Collection;)V";
			try {
				// Fourteen slots: eleven strings, the two longs and the collection.
				var __args = stackalloc JniArgumentValue [14];
				__args [0] = new JniArgumentValue (native_jti);
				__args [1] = new JniArgumentValue (native_iss);
				__args [2] = new JniArgumentValue (native_aud);
				__args [3] = new JniArgumentValue (native_nonce);
				__args [4] = new JniArgumentValue (exp);
				__args [5] = new JniArgumentValue (iat);
				__args [6] = new JniArgumentValue (native_sub);
				__args [7] = new JniArgumentValue (native_name);
				__args [8] = new JniArgumentValue (native_givenName);
				__args [9] = new JniArgumentValue (native_middleName);
				__args [10] = new JniArgumentValue (native_familyName);
				__args [11] = new JniArgumentValue (native_email);
				__args [12] = new JniArgumentValue (native_picture);
				// The collection handle goes into slot 13, matching Ljava/util/Collection; near
				// the end of the descriptor.
				__args [13] = new JniArgumentValue (native_userFriends);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_jti);
				JNIEnv.DeleteLocalRef (native_iss);
				JNIEnv.DeleteLocalRef (native_aud);
				JNIEnv.DeleteLocalRef (native_nonce);
				JNIEnv.DeleteLocalRef (native_sub);
				JNIEnv.DeleteLocalRef (native_name);
				JNIEnv.DeleteLocalRef (native_givenName);
				JNIEnv.DeleteLocalRef (native_middleName);
				JNIEnv.DeleteLocalRef (native_familyName);
				JNIEnv.DeleteLocalRef (native_email);
				JNIEnv.DeleteLocalRef (native_picture);
				// The collection reference is released along with the strings once the Java
				// constructor has returned.
				JNIEnv.DeleteLocalRef (native_userFriends);
				// KeepAlive keeps the managed userFriends reachable until this point, after the
				// Java call and the reference cleanup, so the garbage collector cannot reclaim it
				// while its handle is still in use.
				GC.KeepAlive (userFriends);
			}
		}

		/// <summary>
		/// Adds userBirthday, a string that comes after the collection. Slot 14 and the final
		/// Ljava/lang/String; in the descriptor both correspond to it.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/Collection;Ljava/lang/String;)V", "")]
		public unsafe AuthenticationTokenClaims (string jti, string iss, string aud, string nonce, long exp, long iat, string sub, string name, string givenName, string middleName, string familyName, string email, string picture, global::System.Collections.Generic.ICollection<string>? userFriends, string userBirthday) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			var native_jti = JNIEnv.NewString (jti);
			var native_iss = JNIEnv.NewString (iss);
			var native_aud = JNIEnv.NewString (aud);
			var native_nonce = JNIEnv.NewString (nonce);
			var native_sub = JNIEnv.NewString (sub);
			var native_name = JNIEnv.NewString (name);
			var native_givenName = JNIEnv.NewString (givenName);
			var native_middleName = JNIEnv.NewString (middleName);
			var native_familyName = JNIEnv.NewString (familyName);
			var native_email = JNIEnv.NewString (email);
			var native_picture = JNIEnv.NewString (picture);
			var native_userFriends = global::Android.Runtime.JavaCollection<string>.ToLocalJniHandle (userFriends);
			// userBirthday is converted after userFriends, in the same order as the parameters,
			// even though it is a plain string.
			var native_userBirthday = JNIEnv.NewString (userBirthday);
			const string __id = "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/Collection;Ljava/lang/String;)V";
			try {
				// Fifteen slots: twelve strings, the two longs and one collection.
				var __args = stackalloc JniArgumentValue [15];
				__args [0] = new JniArgumentValue (native_jti);
				__args [1] = new JniArgumentValue (native_iss);
				__args [2] = new JniArgumentValue (native_aud);
				__args [3] = new JniArgumentValue (native_nonce);
				__args [4] = new JniArgumentValue (exp);
				__args [5] = new JniArgumentValue (iat);
				__args [6] = new JniArgumentValue (native_sub);
				__args [7] = new JniArgumentValue (native_name);
				__args [8] = new JniArgumentValue (native_givenName);
				__args [9] = new JniArgumentValue (native_middleName);
				__args [10] = new JniArgumentValue (native_familyName);
				__args [11] = new JniArgumentValue (native_email);
				__args [12] = new JniArgumentValue (native_picture);
				__args [13] = new JniArgumentValue (native_userFriends);
				__args [14] = new JniArgumentValue (native_userBirthday);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_jti);
				JNIEnv.DeleteLocalRef (native_iss);
				JNIEnv.DeleteLocalRef (native_aud);
				JNIEnv.DeleteLocalRef (native_nonce);
				JNIEnv.DeleteLocalRef (native_sub);
				JNIEnv.DeleteLocalRef (native_name);
				JNIEnv.DeleteLocalRef (native_givenName);
				JNIEnv.DeleteLocalRef (native_middleName);
				JNIEnv.DeleteLocalRef (native_familyName);
				JNIEnv.DeleteLocalRef (native_email);
				JNIEnv.DeleteLocalRef (native_picture);
				JNIEnv.DeleteLocalRef (native_userFriends);
				// userBirthday's reference is deleted last, after the collection reference; each
				// delete is independent of the others.
				JNIEnv.DeleteLocalRef (native_userBirthday);
				// Only the collection needs KeepAlive; the string arguments are handed over only
				// through their NewString references.
				GC.KeepAlive (userFriends);
			}
		}

		/// <summary>
		/// Adds userAgeRange, a nullable dictionary passed to Java as java.util.Map. Its values are
		/// Java.Lang.Integer objects rather than ints because a Java Map holds boxed objects, not
		/// primitives.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/Collection;Ljava/lang/String;Ljava/util/Map;)V", "")]
		public unsafe AuthenticationTokenClaims (string jti, string iss, string aud, string nonce, long exp, long iat, string sub, string name, string givenName, string middleName, string familyName, string email, string picture, global::System.Collections.Generic.ICollection<string>? userFriends, string userBirthday, global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Integer>? userAgeRange) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			var native_jti = JNIEnv.NewString (jti);
			var native_iss = JNIEnv.NewString (iss);
			var native_aud = JNIEnv.NewString (aud);
			var native_nonce = JNIEnv.NewString (nonce);
			var native_sub = JNIEnv.NewString (sub);
			var native_name = JNIEnv.NewString (name);
			var native_givenName = JNIEnv.NewString (givenName);
			var native_middleName = JNIEnv.NewString (middleName);
			var native_familyName = JNIEnv.NewString (familyName);
			var native_email = JNIEnv.NewString (email);
			var native_picture = JNIEnv.NewString (picture);
			var native_userFriends = global::Android.Runtime.JavaCollection<string>.ToLocalJniHandle (userFriends);
			var native_userBirthday = JNIEnv.NewString (userBirthday);
			// JavaDictionary's ToLocalJniHandle gives a local reference to a java.util.Map for the
			// dictionary, which the finally block deletes.
			var native_userAgeRange = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Integer>.ToLocalJniHandle (userAgeRange);
			const string __id = "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/Collection;Ljava/lang/String;Ljava/util/Map;)V";
			try {
				// Sixteen slots: twelve strings, the two longs, one collection and one map.
				var __args = stackalloc JniArgumentValue [16];
				__args [0] = new JniArgumentValue (native_jti);
				__args [1] = new JniArgumentValue (native_iss);
				__args [2] = new JniArgumentValue (native_aud);
				__args [3] = new JniArgumentValue (native_nonce);
				__args [4] = new JniArgumentValue (exp);
				__args [5] = new JniArgumentValue (iat);
				__args [6] = new JniArgumentValue (native_sub);
				__args [7] = new JniArgumentValue (native_name);
				__args [8] = new JniArgumentValue (native_givenName);
				__args [9] = new JniArgumentValue (native_middleName);
				__args [10] = new JniArgumentValue (native_familyName);
				__args [11] = new JniArgumentValue (native_email);
				__args [12] = new JniArgumentValue (native_picture);
				__args [13] = new JniArgumentValue (native_userFriends);
				__args [14] = new JniArgumentValue (native_userBirthday);
				__args [15] = new JniArgumentValue (native_userAgeRange);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_jti);
				JNIEnv.DeleteLocalRef (native_iss);
				JNIEnv.DeleteLocalRef (native_aud);
				JNIEnv.DeleteLocalRef (native_nonce);
				JNIEnv.DeleteLocalRef (native_sub);
				JNIEnv.DeleteLocalRef (native_name);
				JNIEnv.DeleteLocalRef (native_givenName);
				JNIEnv.DeleteLocalRef (native_middleName);
				JNIEnv.DeleteLocalRef (native_familyName);
				JNIEnv.DeleteLocalRef (native_email);
				JNIEnv.DeleteLocalRef (native_picture);
				JNIEnv.DeleteLocalRef (native_userFriends);
				JNIEnv.DeleteLocalRef (native_userBirthday);
				// Fourteen deletes: twelve strings, the collection and the map.
				JNIEnv.DeleteLocalRef (native_userAgeRange);
				// Both non-string arguments are kept alive until the Java constructor has finished
				// with their handles.
				GC.KeepAlive (userFriends);
				GC.KeepAlive (userAgeRange);
			}
		}

		/// <summary>
		/// Adds userHometown, a string-to-string dictionary sent as a second java.util.Map in slot
		/// 16.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/Collection;Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;)V", "")]
		public unsafe AuthenticationTokenClaims (string jti, string iss, string aud, string nonce, long exp, long iat, string sub, string name, string givenName, string middleName, string familyName, string email, string picture, global::System.Collections.Generic.ICollection<string>? userFriends, string userBirthday, global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Integer>? userAgeRange, global::System.Collections.Generic.IDictionary<string, string>? userHometown) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			var native_jti = JNIEnv.NewString (jti);
			var native_iss = JNIEnv.NewString (iss);
			var native_aud = JNIEnv.NewString (aud);
			var native_nonce = JNIEnv.NewString (nonce);
			var native_sub = JNIEnv.NewString (sub);
			var native_name = JNIEnv.NewString (name);
			var native_givenName = JNIEnv.NewString (givenName);
			var native_middleName = JNIEnv.NewString (middleName);
			var native_familyName = JNIEnv.NewString (familyName);
			var native_email = JNIEnv.NewString (email);
			var native_picture = JNIEnv.NewString (picture);
			var native_userFriends = global::Android.Runtime.JavaCollection<string>.ToLocalJniHandle (userFriends);
			var native_userBirthday = JNIEnv.NewString (userBirthday);
			var native_userAgeRange = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Integer>.ToLocalJniHandle (userAgeRange);
			// userHometown uses the JavaDictionary conversion with string values, unlike
			// userAgeRange's Integer values.
			var native_userHometown = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (userHometown);
			const string __id = "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/Collection;Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;)V";
			try {
				// Seventeen slots: twelve strings, the two longs, one collection and two maps.
				var __args = stackalloc JniArgumentValue [17];
				__args [0] = new JniArgumentValue (native_jti);
				__args [1] = new JniArgumentValue (native_iss);
				__args [2] = new JniArgumentValue (native_aud);
				__args [3] = new JniArgumentValue (native_nonce);
				__args [4] = new JniArgumentValue (exp);
				__args [5] = new JniArgumentValue (iat);
				__args [6] = new JniArgumentValue (native_sub);
				__args [7] = new JniArgumentValue (native_name);
				__args [8] = new JniArgumentValue (native_givenName);
				__args [9] = new JniArgumentValue (native_middleName);
				__args [10] = new JniArgumentValue (native_familyName);
				__args [11] = new JniArgumentValue (native_email);
				__args [12] = new JniArgumentValue (native_picture);
				__args [13] = new JniArgumentValue (native_userFriends);
				__args [14] = new JniArgumentValue (native_userBirthday);
				__args [15] = new JniArgumentValue (native_userAgeRange);
				// userHometown goes into slot 16, directly after userAgeRange's map in slot 15.
				__args [16] = new JniArgumentValue (native_userHometown);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_jti);
				JNIEnv.DeleteLocalRef (native_iss);
				JNIEnv.DeleteLocalRef (native_aud);
				JNIEnv.DeleteLocalRef (native_nonce);
				JNIEnv.DeleteLocalRef (native_sub);
				JNIEnv.DeleteLocalRef (native_name);
				JNIEnv.DeleteLocalRef (native_givenName);
				JNIEnv.DeleteLocalRef (native_middleName);
				JNIEnv.DeleteLocalRef (native_familyName);
				JNIEnv.DeleteLocalRef (native_email);
				JNIEnv.DeleteLocalRef (native_picture);
				JNIEnv.DeleteLocalRef (native_userFriends);
				JNIEnv.DeleteLocalRef (native_userBirthday);
				JNIEnv.DeleteLocalRef (native_userAgeRange);
				JNIEnv.DeleteLocalRef (native_userHometown);
				// All three collection-typed arguments stay reachable until the end of the call.
				GC.KeepAlive (userFriends);
				GC.KeepAlive (userAgeRange);
				GC.KeepAlive (userHometown);
			}
		}

		/// <summary>
		/// Adds userLocation as a third java.util.Map. userHometown and userLocation have the same
		/// managed and Java type, so passing them in the wrong order would still compile and match
		/// the descriptor, but the Java side would receive the values swapped.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/Collection;Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;Ljava/util/Map;)V", "")]
		public unsafe AuthenticationTokenClaims (string jti, string iss, string aud, string nonce, long exp, long iat, string sub, string name, string givenName, string middleName, string familyName, string email, string picture, global::System.Collections.Generic.ICollection<string>? userFriends, string userBirthday, global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Integer>? userAgeRange, global::System.Collections.Generic.IDictionary<string, string>? userHometown, global::System.Collections.Generic.IDictionary<string, string>? userLocation) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			var native_jti = JNIEnv.NewString (jti);
			var native_iss = JNIEnv.NewString (iss);
			var native_aud = JNIEnv.NewString (aud);
			var native_nonce = JNIEnv.NewString (nonce);
			var native_sub = JNIEnv.NewString (sub);
			var native_name = JNIEnv.NewString (name);
			var native_givenName = JNIEnv.NewString (givenName);
			var native_middleName = JNIEnv.NewString (middleName);
			var native_familyName = JNIEnv.NewString (familyName);
			var native_email = JNIEnv.NewString (email);
			var native_picture = JNIEnv.NewString (picture);
			var native_userFriends = global::Android.Runtime.JavaCollection<string>.ToLocalJniHandle (userFriends);
			var native_userBirthday = JNIEnv.NewString (userBirthday);
			var native_userAgeRange = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Integer>.ToLocalJniHandle (userAgeRange);
			var native_userHometown = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (userHometown);
			// userLocation is converted just like userHometown, and its local reference is deleted
			// in the finally block.
			var native_userLocation = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (userLocation);
			const string __id = "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/Collection;Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;Ljava/util/Map;)V";
			try {
				// Eighteen slots: twelve strings, the two longs, one collection and three maps.
				var __args = stackalloc JniArgumentValue [18];
				__args [0] = new JniArgumentValue (native_jti);
				__args [1] = new JniArgumentValue (native_iss);
				__args [2] = new JniArgumentValue (native_aud);
				__args [3] = new JniArgumentValue (native_nonce);
				__args [4] = new JniArgumentValue (exp);
				__args [5] = new JniArgumentValue (iat);
				__args [6] = new JniArgumentValue (native_sub);
				__args [7] = new JniArgumentValue (native_name);
				__args [8] = new JniArgumentValue (native_givenName);
				__args [9] = new JniArgumentValue (native_middleName);
				__args [10] = new JniArgumentValue (native_familyName);
				__args [11] = new JniArgumentValue (native_email);
				__args [12] = new JniArgumentValue (native_picture);
				__args [13] = new JniArgumentValue (native_userFriends);
				__args [14] = new JniArgumentValue (native_userBirthday);
				__args [15] = new JniArgumentValue (native_userAgeRange);
				__args [16] = new JniArgumentValue (native_userHometown);
				// Slots 16 and 17 keep the hometown-then-location order that the parameter list
				// declares.
				__args [17] = new JniArgumentValue (native_userLocation);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_jti);
				JNIEnv.DeleteLocalRef (native_iss);
				JNIEnv.DeleteLocalRef (native_aud);
				JNIEnv.DeleteLocalRef (native_nonce);
				JNIEnv.DeleteLocalRef (native_sub);
				JNIEnv.DeleteLocalRef (native_name);
				JNIEnv.DeleteLocalRef (native_givenName);
				JNIEnv.DeleteLocalRef (native_middleName);
				JNIEnv.DeleteLocalRef (native_familyName);
				JNIEnv.DeleteLocalRef (native_email);
				JNIEnv.DeleteLocalRef (native_picture);
				JNIEnv.DeleteLocalRef (native_userFriends);
				JNIEnv.DeleteLocalRef (native_userBirthday);
				JNIEnv.DeleteLocalRef (native_userAgeRange);
				JNIEnv.DeleteLocalRef (native_userHometown);
				JNIEnv.DeleteLocalRef (native_userLocation);
				// KeepAlive covers the collection and all three maps.
				GC.KeepAlive (userFriends);
				GC.KeepAlive (userAgeRange);
				GC.KeepAlive (userHometown);
				GC.KeepAlive (userLocation);
			}
		}

		/// <summary>
		/// Adds userGender, a string placed after the three maps in slot 18.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/Collection;Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;Ljava/util/Map;Ljava/lang/String;)V", "")]
		public unsafe AuthenticationTokenClaims (string jti, string iss, string aud, string nonce, long exp, long iat, string sub, string name, string givenName, string middleName, string familyName, string email, string picture, global::System.Collections.Generic.ICollection<string>? userFriends, string userBirthday, global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Integer>? userAgeRange, global::System.Collections.Generic.IDictionary<string, string>? userHometown, global::System.Collections.Generic.IDictionary<string, string>? userLocation, string userGender) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			var native_jti = JNIEnv.NewString (jti);
			var native_iss = JNIEnv.NewString (iss);
			var native_aud = JNIEnv.NewString (aud);
			var native_nonce = JNIEnv.NewString (nonce);
			var native_sub = JNIEnv.NewString (sub);
			var native_name = JNIEnv.NewString (name);
			var native_givenName = JNIEnv.NewString (givenName);
			var native_middleName = JNIEnv.NewString (middleName);
			var native_familyName = JNIEnv.NewString (familyName);
			var native_email = JNIEnv.NewString (email);
			var native_picture = JNIEnv.NewString (picture);
			var native_userFriends = global::Android.Runtime.JavaCollection<string>.ToLocalJniHandle (userFriends);
			var native_userBirthday = JNIEnv.NewString (userBirthday);
			var native_userAgeRange = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Integer>.ToLocalJniHandle (userAgeRange);
			var native_userHometown = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (userHometown);
			var native_userLocation = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (userLocation);
			// userGender is the thirteenth string converted.
			var native_userGender = JNIEnv.NewString (userGender);
			const string __id = "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/Collection;Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;Ljava/util/Map;Ljava/lang/String;)V";
			try {
				// Nineteen slots: thirteen strings, the two longs, one collection and three maps.
				var __args = stackalloc JniArgumentValue [19];
				__args [0] = new JniArgumentValue (native_jti);
				__args [1] = new JniArgumentValue (native_iss);
				__args [2] = new JniArgumentValue (native_aud);
				__args [3] = new JniArgumentValue (native_nonce);
				__args [4] = new JniArgumentValue (exp);
				__args [5] = new JniArgumentValue (iat);
				__args [6] = new JniArgumentValue (native_sub);
				__args [7] = new JniArgumentValue (native_name);
				__args [8] = new JniArgumentValue (native_givenName);
				__args [9] = new JniArgumentValue (native_middleName);
				__args [10] = new JniArgumentValue (native_familyName);
				__args [11] = new JniArgumentValue (native_email);
				__args [12] = new JniArgumentValue (native_picture);
				__args [13] = new JniArgumentValue (native_userFriends);
				__args [14] = new JniArgumentValue (native_userBirthday);
				__args [15] = new JniArgumentValue (native_userAgeRange);
				__args [16] = new JniArgumentValue (native_userHometown);
				__args [17] = new JniArgumentValue (native_userLocation);
				__args [18] = new JniArgumentValue (native_userGender);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_jti);
				JNIEnv.DeleteLocalRef (native_iss);
				JNIEnv.DeleteLocalRef (native_aud);
				JNIEnv.DeleteLocalRef (native_nonce);
				JNIEnv.DeleteLocalRef (native_sub);
				JNIEnv.DeleteLocalRef (native_name);
				JNIEnv.DeleteLocalRef (native_givenName);
				JNIEnv.DeleteLocalRef (native_middleName);
				JNIEnv.DeleteLocalRef (native_familyName);
				JNIEnv.DeleteLocalRef (native_email);
				JNIEnv.DeleteLocalRef (native_picture);
				JNIEnv.DeleteLocalRef (native_userFriends);
				JNIEnv.DeleteLocalRef (native_userBirthday);
				JNIEnv.DeleteLocalRef (native_userAgeRange);
				JNIEnv.DeleteLocalRef (native_userHometown);
				JNIEnv.DeleteLocalRef (native_userLocation);
				JNIEnv.DeleteLocalRef (native_userGender);
				// KeepAlive covers the four collection and map arguments; the string parameters,
				// userGender included, are passed only through their NewString references.
				GC.KeepAlive (userFriends);
				GC.KeepAlive (userAgeRange);
				GC.KeepAlive (userHometown);
				GC.KeepAlive (userLocation);
			}
		}

		/// <summary>
		/// The longest overload adds userLink as the twentieth argument, in slot 19, and takes
		/// every claim the getters below can return.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/Collection;Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;Ljava/util/Map;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe AuthenticationTokenClaims (string jti, string iss, string aud, string nonce, long exp, long iat, string sub, string name, string givenName, string middleName, string familyName, string email, string picture, global::System.Collections.Generic.ICollection<string>? userFriends, string userBirthday, global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Integer>? userAgeRange, global::System.Collections.Generic.IDictionary<string, string>? userHometown, global::System.Collections.Generic.IDictionary<string, string>? userLocation, string userGender, string userLink) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			var native_jti = JNIEnv.NewString (jti);
			var native_iss = JNIEnv.NewString (iss);
			var native_aud = JNIEnv.NewString (aud);
			var native_nonce = JNIEnv.NewString (nonce);
			var native_sub = JNIEnv.NewString (sub);
			var native_name = JNIEnv.NewString (name);
			var native_givenName = JNIEnv.NewString (givenName);
			var native_middleName = JNIEnv.NewString (middleName);
			var native_familyName = JNIEnv.NewString (familyName);
			var native_email = JNIEnv.NewString (email);
			var native_picture = JNIEnv.NewString (picture);
			var native_userFriends = global::Android.Runtime.JavaCollection<string>.ToLocalJniHandle (userFriends);
			var native_userBirthday = JNIEnv.NewString (userBirthday);
			var native_userAgeRange = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Integer>.ToLocalJniHandle (userAgeRange);
			var native_userHometown = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (userHometown);
			var native_userLocation = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (userLocation);
			var native_userGender = JNIEnv.NewString (userGender);
			// userLink is the fourteenth and last string converted.
			var native_userLink = JNIEnv.NewString (userLink);
			const string __id = "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;JJLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/Collection;Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;Ljava/util/Map;Ljava/lang/String;Ljava/lang/String;)V";
			try {
				// Twenty slots: fourteen strings, the two longs, one collection and three maps.
				var __args = stackalloc JniArgumentValue [20];
				__args [0] = new JniArgumentValue (native_jti);
				__args [1] = new JniArgumentValue (native_iss);
				__args [2] = new JniArgumentValue (native_aud);
				__args [3] = new JniArgumentValue (native_nonce);
				__args [4] = new JniArgumentValue (exp);
				__args [5] = new JniArgumentValue (iat);
				__args [6] = new JniArgumentValue (native_sub);
				__args [7] = new JniArgumentValue (native_name);
				__args [8] = new JniArgumentValue (native_givenName);
				__args [9] = new JniArgumentValue (native_middleName);
				__args [10] = new JniArgumentValue (native_familyName);
				__args [11] = new JniArgumentValue (native_email);
				__args [12] = new JniArgumentValue (native_picture);
				__args [13] = new JniArgumentValue (native_userFriends);
				__args [14] = new JniArgumentValue (native_userBirthday);
				__args [15] = new JniArgumentValue (native_userAgeRange);
				__args [16] = new JniArgumentValue (native_userHometown);
				__args [17] = new JniArgumentValue (native_userLocation);
				__args [18] = new JniArgumentValue (native_userGender);
				__args [19] = new JniArgumentValue (native_userLink);
				// Creation runs only after all twenty slots are filled; a slot left unset would
				// reach the Java constructor as whatever stackalloc left in it.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Eighteen deletes: fourteen strings, the collection and the three maps.
				JNIEnv.DeleteLocalRef (native_jti);
				JNIEnv.DeleteLocalRef (native_iss);
				JNIEnv.DeleteLocalRef (native_aud);
				JNIEnv.DeleteLocalRef (native_nonce);
				JNIEnv.DeleteLocalRef (native_sub);
				JNIEnv.DeleteLocalRef (native_name);
				JNIEnv.DeleteLocalRef (native_givenName);
				JNIEnv.DeleteLocalRef (native_middleName);
				JNIEnv.DeleteLocalRef (native_familyName);
				JNIEnv.DeleteLocalRef (native_email);
				JNIEnv.DeleteLocalRef (native_picture);
				JNIEnv.DeleteLocalRef (native_userFriends);
				JNIEnv.DeleteLocalRef (native_userBirthday);
				JNIEnv.DeleteLocalRef (native_userAgeRange);
				JNIEnv.DeleteLocalRef (native_userHometown);
				JNIEnv.DeleteLocalRef (native_userLocation);
				JNIEnv.DeleteLocalRef (native_userGender);
				JNIEnv.DeleteLocalRef (native_userLink);
				// The four collection and map arguments are kept alive until the end, as in the
				// shorter overloads.
				GC.KeepAlive (userFriends);
				GC.KeepAlive (userAgeRange);
				GC.KeepAlive (userHometown);
				GC.KeepAlive (userLocation);
			}
		}

		/// <summary>
		/// Each string getter calls its Java getter with a non-virtual invoke, so the call goes to
		/// the method declared on this Java class. GetString then turns the returned reference into
		/// a managed string. The result is declared nullable.
		/// </summary>
		public unsafe string? Aud {
			[Register ("getAud", "()Ljava/lang/String;", "")]
			get {
				// The id is the Java method name, a dot, and its descriptor. Here
				// ()Ljava/lang/String; means no parameters and a String result.
				const string __id = "getAud.()Ljava/lang/String;";
				try {
					// null is passed as the argument array because the getter takes no parameters.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					// TransferLocalRef hands the returned local reference to GetString, which
					// takes ownership of it, so the getter has nothing left to release.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Same pattern as Aud, reading the Java getEmail result.
		/// </summary>
		public unsafe string? Email {
			[Register ("getEmail", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getEmail.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Returns the Java long directly: ()J means no parameters and a long result. A primitive
		/// comes back as a value, so there is no reference to convert or release.
		/// </summary>
		public unsafe long Exp {
			[Register ("getExp", "()J", "")]
			get {
				const string __id = "getExp.()J";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualInt64Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Reads getFamilyName through the same invoke-then-GetString pattern as the other string
		/// getters.
		/// </summary>
		public unsafe string? FamilyName {
			[Register ("getFamilyName", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getFamilyName.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Reads getGivenName and converts its reference the same way.
		/// </summary>
		public unsafe string? GivenName {
			[Register ("getGivenName", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getGivenName.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Like Exp, a long getter with no reference handling; the two values come back exactly as
		/// the Java side stores them.
		/// </summary>
		public unsafe long Iat {
			[Register ("getIat", "()J", "")]
			get {
				const string __id = "getIat.()J";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualInt64Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Reads getIss as a nullable managed string.
		/// </summary>
		public unsafe string? Iss {
			[Register ("getIss", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getIss.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Reads getJti as a nullable managed string.
		/// </summary>
		public unsafe string? Jti {
			[Register ("getJti", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getJti.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Reads getMiddleName as a nullable managed string.
		/// </summary>
		public unsafe string? MiddleName {
			[Register ("getMiddleName", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getMiddleName.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Reads getName; this Name property is distinct from the Java class's own name and comes
		/// only from the getter.
		/// </summary>
		public unsafe string? Name {
			[Register ("getName", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getName.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Reads getNonce. Each access makes a fresh JNI call; nothing is cached on the managed
		/// side.
		/// </summary>
		public unsafe string? Nonce {
			[Register ("getNonce", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getNonce.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Reads getPicture as a nullable managed string.
		/// </summary>
		public unsafe string? Picture {
			[Register ("getPicture", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getPicture.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Reads getSub as a nullable managed string.
		/// </summary>
		public unsafe string? Sub {
			[Register ("getSub", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getSub.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Calls getUserAgeRange, whose descriptor returns java.util.Map. The result is wrapped as
		/// a managed dictionary with Java.Lang.Integer values, matching the type the constructors
		/// accept.
		/// </summary>
		public unsafe global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Integer>? UserAgeRange {
			[Register ("getUserAgeRange", "()Ljava/util/Map;", "")]
			get {
				const string __id = "getUserAgeRange.()Ljava/util/Map;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					// FromJniHandle takes ownership of the returned local reference through
					// TransferLocalRef and presents the Java map through the IDictionary
					// interface.
					return global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Integer>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Reads getUserBirthday as a nullable managed string.
		/// </summary>
		public unsafe string? UserBirthday {
			[Register ("getUserBirthday", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getUserBirthday.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// The Java getter declares its result as java.util.Set, as its descriptor shows, which is
		/// narrower than the Collection the constructors accept. The result is therefore wrapped
		/// with JavaSet and exposed as ICollection of strings.
		/// </summary>
		public unsafe global::System.Collections.Generic.ICollection<string>? UserFriends {
			[Register ("getUserFriends", "()Ljava/util/Set;", "")]
			get {
				const string __id = "getUserFriends.()Ljava/util/Set;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					// JavaSet.FromJniHandle takes over the returned local reference, like the
					// dictionary getters do.
					return global::Android.Runtime.JavaSet<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Reads getUserGender as a nullable managed string.
		/// </summary>
		public unsafe string? UserGender {
			[Register ("getUserGender", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getUserGender.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Wraps the java.util.Map from getUserHometown as a string-to-string dictionary.
		/// </summary>
		public unsafe global::System.Collections.Generic.IDictionary<string, string>? UserHometown {
			[Register ("getUserHometown", "()Ljava/util/Map;", "")]
			get {
				const string __id = "getUserHometown.()Ljava/util/Map;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Reads getUserLink as a nullable managed string.
		/// </summary>
		public unsafe string? UserLink {
			[Register ("getUserLink", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getUserLink.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Wraps the java.util.Map from getUserLocation as a string-to-string dictionary, the same
		/// shape as UserHometown.
		/// </summary>
		public unsafe global::System.Collections.Generic.IDictionary<string, string>? UserLocation {
			[Register ("getUserLocation", "()Ljava/util/Map;", "")]
			get {
				const string __id = "getUserLocation.()Ljava/util/Map;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		[Register ("describeContents", "()I", "")]
		public unsafe int DescribeContents ()
		{
			const string __id = "describeContents.()I";
			try {
				// The int comes back as a primitive value, so there is no reference to free.
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Calls Java toEnCodedString and returns its result as a managed string. No encoding is
		/// done on the managed side.
		/// </summary>
		[Register ("toEnCodedString", "()Ljava/lang/String;", "")]
		public unsafe string? ToEnCodedString ()
		{
			const string __id = "toEnCodedString.()Ljava/lang/String;";
			try {
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Asks the Java object to write itself into dest, which is the other half of the
		/// Parcelable contract alongside CREATOR. The descriptor takes a Parcel and an int and
		/// returns void.
		/// </summary>
		[Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "")]
		public unsafe void WriteToParcel (global::Android.OS.Parcel? dest, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags flags)
		{
			const string __id = "writeToParcel.(Landroid/os/Parcel;I)V";
			try {
				// Two slots: the parcel handle and the flags.
				var __args = stackalloc JniArgumentValue [2];
				// A null dest is sent as a zero handle rather than dereferenced. A non-null dest
				// is cast to Java.Lang.Object to reach its JNI handle.
				__args [0] = new JniArgumentValue (dest == null ? IntPtr.Zero : ((global::Java.Lang.Object) dest).Handle);
				__args [1] = new JniArgumentValue ((int) flags);
				// Uses a virtual abstract invoke, like DescribeContents, because writeToParcel
				// implements an interface method.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps dest reachable until the Java call has finished with its handle.
				GC.KeepAlive (dest);
			}
		}

		/// <summary>
		/// Reads the static CREATOR field, which Android's Parcelable contract uses to rebuild
		/// instances from a Parcel. Each read fetches the field again and wraps it as
		/// IParcelableCreator; nothing is cached.
		/// </summary>
		[Register ("CREATOR")]
		public static global::Android.OS.IParcelableCreator? CREATOR {
			get {
				// The id is the field name, a dot, and its type descriptor. The dollar sign marks
				// Creator as a type nested inside android.os.Parcelable.
				const string __id = "CREATOR.Landroid/os/Parcelable$Creator;";
				var __rm = _members.StaticFields.GetObjectValue (__id);
				// GetObject takes over the local reference returned by the field read and returns
				// a managed wrapper typed as IParcelableCreator.
				return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Kotlin exposes a companion object through a static field named Companion. The property
		/// is called CompanionField because C# does not allow a member to share its name with the
		/// nested Companion type in the same class.
		/// </summary>
		[Register ("Companion")]
		public static global::Com.Facebook.AuthenticationTokenClaims.Companion? CompanionField {
			get {
				// The field's type descriptor names the nested Java class
				// AuthenticationTokenClaims$Companion, which the nested wrapper below is
				// registered under.
				const string __id = "Companion.Lcom/facebook/AuthenticationTokenClaims$Companion;";
				var __rm = _members.StaticFields.GetObjectValue (__id);
				// GetObject wraps the returned reference as the nested Companion type and takes
				// over the local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Facebook.AuthenticationTokenClaims.Companion> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenClaims']/field[@name='JSON_KEY_AUD']"
		[Register ("JSON_KEY_AUD")]
		public const string JSON_KEY_AUD = (string) "aud";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenClaims']/field[@name='JSON_KEY_EMAIL']"
		[Register ("JSON_KEY_EMAIL")]
		public const string JSON_KEY_EMAIL = (string) "email";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenClaims']/field[@name='JSON_KEY_EXP']"
		[Register ("JSON_KEY_EXP")]
		public const string JSON_KEY_EXP = (string) "exp";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenClaims']/field[@name='JSON_KEY_FAMILY_NAME']"
		[Register ("JSON_KEY_FAMILY_NAME")]
		public const string JSON_KEY_FAMILY_NAME = (string) "family_name";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenClaims']/field[@name='JSON_KEY_GIVEN_NAME']"
		[Register ("JSON_KEY_GIVEN_NAME")]
		public const string JSON_KEY_GIVEN_NAME = (string) "given_name";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenClaims']/field[@name='JSON_KEY_IAT']"
		[Register ("JSON_KEY_IAT")]
		public const string JSON_KEY_IAT = (string) "iat";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenClaims']/field[@name='JSON_KEY_ISS']"
		[Register ("JSON_KEY_ISS")]
		public const string JSON_KEY_ISS = (string) "iss";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenClaims']/field[@name='JSON_KEY_JIT']"
		[Register ("JSON_KEY_JIT")]
		public const string JSON_KEY_JIT = (string) "jti";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenClaims']/field[@name='JSON_KEY_MIDDLE_NAME']"
		[Register ("JSON_KEY_MIDDLE_NAME")]
		public const string JSON_KEY_MIDDLE_NAME = (string) "middle_name";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenClaims']/field[@name='JSON_KEY_NAME']"
		[Register ("JSON_KEY_NAME")]
		public const string JSON_KEY_NAME = (string) "name";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenClaims']/field[@name='JSON_KEY_NONCE']"
		[Register ("JSON_KEY_NONCE")]
		public const string JSON_KEY_NONCE = (string) "nonce";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenClaims']/field[@name='JSON_KEY_PICTURE']"
		[Register ("JSON_KEY_PICTURE")]
		public const string JSON_KEY_PICTURE = (string) "picture";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenClaims']/field[@name='JSON_KEY_SUB']"
		[Register ("JSON_KEY_SUB")]
		public const string JSON_KEY_SUB = (string) "sub";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenClaims']/field[@name='JSON_KEY_USER_AGE_RANGE']"
		[Register ("JSON_KEY_USER_AGE_RANGE")]
		public const string JSON_KEY_USER_AGE_RANGE = (string) "user_age_range";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenClaims']/field[@name='JSON_KEY_USER_BIRTHDAY']"
		[Register ("JSON_KEY_USER_BIRTHDAY")]
		public const string JSON_KEY_USER_BIRTHDAY = (string) "user_birthday";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenClaims']/field[@name='JSON_KEY_USER_FRIENDS']"
		[Register ("JSON_KEY_USER_FRIENDS")]
		public const string JSON_KEY_USER_FRIENDS = (string) "user_friends";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenClaims']/field[@name='JSON_KEY_USER_GENDER']"
		[Register ("JSON_KEY_USER_GENDER")]
		public const string JSON_KEY_USER_GENDER = (string) "user_gender";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenClaims']/field[@name='JSON_KEY_USER_HOMETOWN']"
		[Register ("JSON_KEY_USER_HOMETOWN")]
		public const string JSON_KEY_USER_HOMETOWN = (string) "user_hometown";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenClaims']/field[@name='JSON_KEY_USER_LINK']"
		[Register ("JSON_KEY_USER_LINK")]
		public const string JSON_KEY_USER_LINK = (string) "user_link";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenClaims']/field[@name='JSON_KEY_USER_LOCATION']"
		[Register ("JSON_KEY_USER_LOCATION")]
		public const string JSON_KEY_USER_LOCATION = (string) "user_location";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenClaims']/field[@name='MAX_TIME_SINCE_TOKEN_ISSUED']"
		[Register ("MAX_TIME_SINCE_TOKEN_ISSUED")]
		public const long MAX_TIME_SINCE_TOKEN_ISSUED = (long) 600000L;
		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenClaims.Companion']"
		[Register ("com/facebook/AuthenticationTokenClaims$Companion", DoNotGenerateAcw=true)]
		public sealed class Companion : global::Java.Lang.Object {
			/// <summary>
			/// The nested type keeps its own _members table for the Java class
			/// AuthenticationTokenClaims$Companion. Its lookups are separate from those of the
			/// outer class even though the field has the same name.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/facebook/AuthenticationTokenClaims$Companion", typeof (Companion));

			/// <summary>
			/// Hides the inherited class_ref with the Companion Java class handle.
			/// </summary>
			internal static new nint class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Gives the base object machinery the Companion table instead of the outer class's
			/// table.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Reports the Companion Java class handle, in the same way the outer class reports its
			/// own.
			/// </summary>
			protected override nint ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Reports the managed Companion type recorded in its table.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java Companion reference instead of creating one, with transfer
			/// deciding who owns it.
			/// </summary>
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='AuthenticationTokenClaims.Companion']/constructor[@name='AuthenticationTokenClaims.Companion' and count(parameter)=1 and parameter[1][@type='kotlin.jvm.internal.DefaultConstructorMarker']]"
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			[Register (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
			public unsafe Companion (global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The Kotlin companion constructor takes a DefaultConstructorMarker as its only
				// parameter, which its descriptor shows. Here the id is declared before the guard,
				// which makes no difference because it is a constant.
				const string __id = "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V";

				// Returns early if a Java peer is already attached, the same as the outer
				// constructors.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// One slot for the single marker parameter.
					var __args = stackalloc JniArgumentValue [1];
					// A null marker is sent as a zero handle. Otherwise its JNI handle is passed
					// through a Java.Lang.Object cast.
					__args [0] = new JniArgumentValue ((_constructor_marker == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
					// This wrapper takes ownership of the new local reference, as in the outer
					// constructors.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Keeps the marker object reachable until after the Java constructor has used
					// its handle.
					GC.KeepAlive (_constructor_marker);
				}
			}

		}

	}
}
