/*
 * Lays out a white rounded card that can carry a round logo badge over its top edge, a title area
 * and subclass content. AddedToSuperview builds everything in order: the card background and top
 * offset, the logo container and image, and the header's title label. It calls InitContent last,
 * so subclass content is added after the base views exist. ShowTopLogo decides both whether the
 * badge is visible and whether the card is pushed down by half the badge's side.
 */
using Android.Content;
using Android.Graphics;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using Android.Views;
using Android.Widget;
using static TALTENEX.Fodbold.BLL.Lib;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using Square.Picasso;
using View = Android.Views.View;

namespace TALTENEX.Fodbold.Droid.AppUI.Base
{
    public abstract class EntityModuleView : ModuleView
    {
        public EntityModuleView(Context context) : base(context) { }

        protected static int Px(int dips) => dips.Px();

        private void Build()
        {
            
        }

        Android.Widget.RelativeLayout _topTopLogoImageViewContainer;
        protected FDKCircularImageView TopLogoImageView { get; set; }
        protected FDKLabel TitleLabel { get; set; }
        protected bool ShowTopLogo { get; set; } = true;
        protected bool CircularTopLogo { get; set; } = false;
        protected bool WaistUpPortrait { get; set; } = false;
        
        protected override void AddedToSuperview()
        {
            // Despite its name, this value is the full side of the square logo container. The card
            // is offset by half of it, so the container's lower half overlaps the card's top.
            int halfOfHeaderViewHeight = 66.Px();
            int contentTopMargin = 0;

            ContentView.SetRoundedBackground(BLL.Styling.StyleManager.AppColor.White.Color, TALTENEX.Fodbold.BLL.Styling.StyleManager.CornerRadius.CardView);

            if (this.ShowTopLogo)
            {
               contentTopMargin = halfOfHeaderViewHeight / 2;
                this.ContentView.SetLayoutMargins(0, contentTopMargin,0,0);
            }
            else
            {
                // Without the logo the card gets no top offset, and it wraps its content height.
                this.ContentView.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent);
            }
          
            
            _topTopLogoImageViewContainer = new Android.Widget.RelativeLayout(base.Context);
            // A corner radius of half the side turns the square container into a circle.
            _topTopLogoImageViewContainer.SetRoundedBackground(BLL.Styling.StyleManager.AppColor.White.Color, halfOfHeaderViewHeight / 2);
            _topTopLogoImageViewContainer.SetRelativeLayoutParameters(halfOfHeaderViewHeight, halfOfHeaderViewHeight, new LayoutRuleInfo(LayoutRules.CenterHorizontal));
            // Gone rather than Invisible, so a hidden badge takes no layout space, though it is
            // still built.
            _topTopLogoImageViewContainer.Visibility = this.ShowTopLogo ? ViewStates.Visible : ViewStates.Gone;

            this.Add(_topTopLogoImageViewContainer);
            _topTopLogoImageViewContainer.SetRelativeLayoutParameters(halfOfHeaderViewHeight, halfOfHeaderViewHeight, new LayoutRuleInfo(LayoutRules.CenterHorizontal));
            // The image is 16.Px() smaller than its container and centered in it, which leaves
            // half that difference as a white ring on each side.
            this.TopLogoImageView = new FDKCircularImageView(base.Context, halfOfHeaderViewHeight - 16.Px());
           
            TopLogoImageView.SetBackgroundColor(BLL.Styling.StyleManager.AppColor.White.Color);
            // The scale type follows the image view's own WaistUpPortrait flag, not this class's
            // property of the same name.
            if (this.TopLogoImageView.WaistUpPortrait)
            {
                this.TopLogoImageView.SetScaleType(ImageView.ScaleType.CenterInside);
            }
            else
            {
                this.TopLogoImageView.SetScaleType(ImageView.ScaleType.FitCenter);
            }
            // A placeholder profile image is shown until subclass code sets a real one.
            this.TopLogoImageView.SetImageResource(AppResources.GetProfileDummyImageRes());
            this.TopLogoImageView.Rounded = this.CircularTopLogo;
            _topTopLogoImageViewContainer.Add(this.TopLogoImageView);
            this.TopLogoImageView.SetRelativeLayoutParameters(this.TopLogoImageView.Size, this.TopLogoImageView.Size, new LayoutRuleInfo(LayoutRules.CenterInParent));

            #region HeaderView
            this.InitHeaderView();
            this.HeaderView.With( x => 
            {
                x.SetBackgroundColor(BLL.Styling.StyleManager.AppColor.Transparent.Color);
                this.TitleLabel = LabelFactory.Create(base.Context, true);
                this.TitleLabel.Gravity = GravityFlags.Center;
                // Two transparent placeholder lines, in the title and subtitle fonts, give the
                // label the height of a title plus a subtitle without showing any text.
                TitleLabel.AddAttributedText("X", this.TitleFont, TitleFontSize, BLL.Styling.StyleManager.AppColor.Transparent.Color);
                TitleLabel.AddAttributedNewLine();
                TitleLabel.AddAttributedText("X", this.SubtitleFont, SubtitleFontSize, BLL.Styling.StyleManager.AppColor.Transparent.Color);
                TitleLabel.RenderAttributedText();

                x.AddViewWithId(this.TitleLabel);
                x.DefaultConstraintSet.With(cs =>
                {
                    // The label uses the same top offset as the card body, and it spans the width
                    // less 10.Px() on each side.
                    cs.ConstrainTop(this.TitleLabel, contentTopMargin);
                    cs.ConstrainFillWidth(this.TitleLabel, 10.Px());
                    cs.ConstrainWrapHeight(this.TitleLabel);
                    cs.ApplyTo(x);
                });
            });
            #endregion
            
            // Runs last so that subclass content can rely on the card, badge, header and title
            // label already existing.
            InitContent();
        }

        protected virtual void InitContent() {}
    }
}
