/*
 * Builds the Android page where a referee ticks the weekdays and match types they are available
 * for, then saves them. On the first resume the page sets up its navigation buttons and reactive
 * subscriptions. When the view model's PageHeaderItems becomes non-null, InitView builds a
 * flexible controller around the nested FlexibleDataSource. Its GetBottom creates the scroll view
 * and calls InitContentView, which lays out three checkbox groups, all disabled, and a save
 * button. When Accesibility becomes non-null, each checkbox gets a two-way binding to one of its
 * properties and the groups are enabled; saving runs InsertAccesibilityCommand while IsBusySaving
 * drives the button's spinner.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ReactiveUI;
using Splat;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;
using AlreTor.BLL.Utilities;
using Fragment = AndroidX.Fragment.App.Fragment;
using Orientation = Android.Widget.Orientation;
using ControlConfiguration = TALTENEX.Fodbold.BLL.ControlConfiguration;

namespace TALTENEX.Fodbold.Droid.AppUI.Referee
{
    [Page("RefereeAvailabilityPage")]

    public class RefereeAccesibilityFragment : FragmentBase, IViewFor<RefereeAccesibilityViewModel>
    {
        #region Constructor

        /// <summary>
        /// Passes PageMode.FlexibleController to the base so the page is driven by the data source
        /// handed to InitFlexibleController. It also sets the red page and gray bottom colors that
        /// GetContentHeader and InitContentView later reuse.
        /// </summary>
        public RefereeAccesibilityFragment() : base(PageMode.FlexibleController)
        {
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;

            StatusBarStyle = VisualAppearance.Light;
            PageTopBackgroundImageReference = new PageHeaderImageReference("RefereeAccesibilityPage");

            UIFeatures = new[]
            {
                UIFeature.FloatingMenu,
            };

            // The view model is created here, so ViewModel is non-null before any WhenAnyValue
            // chain in SetupRXValueObservables reads through it.
            ViewModel = new RefereeAccesibilityViewModel();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Hides the base ViewModel and stores into BaseViewModel. The getter casts, so assigning
        /// BaseViewModel any other type makes this throw InvalidCastException.
        /// </summary>
        public new RefereeAccesibilityViewModel ViewModel
        {
            get => (RefereeAccesibilityViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        /// <summary>
        /// Explicit IViewFor implementation used by ReactiveUI's Bind. Setting a value of another
        /// type throws InvalidCastException from the cast.
        /// </summary>
        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (RefereeAccesibilityViewModel)value;
        }

        #endregion

        #region Private variables

        /// <summary>
        /// Every view field from here down stays null until InitContentView assigns it. The
        /// Accesibility subscription reads them, so the content must be built before Accesibility
        /// turns non-null.
        /// </summary>
        private LinearLayout _checkboxGroup1;
        private LinearLayout _checkboxGroup2;
        private LinearLayout _checkboxGroup3;
        private Checkbox _mondayCheckbox;
        private Checkbox _tuesdayCheckbox;
        private Checkbox _wednesdayCheckbox;
        private Checkbox _thursdayCheckbox;
        private Checkbox _fridayCheckbox;
        private Checkbox _saturdayCheckbox;
        private Checkbox _sundayCheckbox;
        private Checkbox _seniorSeniorCheckbox;
        private Checkbox _seniorYoungCheckbox;
        private Checkbox _youngYoungCheckbox;
        private Checkbox _noDoubleMatchCheckbox;
        private Checkbox _elevenAndEightCheckbox;
        private Checkbox _eightAndEightCheckbox;
        private Checkbox _taltenexMondayCheckbox;
        private Checkbox _taltenexTuesdayCheckbox;
        private Checkbox _taltenexWednesdayCheckbox;
        private Checkbox _taltenexThursdayCheckbox;
        private Checkbox _taltenexFridayCheckbox;
        private Checkbox _taltenexSaturdayCheckbox;
        private Checkbox _taltenexSundayCheckbox;
        private FDKButton _submitButton;

        #endregion

        #region RX

        /// <summary>
        /// Registers three subscriptions in valueObservables, so all of them are disposed together
        /// with it.
        /// </summary>
        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // Every new non-null PageHeaderItems value rebuilds the flexible controller through
            // InitView. ObserveOn uses the SynchronizationContext current at subscription time, so
            // the rebuild runs on that thread.
            this.WhenAnyValue(x => x.ViewModel.PageHeaderItems)
                .WhereNotNull()
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    InitView();
                })
                .DisposeWith(valueObservables);

            // SkipWhile drops the leading false values until saving first starts, then lets every
            // later change through. For a sequence false, true, false, the button receives true
            // and then false. This chain has no ObserveOn, so it runs on whichever thread raises
            // the property change.
            this.WhenAnyValue(x => x.ViewModel.IsBusySaving)
                .SkipWhile(x => !x)
                .Subscribe(x =>
                {
                    _submitButton.SetActivityInProgress(x);
                })
                .DisposeWith(valueObservables);

            // Null values are filtered after ObserveOn, so the bindings and group enabling below
            // only run on the captured context, once per new non-null Accesibility object.
            this.WhenAnyValue(x => x.ViewModel.Accesibility)
                .ObserveOn(SynchronizationContext.Current)
                .Where(x => x is not null)
                .Subscribe(x =>
                {
                    // Each Bind is two-way: a tap writes the checkbox state into the Accesibility
                    // property, and model changes update the checkbox. The path runs through
                    // vm.Accesibility, so it follows the current object.
                    this.Bind(ViewModel, vm => vm.Accesibility.Monday, v => v._mondayCheckbox.Checked)
                        .DisposeWith(valueObservables);
                    this.Bind(ViewModel, vm => vm.Accesibility.Tuesday, v => v._tuesdayCheckbox.Checked)
                        .DisposeWith(valueObservables);
                    this.Bind(ViewModel, vm => vm.Accesibility.Wednesday, v => v._wednesdayCheckbox.Checked)
                        .DisposeWith(valueObservables);
                    this.Bind(ViewModel, vm => vm.Accesibility.Thursday, v => v._thursdayCheckbox.Checked)
                        .DisposeWith(valueObservables);
                    this.Bind(ViewModel, vm => vm.Accesibility.Friday, v => v._fridayCheckbox.Checked)
                        .DisposeWith(valueObservables);
                    this.Bind(ViewModel, vm => vm.Accesibility.Saturday, v => v._saturdayCheckbox.Checked)
                        .DisposeWith(valueObservables);
                    this.Bind(ViewModel, vm => vm.Accesibility.Sunday, v => v._sundayCheckbox.Checked)
                        .DisposeWith(valueObservables);

                    // The second day set binds to the separate TALTENEX-prefixed properties of the
                    // same Accesibility object.
                    this.Bind(ViewModel, vm => vm.Accesibility.TALTENEXMonday, v => v._taltenexMondayCheckbox.Checked)
                        .DisposeWith(valueObservables);
                    this.Bind(ViewModel, vm => vm.Accesibility.TALTENEXTuesday, v => v._taltenexTuesdayCheckbox.Checked)
                        .DisposeWith(valueObservables);
                    this.Bind(ViewModel, vm => vm.Accesibility.TALTENEXWednesday, v => v._taltenexWednesdayCheckbox.Checked)
                        .DisposeWith(valueObservables);
                    this.Bind(ViewModel, vm => vm.Accesibility.TALTENEXThursday, v => v._taltenexThursdayCheckbox.Checked)
                        .DisposeWith(valueObservables);
                    this.Bind(ViewModel, vm => vm.Accesibility.TALTENEXFriday, v => v._taltenexFridayCheckbox.Checked)
                        .DisposeWith(valueObservables);
                    this.Bind(ViewModel, vm => vm.Accesibility.TALTENEXSaturday, v => v._taltenexSaturdayCheckbox.Checked)
                        .DisposeWith(valueObservables);
                    this.Bind(ViewModel, vm => vm.Accesibility.TALTENEXSunday, v => v._taltenexSundayCheckbox.Checked)
                        .DisposeWith(valueObservables);

                    this.Bind(ViewModel, vm => vm.Accesibility.SeniorSenior, v => v._seniorSeniorCheckbox.Checked)
                        .DisposeWith(valueObservables);
                    this.Bind(ViewModel, vm => vm.Accesibility.SeniorYoung, v => v._seniorYoungCheckbox.Checked)
                        .DisposeWith(valueObservables);
                    this.Bind(ViewModel, vm => vm.Accesibility.YoungYoung, v => v._youngYoungCheckbox.Checked)
                        .DisposeWith(valueObservables);
                    this.Bind(ViewModel, vm => vm.Accesibility.ElevenEight, v => v._elevenAndEightCheckbox.Checked)
                        .DisposeWith(valueObservables);
                    this.Bind(ViewModel, vm => vm.Accesibility.EightEight, v => v._eightAndEightCheckbox.Checked)
                        .DisposeWith(valueObservables);
                    this.Bind(ViewModel, vm => vm.Accesibility.NoDoubleMatch, v => v._noDoubleMatchCheckbox.Checked)
                        .DisposeWith(valueObservables);

                    // The local and double-match groups are enabled with no condition once data
                    // exists.
                    _checkboxGroup1.Enable();
                    _checkboxGroup3.Enable();

                    // Groups are created disabled, so each must be enabled here. The national
                    // group is enabled only when ShowTALTENEX is true; otherwise it stays dimmed
                    // with the same alpha it was created with.
                    if (ViewModel.Accesibility.ShowTALTENEX)
                    {
                        _checkboxGroup2.Enable();
                    }
                    else
                    {
                        _checkboxGroup2.Disable(ViewModel.CheckboxGroupDisabledAlpha);
                    }
                })
                .DisposeWith(valueObservables);
        }

        /// <summary>
        /// Navigation buttons and RX are set up only when resumeCount is 1. Later resumes therefore
        /// don't add a second set of subscriptions or bindings.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            if (resumeCount == 1)
            {
                SetDefaultNavigationBarButtons();

                SetupRX();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The new data source keeps a reference to this fragment, and its overrides supply the
        /// header, the content header and the bottom fragment.
        /// </summary>
        private void InitView()
        {
            InitFlexibleController(new FlexibleDataSource(this));
        }

        /// <summary>
        /// Does nothing unless Global.IsDevDebug is true. Otherwise it logs the pager's width,
        /// height and alpha, and forces a fully transparent pager back to alpha 1. After a 1000 ms
        /// delay it calls itself again, so the trace repeats about once a second and stops at the
        /// first check that finds the flag false.
        /// </summary>
        private async void DebugTrace()
        {
            if (!Global.IsDevDebug)
            {
                return;
            }

            if (PagerController.Pager is not null)
            {
                SSLogger.Log($"Pager.Pager W:{PagerController.Pager.Width} H:{PagerController.Pager.Height} A:{PagerController.Pager.Alpha}");

                if (PagerController.Pager.Alpha == 0)
                {
                    PagerController.Pager.Alpha = 1;
                }
            }

            await Task.Delay(1000);
            DebugTrace();
        }

        /// <summary>
        /// Called from FlexibleDataSource.GetBottom only after ScrollView has been assigned, since
        /// every step here uses ScrollView.
        /// </summary>
        private void InitContentView()
        {
            PagerController?.ShowPager(true);

            ScrollView.FadeAlphaTo(1);
            ContentHeaderView?.FadeAlphaTo(1);

            var contentView = new SSConstraintLayout(Context);
            contentView.SetBackgroundColor(StyleManager.AppColor.BackgroundGray.Color);

            ScrollView.AddStackedSubview(contentView);
            contentView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
            // Adds a gray spacer of AppGlobal.FloatingMenuBottomInset below the content, so the
            // scroll extent grows by the floating menu's inset.
            ScrollView.AddStackedSpacer(AppGlobal.FloatingMenuBottomInset, StyleManager.AppColor.BackgroundGray.Color);

            // These vertical guides split the width. On a 1000-unit-wide view the x50 guide sits
            // at 500 and the x60 guide at 600. Group 1 then ends at 500 and group 2 starts at 600,
            // leaving a gap of 10% of the width between them.
            var centerGuideID = contentView.AddXGuideAtPercent(50, "x50");
            var xgGuideID = contentView.AddXGuideAtPercent(60, "x60");

            // DanishDayNames is read in the index order 1 to 6 and then 0, so the list shows
            // Monday first and places the index-0 entry, Sunday, last.
            _checkboxGroup1 = GetGroupView(ViewModel.CheckboxGroupTitle_Local);
            _checkboxGroup1.With(v =>
            {
                //
                // Add label checkbox items
                //

                _mondayCheckbox = GetCheckbox(DateUtils.DanishDayNames[1]);
                v.Add(_mondayCheckbox);
                AlignCheckbox(_mondayCheckbox);

                _tuesdayCheckbox = GetCheckbox(DateUtils.DanishDayNames[2]);
                v.Add(_tuesdayCheckbox);
                AlignCheckbox(_tuesdayCheckbox);

                _wednesdayCheckbox = GetCheckbox(DateUtils.DanishDayNames[3]);
                v.Add(_wednesdayCheckbox);
                AlignCheckbox(_wednesdayCheckbox);

                _thursdayCheckbox = GetCheckbox(DateUtils.DanishDayNames[4]);
                v.Add(_thursdayCheckbox);
                AlignCheckbox(_thursdayCheckbox);

                _fridayCheckbox = GetCheckbox(DateUtils.DanishDayNames[5]);
                v.Add(_fridayCheckbox);
                AlignCheckbox(_fridayCheckbox);

                _saturdayCheckbox = GetCheckbox(DateUtils.DanishDayNames[6]);
                v.Add(_saturdayCheckbox);
                AlignCheckbox(_saturdayCheckbox);

                _sundayCheckbox = GetCheckbox(DateUtils.DanishDayNames[0]);
                v.Add(_sundayCheckbox);
                AlignCheckbox(_sundayCheckbox);
            });

            // Same day layout and index order as group 1, with its own checkbox fields. These
            // fields are bound to the TALTENEX-prefixed properties instead of the local ones.
            _checkboxGroup2 = GetGroupView(ViewModel.CheckboxGroupTitle_TALTENEX);
            _checkboxGroup2.With(v =>
            {
                //
                // Add label checkbox items
                //

                _taltenexMondayCheckbox = GetCheckbox(DateUtils.DanishDayNames[1]);
                v.Add(_taltenexMondayCheckbox);
                AlignCheckbox(_taltenexMondayCheckbox);

                _taltenexTuesdayCheckbox = GetCheckbox(DateUtils.DanishDayNames[2]);
                v.Add(_taltenexTuesdayCheckbox);
                AlignCheckbox(_taltenexTuesdayCheckbox);

                _taltenexWednesdayCheckbox = GetCheckbox(DateUtils.DanishDayNames[3]);
                v.Add(_taltenexWednesdayCheckbox);
                AlignCheckbox(_taltenexWednesdayCheckbox);

                _taltenexThursdayCheckbox = GetCheckbox(DateUtils.DanishDayNames[4]);
                v.Add(_taltenexThursdayCheckbox);
                AlignCheckbox(_taltenexThursdayCheckbox);

                _taltenexFridayCheckbox = GetCheckbox(DateUtils.DanishDayNames[5]);
                v.Add(_taltenexFridayCheckbox);
                AlignCheckbox(_taltenexFridayCheckbox);

                _taltenexSaturdayCheckbox = GetCheckbox(DateUtils.DanishDayNames[6]);
                v.Add(_taltenexSaturdayCheckbox);
                AlignCheckbox(_taltenexSaturdayCheckbox);

                _taltenexSundayCheckbox = GetCheckbox(DateUtils.DanishDayNames[0]);
                v.Add(_taltenexSundayCheckbox);
                AlignCheckbox(_taltenexSundayCheckbox);
            });

            _checkboxGroup3 = GetGroupView(ViewModel.CheckboxGroupTitle_DoubleMatches);
            _checkboxGroup3.With(v =>
            {
                //
                // Add label checkbox items
                //

                _seniorSeniorCheckbox = GetCheckbox(ViewModel.CheckboxLabel_SeniorSenior);
                v.Add(_seniorSeniorCheckbox);
                AlignCheckbox(_seniorSeniorCheckbox);

                _seniorYoungCheckbox = GetCheckbox(ViewModel.CheckboxLabel_SeniorYoung);
                v.Add(_seniorYoungCheckbox);
                AlignCheckbox(_seniorYoungCheckbox);

                _youngYoungCheckbox = GetCheckbox(ViewModel.CheckboxLabel_YoungYoung);
                v.Add(_youngYoungCheckbox);
                AlignCheckbox(_youngYoungCheckbox);

                _elevenAndEightCheckbox = GetCheckbox(ViewModel.CheckboxLabel_ElevenEight);
                v.Add(_elevenAndEightCheckbox);
                AlignCheckbox(_elevenAndEightCheckbox);
                // Together with EightAndEightCheckbox_Click, this keeps the 11/8 and 8/8 boxes
                // from both being ticked by a tap. For example, with 11/8 ticked, tapping 8/8
                // ticks it and this handler pair unticks 11/8.
                _elevenAndEightCheckbox.Click += ElevenAndEightCheckbox_Click;

                _eightAndEightCheckbox = GetCheckbox(ViewModel.CheckboxLabel_EightEight);
                v.Add(_eightAndEightCheckbox);
                AlignCheckbox(_eightAndEightCheckbox);
                _eightAndEightCheckbox.Click += EightAndEightCheckbox_Click;

                _noDoubleMatchCheckbox = GetCheckbox(ViewModel.CheckboxLabel_NoNoDoubleMatches);
                v.Add(_noDoubleMatchCheckbox);
                AlignCheckbox(_noDoubleMatchCheckbox);
            });

            // ReactiveCommand.Execute returns an observable that only runs the command once
            // subscribed, which is why Subscribe is called with no handlers.
            _submitButton = ButtonFactory.CreateLargeButton(
                Context, TXT.Save, ControlConfiguration.ButtonConfiguration.ColorStyle.Success, () =>
                {
                    ViewModel.InsertAccesibilityCommand
                        .Execute()
                        .Subscribe();
                });

            contentView.Add(_checkboxGroup1);
            contentView.Add(_checkboxGroup2);
            contentView.Add(_checkboxGroup3);
            contentView.Add(_submitButton);

            // Group 3 is placed 30.Px() below group 1 only, not below group 2, so a taller group 2
            // is not accounted for in its position. The submit button sits 40.Px() under group 3,
            // spans 40% of the width, is centered, and has its height fixed to its ActualHeight at
            // this moment.
            ANLayoutConstraints.Activate(
                _checkboxGroup1.ConstrainTop(25.Px()),
                _checkboxGroup1.ConstrainLeft(40.Px()),
                _checkboxGroup1.Constrain(ConstraintAnchor.Right, centerGuideID, ConstraintAnchor.Left),
                _checkboxGroup1.ConstrainWrapHeight(),

                _checkboxGroup2.ConstrainTop(25.Px()),
                _checkboxGroup2.Constrain(ConstraintAnchor.Left, xgGuideID, ConstraintAnchor.Right),
                _checkboxGroup2.ConstrainRight(10.Px()),
                _checkboxGroup2.ConstrainWrapHeight(),

                _checkboxGroup3.Constrain(ConstraintAnchor.Top, _checkboxGroup1, ConstraintAnchor.Bottom, 30.Px()),
                _checkboxGroup3.ConstrainLeft(40.Px()),
                _checkboxGroup3.ConstrainRight(10.Px()),
                _checkboxGroup3.ConstrainWrapHeight(),

                _submitButton.ConstrainTopToBottom(_checkboxGroup3, 40.Px()),
                _submitButton.ConstrainPercentWidth(.4f),
                _submitButton.ConstrainHeight(_submitButton.ActualHeight),
                _submitButton.ConstrainCenterX()
            );

            // Fills the area under the content with the same gray used for the content view and
            // the spacer.
            ScrollView.UpdateBottomFill(StyleManager.AppColor.BackgroundGray.Color);
        }

        /// <summary>
        /// Groups start disabled and dimmed with CheckboxGroupDisabledAlpha. The Accesibility
        /// subscription later enables them, or leaves group 2 dimmed when ShowTALTENEX is false.
        /// </summary>
        private LinearLayout GetGroupView(string title)
        {
            var view = new LinearLayout(Context)
            {
                Orientation = Orientation.Vertical,
            };

            view.Disable(ViewModel.CheckboxGroupDisabledAlpha);
            view.SetSpacing(10.Px());

            //
            // Add group title
            //

            var label = LabelFactory.Create(Context, MontserratFontWeight.SemiBold, StyleManager.AppFont.GroupTitle.Size);
            label.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            // ToUpper uses the current culture, and a null title would throw
            // NullReferenceException here.
            label.Text = title.ToUpper();
            view.Add(label);
            label.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            return view;
        }

        /// <summary>
        /// Every checkbox has the same Checkbox.PreferredSize and the same false argument; only the
        /// label differs.
        /// </summary>
        private Checkbox GetCheckbox(string labelText)
        {
            return new Checkbox(
                Context,
                Checkbox.PreferredSize,
                false,
                labelText);
        }

        private void AlignCheckbox(Checkbox checkbox)
        {
            // The row height is fixed to Checkbox.PreferredSize, while the width wraps the label.
            checkbox.SetLinearLayoutParameters(LP.WrapContent, Checkbox.PreferredSize);
        }

        /// <summary>
        /// Fires on a user tap of 8/8 and unticks 11/8. The change reaches the model through the
        /// two-way binding on ElevenEight.
        /// </summary>
        private void EightAndEightCheckbox_Click(object sender, EventArgs e)
        {
            _elevenAndEightCheckbox.Checked = false;
        }

        private void ElevenAndEightCheckbox_Click(object sender, EventArgs e)
        {
            _eightAndEightCheckbox.Checked = false;
        }

        #endregion

        #region FlexibleDataSource

        /// <summary>
        /// Nested data source that hands the fragment's header, content header and bottom content
        /// to the flexible controller. Everything it uses is reached through the fragment it was
        /// constructed with.
        /// </summary>
        class FlexibleDataSource(RefereeAccesibilityFragment fragment) : FlexibleScrollDataSource(true)
        {
            private RefereeAccesibilityFragment _fragment = fragment;

            public override FlexibleScrollHeaderFragment GetHeader()
            {
                // Takes the first item whose Extras is a PageHeaderConfiguration. PageHeaderItems
                // is non-null here because InitView only runs after the filter on that property.
                var pageHeaderItem = _fragment.ViewModel.PageHeaderItems
                    .FirstOrDefault(x => x.Extras is ControlConfiguration.PageHeaderConfiguration);

                if (pageHeaderItem is not null)
                {
                    // Falls back to the base header when the factory returns null. Either way, the
                    // fragment still handles the non-header configuration items.
                    Header = PageHeaderFactory.CreateHeaderFragment(
                        pageHeaderItem,
                        _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();

                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);

                    return Header;
                }
                else
                {
                    // With no page-header item, the base header is stored in Header and returned.
                    Header = base.GetHeader();
                    return Header;
                }

            }

            public override ViewGroup GetContentHeader(ColorInfo color)
            {
                // A null color, or one whose NativeColor() is null, falls back to the fragment's
                // gray BottomContentBackgroundColor set in its constructor.
                return new TALTENEX.Fodbold.Droid.AppUI.ViewHeaders.ContentViewHeader(_fragment.Activity)
                {
                    BackgroundColor = color?.NativeColor() ?? _fragment.BottomContentBackgroundColor
                };
            }

            public override Fragment GetBottom()
            {
                var content = FootballFlexibleContentFragment.CreateScrollViewFragment(_fragment.Context,
                    _fragment.UIFeatures, out var scrollView);

                // ScrollView must be assigned before InitContentView, which adds its content and
                // spacer to it.
                _fragment.ScrollView = scrollView;
                _fragment.InitContentView();

                return content;
            }
        }

        #endregion
    }
}
