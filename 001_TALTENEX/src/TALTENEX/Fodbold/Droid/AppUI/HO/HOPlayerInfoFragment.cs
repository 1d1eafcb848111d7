/*
 * Shows a team member's info as a flat list inside the player page's pager. The view model fills
 * it through GetData once the recycler view exists, and row taps go back to the view model as an
 * index path. When the view model raises OpenSendContactPersonEmail, the fragment presents a
 * contact-person form for that person. When the form reports dismissal, the fragment closes it and
 * shows the form's message in a success dialog.
 */
using System;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.ViewModels.HO;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.UI;
using AlreTor.BLL.Utilities;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using static TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamDTO;
using TALTENEX.Fodbold.Droid.AppUI.Person;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL.CurrentPlatform.Utilities;
using TeamRole = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamDTO.TeamRole;

namespace TALTENEX.Fodbold.Droid.AppUI.HO {
        [AlreTor.BLL.UI.Page("HOPlayerInfoPage")]
    public class HOPlayerInfoFragment : FragmentBase, ReactiveUI.IViewFor<HOPlayerInfoViewModel> {
        public new HOPlayerInfoViewModel ViewModel {
            get { return (HOPlayerInfoViewModel) base.BaseViewModel; }
            set { BaseViewModel = value; }
        }
        object ReactiveUI.IViewFor.ViewModel {
            get => ViewModel;
            set => ViewModel = (HOPlayerInfoViewModel) value;
        }


        private PersonAddContactPersonFragment _sendEmailViewController;

        public HOPlayerInfoFragment (HOTeamMemberDTO hoTeamMember, int clubId, Guid clubGuid, TeamRole teamRole ) : base () {
            Mode = PageMode.PagerChild;
            PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            UIFeatures = new[] { UIFeature.FlatListView };
            ViewModel = new HOPlayerInfoViewModel(hoTeamMember, clubId, clubGuid, teamRole)
            {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures,
            };

            // Subscribed in the constructor, so it is active before the view loads. Each event
            // replaces _sendEmailViewController with a new form for the given person.
            ViewModel.OpenSendContactPersonEmail += person =>
            {
                _sendEmailViewController = new PersonAddContactPersonFragment(UnifiedPerson.FromPersonDTO(person));
                _sendEmailViewController.DismissAction += s => {
                    _sendEmailViewController.Dismiss(() => { });

                    // After Dismiss is called, the success dialog is shown through a DelayedCall
                    // with argument 1 instead of directly. s is the string the form passed to
                    // DismissAction.
                    new DelayedCall(1, () =>
                        {
                            DialogUtils.ShowSuccess(Context, s);
                        })
                        .Execute();
                };
                _sendEmailViewController.Present();
            };
        }

        public HOPlayerInfoFragment () : base () {
        }

        public override void ViewDidLoad () {
            base.ViewDidLoad();
            SetDefaultNavigationBarButtons();
            SetupRX();
            InitView();
        }

        private void InitView () {
            // Row n is handed to the view model as IndexPath.FromRow(n), and GetData is called
            // only after RecyclerView has been assigned.
            RecyclerView = RecyclerViewFactory.Add(SafeView, index => ViewModel.SelectedListIndexPath = IndexPath.FromRow(index), UIFeatures);
            ViewModel.GetData();
        }
    }
}
