/*
 * Gives fixed library and framework identifiers. FrameworkInfo joins the type and version with a
 * space to give ".NET 8.0".
 */
namespace AlreTor.Analytics.Core
{
    public class LibInfo
    {
        public const string FrameworkType = ".NET";
        public const string FrameworkVersion = "8.0";

        public string FrameworkInfo => $"{FrameworkType} {FrameworkVersion}";

        public const string LibVersion = "21";
    }
}
