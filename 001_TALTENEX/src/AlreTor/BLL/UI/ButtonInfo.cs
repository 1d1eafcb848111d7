/*
 * Describes one button for the UI layer: its label, its action, and an icon that may come from a
 * URL, a resource name or a bitmap.
 */
using System;

namespace AlreTor.BLL.UI
{
    public partial class ButtonInfo
    {
        public string Text { get; set; }
        string _text;
        public string Note { get; set; }
        public string Name { get; set; }
        public Action Action { get; set; }
        
        public bool IsPositive { get; set; }
        public bool IsNegative { get; set; }
        public string IconUrl { get; set; }
        /// <summary>
        /// IsVisible defaults to false while Enabled defaults to true, so creators have to set
        /// IsVisible themselves.
        /// </summary>
        public bool IsVisible { get; set; }

        public Drawing.ColorInfo TintColor { get; set; }
        public string IconResource { get; set; }
        public Android.Graphics.Bitmap IconImage { get; set; }

        
        public Alignment IconAlignment { get; set; } = Alignment.Left;
        
        public bool Enabled { get; set; } = true;
        /// <summary>
        /// Computed for each instance at construction by passing 20 to
        /// CurrentPlatform.NumberExtensions.Px.
        /// </summary>
        public int IconSize { get; set; } = CurrentPlatform.NumberExtensions.Px(Convert.ToInt32(20));
        public Action<ButtonInfo> OnUpdated;
        string _name;

        public ButtonInfo() { }
        public ButtonInfo(string text, Action action)
        {
            Text = text;
            Action = action;
        }
    }

    /// <summary>
    /// Adds a slot for a button of type T; it has only the text-and-action constructor.
    /// </summary>
    public class ButtonInfo<T> : ButtonInfo
    {
        public T Button { get; set; }
        
        public ButtonInfo(string text, Action action)
            : base(text, action) { }
    }
}
