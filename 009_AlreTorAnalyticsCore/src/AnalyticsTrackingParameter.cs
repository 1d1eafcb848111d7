/*
 * Holds one name/value pair for an analytics event. Each value is stored as a string, so the int
 * and long constructors convert their number with ToString.
 */
namespace AlreTor.Analytics.Core
{
    public class AnalyticsTrackingParameter
    {
        public string Name { get; set; }
        public string Value { get; set; }

        public AnalyticsTrackingParameter(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }

        /// <summary>
        /// Stores the number as text, so 42 becomes "42".
        /// </summary>
        public AnalyticsTrackingParameter(string name, int value)
        {
            this.Name = name;
            this.Value = value.ToString();
        }

        public AnalyticsTrackingParameter(string name, long value)
        {
            this.Name = name;
            this.Value = value.ToString();
        }
    }
}
