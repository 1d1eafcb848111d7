/*
 * Provides the base recipient result panel: a title bar with a close button, a recycler list, a
 * footer with the selected count and an optional select-all button, and a no-result placeholder
 * built on demand. Nothing is built in the constructor. InitView creates the views when the panel
 * is added to a superview, and SetupRX runs right after. The list and the placeholder cross-fade
 * through alpha over 250 ms. Subclasses override InitView, FillRecyclerView and ShowNoResult, and
 * the footer is shown or hidden only when SelectAllAction is set.
 */
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;
using System;
using AlreTor.BLL.Charts;
using Direction = AlreTor.BLL.Direction;
using AContext = Android.Content.Context;

namespace TALTENEX.Fodbold.Droid.AppUI.MessageCenter
{
    public class MessageCenterSearchRecipientsResultView : SSConstraintLayout
    {
        const string ConstraintQueue = "constraint_queue";

        RelativeLayout titleBar;
        FDKLabel titleLabel;
        FDKLabel noResultLabel;
        RelativeLayout footerView;
        FDKLabel selectAllButton;
        /// <summary>
        /// When true, InitView shows the loading text in the placeholder. When false, it hides the
        /// footer instead.
        /// </summary>
        bool _showInitLoad;

        /// <summary>
        /// The message name that NotifyScrollStarted sends on MessageBus.Current.
        /// </summary>
        public const string MessageCenterSearchRecipientsResultScrollStartedMessageName = "MessageCenterSearchRecipientsResultScrollStarted";

        public RecyclerViewExtended RecyclerView { get; private set; }

        /// <summary>
        /// Null hides the title bar and any other value shows it. Before InitView has run,
        /// titleLabel is null, so both get and set throw NullReferenceException.
        /// </summary>
        public string Title
        {
            get => titleLabel.Text;
            set
            {
                titleLabel.Text = value;

                if (value == null)
                {
                    titleBar.Gone();
                }
                else
                {
                    titleBar.Visible();
                }
            }
        }

        /// <summary>
        /// Write-only. It is ignored when the button was never created, which happens when
        /// SelectAllAction was null during InitView.
        /// </summary>
        public string SelectAllTitle
        {
            set
            {
                if (selectAllButton != null)
                {
                    selectAllButton.Text = value;
                }
            }
        }

        protected FDKLabel NumRecipientsDisplayLabel { get; set; }

        /// <summary>
        /// Invoked with the tapped row index by the click handler of the recycler built in
        /// InitView.
        /// </summary>
        public Action<int> RecipientIndexSelected { get; set; }

        public Action CloseAction { get; set; }

        public Action SelectAllAction { get; set; }

        public Action ScrollStarted { set; get; }

        protected LinearLayout NoResultView { get; private set; }

        protected ImageView NoResultImageView { get; private set; }

        /// <summary>
        /// Shared height for the title bar and the footer.
        /// </summary>
        private int BarHeight { get { return 48.Px(); } }

        private int titleBarHeight = 35.Px();

        public MessageCenterSearchRecipientsResultView(AContext context, bool showInitialLoad = true) : base(context)
        {
            _showInitLoad = showInitialLoad;
        }

        protected override void AddedToSuperview()
        {
            base.AddedToSuperview();

            // InitView must run first, because SetupRX binds to views such as
            // NumRecipientsDisplayLabel that InitView creates.
            InitView();

            SetupRX();
        }

