/*
 * Builds an Android profile page from a passport, a list of certificate clubs and a list of
 * distinct clubs from the person's club relations, all three handed to the view model. The
 * constructor's mode picks the background color, and Normal mode also sets the status bar, header
 * image and scroll sensitivity. The view model's edit button pushes a new user account page. On
 * load the recycler view is created, and its selection index path is fed to the view model before
 * SetupRX runs. Item taps then run each item's click action if it has one.
 */
using System.Collections.Generic;
using Android.App;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.Droid.AppUI.Club;
using TALTENEX.Fodbold.Droid.AppUI.UserAccount;
using ReactiveUI;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.Geometry;

namespace TALTENEX.Fodbold.Droid.AppUI.Passport;

public class PassportProfileFragment : FragmentBase, IViewFor<PassportProfileViewModel>
{
	public new PassportProfileViewModel ViewModel
	{
		get => (PassportProfileViewModel)BaseViewModel;
		set => BaseViewModel = value;
	}

	object IViewFor.ViewModel
	{
		get => ViewModel;
		set => ViewModel = (PassportProfileViewModel)value;
	}

	public PassportProfileFragment(PageMode mode, TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Passport passport, List<ClubModel> playerCertificates, List<ClubModel> personClubRelationsDistinctClubs)
	{
		Mode = mode;
		// Modes other than Normal and PagerChild skip both branches, so none of these styling
		// properties is set by this constructor.
		switch (Mode)
		{
			case PageMode.Normal:
				PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
				StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;
				PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
				AdjustUIOnListViewScrolledSensitivity = 1.16f;
				break;

			case PageMode.PagerChild:
				PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
				break;
		}

		UIFeatures = new[] { UIFeature.SectionedListView };

		ViewModel = new PassportProfileViewModel(passport, playerCertificates, personClubRelationsDistinctClubs)
		{
			PageMode = Mode,
			AssociatedUIFeatures = UIFeatures,

			EditButtonClicked = () =>
			{
				// A fresh UserAccountFragment is pushed on every click, so repeated taps push
				// repeated pages.
				new UserAccountFragment().Push();
			}
		};
	}

	public PassportProfileFragment()
	{
	}

	public override void ViewDidLoad()
	{
		base.ViewDidLoad();
		InitView();
		SetupRX();
	}

	private void InitView()
    {
        RecyclerView = RecyclerViewFactory.Add(SafeView, indexPath => { ViewModel.SelectedListIndexPath = indexPath; }, UIFeatures);
    }

    protected override void OnListItemSelected(ListItemModel listItem)
    {
        base.OnListItemSelected(listItem);
        // The base selection handling runs before the item's action, and items without a
        // ClickAction stop after the base call.
        listItem.ClickAction?.Invoke();
    }
}
