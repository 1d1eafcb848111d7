/*
 * Android page that shows a club card sponsor's image, name and description and lets the user
 * redeem the benefit by swiping a slider. The constructor copies the display fields from the
 * sponsor DTO and creates the view model. ViewDidLoad starts GetSponserCard and then calls
 * SetupRX, whose subscriptions react to view model changes on the captured synchronization
 * context. The first non-null Sponsor builds the layout through InitView. Later Sponsor or
 * ClubCardSponserUsed changes only refresh the remaining-uses label. Reaching the slider's end
 * runs InsertUsedClubCardSponser.
 */
using System;
using System.Reactive.Linq;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using Android.Widget;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using System.Threading;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.ClubCard
{
    public class UseCardSponserFragment : EditPageFragmentBase, IViewFor<UseCardSponserViewModel>
    {
        /// <summary>
        /// Assigned only in InitView, so SetSponsorAmountText can only run once the layout has been
        /// built.
        /// </summary>
        FDKLabel _lblSponsorAmount;

        /// <summary>
        /// These three values are taken from the constructor's DTO and are not refreshed when the
        /// view model's Sponsor changes.
        /// </summary>
        string _imgUrl;
        string _descriptionText;
        string _title;
        /// <summary>
        /// Also acts as the "layout built" flag: null means InitView has not run yet.
        /// </summary>
        SliderView _sliderView;

        #region IViewFor
        /// <summary>
        /// The non-generic setter casts, so assigning any other view model type throws
        /// InvalidCastException.
        /// </summary>
        object IViewFor.ViewModel
        {
            get { return BaseViewModel; }
            set { BaseViewModel = (UseCardSponserViewModel)value; }
        }

        public UseCardSponserViewModel ViewModel
        {
            get { return (UseCardSponserViewModel)BaseViewModel; }
            set { BaseViewModel = value; }
        }
        #endregion

        public UseCardSponserFragment(ClubCardSponsorDTO sponser, ClubCardDTO cardModel) : base("Brug fordel")
        {
            _descriptionText = sponser.Description;
            _imgUrl = sponser.DetailImageUrl;
            _title = sponser.Name;
            ViewModel = new UseCardSponserViewModel(sponser, cardModel);
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();
            // SkipWhile drops the leading false values, so HideLoadingActivity is not called
            // before loading ever started; once a true arrives, every later value passes.
            // ObserveOn uses the context current at subscription time, so this setup must run on
            // the UI thread.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.IsBusy).SkipWhile(x => !x).ObserveOn(SynchronizationContext.Current).Subscribe(x =>
            {
                if (x)
                    ShowLoadingActivity(SafeView);
                else
                    HideLoadingActivity();
            }));

            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.ClubCardSponserUsed).SkipWhile(x => x == null).ObserveOn(SynchronizationContext.Current).Subscribe(x =>
            {
                SetSponsorAmountText();
            }));

            // The first non-null sponsor builds the whole view; any later one only recounts the
            // remaining uses, which avoids adding the layout twice.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.Sponsor).SkipWhile(x => x == null).ObserveOn(SynchronizationContext.Current).Subscribe(x =>
            {
                if (_sliderView == null)
                    InitView();
                else
                    SetSponsorAmountText();
            }));
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // Subscribe with no handlers just starts the command; its result is observed through
            // the Sponsor subscription set up below.
            ViewModel.GetSponserCard.Execute().Subscribe();

            SetupRX();
        }

        private void InitView()
        {
            var _vContent = new LinearLayout(Context) { Orientation = Orientation.Vertical };
            SafeView.Add(_vContent);
            _vContent.FillLayout(PageHeader);

            var _vCenterContent = new LinearLayout(Context);
            _vCenterContent.SetLinearLayoutParameters(LP.MatchParent, 0, 0.8f, 0);
            _vContent.Add(_vCenterContent);

            var _vBottomContent = new LinearLayout(Context);
            _vBottomContent.SetLinearLayoutParameters(LP.MatchParent, 0, 0.3f, 0);
            _vContent.Add(_vBottomContent);

            var _scrollContent = new ScrollViewExtended(Context);
            _scrollContent.SetLinearLayoutParameters(LP.MatchParent, LP.MatchParent);
            _vCenterContent.Add(_scrollContent);

            var _sliderContent = new ScrollViewExtended(Context);
            _sliderContent.SetLinearLayoutParameters(LP.MatchParent, LP.MatchParent);
            _vBottomContent.Add(_sliderContent);

            var _imageSponsor = new ImageView(Context);
            _imageSponsor.SetImage(_imgUrl.ToUri());
            _scrollContent.AddStackedSubview(_imageSponsor);
            _imageSponsor.SetLinearLayoutParameters(300.Px(), 200.Px());

            _scrollContent.AddStackedSpacer(50.Px());

            // The label is built from separate styled runs (semibold name, three blank lines,
            // regular description), which only appear after RenderAttributedText.
            var _lblDescription = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), 14, Android.Views.GravityFlags.Center, true);
            _lblDescription.AddAttributedText(_title, StyleManager.AppFont.SemiBold(), 14, StyleManager.AppColor.FootballBlack.Color);
            _lblDescription.AddAttributedNewLines(3);
            _lblDescription.AddAttributedText(_descriptionText, StyleManager.AppFont.Regular(), 14, StyleManager.AppColor.FootballBlack.Color);
            _lblDescription.RenderAttributedText();
            _scrollContent.AddStackedSubview(_lblDescription);
            _lblDescription.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, 
                new Margins(20.Px(), 0, 20.Px(), 0));

            _lblSponsorAmount = LabelFactory.Create(Context, StyleManager.AppFont.Bold(), 18, Android.Views.GravityFlags.Center, true);

            _sliderContent.AddStackedSubview(_lblSponsorAmount);
            _lblSponsorAmount.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
            _sliderContent.AddStackedSpacer(40.Px());

            _sliderView = new SliderView(Context, $"Swipe for at bruge din fordel");
            // Fire-and-forget: the command is started and nothing here handles its result
            // directly.
            _sliderView.SliderDidReachEnd += () => { ViewModel.InsertUsedClubCardSponser.Execute().Subscribe(); };

            _sliderContent.AddStackedSubview(_sliderView);
            _sliderView.SetLinearLayoutParameters(LP.MatchParent, 60.Px(), 
                new Margins(20.Px(), 0, 20.Px(), 0));

            // Sets the initial count now that both the label and the slider exist.
            SetSponsorAmountText();
        }

        private void SetSponsorAmountText()
        {
            // Example: MaxNumberOfUse 5 and NumberOfUsed 2 shows "3 ud af 5 fordele er
            // tilgængelig". When used reaches or exceeds the maximum, the red "all used" text is
            // shown.
            if  (ViewModel.Sponsor.NumberOfUsed < ViewModel.Sponsor.MaxNumberOfUse)
            {
                // Clears earlier runs so that repeated refreshes replace the text instead of
                // appending to it.
                _lblSponsorAmount.ResetAll();
                _lblSponsorAmount.AddAttributedText($"{ViewModel.Sponsor.MaxNumberOfUse - ViewModel.Sponsor.NumberOfUsed} ud af {ViewModel.Sponsor.MaxNumberOfUse} fordele er tilgængelig", StyleManager.AppFont.SemiBold(), 16, StyleManager.AppColor.FootballBlack.Color, TextAlignment.Center);
                _lblSponsorAmount.RenderAttributedText();
            }
            else
            {
                _lblSponsorAmount.ResetAll();
                _lblSponsorAmount.AddAttributedText($"Alle fordele er brugt", StyleManager.AppFont.SemiBold(), 16, StyleManager.AppColor.TaltenexRed.Color, TextAlignment.Center);
                _lblSponsorAmount.RenderAttributedText();

                // Nothing in this class re-enables the slider, so it stays disabled for the life
                // of the page.
                _sliderView.Disable();
            }
        }
    }
}
