/*
 * Builds and drives a screen for reporting a match result: a report-status dropdown, a home/away
 * score picker, an optional cumulative penalty-shootout picker and a report button, all bound to a
 * MatchResultReportViewModel. The constructor seeds the view model, and the first OnResume runs
 * InitView and SetupRX. InitView hands a FlexibleDataSource to the flexible controller; its
 * GetBottom creates the PagerFragment, whose GetPage sets the fragment's ScrollView and calls
 * InitContentView to build the controls. Picker changes write Score and PenaltyScore back to the
 * view model, while the RX subscriptions push report status and enabled state back into the
 * controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Sheets;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.ErrorHandling;
using AlreTor.BLL.Geometry;
using Fragment = AndroidX.Fragment.App.Fragment;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.Droid.AppUI.MatchResult
{
    public class MatchResultReportFragment : FragmentBase, IViewFor<MatchResultReportViewModel>
    {
        /// <summary>
        /// Null until InitContentView runs, so the RX handlers that touch these controls null-check
        /// them before use.
        /// </summary>
        NumericRangePickerView _scorePickerView;
        /// <summary>
        /// Stays null unless the match is IsPenaltyAfterDraw; UpdatePenaltyScorePickerEnabled
        /// relies on that null check.
        /// </summary>
        NumericRangePickerView _penaltyScorePickerView;
        DropdownButton _reportStatusDropdownButton;
        
        
        /// <summary>
        /// The view model lives in the base class's BaseViewModel and is cast on read, so the typed
        /// property and the base always refer to the same object.
        /// </summary>
        public new MatchResultReportViewModel ViewModel { 
            get => (MatchResultReportViewModel)base.BaseViewModel;
            set => base.BaseViewModel = value; 
        }
        /// <summary>
        /// ReactiveUI's IViewFor contract routes through the typed property; assigning an object of
        /// another type throws InvalidCastException from the cast.
        /// </summary>
        object? IViewFor.ViewModel {
            get => this.ViewModel; 
            set => this.ViewModel = (MatchResultReportViewModel)value;
        }
        
        public MatchResultReportFragment(UnifiedMatch match, MatchScore score)
        {
            // Page presentation settings are read by FragmentBase when it builds the page;
            // UIFeatures requests the floating menu and the scroll view that InitContentView later
            // fills.
            this.Mode = PageMode.FlexibleController;
            this.PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            this.StatusBarStyle = VisualAppearance.Light;
            this.PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
            this.AdjustUIOnListViewScrolledSensitivity = 1.16f;
            base.UIFeatures = [UIFeature.FloatingMenu,
                UIFeature.ScrollView];
            
            this.ViewModel = new MatchResultReportViewModel(match);
            
            
            // With no existing score, Score and PenaltyScore keep the view model's defaults. A
            // missing shootout value becomes 0, so MatchHome 2, MatchAway 2, home shootout 4 and
            // away shootout null gives Score (2,2) and PenaltyScore (4,0).
            if(score != null)
            {
                this.ViewModel.Score = new ValueTuple<int, int>(score.MatchHome, score.MatchAway);
                this.ViewModel.PenaltyScore = new ValueTuple<int, int>(score.PenaltyShootoutHome ?? 0, score.PenaltyShootoutAway ?? 0);
            }
        }

        /// <summary>
        /// The Android framework uses a parameterless constructor to re-create fragments; this one
        /// sets no view model.
        /// </summary>
        public MatchResultReportFragment()
        {
            
        }
        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();
            
            // Each non-null PageHeaderItems value rebuilds the flexible controller on the UI
            // thread, so header items that arrive after the first InitView replace the header.
            valueObservables.Add(ViewModel
                .WhenAnyValue(vm => vm.PageHeaderItems)
                .WhereNotNull()
                .ObserveOn(SynchronizationContext.Current!)
                .Subscribe(x =>
                {
                    this.InitView();
                }));
            
            valueObservables.Add(ViewModel
                .WhenAnyValue(vm => vm.UserContentError)
                .Where(x => x != null)
                .ObserveOn(SynchronizationContext.Current!)
                .Subscribe(x =>
                {
                    ShowUserContentError(x!);
                }));
            
            // SelectedReport is a nullable tuple. Its title relabels the dropdown, and the score
            // picker is enabled only when kind is Result.
            valueObservables.Add(ViewModel
                .WhenAnyValue(vm => vm.SelectedReport)
                .Where(x => x != null)
                .ObserveOn(SynchronizationContext.Current!)
                .Subscribe(x =>
                {
                    _reportStatusDropdownButton?.Update(x.Value.title);
                    UpdateScorePickerEnabled(x.Value.kind == MatchResultReportViewModel.ReportKind.Result);
                }));
            
            // Re-evaluates the penalty picker whenever PenaltyScoreEnabled changes to a non-null
            // value.
            valueObservables.Add(ViewModel
                .WhenAnyValue(vm => vm.PenaltyScoreEnabled)
                .Where(x => x != null)
                .ObserveOn(SynchronizationContext.Current!)
                .Subscribe(x =>
                {
                    UpdatePenaltyScorePickerEnabled();
                }));
        }
        
        public override void OnResume()
        {
            base.OnResume();
            
            // Runs only on the first resume, so returning to the page does not add navigation
            // buttons again, rebuild the view or re-subscribe.
            if(this.resumeCount == 1)
            {
                this.SetDefaultNavigationBarButtons();
                InitView();
                this.SetupRX();
            }
        }
        void InitView()
        {
            // The data source supplies the header, the content header and the bottom pager; the
            // content controls are built later, when the pager requests its page.
            this.InitFlexibleController(
                new FlexibleDataSource(this));
        }

        void ShowUserContentError(ErrorInfo error)
        {
        }
        void InitContentView()
        {
            PagerController?.ShowPager(true);
            // Fades in the scroll view and content header once the content exists; 220 px is
            // shared by both picker frames.
            ScrollView.FadeAlphaTo(1);
            ContentHeaderView?.FadeAlphaTo(1);
            var layoutHeight = 220.Px();
            
            
            var contentOuterLayout =new SSConstraintLayout(this.Context)
            {
                
            };
            contentOuterLayout.SetBackgroundColor(StyleManager.AppColor.BackgroundGray.Color);
            // The outer constraint layout is stacked into the scroll view with 40 px side margins
            // and 30 px bottom margin.
            ScrollView.AddStackedSubview(contentOuterLayout);
            contentOuterLayout.SetLinearLayoutParameters(
                LP.MatchParent, LP.WrapContent,
                new Margins(40.Px(), 0, 40.Px(), 30.Px()));

            _reportStatusDropdownButton = ButtonFactory.CreateDropdownButton(this.Context,
                new DropdownButtonConfiguration()
                    .SetAction(() =>
                    {
                        ViewModel.PickReportStatus();
                    }));
            contentOuterLayout.Add(_reportStatusDropdownButton);
            _reportStatusDropdownButton.Build();
            // Initial dropdown title, shown until a SelectedReport value calls Update with the
            // report's title.
            _reportStatusDropdownButton.Update("Kamp afviklet");            
            
            
            var scorePickerViewOuterLayout = new FrameLayout(this.Context);
            scorePickerViewOuterLayout.SetRoundedBackground(StyleManager.AppColor.White.Color, StyleManager.AppColor.LightGray.Color,
                1.Px(), 5.Px());
            contentOuterLayout.AddSubview(scorePickerViewOuterLayout);
            
            
            
            var startValue = 0;
            var endValue = 0;
            // The picker opens on the existing score: Score (3,1) gives startValue 3 and endValue
            // 1, and (0,0) leaves both at 0.
            if (this.ViewModel.Score.Item1 > 0 || this.ViewModel.Score.Item2 > 0)
            {
                startValue = this.ViewModel.Score.Item1;
                endValue = this.ViewModel.Score.Item2;
            }

            // The display values are string lists, index 0 for home and 1 for away, parsed with
            // int.Parse; a non-numeric entry throws FormatException here.
            this._scorePickerView =
                this.CreateNumericRangePickerView(new NumericRangePickerView.RequestConfiguration(TXT.Get("hometeam"), TXT.Get("awayteam"),
                (ViewModel.OrdinaryScorePickerDisplayValues[0]).Select(int.Parse).ToArray(),
                (ViewModel.OrdinaryScorePickerDisplayValues[1]).Select(int.Parse).ToArray(),
                    startValue, endValue));
            scorePickerViewOuterLayout.AddSubview(this._scorePickerView);

            // Both start and end changes call the same handler, which writes the full pair so
            // Score never holds half of an old value.
            this._scorePickerView.StartValueChanged = n => HandleScorePickerRowSelected();
            this._scorePickerView.EndValueChanged = n => HandleScorePickerRowSelected();
            
            
            var reportButton = ButtonFactory.CreateLargeButton(this.Context, TXT.Report, ButtonConfiguration.ColorStyle.Primary, () =>
            {
                // ReactiveCommand.Execute returns an observable that does nothing until
                // subscribed, hence the empty Subscribe.
                ViewModel.BeginSendReport.Execute()
                    .Subscribe();
            });
            reportButton.SetGravity(GravityFlags.CenterVertical);
            contentOuterLayout.Add(reportButton);

            FrameLayout penaltyScorePickerViewOuterLayout = null;
            if (ViewModel.Match.IsPenaltyAfterDraw)
            {
                penaltyScorePickerViewOuterLayout = new FrameLayout(this.Context);
                penaltyScorePickerViewOuterLayout.SetRoundedBackground(StyleManager.AppColor.White.Color,
                    StyleManager.AppColor.LightGray.Color,
                    1.Px(), 5.Px());
                contentOuterLayout.Add(penaltyScorePickerViewOuterLayout);


                // The penalty picker shows the total after the shootout: Score (1,1) with
                // PenaltyScore (4,3) opens at 5 and 4.
                var penaltyStartValue = ViewModel.Score.Item1 + ViewModel.PenaltyScore.Item1;
                var penaltyEndValue = ViewModel.Score.Item2 + ViewModel.PenaltyScore.Item2;

                this._penaltyScorePickerView =
                    this.CreateNumericRangePickerView(new NumericRangePickerView.RequestConfiguration("SAMLET RESULTAT EFTER STRAFFE", null,
                        (ViewModel.PenaltyScorePickerDisplayValues[0]).Select(int.Parse).ToArray(),
                        (ViewModel.PenaltyScorePickerDisplayValues[1]).Select(int.Parse).ToArray(),
                        penaltyStartValue, penaltyEndValue));
                penaltyScorePickerViewOuterLayout.Add(this._penaltyScorePickerView);
                // FillLayout sizes the picker to its frame; this frame is placed by the second
                // constraint batch below, not the first.
                this._penaltyScorePickerView.FillLayout();
                this._penaltyScorePickerView.StartValueChanged = n => HandlePenaltyScorePickerRowSelected();
                this._penaltyScorePickerView.EndValueChanged = n => HandlePenaltyScorePickerRowSelected();
            }

            // Constraints are collected under one key and applied together by ActivateQueue. The
            // report button hangs below the penalty frame when it exists, otherwise below the
            // score frame.
            ANLayoutConstraints.Queue("matchResult_report",
                this._reportStatusDropdownButton.ConstrainToParent(ConstraintAnchor.Top),
                this._reportStatusDropdownButton.ConstrainFillWidth(),
                this._reportStatusDropdownButton.ConstrainHeight(DropdownButton.PreferredHeight),
                scorePickerViewOuterLayout.ConstrainTopToBottom(this._reportStatusDropdownButton, 30.Px()),
                scorePickerViewOuterLayout.ConstrainCenterX(),
                scorePickerViewOuterLayout.ConstrainFillWidth(),
                scorePickerViewOuterLayout.ConstrainHeight(layoutHeight),
                reportButton.ConstrainTopToBottom(penaltyScorePickerViewOuterLayout ?? scorePickerViewOuterLayout, 40.Px()),
                reportButton.ConstrainCenterX(),
                reportButton.ConstrainPercentWidth(0.5f),
                reportButton.ConstrainHeight(reportButton.ActualHeight)
            );

            // Uses the same condition that created penaltyScorePickerViewOuterLayout, so it is
            // non-null inside this block.
            if(ViewModel.Match.IsPenaltyAfterDraw)
            {
                ANLayoutConstraints.Queue("matchResult_report",
                    penaltyScorePickerViewOuterLayout.Constrain(ConstraintAnchor.Top,
                        scorePickerViewOuterLayout, ConstraintAnchor.Bottom, 20.Px()),
                    penaltyScorePickerViewOuterLayout.ConstrainCenterX(),
                    penaltyScorePickerViewOuterLayout.ConstrainFillWidth(),
                    penaltyScorePickerViewOuterLayout.ConstrainHeight(layoutHeight));
            }
            
            ANLayoutConstraints.ActivateQueue("matchResult_report");
        }


        /// <summary>
        /// The penalty picker is force-disabled whenever the score picker is disabled, so a
        /// non-Result report locks both pickers. When enabled is true, the penalty picker follows
        /// PenaltyScoreEnabled.
        /// </summary>
        void UpdateScorePickerEnabled(bool enabled)
        {
            if (this._scorePickerView != null)
            {
                this._scorePickerView.UserinteractionEnabled = enabled;
                if (enabled)
                {
                    this._scorePickerView.Enable();
                }
                else
                {
                    this._scorePickerView.Disable(0.35f);
                    
                }
            }

            UpdatePenaltyScorePickerEnabled(!enabled);
        }

        void UpdatePenaltyScorePickerEnabled(bool forceDisable=false)
        {
            if (this._penaltyScorePickerView != null)
            {
                // PenaltyScoreEnabled is compared with true and false explicitly. When it is null
                // and forceDisable is false, neither branch runs and the picker keeps its current
                // state.
                if (this.ViewModel.PenaltyScoreEnabled == false || forceDisable)
                {
                    this._penaltyScorePickerView.Disable(0.35f);
                }
                else if (this.ViewModel.PenaltyScoreEnabled == true)
                {
                    this._penaltyScorePickerView.Enable();
                } 
                // Touch handling follows the visual enabled state set just above.
                this._penaltyScorePickerView.UserinteractionEnabled = this._penaltyScorePickerView.Enabled;
            }
        }
        void HandleScorePickerRowSelected()
        {
            var start = this._scorePickerView.StartValue;
            var end = this._scorePickerView.EndValue;
            System.Console.WriteLine("{0}:{1}", start, end);
            
            // Picker values become the view model's Score tuple, home first, away second.
            ViewModel.Score = new ValueTuple<int, int>(start, end);
        }
        
        void HandlePenaltyScorePickerRowSelected()
        {
            var start = this._penaltyScorePickerView.StartValue;
            var end = this._penaltyScorePickerView.EndValue;
            System.Console.WriteLine($"Penalty: {start}:{end}");
            
            // Stores the cumulative post-shootout values as they appear in the picker, without
            // subtracting Score.
            ViewModel.PenaltyScore = new ValueTuple<int, int>(start, end);
        }

        private class FlexibleDataSource(MatchResultReportFragment fragment) : FlexibleScrollDataSource(false)
        {
            readonly MatchResultReportFragment _fragment = fragment;

            public override FlexibleScrollHeaderFragment GetHeader()
            {
                // Uses the first header item whose Extras is a PageHeaderConfiguration. If the
                // factory returns null, the base header is used; without such an item, only the
                // base header is used.
                var model = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x =>
                    x.Extras is PageHeaderConfiguration);
            
                if (model != null)
                {
                    Header = PageHeaderFactory.CreateHeaderFragment(model,
                        _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                    // The remaining non-configuration items go to the fragment as well as into the
                    // header built by the factory.
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                }
                else
                {
                    Header = base.GetHeader();
                }
            
                return Header;
            }

            public override ViewGroup GetContentHeader(ColorInfo color)
            {
                // With no color given, the fragment's bottom content background color is used.
                return new ContentViewHeader(_fragment.Activity)
                {
                    BackgroundColor = color?.NativeColor() ?? _fragment.BottomContentBackgroundColor,
                };
            }

            public override Fragment GetBottom()
            {
                // Stores the pager on the fragment, because InitContentView calls
                // PagerController.ShowPager.
                _fragment.PagerController = new PagerFragment(_fragment);
                return _fragment.PagerController;
            }
        }
        private class PagerFragment : FootballContentPagerFragment
        {
            private readonly MatchResultReportFragment _fragment;

            /// <summary>
            /// The pager takes the fragment's bottom background color; the parameterless
            /// constructor below leaves _fragment unset.
            /// </summary>
            public PagerFragment(MatchResultReportFragment fragment) : base(fragment.BottomContentBackgroundColor)
            {
                _fragment = fragment;
            }

            public PagerFragment()
            {
            }

            protected override Fragment GetPage(int index)
            {
                var f = FootballFlexibleContentFragment.CreateScrollViewFragment(this.Context!, out var scrollView);
                // ScrollView must be assigned before InitContentView, which adds its controls to
                // it. Each GetPage call builds a new set of controls and reassigns the picker and
                // dropdown fields.
                _fragment.ScrollView = scrollView;

                _fragment.InitContentView();
                return SetIndexedPage(f, index);
            }
        }
    }
}