        protected virtual void InitView()
        {
            SetBackgroundColor(StyleManager.AppColor.BackgroundGray.Color);

            titleBar = new RelativeLayout(Context);
            titleBar.SetBackgroundColor(StyleManager.AppColor.BackgroundGray.Color);
            Add(titleBar);

            titleLabel = LabelFactory.Create(Context, MontserratFontWeight.Regular, 12);
            titleLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            titleLabel.Gravity = GravityFlags.Center;
            titleBar.Add(titleLabel);
            titleLabel.FillLayout();

            RelativeLayout crossButton = new RelativeLayout(Context);
            titleBar.Add(crossButton);

            ImageView cross = new ImageView(Context);
            crossButton.Add(cross);

            cross.SetRelativeLayoutParameters(
                width: 18.Px(),
                height: 18.Px(),
                new LayoutRuleInfo(LayoutRules.CenterInParent));

            cross.SetResourceImageWithBlackTint("ic_close_white_36pt");
            cross.Alpha = 0.35f;

            crossButton.Click += (sender, e) =>
            {
                CloseAction?.Invoke();
            };

            crossButton.SetRelativeLayoutParameters(
                width: 40.Px(),
                height: LP.MatchParent,
                new LayoutRuleInfo(LayoutRules.AlignParentRight));

            // Row taps are forwarded to RecipientIndexSelected. A subclass may replace the adapter
            // and handle taps through its own ItemClick instead.
            RecyclerView = RecyclerViewFactory.Create(
                Context,
                (index) =>
                {
                    RecipientIndexSelected?.Invoke(index);
                },
                default(UIFeature));

            // The list starts invisible and is faded in later by ShowRecyclerView or by subclass
            // fill logic.
            RecyclerView.Alpha = 0;

            RecyclerView.ScrollStarted += (s, e) =>
            {
                ScrollStarted?.Invoke();
            };

            // Disabling clip-to-padding lets rows scroll up through the 10-unit top gap instead of
            // being cut off at it.
            RecyclerView.SetPadding(0, 10.Px(), 0, 0);
            RecyclerView.SetClipToPadding(false);
            Add(RecyclerView);

            footerView = new RelativeLayout(Context);
            Add(footerView);
            footerView.SetBackgroundColor(StyleManager.AppColor.BackgroundGray.Color);
            footerView.Elevation = 1.Px();

            NumRecipientsDisplayLabel = LabelFactory.Create(Context, MontserratFontWeight.Regular, 11);
            NumRecipientsDisplayLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            NumRecipientsDisplayLabel.SetRelativeLayoutParameters(LP.WrapContent, LP.MatchParent, new Margins(10.Px(), 0, 0, 0));
            footerView.Add(NumRecipientsDisplayLabel);

            footerView.SetBackgroundColor(StyleManager.AppColor.White.Color);

            FrameLayout footerTopDelimiter = new FrameLayout(Context);
            footerTopDelimiter.SetBackgroundColor(StyleManager.AppColor.BackgroundGray.Color);
            footerView.Add(footerTopDelimiter);
            footerTopDelimiter.SetRelativeLayoutParameters(LP.MatchParent, 1.Px(), new LayoutRuleInfo(LayoutRules.AlignParentTop));

            // The button is created only if SelectAllAction is already set at this point, which in
            // practice means it was set in a subclass constructor.
            if (SelectAllAction != null)
            {
                selectAllButton = LabelFactory.Create(context: Context, StyleManager.AppFont.SemiBold(), 10, GravityFlags.CenterHorizontal);
                selectAllButton.Text = "Vælg alle";
                selectAllButton.SetTextColor(StyleManager.AppColor.White.Color);
                selectAllButton.SetPaddingHorizontal(18.Px());

                selectAllButton.SetRelativeLayoutParameters(
                    LP.WrapContent,
                    28.Px(),
                    new Margins(0, 0, 20.Px(), 0),
                    new LayoutRuleInfo(LayoutRules.AlignParentRight),
                    new LayoutRuleInfo(LayoutRules.CenterVertical));

                selectAllButton.Click += (s, e) =>
                {
                    SelectAllAction();
                };

                selectAllButton.SetRoundedBackground(StyleManager.AppColor.CtaRed.Color, 14.Px());
                footerView.Add(selectAllButton);
            }

            // The title bar is pinned to the top, with zero height for the HO subclass and
            // BarHeight otherwise. The footer sits above the system navigation bar, and the list
            // fills the vertical space between the two.
            ANLayoutConstraints.Activate(
                titleBar.ConstrainTop(),
                titleBar.ConstrainFillWidth(),
                titleBar.ConstrainHeight(this is MessageCenterSearchRecipientsHOResultView ? 0 : BarHeight),
                footerView.ConstrainBottom(DisplayHelper.SharedInstance.SystemNavigationBarHeight),
                footerView.ConstrainFillWidth(),
                footerView.ConstrainHeight(BarHeight),
                RecyclerView.ConstrainFilledBetween(titleBar, footerView, Axis.Y),
                RecyclerView.ConstrainFillWidth());

            // The title bar stays hidden until Title is set to a non-null value.
            titleBar.Gone();

            if (_showInitLoad)
            {
                ShowNoResult("Modtagerliste hentes...");
            }
            else
            {
                HideFooterView();
            }
        }

