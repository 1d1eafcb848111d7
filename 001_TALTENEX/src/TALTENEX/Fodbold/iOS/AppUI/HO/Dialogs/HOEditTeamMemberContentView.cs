/*
 * Builds the dialog body for editing one team member and ties it to
 * HOEditTeamMemberContentViewModel. The constructor makes the view model from the team and the
 * member, then calls SetupRX. Its value observables pass any non-null CloseDialogRequest of the
 * view model on to this view's own CloseDialogRequest, on the synchronization context that is
 * current when the chain is built. InitView lays out a centred vertical stack: the member's name,
 * a numeric shirt-number field, a save button that parses the field and runs
 * UpdateTeamMemberShirtNumber, and a delete button that calls HandleDelete. InitView reads the
 * member once, so the field shows the number as it was when the view was built.
 */
namespace TALTENEX.Fodbold.iOS.AppUI.HO.Dialogs
{
    using System;
    using System.Reactive.Linq;
    using System.Threading;
    using Android.Content;
    using Android.Views;
    using Android.Widget;
    using ReactiveUI;
    using AlreTor.BLL;
    using AlreTor.BLL.CurrentPlatform;
    using AlreTor.BLL.CurrentPlatform.Views;
    using TALTENEX.Fodbold.BLL;
    using TALTENEX.Fodbold.BLL.ControlConfiguration;
    using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
    using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;
    using TALTENEX.Fodbold.BLL.Styling;
    using TALTENEX.Fodbold.BLL.ViewModels.HO;
    using TALTENEX.Fodbold.Droid.AppLogic.Factory;
    using TALTENEX.Fodbold.Droid.AppUI.Controls;
    using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
    using Orientation = Android.Widget.Orientation;

    /// <summary>
    /// Dialog content for one member of a team being edited: the name, the shirt number (saved
    /// with the save button) and removal from the team. The view model closes the dialog after a
    /// successful change.
    /// </summary>
    public class HOEditTeamMemberContentView : FootballDialogContentViewBase, IViewFor<HOEditTeamMemberContentViewModel>
    {
        /// <summary>
        /// Kept as a field so the save handler reads its text when tapped, not when the view is
        /// built.
        /// </summary>
        EditText _shirtNumberField;

        public HOEditTeamMemberContentViewModel ViewModel
        {
            get => (HOEditTeamMemberContentViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (HOEditTeamMemberContentViewModel)value;
        }

        public HOEditTeamMemberContentView(Context context, HOTeamDTO hoTeam, TeamMemberModel teamMember) : base(context)
        {
            // The view model must exist before SetupRX, whose value observables read ViewModel.
            ViewModel = new HOEditTeamMemberContentViewModel(hoTeam, teamMember);
            SetupRX();
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            ValueObservables.Add(ViewModel
                .WhenAnyValue(vm => vm.CloseDialogRequest)
                .Where(x => x != null)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(_ => CloseDialogRequest?.Invoke()));
        }

        protected override void InitView()
        {
            base.InitView();

            var member = ViewModel.TeamMember;

            var rootLayout = new LinearLayout(Context) { Orientation = Orientation.Vertical };
            rootLayout.SetGravity(GravityFlags.CenterHorizontal);
            AddViewWithId(rootLayout);
            new[]
            {
                rootLayout.ConstrainTop(SSDialogSettings.ContentPadding),
                rootLayout.ConstrainFillWidth(),
                rootLayout.ConstrainWrapHeight()
            }.Activate();

            var nameLabel = LabelFactory.Create(Context, MontserratFontWeight.Bold, StyleManager.AppFont.Body.Size, true);
            nameLabel.Gravity = GravityFlags.CenterHorizontal;
            // Missing parts become empty and Trim drops the spare space: a first name with a null
            // last name gives just the first name, and a member with no person gives an empty
            // label.
            nameLabel.Text = $"{member?.Person?.FirstName} {member?.Person?.LastName}".Trim();
            rootLayout.AddView(nameLabel);
            rootLayout.AddSpacerView(20.Px());

            var shirtNumberLabel = LabelFactory.Create(Context, MontserratFontWeight.Regular, StyleManager.AppFont.Body.Size, false);
            shirtNumberLabel.Text = TXT.Get("shirtnumber");
            rootLayout.AddView(shirtNumberLabel);

            _shirtNumberField = new EditText(Context)
            {
                InputType = Android.Text.InputTypes.ClassNumber,
                Text = member?.ShirtNumber?.ToString() ?? ""
            };
            rootLayout.AddView(_shirtNumberField);
            rootLayout.AddSpacerView(20.Px());

            var saveButton = ButtonFactory.CreateLargeButton(Context, TXT.Get("save"), ButtonConfiguration.ColorStyle.Primary, () =>
            {
                // Text that does not parse, such as an empty field or a number beyond int range,
                // is sent as null; "7" is sent as 7.
                var number = int.TryParse(_shirtNumberField.Text, out var n) ? n : (int?)null;
                // In ReactiveUI, Execute returns a cold observable, so the command only runs once
                // Subscribe is called.
                ViewModel.UpdateTeamMemberShirtNumber.Execute(number).Subscribe();
            });
            rootLayout.AddView(saveButton);
            rootLayout.AddSpacerView(10.Px());

            var deleteButton = ButtonFactory.CreateLargeButton(Context, "Fjern fra holdet", ButtonConfiguration.ColorStyle.BlackGhost, ViewModel.HandleDelete);
            rootLayout.AddView(deleteButton);
            rootLayout.AddSpacerView(SSDialogSettings.ContentPadding);
        }
    }
}
