/*
 * Groups several control configurations into one IControlConfiguration, with a spacing value and
 * an array of weights.
 */
using System;
using AlreTor.BLL.Accessibility;
using AlreTor.BLL.ControlConfiguration;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class ControlGroupConfiguration : IControlConfiguration
    {
        #region Properties
        public string Identifier { get; set; }
        public bool IsUIControlRenderedInForm { get; set; } = false;
        public Action<bool> SetControlVisible { get; set; }
        public bool InitiallyHidden { get; set; }
        public AccessibilityElementInfo AccessibilityInfo { get; set; }
        public object Attachment { get; set; }
        /// <summary>
        /// Controls and Weights are separate arrays, and nothing here checks that their lengths
        /// match; the parameterless constructor leaves Controls null.
        /// </summary>
        public IControlConfiguration[] Controls { get; set; }
        public float Spacing { get; set; }
        public float[] Weights { get; set; }
        #endregion

        #region Computed properties
        #endregion

        #region ctor
        public ControlGroupConfiguration()
        {
        }

        public ControlGroupConfiguration(IControlConfiguration[] controls)
        {
            this.Controls = controls;
        }
        #endregion
    }
}
