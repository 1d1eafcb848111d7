/*
 * Configures a two-column text row: left and right text, each wrapped in an AttributedTextItem or
 * given as arrays of items, plus column weights, optional alignment, a minimum row height and
 * update callbacks. Every constructor chains to the five-argument one; a missing identifier
 * becomes a new GUID and missing weights become 0.5 and 0.5, which splits the row evenly.
 */
using System;
using AlreTor.BLL;
using AlreTor.BLL.Accessibility;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Text;
using TALTENEX.Fodbold.BLL;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class TwoColumnTextConfiguration : FormControlConfiguration, IControlConfiguration
    {
        /// <summary>
        /// Chains through the three-argument constructor, so it ends with a fresh GUID, null texts
        /// wrapped in items, and 0.5/0.5 weights.
        /// </summary>
        public TwoColumnTextConfiguration()
            : this(Guid.NewGuid().ToString(), leftText: null, rightText: null)
        {
        }

        public TwoColumnTextConfiguration(string identifier)
            : this(identifier, leftText: null, rightText: null, 0.5f, 0.5f)
        {
        }

        public TwoColumnTextConfiguration(string identifier, string leftText, string rightText)
            : this(identifier, leftText, rightText, 0.5f, 0.5f)
        {
        }

        /// <summary>
        /// LeftText and RightText are always new items after construction, even when the given text
        /// is null, so callers can read their Text without a null check.
        /// </summary>
        public TwoColumnTextConfiguration(string identifier, string leftText, string rightText, float leftWeight, float rightWeight)
        {
            Identifier = identifier;

            LeftText = new AttributedTextItem { Text = leftText };
            RightText = new AttributedTextItem { Text = rightText};

            LeftWeight = leftWeight;
            RightWeight = rightWeight;
        }

        public string Identifier { get; set; }
        public bool IsUIControlRenderedInForm { get; set; }
        public Action<bool> SetControlVisible { get; set; }
        public bool InitiallyHidden { get; set; }
        public AccessibilityElementInfo AccessibilityInfo { get; set; }
        public object Attachment { get; set; }

        public AttributedTextItem LeftText { get; set; }
        public AttributedTextItem RightText { get; set; }

        /// <summary>
        /// The constructors never fill these arrays; they stay null until assigned.
        /// </summary>
        public AttributedTextItem[] LeftTextItems { get; set; }
        public AttributedTextItem[] RightTextItems { get; set; }

        public float LeftWeight { get; set; }
        public float RightWeight { get; set; }
        /// <summary>
        /// Null leaves the alignment and the row interactivity below to whatever the renderer uses
        /// by default.
        /// </summary>
        public HorizontalAlignment? LeftTextAligment { get; set; }
        public HorizontalAlignment? RightTextAligment { get; set; }
        public float MinRowHeight { get; set; }
        public bool? LeftTextRowsInteractive { get; set; }
        public bool? RightTextRowsInteractive { get; set; }
        /// <summary>
        /// Both callbacks take a named tuple, so the left and right values always travel together
        /// in one call.
        /// </summary>
        public Action<(AttributedTextItem[] LeftText, AttributedTextItem[] RightText)> UpdateText { get; set; }
        public Action<(float LeftWeight, float RightWeight)> UpdateWeight { get; set; }
    }
}
