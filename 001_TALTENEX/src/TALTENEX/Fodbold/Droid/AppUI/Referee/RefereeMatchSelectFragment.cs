/*
 * Runs the referee match-selection page in normal page mode. It shows a slim page header with a
 * recycler view below it that supports a context menu. Row taps are written to the view model's
 * SelectedListIndexPath, and the view model's update-dialog interaction opens as a wide
 * FootballDialog. The dialog closes when the view model invokes the Exit action assigned to it.
 * The two header classes at the end only forward their constructor arguments to the slim header
 * base classes.
 */
using System.Linq;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.Referee;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.UI;
using ReactiveUI;
using AlreTor.BLL.RxUI;

using Context = Android.Content.Context;
using View = Android.Views.View;
using AlreTor.BLL.ControlConfiguration;

using System.Reactive.Subjects;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace TALTENEX.Fodbold.Droid.AppUI.Referee
{
    [Page("RefereeMatchSelectPage")]
    public class RefereeMatchSelectFragment : FragmentBase, IViewFor<RefereeMatchSelectViewModel>
    {
        
        public RefereeMatchSelectViewModel ViewModel
        {
            get => (RefereeMatchSelectViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }
        
        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (RefereeMatchSelectViewModel)value;
        }


        public RefereeMatchSelectFragment() : base(PageMode.Normal)
        {
            
            PageBackgroundColor = StyleManager.AppColor.White.Color;
            BottomContentBackgroundColor = StyleManager.AppColor.White.Color;

            StatusBarStyle = VisualAppearance.Dark;

            BottomGapFillerViewColor = StyleManager.AppColor.BackgroundRed.Color;

            AdjustFlexibleHeaderAlphaOnScroll = false;
            UIFeatures = new UIFeature[] { UIFeature.FloatingMenu, UIFeature.SectionedListView, UIFeature.ContextMenu };

            ViewModel = new RefereeMatchSelectViewModel();
            // The view model receives the page mode and the analytics page name, so it can choose
            // its tutorial.
            ViewModel.PageMode = Mode;
            ViewModel.PageTutorialName = AnalyticsPageName;
        }

        public override void OnResume()
        {
            base.OnResume();

            // Navigation buttons and reactive subscriptions are set up on the first resume only.
            if (resumeCount == 1)
            {
                SetDefaultNavigationBarButtons();
                SetupRX();
            }
        }

        protected override void OnPageHeaderItemsWasSet()
        {
            // The view is built once the base class reports that header items were set, not at
            // resume.
            InitView();
        }

        protected override void BeginRxViewInteraction(RxViewInteractionConfiguration configuration)
        {
            // Only UpdateDialogViewInteraction is handled here; any other interaction
            // configuration does nothing.
            if (configuration is RefereeMatchSelectViewModel.UpdateDialogViewInteraction ui)
            {
                FootballDialog<RefereeMatchSelectUpdateDialogContentView> dialog = new FootballDialog<RefereeMatchSelectUpdateDialogContentView>(ui.DialogTitle,
                   new RefereeMatchSelectUpdateDialogContentView(Context, ui), SSDialogWidth.Wide);
                dialog.Show();




                // Exit is assigned after Show, so the view model closes the dialog by calling
                // ui.Exit.
                ui.Exit = () =>
                {
                    dialog.Close();
                };
            }


        }

        protected override void OnScrollContentToTop(bool animated)
        {
            // The list is hidden, jumps to row 1 without animation, and then fades back in, so the
            // jump itself is not seen.
            RecyclerView.Alpha = 0;
            RecyclerView.ScrollToRow(1, false);
            RecyclerView.FadeAlphaTo(1);
        }


        void InitView()
        {
            // First() throws if PageHeaderItems is empty. The cast throws if the first item's
            // Extras is not a SlimPageHeaderConfiguration.
            PageHeaderView = PageHeaderFactory.AddSlim(SafeView, (SlimPageHeaderConfiguration)ViewModel.PageHeaderItems.First().Extras);

            // The recycler view is laid out below the page header at offset 0, and the ContextMenu
            // feature is turned on.
            RecyclerView = RecyclerViewFactory.Add(SafeView, PageHeaderView, 0, (indexPath =>
            {
                ViewModel.SelectedListIndexPath = indexPath;

            }), UIFeature.ContextMenu);

            
            
        }
    }

    public class RefereeMatchSelectPageHeaderFragment : SlimPageHeaderFragment
    {
        public RefereeMatchSelectPageHeaderFragment(SlimPageHeaderConfiguration configuration) : base(configuration)
        {
        }
    }



    public class RefereeMatchSelectPageHeaderView : SlimPageHeaderView
    {
        public RefereeMatchSelectPageHeaderView(Context context, SlimPageHeaderConfiguration configuration) : base(context, configuration)
        {
        }
    }
}