        public void ShowRecyclerView()
        {
            RecyclerView?.FadeAlphaTo(1, 250);
            NoResultView?.FadeAlphaTo(0, 250);
        }

        protected virtual void FillRecyclerView()
        {
            NoResultView?.FadeAlphaTo(0, 250);
            ShowFooterView();
        }

        /// <summary>
        /// Unlike the string overload, this one also hides the footer, because there is nothing to
        /// select.
        /// </summary>
        public virtual void ShowNoResult()
        {
            ShowNoResult("Ingen modtagere fundet som\r\nmatcher de valgte kriterier.");
            HideFooterView();
        }

        public virtual void ShowNoResult(string infoText)
        {
            RecyclerView?.FadeAlphaTo(0, 250);

            // The placeholder is built on the first call only. For example, InitView's call
            // creates it with the loading text, and a later no-result call just replaces
            // noResultLabel.Text.
            if (NoResultView == null)
            {
                NoResultView = new LinearLayout(Context) { Alpha = 0, Orientation = Android.Widget.Orientation.Vertical };
                NoResultView.SetSpacing(10.Px());
                NoResultView.SetHorizontalGravity(GravityFlags.Center);
                Add(NoResultView);

                NoResultImageView = new ImageView(Context);
                NoResultImageView.SetImageReference(new ImageReference("MO_Person_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.Gray.ColorInfo));
                NoResultView.Add(NoResultImageView);

                noResultLabel = LabelFactory.Create(context: Context, weight: MontserratFontWeight.Regular, ofSize: 11);
                noResultLabel.Text = infoText;
                noResultLabel.Gravity = GravityFlags.Center;
                NumRecipientsDisplayLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
                NumRecipientsDisplayLabel.Gravity = GravityFlags.Center;
                NoResultView.Add(noResultLabel);

                ANLayoutConstraints.Activate(
                    NoResultView.ConstrainCenterY(),
                    NoResultView.ConstrainFillWidth(30.Px()),
                    NoResultView.ConstrainWrapHeight());

                NoResultImageView.SetLinearLayoutParameters(100.Px(), 100.Px());
                noResultLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
            }
            else
            {
                noResultLabel.Text = infoText;
            }

            // Fades the placeholder in while the list fades out above, so the two never show at
            // full opacity together.
            NoResultView?.FadeTo(1, 250);
        }

        void ShowFooterView()
        {
            // Footer visibility is managed only when select-all is configured. Otherwise the
            // footer keeps whatever visibility it already has.
            if (SelectAllAction == null)
            {
                return;
            }
            ANLayoutConstraints.Activate(
                ConstraintExtensions.ConstrainVisibility(footerView, ViewStates.Visible));
        }

        void HideFooterView()
        {
            if (SelectAllAction == null)
            {
                return;
            }
            ANLayoutConstraints.Activate(
                ConstraintExtensions.ConstrainVisibility(footerView, ViewStates.Gone));
        }


        protected void NotifyScrollStarted(Direction scrollDirection)
        {
            // Only downward scrolls broadcast, and they send the value true under the
            // scroll-started message name.
            if (scrollDirection == Direction.Down)
                MessageBus.Current.SendMessage(true, MessageCenterSearchRecipientsResultScrollStartedMessageName);
        }
    }
}
