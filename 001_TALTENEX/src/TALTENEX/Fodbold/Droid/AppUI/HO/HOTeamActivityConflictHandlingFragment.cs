/*
 * Shows a team activity conflict in a presented page and lets the user resolve it by updating or
 * deleting the activity. The constructor builds the view model from the activity id and conflict.
 * ViewDidLoad starts the GetConflictHandling command, then wires the subscriptions. When
 * ConflictHandling becomes non-null, InitView builds the info box, the data or competition rows,
 * an optional reset toggle and the buttons. Later busy, result, competition and error changes on
 * the view model update the views that InitView created. These are kept in fields, so the
 * subscriptions that touch them rely on InitView having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.CurrentPlatform.Views;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.Media;
using AlreTor.BLL.CurrentPlatform.Utilities;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.HO
{
    /// <summary>
    /// Implements IViewFor so ReactiveUI can bind this page to its view model. The view model
    /// itself lives in the base class's BaseViewModel.
    /// </summary>
    public class HOTeamActivityConflictHandlingFragment : EditPageFragmentBase, IViewFor<HOTeamActivityConflictHandlingViewModel> {

        /// <summary>
        /// Casts BaseViewModel on every read, so if BaseViewModel holds any other type, reading
        /// this throws InvalidCastException.
        /// </summary>
        public HOTeamActivityConflictHandlingViewModel ViewModel {
            get => (HOTeamActivityConflictHandlingViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        /// <summary>
        /// The untyped interface setter casts through the typed property, so passing an object of
        /// another type throws instead of being stored.
        /// </summary>
        object IViewFor.ViewModel {
            get => ViewModel;
            set => ViewModel = (HOTeamActivityConflictHandlingViewModel)value;
        }

        /// <summary>
        /// Invoked only after a successful save, just before Dismiss. A successful delete does not
        /// invoke it.
        /// </summary>
        public Action ConflictHandled { get; set; }


        // MARK: - CONSTRUCTORS

        public HOTeamActivityConflictHandlingFragment(int teamActivityId, ConflictTextModel conflict) : base(TXT.Get("conflict")) {
            // Mode must be set before the view model is created, because its value is copied into
            // the view model's PageMode below.
            Mode = PageMode.Presented;
            PageBackgroundColor = StyleManager.AppColor.White.Color;
            StatusBarStyle = VisualAppearance.Dark;

            // Only stores the id and conflict. Loading does not start until ViewDidLoad executes
            // GetConflictHandling.
            ViewModel = new HOTeamActivityConflictHandlingViewModel(teamActivityId, conflict) {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };
        }

        /// <summary>
        /// Leaves ViewModel unassigned, so a caller using this constructor must set ViewModel
        /// before the view loads. ViewDidLoad and the subscriptions dereference it.
        /// </summary>
        public HOTeamActivityConflictHandlingFragment() { }


        // MARK: - FEATURE IMPLEMENTATIONS

        private InfoBoxView infoBox = null;

        /// <summary>
        /// Created by ShowError. Each new error adds another instance to SafeView.
        /// </summary>
        NoDataDescriptionView noContentView = null;

        /// <summary>
        /// Created in RenderButtons. Its Clickable flag is turned off while a save or delete runs
        /// and back on after a failure.
        /// </summary>
        SSConstraintLayout buttonsContainerView = null;
        /// <summary>
        /// Horizontal row inside buttonsContainerView. The buttons are added to it left to right.
        /// </summary>
        LinearLayout buttonsContainerStack = null;

        /// <summary>
        /// Only created when ShowResetActivity is true, hence the null-conditional calls on it in
        /// the subscriptions.
        /// </summary>
        FormCheckboxView resetActivityFormElement;

        protected override void SetupRXValueObservables() {
            base.SetupRXValueObservables();

            // SkipWhile drops the leading false values, so nothing is hidden before a save has
            // ever started. After the first true, every value passes. For example, the sequence
            // false, true, false shows the loading indicator once and then hides it once.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.IsBusySavingConflictHandling).SkipWhile(x => x == false).ObserveOn(SynchronizationContext.Current!).Subscribe(x => {
                if (x) {
                    buttonsContainerView.Clickable = false;
                    resetActivityFormElement?.FadeTo(0.25f);
                    ShowLoadingActivity(SafeView);
                }
                else HideLoadingActivity();
            }));

            // Same pattern as the save flag, applied to deletion. Both flags drive the same
            // loading indicator and the same disabled state.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.IsBusyDeletingActivity).SkipWhile(x => x == false).ObserveOn(SynchronizationContext.Current!).Subscribe(x => {
                if (x) {
                    buttonsContainerView.Clickable = false;
                    resetActivityFormElement?.FadeTo(0.25f);
                    ShowLoadingActivity(SafeView);
                }
                else HideLoadingActivity();
            }));

            // WhereNotNull ignores the initial empty result. On failure, the toggle's opacity and
            // the button container's clickability are restored so the user can try again.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.SaveConflictHandlingResult).WhereNotNull().ObserveOn(SynchronizationContext.Current!).Subscribe((DBReturnStatus x) => {
                if (x.IsSuccess) {
                    DialogUtils.ShowSuccess(Context, "Aktiviteten blev opdateret");
                    ConflictHandled?.Invoke();
                    Dismiss();
                } else {
                    DialogUtils.ShowAlert(Context, x.MessageText, TXT.Get("error"));
                    resetActivityFormElement?.FadeTo(1.0f);
                    buttonsContainerView.Clickable = true;
                }
            }));

            // On success, the dismiss callback also pops the navigation stack, so the page
            // underneath is left as well. The deleted activity no longer exists there.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.DeleteActivityResult).WhereNotNull().ObserveOn(SynchronizationContext.Current!).Subscribe((DBReturnStatus x) => {
                if (x.IsSuccess) {
                    DialogUtils.ShowSuccess(Context, "Aktiviteten blev slettet");
                    Dismiss(() => { AppLogic.Utils.NavigationUtils.Pop(); });
                    Dismiss();
                } else {
                    DialogUtils.ShowAlert(Context, x.MessageText, TXT.Get("error"));
                    resetActivityFormElement?.FadeTo(1.0f);
                    buttonsContainerView.Clickable = true;
                }
            }));

            // InitView only appends to ScrollView. Every non-null ConflictHandling value therefore
            // adds another full set of views.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.ConflictHandling).WhereNotNull().ObserveOn(SynchronizationContext.Current!).Subscribe((HOTeamActivityConflictHandling x) => {
                InitView();
            }));

            //Native update of the view
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.NewConflictCompetitionRound).SkipWhile(x => x == null).ObserveOn(SynchronizationContext.Current!).Subscribe((HOTeamActivityConflictCompetitionRoundData x) => {
                // Needs competitionDropdown and competitionStackView, which exist only if
                // AddCompetitionPicker ran. That happens for competition conflicts that have
                // rounds. The initial null is skipped.
                competitionDropdown.Update(x.StadiumNameAndDate);
                UpdateCompetitionData(ViewModel.NewConflictCompetitionRound.ConflictData);
            }));

            // Each non-null error after the initial null adds a new error view via ShowError.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.Error).SkipWhile(x => x == null).ObserveOn(SynchronizationContext.Current!).Subscribe((x) => {

                ShowError();
            }));
        }

        // MARK: - ViewCycle
        public override void ViewDidLoad() {
            base.ViewDidLoad();
            // Runs after base.ViewDidLoad so the base page setup exists before the navigation bar
            // buttons are set.
            SetDefaultNavigationBarButtons();

            // ReactiveCommand's Execute observable does nothing until subscribed. The result is
            // not read here but through the ConflictHandling subscription.
            ViewModel.GetConflictHandling.Execute().Subscribe();

            // WhenAnyValue emits the current value on subscription. Data that arrived before this
            // call still reaches InitView.
            SetupRX();
        }

        // MARK: - INIT
        private void InitView() {
            // Makes the scroll view fully opaque once there is content to show.
            ScrollView.Alpha = 1;
            ScrollView.StackViewSpacing = StyleManager.Dimension.FormControlStackViewSpacing;

            infoBox = new InfoBoxView(Context, false);
            ScrollView.AddStackedSubview(infoBox);
            // The 10 px side margins match the reset toggle added further down.
            infoBox.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(10.Px(), 0, 10.Px(), 0));
            infoBox.IconImageReference = new ImageReference("Info_80", ImageReference.ReferenceType.EmbeddedResource);
            infoBox.IconImageTintColor = StyleManager.AppColor.FootballBlack.ColorInfo;
            infoBox.IconImageVerticalAlignment = Alignment.VCenter;

            infoBox.Build();
            // Build must run before ShowBoxed and before the Label is styled below.
            infoBox.ShowBoxed();

            infoBox.Label.Gravity = GravityFlags.Left;
            infoBox.Label.HtmlText = ViewModel.ConflictHandling?.Description.RemoveEndingHtmlBreakTags();
            infoBox.Label.SetTextSize(StyleManager.AppFont.Body.Size);
            infoBox.Label.SetTextColor(StyleManager.AppColor.FootballBlack.Color);

            // A competition conflict with rounds gets the picker, whose rows are filled only after
            // a round is picked. Otherwise the data change list is shown directly. If neither
            // applies, only the info box, optional toggle and buttons appear.
            if (ViewModel.IsCompetitionConflict) {
                if (ViewModel.ConflictCompetitionRounds.NotNullAndAny()) {
                    AddCompetitionPicker();
                }
                else if (ViewModel.ConflictHandling.DataChangeList.NotNullAndAny()) {
                    ShowDataChangeView(ViewModel.ConflictHandling.DataChangeList);
                }
            }
            else if (ViewModel.ConflictHandling.DataChangeList.NotNullAndAny()) {
                ShowDataChangeView(ViewModel.ConflictHandling.DataChangeList);
            }

            // The toggle's state is pushed into ViewModel.ResetActivity on every change. The
            // spacers of 20 and 2 separate it from the content above and the buttons below.
            if (ViewModel.ConflictHandling.ShowResetActivity) {
                ScrollView.AddStackedSpacer(20);
                resetActivityFormElement = new FormCheckboxView(Context) {
                    Description = "Nulstil deltagere og opgavefordelinger",
                    Margin = 10.Px(),
                    BoxedLayout = false,
                    ToggleSwitch = true,
                    CheckedChanged = new Action<bool, FormCheckboxView>((value, obj) => ViewModel.ResetActivity = value)
                };
                resetActivityFormElement.Build();
                ScrollView.AddStackedSubview(resetActivityFormElement);
                resetActivityFormElement.SetLinearLayoutParameters(LP.MatchParent, 40.Px(), new Margins(10.Px(), 0, 10.Px(), 0));
                ScrollView.AddStackedSpacer(2);
            }
            // Buttons are rendered last, so they sit below all conflict content in the stack.
            RenderButtons();
        }


        /// <summary>
        /// Builds a horizontally centered row holding up to two buttons, depending on the
        /// ShowDeleteButton and ShowUpdateButton flags.
        /// </summary>
        private void RenderButtons() {

            // Both factories differ only in the background color. Each wires the Click event to
            // the given action.
            FDKButton CreatePositiveButton(string text, System.Action tapped) {
                FDKButton button = FDKButton.CreateColored(Context, FDKButton.FDKButtonHeight.Medium, text, StyleManager.AppColor.PositiveButton.Color, StyleManager.AppColor.White.Color);
                button.Click += (s, e) => { tapped?.Invoke(); };
                return button;
            }

            FDKButton CreateDestructiveButton(string text, System.Action tapped) {
                FDKButton button = FDKButton.CreateColored(Context, FDKButton.FDKButtonHeight.Medium, text, StyleManager.AppColor.NegativeButton.Color, StyleManager.AppColor.White.Color);
                button.Click += (s, e) => { tapped?.Invoke(); };
                return button;
            }

            void AddButton(FDKButton button) {
                buttonsContainerStack.Add(button);
                // Every button gets a fixed width of 140 px, with the height taken from the
                // button's own ActualHeight.
                button.SetLinearLayoutParameters(140.Px(), button.ActualHeight);
            }

            ScrollView.AddStackedSpacer(40);
            buttonsContainerView = new SSConstraintLayout(Context);

            buttonsContainerStack = new LinearLayout(Context) {
                Orientation = Orientation.Horizontal,
            };

            // Spacing of 15 px goes between the buttons in the row.
            buttonsContainerStack.SetSpacing(15.Px());
            {
                buttonsContainerView.Add(buttonsContainerStack);
                // Centers the row horizontally at the top of the container and lets it wrap its
                // content, so one or two buttons stay centered.
                ANLayoutConstraints.Activate(
                    buttonsContainerStack.ConstrainCenterX(),
                    buttonsContainerStack.ConstrainTop(),
                    buttonsContainerStack.ConstrainWrap()
                    );
            }


            ScrollView.AddStackedSubview(buttonsContainerView);
            buttonsContainerView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            ScrollView.AddStackedSpacer(20);


            // The delete button is added first, so when both buttons are shown it sits on the left
            // of the update button.
            if (ViewModel.ConflictHandling.ShowDeleteButton) {
                // Execute().Subscribe() starts the command. Its outcome arrives through
                // IsBusyDeletingActivity and DeleteActivityResult, not here.
                AddButton(CreateDestructiveButton("Slet aktivitet", () => ViewModel.DeleteActivity.Execute().Subscribe()));
            }

            if (ViewModel.ConflictHandling.ShowUpdateButton) {
                // The outcome of the save arrives through IsBusySavingConflictHandling and
                // SaveConflictHandlingResult.
                AddButton(CreatePositiveButton("Opdater", () => ViewModel.SaveConflictHandling.Execute().Subscribe()));
            }
        }


        /// <summary>
        /// Writes two sections, current values then new values, into ScrollView. Both use the same
        /// sorted order, so row n in each section describes the same item.
        /// </summary>
        private void ShowDataChangeView(List<HOTeamActivityConflictHandlingData> dataChangeList) {
            if (dataChangeList.NotNullAndAny()) {
                // OrderBy sorts by ascending Priority into a new list, so the caller's list keeps
                // its order. Items with equal priority keep their original order.
                dataChangeList = dataChangeList.OrderBy(x => x.Priority).ToList();

                FormGroupHeaderView currentDataTitleView = new FormGroupHeaderView(Context, "Nuværende data".ToUpper());
                ScrollView.AddStackedSubview(currentDataTitleView);
                currentDataTitleView.SetLinearLayoutParameters(
                    LP.MatchParent,
                    FormGroupHeaderView.BarHeight,
                    new Margins(StyleManager.Dimension.FormControlSideMargin, 0, StyleManager.Dimension.FormControlSideMargin, 0)
                );

                // Each item contributes one name and value row under the current-data header.
                dataChangeList.ForEach(x => InsertDataRow(x.Name, x.CurrentData));

                FormGroupHeaderView newDataTitleView = new FormGroupHeaderView(Context, "Nye data".ToUpper());
                ScrollView.AddStackedSubview(newDataTitleView);
                newDataTitleView.SetLinearLayoutParameters(
                    LP.MatchParent,
                    FormGroupHeaderView.BarHeight,
                    new Margins(StyleManager.Dimension.FormControlSideMargin, 0, StyleManager.Dimension.FormControlSideMargin, 0)
                );

                // The same names repeat under the new-data header, now paired with NewData.
                dataChangeList.ForEach(x => InsertDataRow(x.Name, x.NewData));
            }
        }

        /// <summary>
        /// Adds one row to ScrollView, with the name in the left 40 percent in the body font and
        /// the value right-aligned in the right 60 percent.
        /// </summary>
        private void InsertDataRow(string name, string value) {
            TwoColumnTextContainerView dataRow = new TwoColumnTextContainerView(Context, 0.4f, 0.6f);
            ScrollView.AddStackedSubview(dataRow);
            dataRow.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(20.Px(), 0, 20.Px(), 0));

            dataRow.LeftTextView.ResetAll();
            dataRow.LeftTextView.AddAttributedText(name, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, StyleManager.AppColor.DarkGray.Color);
            dataRow.LeftTextView.RenderAttributedText();

            dataRow.RightTextView.ResetAll();
            dataRow.RightTextView.Gravity = GravityFlags.Right;
            dataRow.RightTextView.AddAttributedText(value, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, StyleManager.AppColor.DarkGray.Color);
            dataRow.RightTextView.RenderAttributedText();
        }


        /// <summary>
        /// Both fields are null unless AddCompetitionPicker ran. The NewConflictCompetitionRound
        /// subscription uses them.
        /// </summary>
        DropdownButton competitionDropdown = null;
        LinearLayout competitionStackView = null;
        private void AddCompetitionPicker() {
            // Tapping calls PickCompetition. The dropdown keeps its default text until the
            // NewConflictCompetitionRound subscription calls Update.
            competitionDropdown = ButtonFactory.CreateDropdownButton(Context, new DropdownButtonConfiguration().SetName("Vælg stævne").SetText("Ikke valgt").SetAction(() => ViewModel.PickCompetition()));

            ScrollView.AddStackedSubview(competitionDropdown);
            competitionDropdown.SetLinearLayoutParameters(LP.MatchParent, DropdownButton.PreferredHeight, new Margins(20.Px(), 0, 20.Px(), 0));
            competitionDropdown.Build();

            // The vertical stack is wrapped in its own container so UpdateCompetitionData can swap
            // rows without touching ScrollView's other views.
            SSConstraintLayout constraintLayout = new SSConstraintLayout(Context);

            competitionStackView = new LinearLayout(Context) {
                Orientation = Orientation.Vertical,
            };
            competitionStackView.SetSpacing(10.Px());

            constraintLayout.Add(competitionStackView);
            ScrollView.AddStackedSubview(constraintLayout);

            constraintLayout.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            // The stack fills the container's width and wraps its height, so the container grows
            // and shrinks with the rows.
            ANLayoutConstraints.Activate(
                competitionStackView.ConstrainTop(),
            competitionStackView.ConstrainFillWidth(),
            competitionStackView.ConstrainWrapHeight());
        }

        /// <summary>
        /// Clears the stack first, so choosing another round replaces the rows rather than
        /// appending them. A null or empty list leaves the section empty.
        /// </summary>
        private void UpdateCompetitionData(List<HOTeamActivityConflictHandlingData> dataChangeList) {
            competitionStackView.RemoveAllStackedSubviews();
            if (dataChangeList.NotNullAndAny()) {
                FormGroupHeaderView currentDataTitleView = new FormGroupHeaderView(Context, "Nuværende data".ToUpper());

                competitionStackView.Add(currentDataTitleView);
                currentDataTitleView.SetLinearLayoutParameters(
                    LP.MatchParent,
                    FormGroupHeaderView.BarHeight,
                    new Margins(StyleManager.Dimension.FormControlSideMargin, 0, StyleManager.Dimension.FormControlSideMargin, 0)
                );

                // Rows use the list's given order. Unlike ShowDataChangeView, nothing sorts by
                // Priority here.
                dataChangeList.ForEach(x => InsertCompetitionDataRow(x.Name, x.CurrentData));

                FormGroupHeaderView newDataTitleView = new FormGroupHeaderView(Context, "Nye data".ToUpper());
                competitionStackView.Add(newDataTitleView);
                newDataTitleView.SetLinearLayoutParameters(
                    LP.MatchParent,
                    FormGroupHeaderView.BarHeight,
                    new Margins(StyleManager.Dimension.FormControlSideMargin, 0, StyleManager.Dimension.FormControlSideMargin, 0)
                );

                dataChangeList.ForEach(x => InsertCompetitionDataRow(x.Name, x.NewData));
            }
        }

        /// <summary>
        /// Same layout as InsertDataRow, but the row goes into competitionStackView so the next
        /// update can remove it.
        /// </summary>
        private void InsertCompetitionDataRow(string name, string value) {
            TwoColumnTextContainerView dataRow = new TwoColumnTextContainerView(Context, 0.4f, 0.6f);

            competitionStackView.Add(dataRow);
            dataRow.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(20.Px(), 0, 20.Px(), 0));

            dataRow.LeftTextView.ResetAll();
            dataRow.LeftTextView.AddAttributedText(name, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, StyleManager.AppColor.DarkGray.Color);
            dataRow.LeftTextView.RenderAttributedText();

            dataRow.RightTextView.ResetAll();
            dataRow.RightTextView.Gravity = GravityFlags.Right;
            dataRow.RightTextView.AddAttributedText(value, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, StyleManager.AppColor.DarkGray.Color);
            dataRow.RightTextView.RenderAttributedText();
        }


        /// <summary>
        /// The error view is added to SafeView rather than ScrollView, so it is laid out on its
        /// own.
        /// </summary>
        private void ShowError() {
            noContentView = new NoDataDescriptionView(Context);
            SafeView.Add(noContentView);

            noContentView.Show(ViewModel.Error.Message);

            // Fills the width with 20 px insets, wraps to its text height and is positioned by
            // vertical centering.
            ANLayoutConstraints.Activate(
                noContentView.ConstrainFillWidth(20.Px()),
                noContentView.ConstrainCenterY(2 * 25.Px(), 0),
                noContentView.ConstrainWrapHeight());

        }
    }
}
