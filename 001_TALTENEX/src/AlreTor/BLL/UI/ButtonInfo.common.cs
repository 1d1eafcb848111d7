/*
 * Chainable setters for ButtonInfo. Each one writes a single property and returns the same
 * instance, so a button can be built in one expression, such as new
 * ButtonInfo().SetText("OK").SetIsPositive(true).SetIsVisible(true).
 */
using System;

namespace AlreTor.BLL.UI
{
    public partial class ButtonInfo
    {
        
		#region fluent interface

		/// <summary>
		/// None of these setters checks its value or invokes OnUpdated, so listeners are not told
		/// of changes made through them.
		/// </summary>
		public ButtonInfo SetText(string text) {
            Text = text;
            return this;
        }

        public ButtonInfo SetNote(string note) {
            Note = note;
            return this;
        }

        public ButtonInfo SetName(string name) {
            Name = name;
            return this;
        }
 
        public ButtonInfo SetAction(Action action){
            Action = action;
            return this;
        }

        /// <summary>
        /// IsPositive and IsNegative are independent flags; setting one does not clear the other,
        /// so both can be true.
        /// </summary>
        public ButtonInfo SetIsPositive(bool boolean) {
            IsPositive = boolean;
            return this;
        }

        public ButtonInfo SetIsNegative(bool boolean) {
            IsNegative = boolean;
            return this;
        }

        public ButtonInfo SetIconUrl(string url) {
            IconUrl = url;
            return this;
        }

        public ButtonInfo SetIsVisible(bool boolean) {
            IsVisible = boolean;
            return this;
        }

        public ButtonInfo SetTintColor(Drawing.ColorInfo color) {
            TintColor = color;
            return this;
        }

        public ButtonInfo SetIconAlignment(Alignment alignment) {
            IconAlignment = alignment;
            return this;
        }

        public ButtonInfo SetIconImage(Android.Graphics.Bitmap image) {
            IconImage = image;
            return this;
        }

        public ButtonInfo SetIconSize(int size) {
            IconSize = size;
            return this;
        }
        
		#endregion
    
    }
}
