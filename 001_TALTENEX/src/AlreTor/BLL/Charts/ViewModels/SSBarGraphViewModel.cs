/*
 * Backs a bar graph view with its orientation, border styling, stacking style and value-text
 * flags. It also holds an observable collection of data points, which raises change notifications
 * as points are added or cleared.
 */
using AlreTor.BLL.Drawing;
using AlreTor.BLL.ViewModels;
using System.Collections.ObjectModel;

namespace AlreTor.BLL.Charts.ViewModels
{
	public class SSBarGraphViewModel : ReactiveViewModelBase
	{
		public Orientation BarOrientation { get; set; }
		public ObservableCollection<SSChartDataPoint> DataPoints { get; set; }
		public ColorInfo BorderColor { get; set; }
		public float BorderWidth { get; set; }

		public BarGraphStackingStyle StackingStyle { get; set; }

		public bool ShowValueText { get; set; } = true;
		public bool ShowRoundedValues { get; set; } = true;

		public SSBarGraphViewModel(Orientation barOrientation)
		{
			BarOrientation = barOrientation;
			DataPoints = new ObservableCollection<SSChartDataPoint>();
		}

		public void AddDataPoints(SSChartDataPoint[] dataPoints)
		{
			// Appends the points in array order after any existing points; call ClearDataPoints
			// first to replace them.
			dataPoints.ForEach(x =>
			{
				DataPoints.Add(x);
			});
		}

		public void ClearDataPoints()
		{
			DataPoints?.Clear();
		}
	}
}
