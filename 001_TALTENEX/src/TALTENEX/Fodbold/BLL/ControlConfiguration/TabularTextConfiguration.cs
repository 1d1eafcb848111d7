/*
 * Form control that shows text as rows of columns. It has options for selectable text and link
 * detection, and weights that fall back to equal shares when none are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlreTor.BLL;
using AlreTor.BLL.Accessibility;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Text;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class TabularTextConfiguration : FormControlConfiguration, IControlConfiguration
	{
		/// <summary>
		/// The parameterless constructor gives each instance a fresh GUID string as its Identifier
		/// and sets no rows.
		/// </summary>
		public TabularTextConfiguration() : this(Guid.NewGuid().ToString(), null) { }
		public TabularTextConfiguration(string identifier) : this(identifier, null) { }
		public TabularTextConfiguration(string identifier, List<List<AttributedTextItem>> rowColumns)
		{
			Identifier = identifier;
			RowColumns = rowColumns;
		}

		public string Identifier { get; set; }
		public bool IsUIControlRenderedInForm { get; set; }
		public Action<bool> SetControlVisible { get; set; }
		public bool InitiallyHidden { get; set; }
		public AccessibilityElementInfo AccessibilityInfo { get; set; }
		public object Attachment { get; set; }

		public List<List<AttributedTextItem>> RowColumns { get; set; }
		public bool SelectableText { get; set; }
		public bool DetectLinks { get; set; }

		float[] _weights;
		public float[] Weights
		{
			get
			{
				// A non-empty array that was set explicitly is returned as it is. An empty array
				// is treated the same as no value.
				if (!_weights.NullOrEmpty())
					return _weights;

				// With no rows the getter returns the stored array, which is null or empty at this
				// point.
				if (RowColumns.NullOrEmpty())
					return _weights;

				// There is one weight per item of RowColumns. For example, 4 items give 0.25 each.
				// The result is cached in _weights, so changing RowColumns later does not
				// recompute it.
				var equalWeight = 1.0f / RowColumns.Count;
				var arr = new List<float>();
				for (int i = 0; i < RowColumns.Count; i++) arr.Add(equalWeight);
				_weights = arr.ToArray();

				return _weights;
			}
			set => _weights = value;
		}
	}
}
