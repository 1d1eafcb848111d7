/*
 * Form control configuration with the IControlConfiguration members plus an array of paired
 * sign-up count models. It has no behaviour of its own.
 */
using System;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Accessibility;
using AlreTor.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.SignUp;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class SignUpCountConfiguration : IControlConfiguration
    {
        public SignUpCountConfiguration() { }

        public string Identifier { get; set; }
        public bool IsUIControlRenderedInForm { get; set; }
        public Action<bool> SetControlVisible { get; set; }
        public bool InitiallyHidden { get; set; }
        public AccessibilityElementInfo AccessibilityInfo { get; set; }
        public object Attachment { get; set; }

        /// <summary>
        /// Each tuple holds two SignUpCountModel values. The array is null until a caller assigns
        /// it.
        /// </summary>
        public Tuple<SignUpCountModel, SignUpCountModel>[] Models { get; set; }
    }
}
