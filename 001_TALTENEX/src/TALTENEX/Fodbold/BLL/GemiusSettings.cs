namespace TALTENEX.Fodbold.BLL
{
    /// <summary>
    /// Settings for Gemius audience measurement reporting.
    /// </summary>
    public static class GemiusSettings
    {
        /// <summary>
        /// Gemius App Name
        /// </summary>
        public static string AppName => "TaltenexFodbold";

        /// <summary>
        /// Den url der bruges til at rapportere Gemius audience
        /// </summary>
        public static string StepAudienceHitCollectorHost => "https://gadk.hit.gemius.pl";

        public static string TaltenexAudienceScriptIdentifier => "YOUR_GEMIUS_SCRIPT_IDENTIFIER";
    }
}
