namespace TALTENEX.Fodbold.BLL.ViewModels.HO
{
    /// <summary>
	/// DTO for setting button information for the command bar
	/// </summary>
    public class ButtonSettings
    {
        /// <summary>
		/// Overall color style of buttons
		/// </summary>
        public enum ColorStyle
        {
            /// <summary>
            /// Green is the first member, so a new ButtonSettings has both style properties at
            /// Green until they are set.
            /// </summary>
            Green,
            /// <summary>
            /// Only the positive button carries a style; the negative button has no style or text
            /// property here.
            /// </summary>
            Yellow
        }

        /// <summary>
		/// Hide the positive button
		/// </summary>
        public bool PositiveButtonHidden { get; set; }

        /// <summary>
		/// Alpha of the positive button
		/// </summary>
		public float PositiveButtonAlpha { get; set; }

        /// <summary>
		/// Text of the positive button
		/// </summary>
        public string PositiveButtonText { get; set; }

        /// <summary>
		/// Color style of the positive button
		/// </summary>
        public ColorStyle PositiveButtonStyle { get; set; }

        /// <summary>
		/// Hide the negative button
		/// </summary>
        public bool NegativeButtonHidden { get; set; }

        /// <summary>
		/// Alpha of the negative button
		/// </summary>
		public float NegativeButtonAlpha { get; set; }
    }
}
