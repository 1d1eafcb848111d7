/*
 * Settings for a control that shows sign-up counters. It holds the usual control settings plus an
 * array of model pairs, and the sign-up count view draws one counter for each pair.
 */
namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    using AlreTor.BLL.ControlConfiguration;
    using AlreTor.BLL.Accessibility;
    using global::System;
    using DAL.AppService.DTO;
    using DAL.AppService.DTO.SignUp;

    public class HOActivitySignUpCountConfiguration : IControlConfiguration
    {
        public string Identifier { get; set; }
        public bool IsUIControlRenderedInForm { get; set; }
        public Action<bool> SetControlVisible { get; set; }
        public bool InitiallyHidden { get; set; }
        public AccessibilityElementInfo AccessibilityInfo { get; set; }
        public object Attachment { get; set; }

        /// <summary>
        /// The first model of each pair sets the counter's status and count. The second model is
        /// shown only for the Selected status.
        /// </summary>
        public Tuple<SignUpCountModel, SignUpCountModel>[] Models { get; set; }
    }
}
