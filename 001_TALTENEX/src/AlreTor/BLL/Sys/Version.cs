using System;
using System.Globalization;

namespace AlreTor.BLL.Sys
{
    /// <summary>
    /// A version of the app or of the OS: the version text ("5.12.1"), the build number, the bundle
    /// identifier and the run mode the build was made for. ToString gives the version text.
    /// </summary>
    public class Version
    {
        public enum ApplicationRunmode
        {
            Development,
            Test,
            Production
        }

        public Version()
        {
        }

        public Version(string version) : this(version, null, null, ApplicationRunmode.Production)
        {
        }

        public Version(string version, int? buildNumber, string bundleIdentifier, bool isDevelopment)
            : this(version, buildNumber, bundleIdentifier, isDevelopment ? ApplicationRunmode.Development : ApplicationRunmode.Production)
        {
        }

        public Version(string version, int? buildNumber, string bundleIdentifier, ApplicationRunmode runmode)
        {
            VersionString = version;
            BuildNumber = buildNumber;
            BundleIdentifier = bundleIdentifier;
            Runmode = runmode;
        }

        public string VersionString { get; set; }

        public int? BuildNumber { get; set; }

        public string BundleIdentifier { get; set; }

        public ApplicationRunmode Runmode { get; set; }

        /// <summary>Every run mode but Production.</summary>
        public bool IsDevelopment => Runmode != ApplicationRunmode.Production;

        /// <summary>The leading number of the version text ("13.1" gives 13); 0 when there is none.</summary>
        public int Major
        {
            get
            {
                var first = (VersionString ?? "").Split('.')[0].Trim();
                return int.TryParse(first, NumberStyles.Integer, CultureInfo.InvariantCulture, out var major) ? major : 0;
            }
        }

        public override string ToString() => VersionString ?? "";
    }
}
