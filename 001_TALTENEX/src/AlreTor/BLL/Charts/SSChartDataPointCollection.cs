/*
 * Lays a list of data points end to end along a 0 to 100 percentage track, as a stacked bar does.
 * The fluent setters store Scale and the stacked percentages, and return the collection so calls
 * can be chained. GetStack then writes each point's span, start and end in place and returns the
 * same points as an array. Scale must be set before GetStack whenever the values do not sum to
 * zero, because every span divides by it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlreTor.BLL.Charts
{
	public class SSChartDataPointCollection
	{
		public double Scale { get; set; }
		public double MinStackedPercentage { get; set; }
		public double MaxStackedPercentage { get; set; } = 100;

		private List<SSChartDataPoint> dataPoints = new List<SSChartDataPoint>();

		public SSChartDataPointCollection()
		{
		}

		public SSChartDataPointCollection SetScale(double scale)
		{
			Scale = scale;

			return this;
		}

		public SSChartDataPointCollection AddDataPoint(SSChartDataPoint dataPoint)
		{
			dataPoints.Add(dataPoint);

			return this;
		}

		/// <summary>
		/// Replaces the list with a copy of the given array, so later changes to that array do not
		/// reach the collection.
		/// </summary>
		public SSChartDataPointCollection SetDataPoints(params SSChartDataPoint[] dataPoints)
		{
			this.dataPoints = dataPoints.ToList();

			return this;
		}

		public SSChartDataPointCollection SetMinStackedPercentage(double percentage)
		{
			MinStackedPercentage = percentage;

			return this;
		}

		public SSChartDataPointCollection SetMaxStackedPercentage(double percentage)
		{
			MaxStackedPercentage = percentage;

			return this;
		}

		public SSChartDataPoint[] GetStack()
		{
			if (dataPoints is null)
			{
				return null;
			}

			// When the values sum to zero, each point gets an equal share of 100, passed through
			// RoundedInt.
			if (dataPoints.Sum(x => x.Value) == 0)
			{
				dataPoints
					.ForEach(x => { x.PercentageSpan = (100f / dataPoints.Count).RoundedInt(); });
			}
			else
			{
				// Points below the minimum are raised to MinStackedPercentage, and the total added
				// is taken evenly from the points at or above it. For example, with Scale 100, a
				// minimum of 10 and values 5, 45 and 50, the first point is raised to 10, which
				// gives an overflow of 5, so the other two become 42.5 and 47.5.
				if (MinStackedPercentage > 0)
				{
					double overflowPercentages = 0;
					int nonRestrictedItems = 0;

					// This deferred query filters on Value, not PercentageSpan, so enumerating it
					// again after the spans change still selects the same points.
					var adjustingItems = dataPoints
						.Where(x => ((x.Value * 100) / Scale) >= MinStackedPercentage);

					dataPoints.ForEach(x =>
					{
						var percentage = ((x.Value * 100) / Scale);

						if (percentage < MinStackedPercentage)
						{
							overflowPercentages += MinStackedPercentage - percentage;
							x.PercentageSpan = MinStackedPercentage;

							nonRestrictedItems++;
						}
						else
						{
							x.PercentageSpan = percentage;
						}
					});

					if (overflowPercentages > 0)
					{
						if (adjustingItems.NotNullAndAny())
						{
							adjustingItems
								.ForEach(x =>
								{
									x.PercentageSpan = ((x.Value * 100) / Scale) - overflowPercentages / adjustingItems.Count();
								});
						}
					}
				}
				else
				{
					// Without a minimum, each span is the value's plain share of Scale; for
					// example, value 25 on scale 200 gives 12.5.
					dataPoints.ForEach(x => { x.PercentageSpan = (x.Value * 100) / Scale; });
				}
			}

			// A single point runs from 0 to its own span and is not stretched to 100.
			if (dataPoints.Count == 1)
			{
				dataPoints[0].PercentageStart = 0;
				dataPoints[0].PercentageEnd = dataPoints[0].PercentageSpan;

				return dataPoints.ToArray();
			}

			// The first point starts at 0, and each later point starts at the previous point's end
			// passed through Floored. The last point always ends at 100, so any leftover gap or
			// excess ends up in it.
			SSChartDataPoint previous = null;

			dataPoints
				.ForEach(x =>
				{
					if (x == dataPoints.First())
					{
						x.PercentageStart = 0;
						x.PercentageEnd = x.PercentageSpan;
					}
					else if (x == dataPoints.Last())
					{
						x.PercentageStart = previous.PercentageEnd.Floored();
						x.PercentageEnd = 100;
					}
					else
					{
						x.PercentageStart = previous.PercentageEnd.Floored();
						x.PercentageEnd = x.PercentageStart + x.PercentageSpan;
					}

					previous = x;
				});

			return dataPoints.ToArray();
		}
	}
}
