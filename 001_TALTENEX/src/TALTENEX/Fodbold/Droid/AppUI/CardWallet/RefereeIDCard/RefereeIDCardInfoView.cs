/*
 * Builds the front face of a referee ID card as a constraint layout. It has a rounded translucent
 * background, an optional full-card watermark, a top group listing the referee's qualifications
 * and a flip button near the bottom centre. BuildDisplayed creates these views in order, and each
 * one registers its constraints on DefaultConstraintSet. The set is then applied once, and
 * children are clipped to the rounded background. Show and hide calls fade the top group and the
 * bottom part; hiding passes a fixed duration, while showing uses FadeAlphaTo's default.
 */
using Android.Content;
using Android.Graphics;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using Java.Lang;
using AlreTor.BLL;

using static Android.Views.View;
using ConstraintSet = AndroidX.ConstraintLayout.Widget.ConstraintSet;
using Color = Android.Graphics.Color;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.CurrentPlatform.Views;
using System.Collections.Generic;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using System.Linq;
using AlreTor.BLL.CurrentPlatform.Text;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.RefereeIDCard
{
    public class RefereeIDCardInfoView : CardInfoViewBase
    {
        ImageView _watermarkImage;
        RefereeGroupView? _topView;
        FrameLayout? _bottomBackgroundView;

        /// <summary>
        /// Set in BuildDisplayed from the card width, so the corners scale with the card size.
        /// </summary>
        float cardCornerRadius;

        /// <summary>
        /// Duration passed to every FadeAlphaTo call that hides content; the show calls pass none.
        /// </summary>
        long _hideAnimationDuration = 150;

        public RefereeCardDTO CardModel { get; set; }

        CardFlipView FlipView { get; set; }

        /// <summary>
        /// Share of the card width given to the flip button. It is used both when constructing the
        /// button and when constraining it, so the two widths stay equal.
        /// </summary>
        int flipViewPercentWidth = 22;

        /// <summary>
        /// Only stores the model; no child views exist until BuildDisplayed runs.
        /// </summary>
        public RefereeIDCardInfoView(Context context, RefereeCardDTO cardModel, int cardWidth) : base(context, cardWidth)
        {
            CardModel = cardModel;
        }

        /// <summary>
        /// Adds no content of its own, only applies whatever constraints are registered and clips
        /// to the background.
        /// </summary>
        public override void Build()
        {
            base.Build();
            DefaultConstraintSet.ApplyTo(this);

            this.ClipToBackground();
        }

        public override void BuildDisplayed()
        {
            base.BuildDisplayed();

            // The radius must be computed before the background below, which uses it.
            cardCornerRadius = WalletLib.BLL.WalletUtils.GetCardCornerRadius(CardWidth);

            // Transparent fill with a translucent white second colour (alpha 40 of 255), a
            // thickness proportional to the card width, and the computed corner radius.
            Background = ShapeFactory.RoundedRect.CreateSSDrawable(StyleManager.AppColor.Transparent.Color, new Color(255, 255, 255, 40), CardWidth.Percent(0.1f), cardCornerRadius);

            // The watermark is added first so it is drawn beneath the views added after it. The
            // constraints registered by these calls only take effect when the set is applied
            // below.
            AddWatermarkImageIfNeeded();
            InitTopView();
            ShowTopView();
            InitBottomView();
            ShowBottomView();

            DefaultConstraintSet.ApplyTo(this);
            // Clipping runs again because the background was just replaced with the rounded shape.
            this.ClipToBackground();
        }

        void AddWatermarkImageIfNeeded()
        {
            // The image shown is a local drawable, not the URL; the URL only decides whether the
            // watermark appears.
            if (CardModel.BackCardImgUrl.HasVisibleCharacters())
            {
                _watermarkImage = new ImageView(Context);
                _watermarkImage.LoadImageResource(Context, Resource.Drawable.IdCardWatermark);
                _watermarkImage.SetScaleType(ImageView.ScaleType.FitXy);
                AddViewWithId(_watermarkImage);

                DefaultConstraintSet.With((SSConstraintSet x) =>
                {
                    // Stretched to the full card, matching the FitXy scale type.
                    x.ConstrainWidth(_watermarkImage, CardWidth);
                    x.ConstrainHeight(_watermarkImage, CardHeight);
                });
            }
        }

        void InitTopView()
        {
            _topView = new RefereeGroupView(Context);

            _topView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
            // Starts invisible so that ShowTopView, called right after, fades it in.
            _topView.Alpha = 0;

            AddViewWithId(_topView);

            DefaultConstraintSet.With((SSConstraintSet x) =>
            {
                x.ConstrainWidth(_topView, CardWidth);
                // Both dimensions use CardWidth, giving a square whose side is the card width.
                x.ConstrainHeight(_topView, CardWidth);
            });
        }

        void ShowTopView()
        {
            _topView?.FadeAlphaTo(1);
        }


        void HideTopView()
        {
            _topView?.FadeAlphaTo(0, _hideAnimationDuration);
        }

        void InitBottomView()
        {
            // Connecting both sides of the button to this 50% guide centres it horizontally.
            var centerXGuideDisplayed = AddXGuideAtPercent(50, "vxc");

            FlipView = new CardFlipView(Context, new ColorInfo("#FFC10E"), StyleManager.AppColor.White.Color, CardWidth.Percent(flipViewPercentWidth), CardHeight);

            AddViewWithId(FlipView);

            // Only forwards the tap; if no handler is attached, nothing happens.
            FlipView.Click += (s, e) =>
            {
                OnFlipButtonTapped?.Invoke();
            };

            DefaultConstraintSet.With((SSConstraintSet x) =>
            {
                x.ConstrainWidth(FlipView, CardWidth.Percent(flipViewPercentWidth));
                // The height comes from the button itself, which derived it from the sizes passed
                // to its constructor.
                x.ConstrainHeight(FlipView, FlipView.ActualHeight);

                x.Connect(FlipView.Id, LEFT, centerXGuideDisplayed, LEFT);
                x.Connect(FlipView.Id, RIGHT, centerXGuideDisplayed, RIGHT);
                // Id 0 is the parent, so the bottom edge sits a margin of 3.5% of the card width
                // above the card's bottom.
                x.Connect(FlipView.Id, BOTTOM, 0, BOTTOM, CardWidth.Percent(3.5f));
            });
        }

        void ShowBottomView()
        {
            FlipView?.FadeAlphaTo(1);

            _bottomBackgroundView?.FadeAlphaTo(1);
        }

        void HideBottomView()
        {
            FlipView?.FadeAlphaTo(0, _hideAnimationDuration);

            _bottomBackgroundView?.FadeAlphaTo(0, _hideAnimationDuration);
        }

        /// <summary>
        /// Only the bottom part fades here; the top group stays visible.
        /// </summary>
        public override void HideExpandedContent()
        {
            HideBottomView();
        }

        /// <summary>
        /// Both the top view and the bottom part fade back in here.
        /// </summary>
        public override void ShowDisplayedContent()
        {
            ShowTopView();
            ShowBottomView();
        }

        public override void HideDisplayedContent()
        {
            HideTopView();
            HideBottomView();
        }

        /// <summary>
        /// Forwards the start of a pan gesture to the top group.
        /// </summary>
        public override void PanDidBegin()
        {
            _topView?.PanDidBegin();
        }

        /// <summary>
        /// Lays out a header and either one centred column or two side-by-side columns of
        /// qualification entries. It reads the card's size and model through its parent.
        /// </summary>
        class RefereeGroupView : SSConstraintLayout
        {
            /// <summary>
            /// The cast is only valid once this view has been added to a RefereeIDCardInfoView,
            /// which is why InitView waits for AddedToSuperview.
            /// </summary>
            RefereeIDCardInfoView ParentView => (RefereeIDCardInfoView)Parent;

            public RefereeGroupView(Context context) : base(context, true)
            {
            }

            protected override void AddedToSuperview()
            {
                base.AddedToSuperview();
                // Building here, rather than in the constructor, guarantees that ParentView and
                // its CardHeight are available.
                InitView();
            }

            void InitView()
            {
                var headerTextView = new TextView(Context);
                headerTextView.SetTextColor(StyleManager.AppColor.White.Color);
                // Text sizes are pixel values tied to the card height, so the text scales with the
                // card.
                headerTextView.SetTextSize(Android.Util.ComplexUnitType.Px, ParentView.CardHeight.Percent(6));
                headerTextView.Gravity = GravityFlags.Center;
                AddViewWithId(headerTextView);
                headerTextView.Text = $"Indrangeringer/Grupperinger";

                var leftView = new TextView(Context);
                leftView.SetTextSize(Android.Util.ComplexUnitType.Px, ParentView.CardHeight.Percent(4));
                leftView.SetSingleLine(false);
                leftView.Gravity = GravityFlags.CenterHorizontal;
                AddViewWithId(leftView);

                var rightView = new TextView(Context);
                rightView.SetTextSize(Android.Util.ComplexUnitType.Px, ParentView.CardHeight.Percent(4));
                rightView.SetSingleLine(false);
                rightView.Gravity = GravityFlags.CenterHorizontal;
                AddViewWithId(rightView);

                var centerView = new TextView(Context);
                centerView.SetTextSize(Android.Util.ComplexUnitType.Px, ParentView.CardHeight.Percent(4));
                centerView.SetSingleLine(false);
                centerView.Gravity = GravityFlags.CenterHorizontal;
                AddViewWithId(centerView);

                // Each side column is a third of the card width.
                var width = ParentView.CardWidth / 3;

                var centerXGuideDisplayed = AddXGuideAtPercent(50, "gfdd");
                var centerYGuideDisplayed = AddYGuideAtPercent(50, "y50_d");

                var logoWidthDisplayed = ParentView.CardWidth.Percent(10);

                DefaultConstraintSet.With((SSConstraintSet x) =>
                {
                    x.ConstrainWidth(headerTextView, ConstraintSet.WrapContent);
                    x.ConstrainHeight(headerTextView, ConstraintSet.WrapContent);
                    // The header is pinned 7% of the card height below the top and centred on the
                    // 50% guide.
                    x.Connect(headerTextView.Id, TOP, 0, TOP, ParentView.CardHeight.Percent(7));
                    x.Connect(headerTextView.Id, LEFT, centerXGuideDisplayed, LEFT);
                    x.Connect(headerTextView.Id, RIGHT, centerXGuideDisplayed, RIGHT);

                    // The left column is bounded by the parent's left edge and the centre guide.
                    // With a fixed width of a third, it sits centred within the left half; the
                    // right column mirrors this.
                    x.ConstrainWidth(leftView, width);
                    x.ConstrainHeight(leftView, ParentView.CardHeight.Percent(80));
                    x.Connect(leftView.Id, TOP, headerTextView.Id, BOTTOM, ParentView.CardHeight.Percent(3));
                    x.Connect(leftView.Id, LEFT, 0, LEFT);
                    x.Connect(leftView.Id, RIGHT, centerXGuideDisplayed, RIGHT);

                    x.ConstrainWidth(rightView, width);
                    x.ConstrainHeight(rightView, ParentView.CardHeight.Percent(80));
                    x.Connect(rightView.Id, TOP, headerTextView.Id, BOTTOM, ParentView.CardHeight.Percent(3));
                    x.Connect(rightView.Id, LEFT, centerXGuideDisplayed, LEFT);
                    x.Connect(rightView.Id, RIGHT, 0, RIGHT);

                    // The centre column is 80% of the card width and centred. It only receives
                    // text when there are four or fewer entries.
                    x.ConstrainWidth(centerView, ParentView.CardWidth.Percent(80));
                    x.ConstrainHeight(centerView, ParentView.CardHeight.Percent(80));
                    x.Connect(centerView.Id, TOP, headerTextView.Id, BOTTOM, ParentView.CardHeight.Percent(3));
                    x.Connect(centerView.Id, LEFT, centerXGuideDisplayed, LEFT);
                    x.Connect(centerView.Id, RIGHT, centerXGuideDisplayed, RIGHT);
                });

                var left = new List<RefereeQualification>();

                var right = new List<RefereeQualification>();

                // ToList makes a copy, so the RemoveRange below does not alter the model's list. A
                // null RefQualiList throws here.
                List<RefereeQualification> list = ParentView.CardModel.RefQualiList.ToList();

                SpannableTextBuilder leftBuilder = new SpannableTextBuilder();
                SpannableTextBuilder rightBuilder = new SpannableTextBuilder();

                // With more than four entries, the first four go left and the rest go right. For
                // example, six entries put indices 0–3 left and 4–5 right. Exactly four entries
                // use the centre column instead.
                if (list.Count > 4)
                {
                    left.Add(list[0]);
                    left.Add(list[1]);
                    left.Add(list[2]);
                    left.Add(list[3]);

                    list.RemoveRange(0, 4);

                    if (!list.Empty())
                    {
                        right.AddRange(list);
                    }

                    if (left.NotNullAndAny())
                    {
                        foreach (var item in left)
                        {
                            // Each entry is a semibold header line, then a regular name line, both
                            // white, then a blank line separating it from the next entry.
                            leftBuilder.Append(item.headerText, TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.SemiBold)), new ForegroundColorSpan(StyleManager.AppColor.White.Color));
                            leftBuilder.AppendNewLine();
                            leftBuilder.Append(item.name, TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.Regular)), new ForegroundColorSpan(StyleManager.AppColor.White.Color));
                            leftBuilder.AppendNewLine();
                            leftBuilder.AppendNewLine();
                        }

                        leftView.TextFormatted = leftBuilder.Build();
                    }

                    if (right.NotNullAndAny())
                    {
                        foreach (var item in right)
                        {
                            rightBuilder.Append(item.headerText, TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.SemiBold)), new ForegroundColorSpan(StyleManager.AppColor.White.Color));
                            rightBuilder.AppendNewLine();
                            rightBuilder.Append(item.name, TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.Regular)), new ForegroundColorSpan(StyleManager.AppColor.White.Color));
                            rightBuilder.AppendNewLine();
                            rightBuilder.AppendNewLine();
                        }

                        rightView.TextFormatted = rightBuilder.Build();
                    }
                }
                else
                {
                    // Covers zero to four entries. An empty list leaves the centre column without
                    // text, but the header is still shown.
                    foreach (var item in list)
                    {
                        leftBuilder.Append(item.headerText, TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.SemiBold)), new ForegroundColorSpan(StyleManager.AppColor.White.Color));
                        leftBuilder.AppendNewLine();
                        leftBuilder.Append(item.name, TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.Regular)), new ForegroundColorSpan(StyleManager.AppColor.White.Color));
                        leftBuilder.AppendNewLine();
                        leftBuilder.AppendNewLine();
                    }

                    centerView.TextFormatted = leftBuilder.Build();
                }

                // Applied last, after every view and its constraints have been registered.
                DefaultConstraintSet.ApplyTo(this);
            }

            public void PanDidBegin()
            {
            }
        }
    }
}
