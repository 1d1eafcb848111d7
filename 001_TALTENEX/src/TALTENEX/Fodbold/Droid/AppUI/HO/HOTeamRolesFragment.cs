/*
 * Shows a sectioned list of team roles; HOTeamsFragment uses it as page 0. The constructor makes
 * the page a gray pager child with the SectionedListView feature and creates its view model.
 * ViewDidLoad adds the recycler view, whose taps write the tapped index path to the view model.
 * ViewWillClose cleans the view model up.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using Android.Views;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AndroidX.RecyclerView.Widget;
using Square.Picasso;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using AlreTor.BLL.CurrentPlatform;
using Android.Content.Res;
using AlreTor.BLL.Drawing;
using Android.Content;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.BLL.ViewModels.HO;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using ReactiveUI;

namespace TALTENEX.Fodbold.Droid.AppUI.HO
{
    public class HOTeamRolesFragment : FragmentBase, IViewFor<HOTeamRolesViewModel>
    {
        new public HOTeamRolesViewModel ViewModel
        {
            get { return (HOTeamRolesViewModel)base.BaseViewModel; }
            set { base.BaseViewModel = value; }
        }

        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (HOTeamRolesViewModel)value; }

        public HOTeamRolesFragment()
        {
            Mode = PageMode.PagerChild;
            PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            AddUIFeatures(UIFeature.SectionedListView);
            // Created after Mode and UIFeatures so that their values are copied into it.
            ViewModel = new HOTeamRolesViewModel()
            {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            InitView();
            SetupRX();
        }

        protected override void ViewWillClose()
        {
            base.ViewWillClose();

            ViewModel?.CleanUp();
        }

        private void InitView()
        {
            // UIFeatures, including SectionedListView, is passed to the factory. The list it adds
            // is stored in RecyclerView.
            RecyclerView = RecyclerViewFactory.Add(SafeView, (ip) =>
            {
                ViewModel.SelectedListIndexPath = ip;
            }, UIFeatures);
        }
    }
}
