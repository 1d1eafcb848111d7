/*
 * Thin generic dialog over SSDialog whose content must be a constraint layout.
 */
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.CurrentPlatform.Views;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    public class FootballDialog<TContent> : SSDialog<TContent>
        where TContent : SSConstraintLayout
    {
        /// <summary>
        /// The shorter constructor defaults the width to SSDialogWidth.Normal.
        /// </summary>
        public FootballDialog(string title, TContent contentView)
            : this(title, contentView, SSDialogWidth.Normal)
        {
        }

        public FootballDialog(string title, TContent contentView, SSDialogWidth dialogWidth)
            : base(title, contentView, dialogWidth)
        {
        }
    }
}
