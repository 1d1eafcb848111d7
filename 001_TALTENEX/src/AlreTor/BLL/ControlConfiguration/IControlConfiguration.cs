using System;
using AlreTor.BLL.Accessibility;

namespace AlreTor.BLL.ControlConfiguration
{
    /// <summary>
    /// The configuration of one control of a generated screen (a form or a list of tiles): which
    /// control it is, whether it is shown, and what it carries.
    /// </summary>
    public interface IControlConfiguration
    {
        string Identifier { get; set; }

        bool IsUIControlRenderedInForm { get; set; }

        /// <summary>Set by the view that renders the control, so that logic can show or hide it.</summary>
        Action<bool> SetControlVisible { get; set; }

        bool InitiallyHidden { get; set; }

        AccessibilityElementInfo AccessibilityInfo { get; set; }

        object Attachment { get; set; }
    }
}
