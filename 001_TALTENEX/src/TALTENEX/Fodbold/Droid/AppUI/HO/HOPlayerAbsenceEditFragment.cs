/*
 * Edits or creates one player absence: a page with a date-range dropdown, a multiline remark field
 * and action buttons, all reading and writing ViewModel.Absence. ViewDidLoad builds the controls
 * in InitView before SetupRX, and SetupRXBindings two-way binds ViewModel.Comment to the remark
 * field that InitView created. Picking a range writes both dates back to Absence and relabels the
 * dropdown, and typing writes the remark to both Absence.Comment and ViewModel.Comment. Save
 * updates an absence whose Id is positive and otherwise opens the view model's
 * remove-from-activities dialog. Once the view model sets EditComplete to true, the page pops
 * itself off the navigation stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Widget;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.ViewModels.HO;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;
using AlreTor.BLL.Utilities;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using static TALTENEX.Fodbold.BLL.ViewModels.HO.HOPlayerAbsenceEditViewModel;
namespace TALTENEX.Fodbold.Droid.AppUI.HO
{
    [Page("HOPlayerAbsenceEditPage")]
    public class HOPlayerAbsenceEditFragment : FragmentBase, IViewFor<HOPlayerAbsenceEditViewModel>
    {
        public new HOPlayerAbsenceEditViewModel ViewModel
        {
            get { return (HOPlayerAbsenceEditViewModel)BaseViewModel; }
            set { BaseViewModel = value; }
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (HOPlayerAbsenceEditViewModel)value;
        }
        private DropdownButton _datesButton;
        private FDKTextField _commentInput;

        public HOPlayerAbsenceEditFragment() : base() { }

        /// <summary>
        /// Builds the view model from the arguments, and a null absence is passed on as it is.
        /// PageMode and AssociatedUIFeatures are copied from Mode and UIFeatures as they stand at
        /// this point in construction.
        /// </summary>
        public HOPlayerAbsenceEditFragment(long personId, Guid clubGuid, int teamId, HOTeamAbsenceDTO absence = null) : base()
        {
            PageBackgroundColor = StyleManager.AppColor.White.Color;
            StatusBarStyle = VisualAppearance.Dark;
            ViewModel = new HOPlayerAbsenceEditViewModel(personId, clubGuid, teamId, absence)
            {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };
        }

        /// <summary>
        /// Page-request entry point: the request's ClubId goes into the clubGuid parameter and
        /// HOTeamAbsence into the optional absence.
        /// </summary>
        public HOPlayerAbsenceEditFragment(HOPlayerAbsenceEditPageRequest pageRequest) : this(pageRequest.PersonId, pageRequest.ClubId, pageRequest.TeamId, pageRequest.HOTeamAbsence) { }

        protected override void SetupRXBindings()
        {
            // Reads _commentInput.TextField, and only InitView assigns _commentInput, so this must
            // not run before InitView or it dereferences null.
            this.Bind(ViewModel, vm => vm.Comment, v => v._commentInput.TextField.Text);
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // when edit occored we need to send the user back
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.EditComplete)
                .SkipWhile(x => !x)
                .Subscribe(x =>
                {
                    // SkipWhile only drops the leading run of false values, so a false that
                    // arrives after the first true still reaches this point. This check keeps such
                    // a value from popping the page.
                    if (x)
                    {
                        NavigationUtils.Pop();
                    }
                }));
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            SetDefaultNavigationBarButtons();
            InitView();
            SetupRX();
        }

        private void InitView()
        {
            ScrollView = ScrollViewFactory.Add(SafeView);
            ScrollView.Alpha = 1;
            ScrollView.StackViewSpacing = StyleManager.Dimension.FormControlStackViewSpacing;

            PageHeaderFactory.AddSlim(ScrollView, new SlimPageHeaderConfiguration
            {
                Title = ViewModel.ViewTitle
            });

            // Shows only the start date when both dates are equal, as for a single-day absence,
            // and otherwise "start - end".
            string dateText = ViewModel.Absence.StartDate.FormatDayMonthVerboseShort();

            if (ViewModel.Absence.StartDate != ViewModel.Absence.EndDate)
            {
                dateText += " - " + ViewModel.Absence.EndDate.FormatDayMonthVerboseShort();
            }
            _datesButton = ButtonFactory.CreateDropdownButton(Context, new DropdownButtonConfiguration()
                .SetName("Fraværsperiode")
                .SetText(dateText)
                .SetAction(() =>
                {
                    PickDate(
                        ViewModel.Absence.StartDate,
                        ViewModel.Absence.EndDate,
                        (startdate, enddate) =>
                        {
                            // The picked range is written straight into Absence, which is the only
                            // place the page keeps the dates. A later delete, update or save
                            // therefore works with these values.
                            ViewModel.Absence.StartDate = startdate;
                            ViewModel.Absence.EndDate = enddate;

                            // Rebuilds the label the same way as the initial text. If the
                            // formatted dates have no visible characters, the dropdown shows
                            // TXT.NotChosen instead.
                            string labelText = $"";
                            labelText += ViewModel.Absence.StartDate.FormatDayMonthVerboseShort();

                            if (ViewModel.Absence.EndDate != ViewModel.Absence.StartDate)
                            {
                                labelText += " - " + ViewModel.Absence.EndDate.FormatDayMonthVerboseShort();
                            }

                            if (!labelText.HasVisibleCharacters())
                                labelText = TXT.NotChosen;

                            _datesButton.Update(labelText);
                        });
                }));
            ScrollView.AddStackedSubview(_datesButton);
             // Layout parameters are set after the button has been added to the stack view, and
             // Build is called only after that.
             _datesButton.SetLinearLayoutParameters(LP.MatchParent, DropdownButton.PreferredHeight, StyleManager.Dimension.FormControlSideMargins);
                    _datesButton.Build();

            _commentInput = TextFieldFactory.AddMultiline(ScrollView, new TextInputConfiguration()
                .SetIdentifier("descriptionInput")
                .SetName(TXT.Get("remark"))
                .SetInitialText(ViewModel.Absence.Comment)
                .SetPlaceholder(TXT.Get("remark"))
                .SetPageTitle(TXT.Get("remark"))
                .SetPageDescription("Indtast bemærkning til fraværet.")
                .SetNumeric(false)
                .SetPresentationMode(PagePresentationMode.Present)
                .SetSideMargin(StyleManager.Dimension.FormControlSideMargin)
                .SetTextChangedAction((text) =>
                {
                    // Both fields are set: Absence.Comment travels with the absence object, and
                    // ViewModel.Comment is the property bound in SetupRXBindings.
                    ViewModel.Absence.Comment = text;
                    ViewModel.Comment = text;
                }));

            ScrollView.AddStackedSpacer(15);

            var buttons = new List<ButtonConfiguration>();
            // Delete is offered only for an absence that already has a positive Id. A new absence,
            // with an Id of 0 or less, gets only the save button.
            if (ViewModel.Absence.Id > 0)
            {
                buttons.Add(new ButtonConfiguration()
                    .SetText(TXT.Get("delete"))
                    .SetSize(SizeCategory.Large)
                    .SetAction(() => ViewModel.DeleteAbsence.Execute().Subscribe()));
            }

            // Added after the delete button, so in the horizontal group delete comes first.
            buttons.Add(new ButtonConfiguration()
                .SetText(TXT.Get("save"))
                .SetSize(SizeCategory.Large)
                .SetStyle(ButtonConfiguration.ColorStyle.Success)
                .SetAction(() =>
                {
                    // A positive Id means an existing absence, which is updated directly.
                    // Otherwise the save goes through the view model's dialog about removing the
                    // player from activities.
                    if (ViewModel.Absence.Id > 0)
                    {
                        ViewModel.UpdateAbsence.Execute().Subscribe();
                    }
                    else
                    {
                        ViewModel.ShowDialogRemoveFromActivities();
                    }
                }));

            ButtonGroupViewFactory.Add(ScrollView, new ButtonGroupConfiguration(TALTENEX.Fodbold.BLL.ControlConfiguration.ButtonGroupConfiguration.ButtonTypes.FDK, AlreTor.BLL.Orientation.Horizontal, StyleManager.Dimension.FormControlSideMargin, buttons.ToArray()));

            ScrollView.AddStackedSpacer(25);
        }

        private void PickDate(DateTime? initialStartValue ,DateTime? initialEndValue , Action<DateTime , DateTime> onChanged)
        {
           // ValueOrNow turns each nullable start and end into a DateTime before the range sheet
           // opens. The picked pair is forwarded unchanged to onChanged, and the last two
           // arguments are passed as null.
           this.ShowDateRangePickerSheet(TXT.PickDate, initialStartValue.ValueOrNow() ,initialEndValue.ValueOrNow(),(DateTime startDate , DateTime endDate) => { onChanged(startDate , endDate); }, null, null);
        }
    }
}
