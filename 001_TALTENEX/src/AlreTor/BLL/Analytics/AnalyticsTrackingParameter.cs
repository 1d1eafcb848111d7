/*
 * Pairs an analytics parameter name with a value stored as text; the int and long constructors
 * convert the number with ToString.
 */
namespace AlreTor.BLL.Analytics
{
	public class AnalyticsTrackingParameter
	{
		public string Name { get; set; }
		public string Value { get; set; }

		public AnalyticsTrackingParameter(string name, string value)
		{
			Name = name;
			Value = value;
		}

		public AnalyticsTrackingParameter(string name, int value)
		{
			Name = name;
			Value = value.ToString();
		}

		public AnalyticsTrackingParameter(string name, long value)
		{
			Name = name;
			Value = value.ToString();
		}
	}
}
