/*
 * Describes several text inputs with a weight per input, plus margins, padding, inner spacing and
 * optional separator strings. Every constructor chains to the three-argument one, and a new GUID
 * string becomes the Identifier when none is given. That constructor fills in equal weights when
 * inputs exist but no weights were passed. UpdateTextInputs and UpdateWeights are delegates that
 * are not assigned here.
 */
using AlreTor.BLL;
using AlreTor.BLL.Accessibility;
using AlreTor.BLL.ControlConfiguration;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class MultiColumnTextInputConfiguration : IControlConfiguration
	{
		public string Identifier { get; set; }

		public bool IsUIControlRenderedInForm { get; set; }

		public Action<bool> SetControlVisible { get; set; }

		public bool InitiallyHidden { get; set; }

		public AccessibilityElementInfo AccessibilityInfo { get; set; }

		public object Attachment { get; set; }

		/// <summary>
		/// Expression-bodied, so each read returns the same constant; InnerSpacing copies it when
		/// an instance is created.
		/// </summary>
		public static float DefaultInnerSpacing => 10;

		public static float DefaultSeparatorInnerSpacing => 20;

		public MultiColumnTextInputConfiguration () : this (Guid.NewGuid().ToString(), null, null)
		{
		}

		public MultiColumnTextInputConfiguration (string identifier) : this (identifier, null, null)
		{			
		}

		public MultiColumnTextInputConfiguration (TextInputConfiguration[] textInputs) : this (Guid.NewGuid ().ToString (), textInputs, null)
		{
		}

		public MultiColumnTextInputConfiguration (string identifier, TextInputConfiguration[] textInputs) : this (identifier, textInputs, null)
		{
		}

		public MultiColumnTextInputConfiguration (TextInputConfiguration[] textInputs, float[] weights) : this(Guid.NewGuid().ToString(), textInputs, weights)
		{			
		}

		public float LeftOuterMargin { get; set; }

		public float RightOuterMargin { get; set; }

		public float HorizontalPadding { get; set; }

		public float VerticalPadding { get; set; }

		public float InnerSpacing { get; set; } = MultiColumnTextInputConfiguration.DefaultInnerSpacing;

		public TextInputConfiguration[] TextInputs { get; set; }
			
		public float[] Weights { get; set; }

		public string[] Separators { get; set; }			

		public Action<TextInputConfiguration[]> UpdateTextInputs { get; set; }

		public Action<float[]> UpdateWeights { get; set; }

		/// <summary>
		/// Weights passed in are kept as they are, with no length check against textInputs. When
		/// NotNullAndAny holds for textInputs and weights is null, each input gets 1 / count: three
		/// inputs give 0.333… each, four give 0.25. With null inputs, Weights stays null.
		/// </summary>
		public MultiColumnTextInputConfiguration (string identifier, TextInputConfiguration[] textInputs, float[] weights)
		{
			Identifier = identifier;
			TextInputs = textInputs;
			Weights = weights;						

			if (textInputs.NotNullAndAny () && weights == null) {
				var weight = 1F / textInputs.Length;
				var weights2 = new List<float> ();
				for (var i = 0; i < textInputs.Length; i++) {
					weights2.Add (weight);
				}
				Weights = weights2.ToArray ();
			}
		}
	}
}
