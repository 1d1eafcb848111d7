/*
 * Lists a club's teams in a sectioned recycler view. The constructor picks page styling from the
 * mode and creates the view model for the club id. ViewDidLoad builds the recycler, sets up
 * subscriptions and loads the teams. Selecting an item opens the pool page for that team's row,
 * pool and id.
 */
namespace TALTENEX.Fodbold.Droid.AppUI.Club;

using System;
using System.Reactive.Linq;
using AppLogic.Factory;
using Base;
using BLL;
using BLL.DAL.AppService.DTO;
using BLL.DAL.AppService.DTO.FDK;
using static TALTENEX.Fodbold.BLL.Lib;
using BLL.Media;
using BLL.Model;
using BLL.Styling;
using BLL.ViewModels;
using AndroidX.AppCompat.Widget;
using Controls;
using Controls.FDK;
using Newtonsoft.Json;
using Pool;
using ReactiveUI;
using BLL.Localization;
using Button = Android.Widget.Button;
using View = Android.Views.View;
using AndroidX.RecyclerView.Widget;
using AlreTor.BLL;

public class ClubTeamListFragment : FragmentBase, IViewFor<ClubTeamListViewModel> {
  #region Properties
  /// <summary>
  /// Stored in the base class's BaseViewModel, so the base and this property share one instance.
  /// </summary>
  public ClubTeamListViewModel ViewModel { get => (ClubTeamListViewModel)BaseViewModel; set => BaseViewModel = value; }

  object? IViewFor.ViewModel {
    get => ViewModel;
    set => ViewModel = (ClubTeamListViewModel)value;
  }
  #endregion

  #region Constructors
  public ClubTeamListFragment(PageMode mode, int clubId) {
    Mode = mode;
    // Normal gets the red background, light status bar, header image and scroll sensitivity.
    // PagerChild gets only the gray background. Other modes keep the defaults.
    switch (Mode) {
      case PageMode.Normal:
        PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
        StatusBarStyle = VisualAppearance.Light;
        PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");

        AdjustUIOnListViewScrolledSensitivity = 1.16f;
        break;
      case PageMode.PagerChild:
        PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
        break;
    }
    // Set before the view model is created because it receives this same array.
    UIFeatures = new[] { UIFeature.SectionedListView};
    ViewModel = new ClubTeamListViewModel(clubId) {
      PageMode = Mode,
      AssociatedUIFeatures = UIFeatures
    };
  }

  public ClubTeamListFragment() {
  }
  #endregion

  #region Methods
  public override void ViewDidLoad() {
    base.ViewDidLoad();

    InitView();
    SetupRX();
    ViewModel.GetClubTeams.Execute().Subscribe();
  }
  protected override void OnListItemSelected(ListItemModel listItem) {
    // The payload must be a ClubTeamDTO; any other type throws InvalidCastException.
    var item = (ClubTeamDTO)listItem.Payload;
    new PoolFragment(new RowPoolTeamModel(item.RowId, item.PoolId, item.Id), PoolViewModel.PageNodeFlag.None).Push();
  }
  private void InitView() {

    // The factory callback records the chosen index path in the view model.
    RecyclerView = RecyclerViewFactory.Add(SafeView, indexPath => {
      ViewModel.SelectedListIndexPath = indexPath;
    }, UIFeatures);
  }

  #endregion
}
