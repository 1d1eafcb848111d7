#region Using
using System.Reactive.Linq;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.HO.EditTeam;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
#endregion
namespace TALTENEX.Fodbold.Droid.AppUI.HO.EditTeam
{
    /// <summary>
    /// Pager child listing a team's members. Tapping a player opens an edit dialog.
    /// </summary>
    public class HOEditTeamMembersFragment : FragmentBase, IViewFor<HOEditTeamMembersViewModel>
    {
        #region Properties
        public new HOEditTeamMembersViewModel ViewModel { get => (HOEditTeamMembersViewModel)BaseViewModel; set => BaseViewModel = value; }
        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (HOEditTeamMembersViewModel)value; }
        #endregion
        #region Init
        public HOEditTeamMembersFragment(HOTeamDTO hoTeam)
        {
            Mode = PageMode.PagerChild;
            PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            AddUIFeatures(UIFeature.SectionedListView);

            ViewModel = new HOEditTeamMembersViewModel(hoTeam)
                        { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
        }

        public HOEditTeamMembersFragment()
        {}
        #endregion
        #region Lifecycle
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            InitView();
            SetupRX();
        }
        #endregion
        #region List view

        void InitView()
        {
            // The RecyclerView is created before SetupRX runs in ViewDidLoad. Row taps and header
            // collapse toggles are forwarded to the view model.
            RecyclerView = RecyclerViewFactory.Add(SafeView, (ip)=>
            {
                ViewModel.SelectedListIndexPath = ip;
            }, (index)=>
            {
                ViewModel.SectionHeaderCollapseToggled = index;
            }, UIFeatures);
        }

        /// <summary>
        /// Only rows whose Data is a TeamMemberModel open the dialog. Section headers and other row
        /// types are ignored here.
        /// </summary>
        protected override void OnListItemSelected(ListItemModel listItem)
        {
            if (listItem.Data is TeamMemberModel player)
            {
                // Edit team member
                var content = new iOS.AppUI.HO.Dialogs.HOEditTeamMemberContentView(Context!, ViewModel.HOTeam, player);
                // The dialog gets the team and the chosen player through its content view. The
                // title is a fixed Danish string and is not localised.
                var dialog = new AppUI.Controls.FootballDialog<iOS.AppUI.HO.Dialogs.HOEditTeamMemberContentView>("Spiller information", content);
                dialog.Show();
            }
        }
        #endregion
    }
}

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
                var number = int.TryParse(_shirtNumberField.Text, out var n) ? n : (int?)null;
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
