/*
 * IControlConfiguration that pairs two DropdownButtonConfiguration objects as the start and end of
 * a range, alongside the members that interface requires.
 */
using System;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;
using AlreTor.BLL.Accessibility;
using AlreTor.BLL.ControlConfiguration;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class DropdownRangeButtonsConfiguration : IControlConfiguration
    {
        #region Properties
        public string Identifier { get; set; }
        public bool IsUIControlRenderedInForm { get; set; } = false;
        public Action<bool> SetControlVisible { get; set; }
        public bool InitiallyHidden { get; set; }
        public AccessibilityElementInfo AccessibilityInfo { get; set; }
        public object Attachment { get; set; }
        /// <summary>
        /// Both ends are null after construction, and nothing here requires both to be set or
        /// checks their order.
        /// </summary>
        public DropdownButtonConfiguration RangeStart { get; set; }
        public DropdownButtonConfiguration RangeEnd { get; set; }
        #endregion

        #region ctor
        public DropdownRangeButtonsConfiguration() : base()
        {
        }
        #endregion
    }
}
