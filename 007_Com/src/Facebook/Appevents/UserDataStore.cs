/*
 * Binds a Java class whose static members read, clear, initialise and set stored user data, plus
 * ten string constants that mirror Java fields of the same names. Data goes in three ways: a
 * string map through SetInternalUd, an Android Bundle through one SetUserDataAndHash overload, or
 * ten separate strings through the other overload, in the fixed order email, first name, last
 * name, phone, date of birth, gender, city, state, zip, country. AllHashedUserData reads back a
 * single string. No user data is held on the managed side; every member calls straight into Java
 * through the shared _members table, and any order the Java side expects among InitStore, the
 * setters and Clear is not enforced here.
 */
using System;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.ComponentModel;
using Android.Runtime;
using Java.Interop;

namespace Com.Facebook.Appevents
{
    /// <summary>
    /// Using the type raises warning XAOBS001. The class is bound to an existing Java class instead
    /// of a generated one.
    /// </summary>
    [global::System.Obsolete(@"While this type is 'public', Google considers it internal API and reserves the right to modify or delete it in the future. Use at your own risk.", DiagnosticId="XAOBS001")]
    [global::Android.Runtime.Register ("com/facebook/appevents/UserDataStore", DoNotGenerateAcw=true)]
    public sealed class UserDataStore : global::Java.Lang.Object {
        [global::Android.Runtime.Register ("INSTANCE")]
        public static global::Com.Facebook.Appevents.UserDataStore INSTANCE {
            [global::Android.Runtime.Register ("INSTANCE", "Lcom/facebook/appevents/UserDataStore;", "GetINSTANCEHandler")]
            get {
                // Reads the Java INSTANCE field on every access. The "!" only marks the result as
                // non-null for the compiler.
                return global::Java.Lang.Object.GetObject<global::Com.Facebook.Appevents.UserDataStore>(_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/facebook/appevents/UserDataStore;").Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        /// <summary>
        /// Table through which all of this class's Java members are looked up by "name.signature"
        /// key.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members =
            new global::Android.Runtime.XAPeerMembers ("com/facebook/appevents/UserDataStore", typeof (global::Com.Facebook.Appevents.UserDataStore));

        /// <summary>
        /// Java class handle from _members, hiding the base member of the same name.
        /// </summary>
        internal static new nint class_ref { get; } = _members.JniPeerType.PeerReference.Handle;

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            // Gives the base class this table for its own JNI calls.
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override nint ThresholdClass {
            // Used together with ThresholdType by the base class to relate instances to this
            // binding.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java object; transfer decides ownership of the reference.
        /// </summary>
        internal UserDataStore (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        public static unsafe string? AllHashedUserData {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='UserDataStore']/method[@name='getAllHashedUserData' and count(parameter)=0]"
            [global::Android.Runtime.Register ("getAllHashedUserData", "()Ljava/lang/String;", "")]
            get {
                // A no-argument Java method returning String, per the "()Ljava/lang/String;"
                // descriptor.
                const string __id = "getAllHashedUserData.()Ljava/lang/String;";
                // Nothing is cached, so each read of the property calls into Java again.
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
                // Converts the Java string to a managed one and takes over its local reference.
                // The property is declared nullable.
                return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='UserDataStore']/method[@name='clear' and count(parameter)=0]"
        [global::Android.Runtime.Register ("clear", "()V", "")]
        public static unsafe void Clear ()
        {
            // No arguments and a void return. The effect of the call lives entirely in Java.
            const string __id = "clear.()V";
            _members.StaticMethods.InvokeVoidMethod (__id, null);
        }
        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='UserDataStore']/method[@name='initStore' and count(parameter)=0]"
        [global::Android.Runtime.Register ("initStore", "()V", "")]
        public static unsafe void InitStore ()
        {
            // Same shape as Clear: no arguments and no result, so the argument pointer is null.
            const string __id = "initStore.()V";
            _members.StaticMethods.InvokeVoidMethod (__id, null);
        }
        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='UserDataStore']/method[@name='setInternalUd' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
        [global::Android.Runtime.Register ("setInternalUd", "(Ljava/util/Map;)V", "")]
        public static unsafe void SetInternalUd (global::System.Collections.Generic.IDictionary<string, string>? ud)
        {
            // Turns the dictionary into a local Java Map reference, which the finally block
            // deletes.
            IntPtr native_ud = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (ud);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_ud);
                // The key names the one-parameter Map overload of setInternalUd.
                _members.StaticMethods.InvokeVoidMethod ("setInternalUd.(Ljava/util/Map;)V", __args);
            } finally {
                // Both steps run whether the Java call returns or throws: the dictionary stays
                // reachable until the call is over, then the Map reference is freed.
                global::System.GC.KeepAlive (ud);
                JNIEnv.DeleteLocalRef (native_ud);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='UserDataStore']/method[@name='setUserDataAndHash' and count(parameter)=1 and parameter[1][@type='android.os.Bundle']]"
        [global::Android.Runtime.Register ("setUserDataAndHash", "(Landroid/os/Bundle;)V", "")]
        public static unsafe void SetUserDataAndHash (global::Android.OS.Bundle? ud)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // The Bundle is passed by its existing handle, or as a null Java reference when
                // null, so no reference needs deleting afterwards.
                __args [0] = new JniArgumentValue (ud == null ? IntPtr.Zero : ((global::Java.Lang.Object) ud).Handle);
                // setUserDataAndHash has two Java overloads; the Bundle descriptor in this key
                // selects the one-parameter version.
                _members.StaticMethods.InvokeVoidMethod ("setUserDataAndHash.(Landroid/os/Bundle;)V", __args);
            } finally {
                global::System.GC.KeepAlive (ud);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.appevents']/class[@name='UserDataStore']/method[@name='setUserDataAndHash' and count(parameter)=10 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='java.lang.String'] and parameter[7][@type='java.lang.String'] and parameter[8][@type='java.lang.String'] and parameter[9][@type='java.lang.String'] and parameter[10][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("setUserDataAndHash", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
        public static unsafe void SetUserDataAndHash (string email, string firstName, string lastName, string phone, string dateOfBirth, string gender, string city, string state, string zip, string country)
        {
            // Ten Java strings are created before try, one for each parameter in order. No
            // argument is checked here before it is converted.
            IntPtr native_email = JNIEnv.NewString (email);
            IntPtr native_firstName = JNIEnv.NewString (firstName);
            IntPtr native_lastName = JNIEnv.NewString (lastName);
            IntPtr native_phone = JNIEnv.NewString (phone);
            IntPtr native_dateOfBirth = JNIEnv.NewString (dateOfBirth);
            IntPtr native_gender = JNIEnv.NewString (gender);
            IntPtr native_city = JNIEnv.NewString (city);
            IntPtr native_state = JNIEnv.NewString (state);
            IntPtr native_zip = JNIEnv.NewString (zip);
            IntPtr native_country = JNIEnv.NewString (country);
            try {
                // Slot i holds parameter i+1. Every slot has the same JNI type String, so swapping
                // two of these lines, for example city and state, would still run but send each
                // value in the other's position.
                JniArgumentValue* __args = stackalloc JniArgumentValue [10];
                __args [0] = new JniArgumentValue (native_email);
                __args [1] = new JniArgumentValue (native_firstName);
                __args [2] = new JniArgumentValue (native_lastName);
                __args [3] = new JniArgumentValue (native_phone);
                __args [4] = new JniArgumentValue (native_dateOfBirth);
                __args [5] = new JniArgumentValue (native_gender);
                __args [6] = new JniArgumentValue (native_city);
                __args [7] = new JniArgumentValue (native_state);
                __args [8] = new JniArgumentValue (native_zip);
                __args [9] = new JniArgumentValue (native_country);
                // The ten-String descriptor in this key picks this overload over the Bundle one.
                _members.StaticMethods.InvokeVoidMethod ("setUserDataAndHash.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", __args);
            } finally {
                // All ten local references are deleted in the same order they were created, even
                // if the Java call throws.
                JNIEnv.DeleteLocalRef (native_email);
                JNIEnv.DeleteLocalRef (native_firstName);
                JNIEnv.DeleteLocalRef (native_lastName);
                JNIEnv.DeleteLocalRef (native_phone);
                JNIEnv.DeleteLocalRef (native_dateOfBirth);
                JNIEnv.DeleteLocalRef (native_gender);
                JNIEnv.DeleteLocalRef (native_city);
                JNIEnv.DeleteLocalRef (native_state);
                JNIEnv.DeleteLocalRef (native_zip);
                JNIEnv.DeleteLocalRef (native_country);
            }
        }

        /// <summary>
        /// Each constant below copies the value of the Java static field named in its Register
        /// attribute. As C# consts they are compiled into calling code, so a change on the Java
        /// side reaches callers only after they are rebuilt.
        /// </summary>
        [global::Android.Runtime.Register ("CITY")]
        public const string CITY = (string) "ct";

        [global::Android.Runtime.Register ("COUNTRY")]
        public const string COUNTRY = (string) "country";

        [global::Android.Runtime.Register ("DATE_OF_BIRTH")]
        public const string DATE_OF_BIRTH = (string) "db";

        [global::Android.Runtime.Register ("EMAIL")]
        public const string EMAIL = (string) "em";

        [global::Android.Runtime.Register ("FIRST_NAME")]
        public const string FIRST_NAME = (string) "fn";

        [global::Android.Runtime.Register ("GENDER")]
        public const string GENDER = (string) "ge";

        [global::Android.Runtime.Register ("LAST_NAME")]
        public const string LAST_NAME = (string) "ln";

        [global::Android.Runtime.Register ("PHONE")]
        public const string PHONE = (string) "ph";

        [global::Android.Runtime.Register ("STATE")]
        public const string STATE = (string) "st";

        /// <summary>
        /// Last of the ten constants. Their names match the ten parameters of the string overload
        /// of SetUserDataAndHash, but that overload does not use them.
        /// </summary>
        [global::Android.Runtime.Register ("ZIP")]
        public const string ZIP = (string) "zp";
    }
}
