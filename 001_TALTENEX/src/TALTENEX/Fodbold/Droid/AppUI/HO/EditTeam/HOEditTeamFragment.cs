/*
 * Builds the team-editing page for one team DTO, which it wraps in a view model with the page's
 * mode and UI features. The page is not built when the view loads: it waits until the view model's
 * PageHeaderItems becomes non-null, and then hands a FlexibleDataSource to the flexible
 * controller. That data source supplies three things: a header made from the header items, a
 * coloured content header, and a pager as the bottom content. The pager gives each tab one of the
 * two member-editing fragments for the team. Tab-bar selections from the host reach that pager
 * through PagerController.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using static System.AppPageManager;
using Android.OS;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using ReactiveUI;
using AlreTor.BLL.UI;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.HO.EditTeam;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using static Android.Views.View;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Extensions;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.Geometry;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.HO.Tiles;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.HO.EditTeam;

[Page("HOEditTeam")]
public class HOEditTeamFragment : FragmentBase, IViewFor<HOEditTeamViewModel>
{
	#region Properties

	public new HOEditTeamViewModel ViewModel
	{
		get => (HOEditTeamViewModel)BaseViewModel;
		set => BaseViewModel = value;
	}

	object IViewFor.ViewModel
	{
		get => ViewModel;
		// A value of any other type makes the cast throw InvalidCastException.
		set => ViewModel = (HOEditTeamViewModel)value;
	}

	/// <summary>
	/// GetHeader fills this field each time the data source is asked for a header.
	/// </summary>
	public FlexibleScrollHeaderFragment _header;

	#endregion

	#region Constructors

	public HOEditTeamFragment(HOTeamDTO hoTeam) : base()
	{
		Mode = PageMode.FlexibleController;
		PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
		StatusBarStyle = VisualAppearance.Light;

		PageTopBackgroundImageReference = new PageHeaderImageReference("HOActivityPage");
		AutoRevealPageTopBackgroundImage = true;

		AddUIFeatures(UIFeature.FloatingMenu);

		ViewModel = new HOEditTeamViewModel(hoTeam)
		{
			PageMode = Mode,
			AssociatedUIFeatures = UIFeatures
		};
	}

	public HOEditTeamFragment(PageRequest<HOTeamDTO> pageRequest) : this(pageRequest.Payload)
	{ }

	public HOEditTeamFragment()
	{ }

	#endregion

	#region Configure RX

	protected override void SetupRXValueObservables()
	{
		base.SetupRXValueObservables();

		// Each non-null PageHeaderItems value rebuilds the page with a new data source. ObserveOn
		// uses the context that is current when this method runs, so InitView runs there.
		valueObservables.Add(
			ViewModel
				.WhenAnyValue(vm => vm.PageHeaderItems)
				.Where(x => x != null)
				.ObserveOn(SynchronizationContext.Current)
				.Subscribe(x =>
				{
					InitView();
				}));


	}

	#endregion

	#region Overrides 

	public override void ViewDidLoad()
	{
		base.ViewDidLoad();

		SetDefaultNavigationBarButtons();

		SetupRX();
	}

	protected override void OnTabBarIndexSelected(int index)
	{
		// If GetBottom has not created the pager yet, the selection is ignored.
		PagerController?.ShowPage(index);
	}

	#endregion

	#region Private

    private void InitView()
	{
		InitFlexibleController(new FlexibleDataSource(this));
	}

	#endregion

	#region Flexible Data Source

	class FlexibleDataSource : FlexibleScrollDataSource
	{
		private HOEditTeamFragment _fragment;

		public FlexibleDataSource(HOEditTeamFragment fragment) : base(false)
		{
			_fragment = fragment;
		}

		public override FlexibleScrollHeaderFragment GetHeader()
		{
			// InitView runs only after PageHeaderItems is non-null. If no item carries a
			// PageHeaderConfiguration, this yields null and the default header is used.
			var pageHeaderItem = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);

			if (pageHeaderItem != null)
			{
				// If the factory returns null, the default header is used as well.
				Header = PageHeaderFactory.CreateHeaderFragment(pageHeaderItem, _fragment.ViewModel.NonPageHeaderConfigurationItems) 
					?? base.GetHeader();

				// Items that are not header configuration reach the fragment only on this path.
				_fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
			}
			else
			{
				Header = base.GetHeader();
			}

            _fragment._header = Header;

            return Header;
		}

		public override ViewGroup GetContentHeader(AlreTor.BLL.Drawing.ColorInfo color)
		{
			return new ContentViewHeader(_fragment.Activity)
			{
                BackgroundColor = color?.NativeColor() ?? _fragment.BottomContentBackgroundColor
			};
		}

		public override Fragment GetBottom()
		{
			// Each call replaces PagerController, so tab selections always go to the latest pager.
			_fragment.PagerController = new PagerFragment(_fragment);

			return _fragment.PagerController;
		}
	}

	#endregion

	#region Pager Fragment

	class PagerFragment : FootballContentPagerFragment
	{
		private HOEditTeamFragment _fragment;

		/// <summary>
		/// There is one pager page per view model tab.
		/// </summary>
		public PagerFragment(HOEditTeamFragment fragment) : base(fragment.ViewModel.Tabs.Count(), fragment.BottomContentBackgroundColor)
		{
			_fragment = fragment;
		}

		public PagerFragment()
		{ }

		protected override Fragment GetPage(int index)
		{
            // A page that is already stored for this index is reused instead of being rebuilt.
            Fragment fragment = GetIndexedPage(index);

			if(fragment == null)
			{
                // Index 1 gets the member-groups editor, and every other index gets the members
                // editor. With two tabs, for example, 0 is members and 1 is groups.
                if (index == 1)
                {
                    fragment = new HOEditTeamMemberGroupsFragment(_fragment.ViewModel.HOTeam)
                    {
                        DynamicButtonsIdentifier = "EditTeamMemberGroups"
                    };
                }
                else
                {
                    fragment = new HOEditTeamMembersFragment(_fragment.ViewModel.HOTeam)
                    {
                        DynamicButtonsIdentifier = "EditTeamMembers"
                    };
                }
            }

			return SetIndexedPage(fragment, index);
		}
    }

    #endregion
}
