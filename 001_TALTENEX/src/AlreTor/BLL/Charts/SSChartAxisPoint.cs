/*
 * Describes one point on a chart axis, with a title, a zero-based Index, a one-based Number (Index
 * 0 gives Number 1), a reference value and a hidden flag.
 */
using System;

namespace AlreTor.BLL.Charts
{
	public class SSChartAxisPoint
	{
		public string Title { get; set; }
		public int Index { get; set; }
		public int Number { get { return Index + 1; } }
		public string Identifier { get; set; }
		public double ReferenceValue { get; set; }
		public bool Hidden { get; set; }

		public SSChartAxisPoint()
		{
			Identifier = Guid.NewGuid().ToString();
		}

		/// <summary>
		/// Chains to the parameterless constructor so this point also gets a new GUID identifier.
		/// </summary>
		public SSChartAxisPoint(string title, int index) : this()
		{
			Title = title;
			Index = index;
		}
	}
}
