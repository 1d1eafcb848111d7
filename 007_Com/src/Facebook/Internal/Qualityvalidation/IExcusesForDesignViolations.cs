/*
 * Describes a Java annotation to .NET through Android binding registration, so its instances can
 * be read as this interface.
 */
using Android.Runtime;

namespace Com.Facebook.Internal.Qualityvalidation {
    [global::Android.Runtime.Register("com/facebook/internal/qualityvalidation/ExcusesForDesignViolations", "", "Com.Facebook.Internal.Qualityvalidation.IExcusesForDesignViolationsInvoker")]
    public interface IExcusesForDesignViolations : global::Java.Lang.Annotation.IAnnotation {
		/// <summary>
		/// Bound to the Java method value, which returns an array of Excuse annotations.
		/// </summary>
		[global::Android.Runtime.Register ("value", "()[Lcom/facebook/internal/qualityvalidation/Excuse;", "GetValueHandler:Com.Facebook.Internal.Qualityvalidation.IExcusesForDesignViolationsInvoker, Com.Facebook.Android.FacebookCore")]
		global::Com.Facebook.Internal.Qualityvalidation.IExcuse[] Value ();
    }
}
