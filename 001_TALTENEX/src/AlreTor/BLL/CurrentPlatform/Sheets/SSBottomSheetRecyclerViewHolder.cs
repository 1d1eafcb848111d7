/*
 * Row holder for a bottom-sheet list: a left icon, a multi-line label and a right checkmark placed
 * in a constraint layout. InitView creates the three views and their constraints once, using the
 * property values current at that moment. UpdateLayout later reapplies the icon margin, the icon
 * width and the checkmark visibility from ShowLeftIcon, the icon background and ShowSelected, so
 * changes to those take effect only after calling it.
 */
using System;

using Android.Graphics;
using Android.Views;
using Android.Widget;

using AndroidX.Core.Graphics;

using static AlreTor.BLL.SSLib;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;

namespace AlreTor.BLL.CurrentPlatform.Sheets
{
    public class SSBottomSheetRecyclerViewHolder : BaseConstraintLayoutRecyclerViewHolder
    {
        public SSTextView Label { get; private set; }
        public ImageView LeftIconImageView { get; private set; }
        public bool ShowLeftIcon { get; set; } = true;
        public int YMargins { get; set; } = 12.Px();
        public int XMargins { get; set; } = 15.Px();
        public Typeface TitleFont { get; set; } = AppResources.GetAppFont(SystemFontWeight.SemiBold);
        public float TitleFontSize { get; set; } = 14;
        public Typeface DetailFont { get; set; } = AppResources.GetAppFont(SystemFontWeight.Regular);
        public float DetailFontSize { get; set; } = 11;
        public bool ShowSelected { get; set; }
        public ImageView SelectedCheckmarkImageView { get; private set; }

        public SSBottomSheetRecyclerViewHolder
            (View itemView, Action<int> clickListener) : base(itemView, clickListener)
        {
            // The row spans the full screen width and wraps its content height.
            itemView.LayoutParameters = new ViewGroup.LayoutParams(Screen.Width, LP.WrapContent);
        }

        public SSBottomSheetRecyclerViewHolder
            (View itemView, Action<int> clickListener, Action<int> longPressListener) : base(itemView, clickListener, longPressListener)
        {
            itemView.LayoutParameters = new ViewGroup.LayoutParams(Screen.Width, LP.WrapContent);
        }

        protected override void InitView()
        {
            (MainView as SSConstraintLayout).With(cl => {

                cl.TouchDownVisualEffect = TouchVisualEffect.RippleSolid;

                LeftIconImageView = new ImageView(cl.Context);
                LeftIconImageView.SetScaleType(ImageView.ScaleType.CenterInside);
                LeftIconImageView.Alpha = .5f;
                cl.AddViewWithId(LeftIconImageView);
                                
                Label = new SSTextView(cl.Context);
                Label.SetMultiline(true);
                Label.Gravity = GravityFlags.Left;
                // Font and size are read only here; changing TitleFont or TitleFontSize afterwards
                // does not restyle Label.
                TextViewExtensions.SetTypeface(Label, TitleFont);
                Label.SetTextSize(TitleFontSize);
                Label.SetTextColor(Color.Black);
                Label.SetPaddingTop(15.Px());
                Label.SetPaddingBottom(15.Px());
                cl.AddViewWithId(Label);

                SelectedCheckmarkImageView = new ImageView(cl.Context);
                SelectedCheckmarkImageView.SetScaleType(ImageView.ScaleType.CenterInside);
                AppResources.SetBottomSheetSelectedItemIconImageResource(SelectedCheckmarkImageView);
                cl.AddViewWithId(SelectedCheckmarkImageView);

                cl.DefaultConstraintSet.With(cs => {

                    cs.ConstrainToParent(LeftIconImageView, ConstraintAnchor.Top, YMargins);
                    // The margin is XMargins when the icon is shown or has a background, and the
                    // width is 28.Px() when it is shown or holds an image. Otherwise both are 0
                    // and the label moves toward the left edge.
                    cs.ConstrainToParent(LeftIconImageView, ConstraintAnchor.Left, ShowLeftIcon || LeftIconImageView.Background != null ? XMargins : 0);
                    cs.ConstrainSize(LeftIconImageView, ShowLeftIcon || LeftIconImageView.HasImage() ? 28.Px() : 0, 28.Px());

                    cs.ConstrainCenterY(SelectedCheckmarkImageView);
                    cs.ConstrainToParent(SelectedCheckmarkImageView, ConstraintAnchor.Right, 20.Px());
                    cs.ConstrainSize(SelectedCheckmarkImageView, 28.Px());
                    
                    cs.Constrain(Label, ConstraintAnchor.Left, LeftIconImageView, ConstraintAnchor.Right, 15.Px());
                    // The 50.Px() right margin leaves room for the checkmark, which takes 20.Px()
                    // + 28.Px() from the right edge.
                    cs.ConstrainToParent(Label, ConstraintAnchor.Right, 50.Px());
                    cs.ConstrainCenterY(Label);
                    cs.ConstrainWrapHeight(Label);
                    // Multi-line text grows the label's height; 39.Px() is its floor, so short
                    // rows keep a minimum height.
                    cs.ConstrainMinHeight(Label, 39.Px());

                    cs.ApplyTo(MainView);
                });
            });
        }

        public void UpdateLayout()
        {
            // Unlike InitView, both margin and width depend on ShowLeftIcon or the background. For
            // example, ShowLeftIcon false with no background gives margin 0 and width 0, so the
            // label starts 15.Px() from the left.
            var leftImageL = ShowLeftIcon || LeftIconImageView.Background != null ? XMargins : 0;
            var leftImageW = ShowLeftIcon || LeftIconImageView.Background != null ? 28.Px() : 0;

            (MainView as SSConstraintLayout).DefaultConstraintSet.With(cs => {

                // The old left constraint is deactivated before the new one is added, so the two
                // margins do not conflict.
                cs.Deactivate(LeftIconImageView, ConstraintAnchor.Left);
                cs.ConstrainToParent(LeftIconImageView, ConstraintAnchor.Left, leftImageL);
                cs.ConstrainSize(LeftIconImageView, leftImageW, 28.Px());

                // Invisible rather than Gone hides the checkmark while keeping it in the layout.
                cs.SetVisibility(SelectedCheckmarkImageView, ShowSelected ? ViewStates.Visible : ViewStates.Invisible);

                cs.ApplyToIfNeeded(MainView);
            });
        }
    }
}
