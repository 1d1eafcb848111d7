/*
 * Declares an internal SupportedOSPlatform attribute so that the platform annotations in this
 * assembly compile.
 */
namespace System.Runtime.Versioning {
	/// <summary>
	/// Because of Conditional("NEVER"), no use of this attribute is kept in the built assembly
	/// unless that symbol is defined; the constructor ignores its argument.
	/// </summary>
	[global::System.Diagnostics.Conditional ("NEVER")]
	[global::System.AttributeUsage (global::System.AttributeTargets.Assembly | global::System.AttributeTargets.Module | global::System.AttributeTargets.Class | global::System.AttributeTargets.Struct | global::System.AttributeTargets.Constructor | global::System.AttributeTargets.Method | global::System.AttributeTargets.Property | global::System.AttributeTargets.Event, AllowMultiple = true, Inherited = false)]
	internal sealed class SupportedOSPlatformAttribute : global::System.Attribute {
		public SupportedOSPlatformAttribute (string platformName)
		{
		}
	}
}
