/*
 * Builds an Android page listing a player's certificates from a passport and a list of club
 * models, both passed straight to the view model. The constructor's mode picks the background
 * color, and Normal mode also sets the status bar, header image and scroll sensitivity. Tapping a
 * certificate pushes the club page for that certificate's club. Selection reaches the view model
 * as SelectedListIndexPath from the recycler view, and it also reaches OnListItemSelected, which
 * runs the item's own click action.
 */
using System.Collections.Generic;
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
using ReactiveUI;
using AlreTor.BLL.Geometry;

namespace TALTENEX.Fodbold.Droid.AppUI.Passport;

public class PassportPlayerCertificateFragment : FragmentBase, IViewFor<PassportPlayerCertificateViewModel>
{
	public new PassportPlayerCertificateViewModel ViewModel
	{
		get => (PassportPlayerCertificateViewModel)BaseViewModel;
		set => BaseViewModel = value;
	}

	object IViewFor.ViewModel
	{
		get => ViewModel;
		set => ViewModel = (PassportPlayerCertificateViewModel)value;
	}

	public PassportPlayerCertificateFragment(PageMode mode, TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Passport passport, List<ClubModel> playerCertificates)
	{
		Mode = mode;
		// Only Normal and PagerChild are handled; any other mode leaves these styling properties
		// unassigned here.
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

		ViewModel = new PassportPlayerCertificateViewModel(passport, playerCertificates)
		{
			PageMode = Mode,
			AssociatedUIFeatures = UIFeatures,

			ClubCertificateClicked = (certificate) =>
			{
				// certificate.Club must be non-null, or the tap throws NullReferenceException; 0
				// is passed through as the second constructor argument.
				new ClubFragment(certificate.Club.Id, 0).Push();
			}
		};
	}

	public PassportPlayerCertificateFragment()
	{
	}

	public override void ViewDidLoad()
	{
		base.ViewDidLoad();
		// Recycler view setup comes first, so SetupRX is called after RecyclerView is assigned.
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
        // After the base handling runs, an item with no ClickAction does nothing further because
        // of the null-conditional call.
        listItem.ClickAction?.Invoke();
    }
}
